/// <summary>
/// Enumerations whose numeric values index the fighters array, the library arrays and the shop
/// button lists, so their order matters.
/// </summary>
public enum CharacterType
{
    mea, bertha, biu, cebol
}

public enum PowerupType
{
    shield, revive, multiplier
}

public enum PowerupState
{
    locked, unlocked, bought
}

public enum BackgroundType
{
    city, beach, night
}

public enum BackgroundAvaibilityState
{
    locked, unlocked
}

public enum UIShopPopupType
{
    character, powerup, bg
}

public enum IAPProductIdEnum
{
    gemPack
}
