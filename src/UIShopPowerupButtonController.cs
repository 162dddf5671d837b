/*
 * Power-up shop button. Init loads the data for its type and writes the price label. InitSprite
 * paints the button from the saved state. SetSelectedOnShop and SetSelectedOnGame change only the
 * idle sprite, so they take effect when called after InitSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopPowerupButtonController : UIShopButtonController
{
    public Text priceText;

    private PowerupData data;
    public PowerupData Data { get { return data; } }

    public void Init(PowerupType powerupType)
    {
        // Unlike the background and gem buttons, this Init does not fetch the Button with
        // GetComponent, so the field must already be assigned.
        base.Init();

        data = Library.powerupLibrary.GetPowerup(powerupType);
        priceText.text = data.price.ToString();
    }

    public void InitSprite()
    {
        PowerupState powerupState = SaveDataManager.data.powerupStateDict[data.powerupType];
        // The current sprite state is copied and written back afterwards. Locked sets only the
        // disabled sprite and the other states set only the pressed sprite, so values from earlier
        // calls remain.
        SpriteState spriteState = button.spriteState;

        switch (powerupState)
        {
            case PowerupState.locked:
                button.image.sprite = data.lockedSprite;
                spriteState.disabledSprite = data.lockedSprite;
                break;

            case PowerupState.unlocked:
                spriteState.pressedSprite = data.downSprite;
                button.image.sprite = data.inactiveSprite;
                break;

            case PowerupState.bought:
                // A bought power-up shows its active sprite even when it is not highlighted.
                button.image.sprite = data.activeSprite;
                spriteState.pressedSprite = data.downSprite;
                break;
        }

        button.spriteState = spriteState;
    }

    public void SetSelectedOnShop()
    {
        button.image.sprite = data.activeSprite;
    }

    public void SetSelectedOnGame()
    {
        button.image.sprite = data.usedSprite;
    }
}
