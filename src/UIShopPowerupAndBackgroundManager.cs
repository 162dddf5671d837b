/*
 * Shop page for power-ups and backgrounds. Init creates one button per enum index and binds its
 * clicks. Show loads the saved power-up and background and redraws both rows. selectedPowerupType
 * is the shop's nullable highlight and can differ from the saved selectedPowerup, which changes
 * only when a bought power-up is clicked; RefreshPowerupButtons marks both. The buy and unlock
 * buttons open a popup for the highlighted power-up. A locked background opens a purchase popup,
 * and any other background is applied at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopPowerupAndBackgroundManager : MonoBehaviour
{
    public UIShopPowerupButtonController[] powerupButtonList;
    public Text powerupDescText;

    public PowerupType? selectedPowerupType;
    public BackgroundType selectedBackgroundType;

    public Image uiBackground;

    public Button powerupBuyButton;
    public Button powerupUnlockButton;

    public Image powerupArrowSelected;

    public UIShopBackgroundButtonController[] backgroundButtonList;

    public void Init()
    {
        for (int i = powerupButtonList.Length - 1; i >= 0; i--)
        {
            // A new local on each iteration so that every lambda captures its own button.
            UIShopPowerupButtonController powerupButton = powerupButtonList[i];
            // The list index is cast to PowerupType, so powerupButtonList must follow the enum
            // order. The same holds for backgrounds at 719 and for the index lookups at 764, 796
            // and 816.
            powerupButton.Init((PowerupType)i);
            powerupButton.AddButtonFuction(() =>
            {
                PowerupButtonDown(powerupButton);
            });
        }

        powerupBuyButton.onClick.AddListener(PowerupBuyButtonDown);
        powerupUnlockButton.onClick.AddListener(PowerupUnlockButtonDown);


        for (int i = backgroundButtonList.Length - 1; i >= 0; i--)
        {
            UIShopBackgroundButtonController backgroundButton = backgroundButtonList[i];
            backgroundButton.Init((BackgroundType)i);
            backgroundButton.AddButtonFuction(() =>
            {
                BackgroundButtonDown(backgroundButton);
            });
        }
    }

    public void Show()
    {
        // When no power-up is saved, the highlight is cleared and the description is left empty.
        if (SaveDataManager.data.CheckIfPowerupSelected())
        {
            selectedPowerupType = (PowerupType)SaveDataManager.data.selectedPowerup;
            powerupDescText.text = GetSelectedPowerupData().desc;
        }
        else
        {
            selectedPowerupType = null;
            powerupDescText.text = string.Empty; 
        }

        selectedBackgroundType = SaveDataManager.data.SelectedBackground;

        RefreshPowerupButtons();
        RefreshBackgroundButtons();
        // This runs after the refresh, so any buy or unlock button the refresh showed for the
        // saved choice is hidden again when the page opens.
        HidePowerupBuyAndUnlockButton();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void RefreshPowerupButtons()
    {
        UIShopPowerupButtonController powerup;
        // InitSprite first resets every button to its state sprite; the highlight and in-game
        // marks are then layered on top.
        for (int i = powerupButtonList.Length - 1; i >= 0; i--)
        {
            powerup = powerupButtonList[i];
            powerup.InitSprite();
        }

        if (selectedPowerupType != null)
        {
            powerup = powerupButtonList[(int)selectedPowerupType];
            PowerupState state = SaveDataManager.data.powerupStateDict[(PowerupType)selectedPowerupType];
            // A locked power-up keeps its locked sprite even when highlighted, but it still gets
            // the unlock button and the arrow.
            if(state != PowerupState.locked)
            {
                powerup.SetSelectedOnShop();
            }

            if(state == PowerupState.bought)
            {
                HidePowerupBuyAndUnlockButton();
            }
            else if (state == PowerupState.unlocked)
            {
                ShowPowerupBuyButton();
            }
            else if (state == PowerupState.locked)
            {
                ShowPowerupUnlockButton();
            }
            
            powerupArrowSelected.gameObject.SetActive(true);
            // The arrow keeps its own y and z and takes only the x of the highlighted button.
            Vector3 newpos = powerupArrowSelected.transform.position;
            newpos.x = powerup.transform.position.x ;
            powerupArrowSelected.transform.position = newpos;
        }
        else
        {
            powerupArrowSelected.gameObject.SetActive(false);
        }

        // The in-game mark is applied last. So if the highlight and the saved power-up are the
        // same, say index 2, SetSelectedOnShop sets the active sprite and SetSelectedOnGame then
        // replaces it with the used sprite.
        if (SaveDataManager.data.CheckIfPowerupSelected())
        {
            powerupButtonList[SaveDataManager.data.selectedPowerup].SetSelectedOnGame();
        }
    }

    public void RefreshBackgroundButtons()
    {
        for (int i = backgroundButtonList.Length - 1; i >= 0; i--)
        {
            UIShopBackgroundButtonController backgroundButton = backgroundButtonList[i];
            backgroundButton.InitSprite();
            if (SaveDataManager.data.CheckIfBackgroundUnlocked(backgroundButton.Data.backgroundType))
            {
                backgroundButton.SetNotSelected();
            }
            else
            {
                backgroundButton.SetLocked();
            }
        }

        // The saved background's index picks the button to select, and its flat image becomes the
        // page background.
        backgroundButtonList[(int)SaveDataManager.data.SelectedBackground].SetSelected();
        uiBackground.sprite = Library.backgroundLibrary.GetBackground(SaveDataManager.data.SelectedBackground).flatImage;
    }

    void PowerupButtonDown(UIShopPowerupButtonController powerupButton)
    {
        PowerupState powerupState = SaveDataManager.data.powerupStateDict[powerupButton.Data.powerupType];
        PowerupData powerupData = Library.powerupLibrary.GetPowerup(powerupButton.Data.powerupType);

        // The highlight moves on any click, even on a locked power-up. Only a bought one also
        // becomes the saved selection, at 835.
        selectedPowerupType = powerupButton.Data.powerupType;

        switch (powerupState)
        {
            case PowerupState.locked:
                //Do not do anything when locked
                break;
            case PowerupState.unlocked:
                break;
            case PowerupState.bought:
                SaveDataManager.data.selectedPowerup = (int)powerupData.powerupType;
                break;
        }

        // The description and buttons are redrawn for every state, including locked.
        powerupDescText.text = powerupData.desc;
        RefreshPowerupButtons();
        GameControllerScript.Instance.uiManager.PlaySound("click");
    }

    public void ShowPowerupBuyButton()
    {
        powerupBuyButton.gameObject.SetActive(true);
        powerupUnlockButton.gameObject.SetActive(false);
    }

    public void ShowPowerupUnlockButton()
    {
        powerupBuyButton.gameObject.SetActive(false);
        powerupUnlockButton.gameObject.SetActive(true);
    }

    public void HidePowerupBuyAndUnlockButton()
    {
        powerupUnlockButton.gameObject.SetActive(false);
        powerupBuyButton.gameObject.SetActive(false);
    }

    public void PowerupBuyButtonDown()
    {
        PowerupData powerupData = GetSelectedPowerupData();

        GameControllerScript.Instance.uiManager.PlaySound("click");
        // The buy popup receives the price, the enum name as its id and the description. The
        // unlock popup at 875 receives the unlock price and the rank texts instead.
        GameControllerScript.Instance.uiManager.ShowShopPopup(UIShopPopupType.powerup, powerupData.price, powerupData.powerupType.ToString(), powerupData.desc, string.Empty, true, true, false);
    }

    public void PowerupUnlockButtonDown()
    {
        PowerupData powerupData = GetSelectedPowerupData();

        GameControllerScript.Instance.uiManager.PlaySound("click");
        GameControllerScript.Instance.uiManager.ShowShopPopup(UIShopPopupType.powerup, powerupData.priceToUnlock, powerupData.powerupType.ToString(), "Unlocked at rank " + powerupData.rankToUnlock, "Unlock for " + powerupData.priceToUnlock, false, true, true);
    }

    void BackgroundButtonDown(UIShopBackgroundButtonController backgroundButton)
    {
        // A locked background opens the unlock popup. Any other state saves the choice, updates
        // the game background and redraws the row.
        BackgroundAvaibilityState backgroundState = SaveDataManager.data.backgroundAvaibilityDict[backgroundButton.Data.backgroundType];
        selectedBackgroundType = backgroundButton.Data.backgroundType;

        switch (backgroundState)
        {
            case BackgroundAvaibilityState.locked:
                
                string statusText = "Unlocked at rank " + backgroundButton.Data.rankToUnlock.ToString();
                string descText = "Unlock for " + backgroundButton.Data.price.ToString();
                GameControllerScript.Instance.uiManager.ShowShopPopup(UIShopPopupType.bg, backgroundButton.Data.price, backgroundButton.Data.backgroundType.ToString(), statusText, descText, false, true, true);
                break;
            default:
                SaveDataManager.data.SetSelectedBackground(backgroundButton.Data.backgroundType);
                GameControllerScript.Instance.UpdateBG();
                RefreshBackgroundButtons();
                break;
        }
        GameControllerScript.Instance.uiManager.PlaySound("click");
    }

    /// <summary>
    /// Returns null when nothing is highlighted. The buy and unlock buttons are shown only by
    /// RefreshPowerupButtons inside its non-null branch.
    /// </summary>
    public PowerupData GetSelectedPowerupData()
    {
        if (selectedPowerupType == null)
            return null;
        else
            return Library.powerupLibrary.GetPowerup((PowerupType)selectedPowerupType);
    }
}
