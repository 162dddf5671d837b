/*
 * Shop button for one character, whose data is looked up from the characterType set on the
 * component. The Set methods swap the idle sprite and replace the whole sprite state with just a
 * pressed sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopCharacterButtonController : UIShopButtonController
{
    public CharacterType characterType;
    public CharacterData characterData;
    public tk2dSpriteAnimator targetCharacter;

    public override void Init() {
        base.Init();

        // UIShopCharacterManager reads characterData for portrait and name sprites, so Init must
        // run before those reads.
        characterData = Library.characterLibrary.GetCharacter(characterType);
        button = GetComponent<Button>();
    }

    public void SetSelected()
    {
        SetButtonSprite(characterData.activeSprite, characterData.downSprite);
    }

    public void SetNotSelected()
    {
        SetButtonSprite(characterData.inactiveSprite, characterData.downSprite);
    }

    public void SetLocked()
    {
        SetButtonSprite(characterData.lockedSprite, null);
    }

    private void SetButtonSprite(Sprite unfocus, Sprite down) {
        button.image.sprite = unfocus;

        // Starting from a new SpriteState drops any other sprite transitions the button had.
        SpriteState ss = new SpriteState();
        ss.pressedSprite = down;
        button.spriteState = ss;
    }
}
