/*
 * Plays the shop flows by clicks and checks the outcome in the save data, on screen and in the
 * console output. The tests cover page switching, powerup, background and character unlocks, and
 * the pay-to-unlock popup. They also cover the gem store gated by the paid flag, persistence
 * across rebuilds from the same folder, and the rank and purchase unlock rules.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    [Fact]
    public void TheShopSwitchesPagesClosesByBackAndVsStartsARun()
    {
        Do("click ShopButton", "click CharacterShopButton");
        Assert.True(Shown("CharacterPage") && !Shown("PowerupPage"));
        Do("click PowerupShopButton", "back");
        Assert.False(Shown("Shop") || Shown("CharacterPage"));
        Do("click ShopButton", "click CharacterShopButton", "back", "click ShopButton");
        // After back, reopening the shop shows the powerup page, not the character page that was
        // last open.
        Assert.True(Shown("PowerupPage") && Shown("CharacterShopButton") && !Shown("CharacterPage"));
        Data.tutorialShown = true;
        Do("click ShopButton", "click VSButton");
        Assert.True(Game.getStartGame() && !Shown("Shop"));
        // No input is sent, so the run goes on until the guard dies.
        Until(() => Guard.isDeath());
        Do("wait 3", "click GameOverShopButton", "click ShopCloseButton");
        Assert.False(Shown("Shop"));
        Do("click GameOverShopButton", "click VSButton");
        // VS from the game-over shop starts a new run and clears the death state.
        Assert.False(Shown("GameOver") || Guard.isDeath());
        Assert.True(Game.getStartGame());
    }

    [Fact]
    public void APowerupIsUnlockedBoughtSelectedAndUsedByTheNextRun()
    {
        Data.coins = 1000;
        Do("click ShopButton", "click shield");
        Assert.Equal(Library.powerupLibrary.GetPowerup(PowerupType.shield).desc, TextOf("PowerupDesc"));
        Do("click UnlockButton");
        Assert.Equal("Unlocked at rank 1", TextOf("PopupDesc"));
        Do("click PopupOkButton");
        Assert.Equal(PowerupState.unlocked, Data.powerupStateDict[PowerupType.shield]);
        Assert.False(Data.CheckIfPowerupSelected());
        Do("click BuyButton", "click PopupOkButton");
        Assert.Equal(PowerupState.bought, Data.powerupStateDict[PowerupType.shield]);
        // 1000 coins less the price leaves 750, so the shield costs 250.
        Assert.Equal("750", TextOf("Coins"));
        Do("click shield");
        Assert.Equal((int)PowerupType.shield, Data.selectedPowerup);
        // Clicking a bought powerup selects it and swaps its icon to the used sprite.
        Assert.Equal("shield_used", SpriteOf("shield"));
        Data.tutorialShown = true;
        Do("click VSButton");
        Assert.True(Shown("Barrier"));
    }

    [Fact]
    public void AnUnlockedBackgroundIsShownALockedOneOpensThePopup()
    {
        Do("click ShopButton", "click beach");
        Assert.True(Shown("ShopPopup"));
        Assert.Equal("Unlocked at rank 2", TextOf("PopupDesc"));
        Do("click PopupCancelButton");
        Data.rank = 2;
        // Rank is raised and UnlockByRank called; after that the click sets the background instead
        // of opening the popup.
        Data.UnlockByRank();
        Do("click beach");
        Assert.False(Shown("ShopPopup"));
        Assert.Equal("bg_beach", SpriteOf("Background"));
    }

    [Fact]
    public void TheChosenFighterIsTheOneInTheRun()
    {
        Do("click ShopButton", "click CharacterShopButton", "click Bertha");
        Assert.True(Shown("ShopPopup") && Shown("mea"));
        Do("click PopupCancelButton");
        // Unlike the background test, only the rank is raised here, with no UnlockByRank call, and
        // the click still selects Bertha.
        Data.rank = 2;
        Do("click Bertha");
        Assert.Equal("bertha_portrait", SpriteOf("PortraitLeft"));
        Assert.Equal("bertha_idle", GameObject.Find("CharLeft").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.True(Shown("bertha") && !Shown("mea"));
        Assert.NotEqual(97, Game.uiManager.cutinleft.GetComponent<tk2dSprite>().spriteId);
        Data.tutorialShown = true;
        Do("click VSButton");
        Assert.Equal("bertha", Game.getEnemyLeft().name);
    }

    [Fact]
    public void ThePopupPaysToUnlockAndBlinksTheCoinsWhenTooFew()
    {
        // One coin short of the price: the later click at 500 coins drops the count to 0.
        Data.coins = 499;
        Do("click ShopButton", "click CharacterShopButton", "click Cebol", "click PopupOkButton");
        Assert.Contains("sound: negative", Said);
        int blinks = 0;
        // 40 steps of 0.02 seconds cover 0.8 seconds; a blink counts each change from hidden to
        // shown, and exactly three are expected.
        for (int i = 0; i < 40; i++)
        {
            bool shown = Shown("CoinCounter");
            Do("wait 0.02");
            blinks += !shown && Shown("CoinCounter") ? 1 : 0;
        }
        Assert.Equal(3, blinks);
        // The failed payment leaves cebol locked, and the popup stays open for the second click.
        Assert.False(Data.CheckIfCharacterUnlocked(CharacterType.cebol));
        Data.coins = 500;
        Do("click PopupOkButton");
        Assert.True(Data.CheckIfCharacterUnlocked(CharacterType.cebol));
        Assert.Equal("0", TextOf("Coins"));
        Assert.Equal("cebol_inactive", GameObject.Find("Cebol").GetComponent<Button>().image.sprite.name);
    }

    [Fact]
    public void TheGemShopAsksTheStoreWhichGrantsOnlyWhenPaid()
    {
        Do("click CoinPlus");
        Assert.Contains("analytics: openGemShop from=title", Said);
        Do("click GemPack");
        // Without the paid flag the store refuses, and the coin count stays at its starting 0.
        Assert.Contains("not paid", Said);
        Assert.Equal(0, Data.coins);
        UnityPurchasing.paid = true;
        Do("click GemPack");
        // One pack grants 500 coins.
        Assert.Equal(500, Data.coins);
        Do("click GemCloseButton", "click CoinPlus", "back");
        Assert.False(Shown("GemShop"));
        // Rebuilding from the same folder reloads the saved coins.
        Program.Build(folder);
        Assert.Equal(500, Data.coins);
    }

    [Fact]
    public void SavedDataStaysBetweenRunsOfTheProgram()
    {
        Data.rank = 2;
        Do("click ShopButton", "click CharacterShopButton", "click Bertha", "click ShopCloseButton");
        Game.addCoin(7);
        // Start is clicked without the tutorial flag set, and after the rebuild the flag reads
        // true.
        Do("click StartButton");
        Program.Build(folder);
        Assert.True(Data.tutorialShown);
        Assert.Equal(7, Data.coins);
        Assert.Equal(2, Data.rank);
        Assert.Equal("bertha", Data.selectedCharacterLeft);
        Assert.True(Shown("bertha"));
    }

    [Fact]
    public void ItemsUnlockByRankOrByPurchase()
    {
        // mea and biu are unlocked from the start; bertha needs a rank or a purchase.
        Assert.True(Data.CheckIfCharacterUnlocked(CharacterType.mea) && Data.CheckIfCharacterUnlocked(CharacterType.biu));
        Assert.False(Data.CheckIfCharacterUnlocked(CharacterType.bertha));
        // A purchase unlocks bertha without any change of rank.
        Data.boughtCharacters.Add(CharacterType.bertha);
        Assert.True(Data.CheckIfCharacterUnlocked(CharacterType.bertha));
        Assert.False(Data.CheckIfBackgroundUnlocked(BackgroundType.night));
        Data.rank = 6;
        // Rank 6 with UnlockByRank opens the night background, cebol and the multiplier powerup
        // together.
        Data.UnlockByRank();
        Assert.True(Data.CheckIfBackgroundUnlocked(BackgroundType.night) && Data.CheckIfCharacterUnlocked(CharacterType.cebol));
        Assert.Equal(PowerupState.unlocked, Data.powerupStateDict[PowerupType.multiplier]);
    }
}
