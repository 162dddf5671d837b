/*
 * Static shop catalogue holding one entry per character, powerup and background, each looked up by
 * its enum value. Every entry builds its sprites through Placeholder from the item name plus a
 * suffix. Library's static fields hold a single catalogue of each kind for the whole program.
 */
using UnityEngine;

// The game's shop data. Art is a blank placeholder sprite named after the item.
public class ShopItemData
{
    public int price;
    public int rankToUnlock;
    public Sprite activeSprite, downSprite, inactiveSprite, lockedSprite;

    /// <summary>
    /// Sprite names join the item name and a state, so beach gets beach_active, beach_down,
    /// beach_inactive and beach_locked.
    /// </summary>
    public ShopItemData(string name, int price, int rankToUnlock)
    {
        this.price = price;
        this.rankToUnlock = rankToUnlock;
        activeSprite = Library.Placeholder(name + "_active");
        downSprite = Library.Placeholder(name + "_down");
        inactiveSprite = Library.Placeholder(name + "_inactive");
        lockedSprite = Library.Placeholder(name + "_locked");
    }
}

public class CharacterData : ShopItemData
{
    public CharacterType characterType;
    public Sprite portraitSprite, nameSprite;

    public CharacterData(CharacterType characterType, int price, int rankToUnlock) : base(characterType.ToString(), price, rankToUnlock)
    {
        this.characterType = characterType;
        portraitSprite = Library.Placeholder(characterType + "_portrait");
        nameSprite = Library.Placeholder(characterType + "_name");
    }
}

public class PowerupData : ShopItemData
{
    public PowerupType powerupType;
    public int priceToUnlock;
    public string desc;
    public Sprite usedSprite;

    public PowerupData(PowerupType powerupType, int price, int priceToUnlock, int rankToUnlock, string desc) : base(powerupType.ToString(), price, rankToUnlock)
    {
        this.powerupType = powerupType;
        this.priceToUnlock = priceToUnlock;
        this.desc = desc;
        usedSprite = Library.Placeholder(powerupType + "_used");
    }
}

public class BackgroundData : ShopItemData
{
    public BackgroundType backgroundType;
    public Sprite flatImage;

    public BackgroundData(BackgroundType backgroundType, int price, int rankToUnlock) : base(backgroundType.ToString(), price, rankToUnlock)
    {
        this.backgroundType = backgroundType;
        // The flat image is named bg_ plus the type, such as bg_night, and UpdateBG shows it on
        // the game's background.
        flatImage = Library.Placeholder("bg_" + backgroundType);
    }
}

public class CharacterLibrary
{
    /// <summary>
    /// Ordered as CharacterType so that GetCharacter can index by enum value. mea and biu are free
    /// at rank 0, bertha costs 500 at rank 2, and cebol costs 500 at rank 4.
    /// </summary>
    private CharacterData[] characters =
    {
        new CharacterData(CharacterType.mea, 0, 0),
        new CharacterData(CharacterType.bertha, 500, 2),
        new CharacterData(CharacterType.biu, 0, 0),
        new CharacterData(CharacterType.cebol, 500, 4)
    };

    public CharacterData GetCharacter(CharacterType characterType)
    {
        // A value outside the enum's range throws IndexOutOfRangeException.
        return characters[(int)characterType];
    }
}

public class PowerupLibrary
{
    /// <summary>
    /// The arguments are price, priceToUnlock, rankToUnlock and the shop text, so shield has price
    /// 50, priceToUnlock 200 and rankToUnlock 1.
    /// </summary>
    private PowerupData[] powerups =
    {
        new PowerupData(PowerupType.shield, 50, 200, 1, "Shield: a barrier takes one hit for you."),
        new PowerupData(PowerupType.revive, 100, 300, 3, "Revive: get up once after a hit and play on."),
        new PowerupData(PowerupType.multiplier, 80, 400, 5, "Multiplier: each deflect gives 2 coins.")
    };

    public PowerupData GetPowerup(PowerupType powerupType)
    {
        return powerups[(int)powerupType];
    }
}

public class BackgroundLibrary
{
    /// <summary>
    /// city is free, beach costs 300 at rank 2, and night costs 600 at rank 6, the rank reached
    /// only after all six achievement goals.
    /// </summary>
    private BackgroundData[] backgrounds =
    {
        new BackgroundData(BackgroundType.city, 0, 0),
        new BackgroundData(BackgroundType.beach, 300, 2),
        new BackgroundData(BackgroundType.night, 600, 6)
    };

    public BackgroundData GetBackground(BackgroundType backgroundType)
    {
        return backgrounds[(int)backgroundType];
    }
}

public class Library
{
    public static CharacterLibrary characterLibrary = new CharacterLibrary();
    public static PowerupLibrary powerupLibrary = new PowerupLibrary();
    public static BackgroundLibrary backgroundLibrary = new BackgroundLibrary();

    public static Sprite Placeholder(string name)
    {
        // Each call makes a new Sprite carrying only the given name, so two calls with one name
        // give two separate objects.
        return new Sprite { name = name };
    }
}
