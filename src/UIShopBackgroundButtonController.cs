/*
 * Drives one background's shop button. Init looks up the background data and paints the button
 * according to whether save data reports it as unlocked. SetSelected, SetNotSelected and SetLocked
 * then swap the idle sprite and reset the pressed sprite as the shop's selection changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopBackgroundButtonController : UIShopButtonController
{

    private BackgroundData data;
    public BackgroundData Data { get { return data; } }

    public void Init(BackgroundType backgroundType)
    {
        // The Button is fetched before base.Init, because base.Init registers the click listener
        // on this field.
        button = GetComponent<Button>();
        base.Init();

        data = Library.backgroundLibrary.GetBackground(backgroundType);

        InitSprite();
    }

    public void InitSprite()
    {
        BackgroundAvaibilityState backgroundState = SaveDataManager.data.backgroundAvaibilityDict[data.backgroundType];

        // SpriteState is a struct, so this copy is edited and written back once the branch has
        // run. Only the pressed or disabled sprite changes; the other sprites are kept.
        SpriteState spriteState = button.spriteState;

        if (SaveDataManager.data.CheckIfBackgroundUnlocked(data.backgroundType))
        {
            spriteState.pressedSprite = data.downSprite;
            button.image.sprite = data.inactiveSprite;
        }
        else
        {
            button.image.sprite = data.lockedSprite;
            spriteState.disabledSprite = data.lockedSprite;
        }
        button.spriteState = spriteState;
    }

    public void SetSelected()
    {
        SetButtonSprite(data.activeSprite, data.downSprite);
    }

    public void SetNotSelected()
    {
        SetButtonSprite(data.inactiveSprite, data.downSprite);
    }

    public void SetLocked()
    {
        SetButtonSprite(data.lockedSprite, null);
    }

    private void SetButtonSprite(Sprite unfocus, Sprite down)
    {
        button.image.sprite = unfocus;

        // A fresh SpriteState clears the highlighted and disabled sprites. A null pressed sprite,
        // as in SetLocked, means pressing shows no sprite swap.
        SpriteState ss = new SpriteState();
        ss.pressedSprite = down;
        button.spriteState = ss;
    }
}
