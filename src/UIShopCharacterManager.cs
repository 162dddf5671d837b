/*
 * Character page of the shop, with two slots. The left slot takes the ids "mea" or "bertha" and
 * the right slot takes "biu" or "cebol". Init prepares the four buttons, binds each to
 * SelectCharLeft or SelectCharRight with its id, and then draws both slots from save data. Picking
 * an unlocked character saves its id, plays its animation, slides the portrait in and redraws the
 * slot; picking a locked one opens a purchase popup instead. The Update methods rebuild the button
 * sprites, portrait and name from the saved selectedCharacterLeft and selectedCharacterRight.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopCharacterManager : MonoBehaviour
{
    public tk2dSpriteAnimator charLeftAnimated, charRightAnimated;
    public UIShopCharacterButtonController charMeaButton, charBerthaButton, charBiuButton, charCebolButton;
    public Image charPortraitLeft, charPortraitRight;
    public Image charNameLeft, charNameRight;

    public void Init()
    {
        // The buttons are initialised first, so their characterData is filled before the Update
        // calls below read it.
        charMeaButton.Init();
        charBerthaButton.Init();
        charBiuButton.Init();
        charCebolButton.Init();

        charMeaButton.AddButtonFuction(() =>
        {
            SelectCharLeft("mea");
        });

        charBerthaButton.AddButtonFuction(() =>
        {
            SelectCharLeft("bertha");
        });

        charBiuButton.AddButtonFuction(() =>
        {
            SelectCharRight("biu");
        });

        charCebolButton.AddButtonFuction(() =>
        {
            SelectCharRight("cebol");
        });

        UpdateCharacterLeftButtonSprite();
        UpdateCharacterRightButtonSprite();
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Every open replays the portrait slide-in for both slots.
        AnimateCharLeft();
        AnimateCharRight();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void UpdateCharacterLeftButtonSprite()
    {
        // The first left character is always drawn as available; only the second is checked
        // against save data.
        charMeaButton.SetNotSelected();

        if (SaveDataManager.data.CheckIfCharacterUnlocked(CharacterType.bertha))
        {
            charBerthaButton.SetNotSelected();
        }
        else
        {
            charBerthaButton.SetLocked();
        }

        UIShopCharacterButtonController selectedCharButton = null;

        // Maps the saved left id to its button. The id must be "mea" or "bertha", because the
        // result is used below without a null check.
        switch (SaveDataManager.data.selectedCharacterLeft)
        {
            case "mea":
                selectedCharButton = charMeaButton;
                break;
            case "bertha":
                selectedCharButton = charBerthaButton;
                break;
        }
        selectedCharButton.SetSelected();

        charPortraitLeft.sprite = selectedCharButton.characterData.portraitSprite;
        charNameLeft.sprite = selectedCharButton.characterData.nameSprite;

        // The name and portrait are resized after their sprites change, so each image matches its
        // new sprite.
        SetImageToCorrectSize(charNameLeft);
        SetImageToCorrectSize(charPortraitLeft);
    }

    public void UpdateCharacterRightButtonSprite()
    {
        charBiuButton.SetNotSelected();

        if (SaveDataManager.data.CheckIfCharacterUnlocked(CharacterType.cebol))
        {
            charCebolButton.SetNotSelected();
        }
        else
        {
            charCebolButton.SetLocked();
        }

        UIShopCharacterButtonController selectedCharButton = null;
        switch (SaveDataManager.data.selectedCharacterRight)
        {
            case "biu":
                selectedCharButton = charBiuButton;
                break;
            case "cebol":
                selectedCharButton = charCebolButton;
                break;
        }
        selectedCharButton.SetSelected();

        charPortraitRight.sprite = selectedCharButton.characterData.portraitSprite;
        charNameRight.sprite = selectedCharButton.characterData.nameSprite;

        SetImageToCorrectSize(charNameRight);
        SetImageToCorrectSize(charPortraitRight);
    }

    public void SelectCharLeft(string charid)
    {
        // showPopup stays true when nothing was selected, that is, for a locked character or an
        // unmatched id. When it is false, the choice is committed below.
        bool showPopup = true;

        if (charid == "mea")
        {
            charPortraitLeft.sprite = charMeaButton.characterData.portraitSprite;
            // Sets a fixed sprite id on the left cut-in sprite for this character.
            GameControllerScript.Instance.uiManager.cutinleft.GetComponent<tk2dSprite>().spriteId = 97;
            showPopup = false;
        }
        else if (charid == "bertha")
        {
            if (SaveDataManager.data.CheckIfCharacterUnlocked(CharacterType.bertha))
            {
                charPortraitLeft.sprite = charBerthaButton.characterData.portraitSprite;
                
                GameControllerScript.Instance.uiManager.cutinleft.GetComponent<tk2dSprite>().spriteId = 302;
				showPopup = false;
            }
            else
            {
                // The popup texts are built from the character data; for example, rank 5 and price
                // 300 give "Unlocked at rank 5" and "Unlock for 300".
                string statusText = "Unlocked at rank " + charBerthaButton.characterData.rankToUnlock.ToString();
                string descText = "Unlock for " + charBerthaButton.characterData.price.ToString();
                GameControllerScript.Instance.uiManager.ShowShopPopup(UIShopPopupType.character, charBerthaButton.characterData.price, charid, statusText, descText, false, true, true);
            }
        }

        if(showPopup == false)
        {
            // The id is saved before UpdateCharacterLeftButtonSprite runs at the end, so that
            // redraw highlights the new choice.
            SaveDataManager.data.selectedCharacterLeft = charid;
            // The animation clip is taken from the default clip of the character object that
            // enableChar returns for this id.
            charLeftAnimated.Play(GameControllerScript.Instance.enableChar(charid).GetComponent<tk2dSpriteAnimator>().DefaultClip);
            AnimateCharLeft();
            GameControllerScript.Instance.uiManager.PlaySound("click");
        }

        // This runs on both paths, so a locked pick still redraws the buttons around the current
        // saved choice.
        UpdateCharacterLeftButtonSprite();
    }

    void AnimateCharLeft()
    {
        // The portrait is placed at world x -250 and tweened to x -200 over 0.15 s, a 50-unit
        // slide to the right; y is kept.
        charPortraitLeft.transform.position = new Vector2(-250, charPortraitLeft.transform.position.y);
        iTween.MoveTo(charPortraitLeft.gameObject, iTween.Hash("x", -200, "time", .15f, "easetype", "linear"));
    }

    public void SelectCharRight(string charid)
    {
        bool showPopup = true;

        if (charid == "biu")
        {
            charPortraitRight.sprite = charBiuButton.characterData.portraitSprite;
            GameControllerScript.Instance.uiManager.cutinright.GetComponent<tk2dSprite>().spriteId = 108;
            showPopup = false;
        }
        // This is a separate if rather than else-if, but the ids are distinct, so at most one
        // branch runs.
        if (charid == "cebol")
        {
            if (SaveDataManager.data.CheckIfCharacterUnlocked(CharacterType.cebol))
            {
                charPortraitRight.sprite = charCebolButton.characterData.portraitSprite;
				
                GameControllerScript.Instance.uiManager.cutinright.GetComponent<tk2dSprite>().spriteId = 303;
				showPopup = false;
            }
            else
            {
                string statusText = "Unlocked at rank " + charCebolButton.characterData.rankToUnlock.ToString();
                string descText = "Unlock for " + charCebolButton.characterData.price.ToString();
                GameControllerScript.Instance.uiManager.ShowShopPopup(UIShopPopupType.character, charCebolButton.characterData.price, charid, statusText, descText, false, true, true);
            }
        }

        if (showPopup == false)
        {
            SaveDataManager.data.selectedCharacterRight = charid;
            charRightAnimated.Play(GameControllerScript.Instance.enableChar(charid).GetComponent<tk2dSpriteAnimator>().DefaultClip);
            AnimateCharRight();
            GameControllerScript.Instance.uiManager.PlaySound("click");
        }

        UpdateCharacterRightButtonSprite();
    }

    void AnimateCharRight()
    {
        // The right portrait starts at x 260 and moves to x 240 in 0.15 s, a 20-unit slide to the
        // left.
        charPortraitRight.transform.position = new Vector2(260, charPortraitRight.transform.position.y);
        iTween.MoveTo(charPortraitRight.gameObject, iTween.Hash("x", 240, "time", .15f, "easetype", "linear"));
    }

    private void SetImageToCorrectSize(Image image)
    {
        // SetNativeSize sizes the rect from the sprite, and each axis is then multiplied by 100;
        // for example, 1.28 × 0.64 becomes 128 × 64.
        image.SetNativeSize();

        Vector3 sizeDelta = image.rectTransform.sizeDelta;
        sizeDelta.x = sizeDelta.x * 100;
        sizeDelta.y = sizeDelta.y * 100;
        image.rectTransform.sizeDelta = sizeDelta;
    }
}
