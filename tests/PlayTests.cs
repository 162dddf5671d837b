using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    [Fact]
    public void FirstStartShowsTheTutorialThenTheFightersThrow()
    {
        Do("tap", "wait 0.5");
        Assert.Equal(-60.9f, GuardY, 1);
        Do("click StartButton");
        Assert.True(Shown("Tutorial"));
        Assert.False(Game.getStartGame());
        Do("click TutorialNext", "click TutorialNext", "click TutorialClose", "wait 3");
        Assert.True(Game.getStartGame());
        Assert.NotEmpty(Projectiles());
    }

    [Fact]
    public void TutorialPagesGoBothWaysAndCloseOnTheLast()
    {
        Do("click StartButton");
        Assert.False(Shown("TutorialPrev"));
        Do("click TutorialNext");
        Assert.True(Shown("TutorialPrev"));
        Assert.False(Shown("TutorialClose"));
        Do("click TutorialPrev", "click TutorialNext", "click TutorialNext");
        Assert.False(Shown("TutorialNext"));
        Do("click TutorialClose");
        Assert.False(Shown("Tutorial"));
    }

    float Peak(string command)
    {
        Do(command);
        float peak = GuardY;
        for (int i = 0; i < 100; i++)
        {
            Do("wait 0.02");
            peak = System.Math.Max(peak, GuardY);
        }
        return peak;
    }

    [Fact]
    public void ATapJumpsHoldingJumpsHigherAndTheGuardLands()
    {
        StartRun();
        Game.PauseGame();
        float tap = Peak("tap");
        Assert.True(tap > 20);
        Assert.Equal(-60.9f, GuardY, 1);
        Assert.True(Peak("hold 0.2") > tap + 50);
        Do("tap -300 100", "wait 0.1");
        Assert.Equal(-60.9f, GuardY, 1);
    }

    [Fact]
    public void ATapInTheAirSpinKicksFrozenFor0425Seconds()
    {
        StartRun();
        Game.PauseGame();
        Do("tap", "tap");
        float y = GuardY;
        Assert.True(Game.player.hitcollider.enabled);
        Assert.Contains("sound: spinkick", Said);
        Do("wait 0.38");
        Assert.Equal(y, GuardY);
        Do("wait 0.06");
        Assert.False(Game.player.hitcollider.enabled);
        Assert.True(GuardY < y);
    }

    [Fact]
    public void DeflectingASoftProjectileGivesACoinAndTwoPoints()
    {
        StartRun();
        OnlyLeftThrows();
        GameObject pillow = Incoming("Pillow", 70);
        Do("tap", "tap", "wait 0.1");
        Assert.False(pillow);
        Assert.Equal(1, Data.coins);
        Assert.Equal(2, Game.scorenow);
        Assert.Equal("1", GameObject.Find("Coins").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Shown("Coin(Clone)") && Shown("ParticleA(Clone)"));
        Do("wait 0.6");
        Assert.False(Shown("Coin(Clone)") || Shown("ParticleA(Clone)"));
    }

    [Fact]
    public void TheMultiplierDoublesTheCoinOfADeflect()
    {
        Own(PowerupType.multiplier);
        StartRun();
        OnlyLeftThrows();
        Incoming("Pillow", 70);
        Do("tap", "tap", "wait 0.1");
        Assert.Equal(2, Data.coins);
    }

    [Fact]
    public void TheVolleyballIsSentBackNotDestroyed()
    {
        Data.rank = 2;
        Data.selectedCharacterLeft = "bertha";
        StartRun();
        OnlyLeftThrows();
        GameObject ball = Incoming("VolleyBall", 70);
        Do("tap", "tap", "wait 0.1");
        Assert.True(ball);
        Assert.True(ball.GetComponent<Rigidbody>().velocity.x < 0);
        Assert.Equal(0, Data.coins);
    }

    [Fact]
    public void ASoftProjectileKillsAGuardThatIsNotSpinning()
    {
        StartRun();
        OnlyLeftThrows();
        Incoming("Pillow", 10);
        Do("wait 0.04");
        Assert.True(Game.player.isDeath());
        Assert.Equal(0, Data.coins);
    }

    [Fact]
    public void AHitKillsTheGuardInSlowMotionThenGameOverSavesTheBest()
    {
        StartRun();
        Game.addScore(3);
        Until(() => Game.player.isDeath());
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Contains("sound: death", Said);
        Assert.True(GameObject.FindObjectsOfType<particle2DtkScript>().Length > 0);
        int thrown = Projectiles().Length;
        Do("wait 0.8");
        Assert.True(Projectiles().Length <= thrown);
        Assert.False(Shown("GameOver"));
        Do("wait 2");
        Assert.Contains("sound: gameoverJatoh", Said);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(GameObject.FindObjectsOfType<particle2DtkScript>());
        Assert.True(Shown("GameOver"));
        Assert.Equal("3", GameObject.Find("GameOverBest").GetComponent<UnityEngine.UI.Text>().text);
        Program.Build(folder);
        Assert.Equal(3, Data.highScore);
    }

    [Fact]
    public void ResumeOfferYesWatchesAnAdAndTheRunGoesOn()
    {
        Data.gameOverReviveAdsCounter = 1;
        Die();
        Do("wait 1.2");
        Assert.True(Shown("ResumePopup"));
        Assert.False(Shown("ResumeYesButton"));
        Do("wait 1.8", "click ResumeYesButton");
        Assert.Contains("ad: rewardedVideo watched", Said);
        Assert.False(Game.player.isDeath());
        Assert.True(Game.getStartGame());
        Do("wait 4");
        Assert.NotEmpty(Projectiles());
    }

    [Fact]
    public void ResumeOfferNearTheBestScoreNoEndsTheRun()
    {
        Data.highScore = 3;
        Die();
        Do("wait 3", "click ResumeNoButton", "wait 1");
        Assert.True(Shown("GameOver"));
        Assert.False(Game.getStartGame());
    }

    [Fact]
    public void TheShieldTakesOneHitThenTheGuardBlinksForTwoSeconds()
    {
        Own(PowerupType.shield);
        StartRun();
        Assert.True(Shown("Barrier"));
        Assert.Equal(PowerupState.unlocked, Data.powerupStateDict[PowerupType.shield]);
        Until(() => !Shown("Barrier"));
        Assert.True(Game.player.isInvulnerable());
        Do("wait 1.8");
        Assert.True(Game.player.isInvulnerable());
        Do("wait 0.2");
        Assert.False(Game.player.isInvulnerable());
        Assert.False(Game.player.isDeath());
        Assert.Equal("", Game.getCurentPowerup());
    }

    [Fact]
    public void ReviveDarkensTheScreenTheSquidSwapsAFighterAndTheRunGoesOn()
    {
        Data.rank = 4;
        Own(PowerupType.revive);
        Die();
        Until(() => Shown("DarkFade"));
        Until(() => Shown("Ghost"));
        Until(() => !Game.player.isDeath());
        Do("wait 1");
        Assert.Contains("sound: cumi", Said);
        Assert.True(Game.getEnemyLeft().name == "bertha" || Game.getEnemyRight().name == "cebol");
        Assert.True(Game.getStartGame());
        Assert.Equal("", Game.getCurentPowerup());
        Assert.False(Shown("DarkFade"));
    }

    [Fact]
    public void ReviveSwapsNoFighterWhosepairIsLocked()
    {
        Own(PowerupType.revive);
        Die();
        Until(() => Shown("Ghost"));
        Do("wait 1.5");
        Assert.False(Game.player.isDeath());
        Assert.Equal("mea", Game.getEnemyLeft().name);
        Assert.Equal("biu", Game.getEnemyRight().name);
    }

    [Fact]
    public void AFullSuperMoveFiresTheLeftCutinAndALaserFor06Seconds()
    {
        Game.maxsp = 1;
        StartRun();
        Until(() => Shown("Laser(Clone)"));
        float fired = Time.time;
        Assert.True(Shown("CutinLeft") && Game.isLaser() && Game.isSuperMove());
        Until(() => !Shown("Laser(Clone)"));
        Assert.Equal(0.6f, Time.time - fired, 1);
        Do("wait 0.02");
        Assert.False(Shown("CutinLeft") || Game.isSuperMove());
    }

    [Fact]
    public void FiveJumpsInARunRaiseTheRankAndUnlockTheShield()
    {
        StartRun();
        Game.PauseGame();
        for (int i = 0; i < 5; i++)
        {
            Do("tap", "wait 1");
        }
        Assert.Equal(1, Data.rank);
        Assert.Contains("5 jumps", GameObject.Find("AchievementText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(PowerupState.unlocked, Data.powerupStateDict[PowerupType.shield]);
        Do("click AchievementClose");
        Assert.False(Shown("Achievement"));
    }

    [Fact]
    public void SoundsPlayUnlessSfxIsMuted()
    {
        StartRun();
        Do("tap");
        Assert.Contains("sound: click", Said);
        Assert.Contains("sound: jump", Said);
        Program.Build(folder);
        Do("click SoundButton");
        output.GetStringBuilder().Clear();
        StartRun();
        Do("tap");
        Assert.DoesNotContain("sound:", Said);
    }

    [Fact]
    public void ThePandaCrossesTheBackgroundEvery10To20Seconds()
    {
        Transform panda = GameObject.Find("Panda").transform;
        Do("wait 9.9");
        Assert.Equal(-375f, panda.position.x);
        Until(() => panda.position.x > -375, 10.2f);
        Until(() => panda.position.x == -375, 12.6f);
    }

    [Fact]
    public void GameOverShowsScoresSharesTheBestAndRetryStartsANewRun()
    {
        StartRun();
        Game.addScore(4);
        Until(() => Game.player.isDeath());
        Do("wait 3");
        Assert.True(Shown("DarkSlide"));
        Assert.Equal("4", GameObject.Find("GameOverScore").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(-150f, GameObject.Find("SharePanel").transform.position.y);
        Do("click ShareButton");
        Assert.Contains("share: My best score is 4!", Said);
        Do("click ShareCloseButton", "wait 0.3");
        Assert.Equal(-400f, GameObject.Find("SharePanel").transform.position.y);
        Do("click RetryButton");
        Assert.False(Shown("GameOver") || Shown("DarkSlide"));
        Assert.Equal(0, Game.scorenow);
        Assert.False(Game.player.isDeath());
        Until(() => Projectiles().Length > 0, 3);
    }

    [Fact]
    public void TheDarkLayerCallsItsActionAfterItsDelay()
    {
        DarkLayerController layer = Game.uiManager.darkLayer;
        int called = 0;
        layer.ShowFade(0.5f, 0.2f, () => called++, 1f);
        Do("wait 1.1");
        Assert.Equal(0, called);
        Assert.Equal(0.5f, layer.layerFade.color.a);
        Do("wait 0.2");
        Assert.Equal(1, called);
        layer.ShowSlideY(480f, 0f, 0.3f, () => called++, 0.5f);
        Do("wait 0.7");
        Assert.Equal(1, called);
        Assert.Equal(0f, layer.layerSlide.transform.localPosition.y);
        Do("wait 0.2");
        Assert.Equal(2, called);
        layer.Hide(DarkLayerController.AnimationType.Slide);
        Assert.False(Shown("DarkSlide"));
    }
}
