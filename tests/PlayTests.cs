using System.Globalization;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    [Fact]
    public void FirstStartShowsTheTutorialThenTheFightersThrow()
    {
        Do("tap", "click StartButton");
        // On the first start the tutorial holds the run: the earlier tap made no jump and the game
        // has not started.
        Assert.False(Guard.getJumpCount() > 0 || Game.getStartGame());
        Assert.True(Shown("Tutorial"));
        Do("click TutorialNext", "click TutorialNext", "click TutorialClose");
        Until(() => Projectiles().Length > 0, 3);
    }

    [Fact]
    public void TutorialPagesGoBothWaysAndCloseOnTheLast()
    {
        Do("click StartButton", "click TutorialNext");
        // One page forward shows Prev but not yet Close; two pages forward is the last page, which
        // has no Next.
        Assert.True(Shown("TutorialPrev") && !Shown("TutorialClose"));
        Do("click TutorialPrev", "click TutorialNext", "click TutorialNext");
        Assert.False(Shown("TutorialNext"));
        Do("click TutorialClose");
        Assert.False(Shown("Tutorial"));
    }

    /// <summary>
    /// Plays 100 frames of 0.02 s (2 s) and returns the highest y. The guard must be back at ground
    /// height -60.9 (one decimal place), so every measured jump has landed.
    /// </summary>
    float Peak(string command)
    {
        Do(command);
        float peak = -100;
        for (int i = 0; i < 100; i++)
        {
            Do("wait 0.02");
            peak = System.Math.Max(peak, Guard.transform.position.y);
        }
        Assert.Equal(-60.9f, Guard.transform.position.y, 1);
        return peak;
    }

    [Fact]
    public void ATapJumpsHoldingJumpsHigherAndTheGuardLands()
    {
        StartRun();
        // The guard still jumps while the game is paused, as the peaks below show.
        Game.PauseGame();
        float tap = Peak("tap");
        Assert.True(tap > 20);
        // With ',' as decimal separator, "hold 0.2" must still read as two tenths, so command
        // parsing must not depend on the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = ",", NumberGroupSeparator = "." } };
        Assert.True(Peak("hold 0.2") > tap + 50);
        // CurrentCulture belongs to the thread and would carry into later tests.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A tap at that point does not jump; the peak stays at ground height.
        Assert.Equal(-60.9f, Peak("tap -300 100"), 1);
    }

    [Fact]
    public void ATapInTheAirSpinKicksFrozenFor0425Seconds()
    {
        StartRun();
        Game.PauseGame();
        Do("tap", "tap");
        float y = Guard.transform.position.y;
        // At 0.38 s the kick is on, with the hit collider enabled and the height frozen. By 0.44 s
        // both have ended.
        Do("wait 0.38");
        Assert.True(Guard.hitcollider.enabled && y == Guard.transform.position.y);
        Do("wait 0.06");
        Assert.False(Guard.hitcollider.enabled || y == Guard.transform.position.y);
    }

    [Fact]
    public void DeflectingASoftProjectileGivesACoinAndTwoPoints()
    {
        StartRun();
        GameObject pillow = Incoming("Pillow", 70);
        Do("tap", "tap", "wait 0.1");
        // A destroyed Unity object compares to false, so this checks the pillow is gone.
        Assert.False(pillow);
        Assert.Equal(2, Game.scorenow);
        Assert.Equal("1", TextOf("Coins"));
        Assert.True(Shown("Coin(Clone)") && Shown("ParticleA(Clone)"));
        Do("wait 0.6");
        Assert.False(Shown("Coin(Clone)") || Shown("ParticleA(Clone)"));
    }

    [Fact]
    public void TheMultiplierDoublesTheCoinOfADeflect()
    {
        Own(PowerupType.multiplier);
        StartRun();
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
        GameObject ball = Incoming("VolleyBall", 70);
        Do("tap", "tap", "wait 0.1");
        // The ball survives and flies back with negative x velocity, and no coin is paid for it.
        Assert.True(ball && ball.GetComponent<Rigidbody>().velocity.x < 0);
        Assert.Equal(0, Data.coins);
    }

    [Fact]
    public void ASoftProjectileKillsAGuardThatIsNotSpinning()
    {
        StartRun();
        // Without a tap the guard is not spinning, so a pillow within 10 kills it in two frames.
        Incoming("Pillow", 10);
        Do("wait 0.04");
        Assert.True(Guard.isDeath());
    }

    [Fact]
    public void AHardProjectileKillsASpinningGuard()
    {
        StartRun();
        Incoming("Knife", 70);
        Do("tap", "tap", "wait 0.1");
        Assert.True(Guard.isDeath());
    }

    [Fact]
    public void AHitKillsTheGuardInSlowMotionThenGameOverSavesTheBest()
    {
        StartRun();
        Game.addScore(3);
        Until(() => Guard.isDeath());
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Contains("sound: death", Said);
        Assert.NotEmpty(GameObject.FindObjectsOfType<particle2DtkScript>());
        // No new throws after death; the count can only stay or fall.
        int thrown = Projectiles().Length;
        Do("wait 0.8");
        Assert.True(Projectiles().Length <= thrown);
        Do("wait 2");
        Assert.Contains("sound: gameoverJatoh", Said);
        Assert.False(Shown("ResumePopup"));
        Assert.Empty(GameObject.FindObjectsOfType<particle2DtkScript>());
        Assert.Equal("3", TextOf("GameOverBest"));
        // Rebuilding from the same folder reloads the save, so the best score reached disk.
        Program.Build(folder);
        Assert.Equal(3, Data.highScore);
    }

    [Fact]
    public void ResumeOfferYesWatchesAnAdAndTheRunGoesOn()
    {
        Data.gameOverReviveAdsCounter = 1;
        Die();
        Do("wait 1.2");
        // The offer shows by 1.2 s, but its Yes button only appears later, by 3 s.
        Assert.True(Shown("ResumePopup") && !Shown("ResumeYesButton"));
        Do("wait 1.8", "click ResumeYesButton");
        Assert.Contains("ad: rewardedVideo watched", Said);
        Assert.True(Game.getStartGame() && !Guard.isDeath());
        Until(() => Projectiles().Length > 0, 4);
    }

    [Fact]
    public void ResumeOfferNearTheBestScoreNoEndsTheRun()
    {
        Data.highScore = 3;
        Die();
        Do("wait 3", "click ResumeNoButton", "wait 1");
        Assert.True(Shown("GameOver") && !Game.getStartGame());
    }

    [Fact]
    public void TheShieldTakesOneHitThenTheGuardBlinksForTwoSeconds()
    {
        Own(PowerupType.shield);
        StartRun();
        // Starting the run spends the shield, so its state falls back from bought to unlocked.
        Assert.Equal(PowerupState.unlocked, Data.powerupStateDict[PowerupType.shield]);
        Until(() => !Shown("Barrier"));
        // After the barrier breaks, invulnerability lasts between 1.8 and 2 s.
        Do("wait 1.8");
        Assert.True(Guard.isInvulnerable());
        Do("wait 0.2");
        Assert.False(Guard.isInvulnerable() || Guard.isDeath());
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
        Until(() => !Guard.isDeath());
        Do("wait 1");
        Assert.Contains("sound: cumi", Said);
        // At rank 4 the squid may swap either side.
        Assert.True(Game.getEnemyLeft().name == "bertha" || Game.getEnemyRight().name == "cebol");
        Assert.True(Game.getStartGame() && !Shown("DarkFade"));
        Assert.Equal("", Game.getCurentPowerup());
    }

    [Fact]
    public void ReviveSwapsNoFighterWhosePairIsLocked()
    {
        Own(PowerupType.revive);
        Die();
        Until(() => Shown("Ghost"));
        Do("wait 1.5");
        Assert.False(Guard.isDeath());
        // At the default rank the swap partners are locked, so mea and biu stay, yet the guard
        // still revives.
        Assert.Equal("mea", Game.getEnemyLeft().name);
        Assert.Equal("biu", Game.getEnemyRight().name);
    }

    [Fact]
    public void AFullSuperMoveFiresTheLeftCutinAndALaserFor06Seconds()
    {
        // With a maximum of 1 the super meter fills at once.
        Game.maxsp = 1;
        StartRun();
        Until(() => Shown("Laser(Clone)"));
        float fired = Time.time;
        Assert.True(Shown("CutinLeft") && Game.isLaser() && Game.isSuperMove());
        Game.setWaitSuperRevive(true);
        Until(() => !Shown("Laser(Clone)"));
        Assert.Equal(0.6f, Time.time - fired, 1);
        // Smoke appears only a frame after the laser ends, when the cutin and super move end too.
        Assert.False(Shown("Smoke"));
        Do("wait 0.02");
        Assert.False(Shown("CutinLeft") || Game.isSuperMove());
        Assert.True(Shown("Smoke"));
    }

    [Fact]
    public void FiveJumpsInARunRaiseTheRankAndUnlockTheShield()
    {
        StartRun();
        Game.PauseGame();
        // Five separate jumps a second apart. The fifth raises the rank to 1, which unlocks the
        // shield.
        Do("tap", "wait 1", "tap", "wait 1", "tap", "wait 1", "tap", "wait 1", "tap");
        Assert.Equal(1, Data.rank);
        Assert.Contains("5 jumps", TextOf("AchievementText"));
        Assert.Equal(PowerupState.unlocked, Data.powerupStateDict[PowerupType.shield]);
        Do("click AchievementClose");
        Assert.False(Shown("Achievement"));
    }

    [Fact]
    public void SoundsPlayUnlessSfxIsMuted()
    {
        StartRun();
        Do("tap");
        Assert.Contains("sound: click\nsound: jump", Said);
        Program.Build(folder);
        Do("click SoundButton");
        // Drops the sounds of the first run so only the muted run is checked.
        output.GetStringBuilder().Clear();
        StartRun();
        Do("tap");
        Assert.DoesNotContain("sound:", Said);
    }

    [Fact]
    public void ThePandaCrossesTheBackgroundEvery10To20Seconds()
    {
        Transform panda = GameObject.Find("Panda").transform;
        // With seed 7 the panda rests at -375 for at least 9.9 s, leaves within 10.2 s more and
        // returns within 12.6 s after that.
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
        Until(() => Guard.isDeath());
        Do("wait 3");
        Assert.True(Shown("DarkSlide"));
        Assert.Equal("4", TextOf("GameOverScore"));
        Assert.Equal(-150f, GameObject.Find("SharePanel").transform.position.y);
        Do("click ShareButton", "click ShareCloseButton", "wait 0.3");
        Assert.Contains("share: My best score is 4!", Said);
        Assert.Equal(-400f, GameObject.Find("SharePanel").transform.position.y);
        Do("click RetryButton");
        Assert.False(Shown("GameOver") || Shown("DarkSlide") || Guard.isDeath());
        Assert.Equal(0, Game.scorenow);
        Until(() => Projectiles().Length > 0, 3);
    }

    [Fact]
    public void TheDarkLayerCallsItsActionAfterItsDelay()
    {
        DarkLayerController layer = Game.uiManager.darkLayer;
        int called = 0;
        // The alpha reaches 0.5 before the action runs, and the action runs between 1.1 and 1.3 s.
        layer.ShowFade(0.5f, 0.2f, () => called++, 1f);
        Do("wait 1.1");
        Assert.Equal(0.5f, layer.layerFade.color.a);
        Assert.Equal(0, called);
        Do("wait 0.2");
        Assert.Equal(1, called);
        // The slide reaches 0 by 0.7 s, and the action runs between 0.7 and 0.9 s.
        layer.ShowSlideY(480f, 0f, 0.3f, () => called++, 0.5f);
        Do("wait 0.7");
        Assert.Equal(1, called);
        Assert.Equal(0f, layer.layerSlide.transform.localPosition.y);
        Do("wait 0.2");
        Assert.Equal(2, called);
    }
}
