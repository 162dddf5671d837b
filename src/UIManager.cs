/*
 * Drives the title and game-over screens, the sound toggle and the shop purchase popup, all
 * through the shared SaveDataManager.data, so Load must have run before Start. Start wires every
 * button and gives the shop SaveDataManager.Save as its save step. Starting shows the tutorial
 * once before GameControllerScript starts play. A purchase takes two steps: ShowShopPopup stores
 * the item in fields, and the OK button later spends coins on that item, saves, and redraws the
 * coin display and shop buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public UIShopManager uiShopManager;
    public UIShopGemManager uiShopGemManager;
    public UIShopPopup uiShopPopup;
    public UIGameOverResumePopUpScript gameOverResumePopup;
    public TutorialController tutorial;
    public UIGlobalShareScript uiGlobalShare;
    public DarkLayerController darkLayer;
    public UIAchievementText achievementText;
    public GameObject cutinleft, cutinright;

    public GameObject titlePanel, gameOverPanel;
    public Button startButton, titleShopButton, soundButton;
    public Button retryButton, gameOverShopButton;
    public Text gameOverScoreText, gameOverHighScoreText;

    public AudioSource audioSource;
    public AudioClip clickSound, negativeSound;

    /// <summary>
    /// The pending purchase is kept here from ShowShopPopup until OK is pressed; only the last
    /// popup's item is kept.
    /// </summary>
    private UIShopPopupType popupType;
    private int popupPrice;
    private string popupId;

    void Start()
    {
        darkLayer.Init();
        uiShopManager.Init(SaveDataManager.Save);
        uiShopGemManager.Init();

        startButton.onClick.AddListener(StartGameButtonDown);
        titleShopButton.onClick.AddListener(OpenShop);
        soundButton.onClick.AddListener(SoundButtonDown);
        retryButton.onClick.AddListener(RetryGameButtonDown);
        gameOverShopButton.onClick.AddListener(OpenShop);
        uiShopPopup.okButton.onClick.AddListener(PopupOkButtonDown);
        uiShopPopup.cancelButton.onClick.AddListener(ClosePopup);
        achievementText.closeBtn.onClick.AddListener(() => achievementText.gameObject.SetActive(false));
    }

    public void PlaySound(string sound)
    {
        if (!GameControllerScript.Instance.getMuteSFX())
        {
            // Any name other than click plays negativeSound.
            audioSource.PlayOneShot(sound == "click" ? clickSound : negativeSound);
        }
    }

    void SoundButtonDown()
    {
        SaveDataManager.data.muteSFX = !SaveDataManager.data.muteSFX;
        SaveDataManager.Save();
        PlaySound("click");
    }

    public void StartGameButtonDown()
    {
        PlaySound("click");
        titlePanel.SetActive(false);
        if (SaveDataManager.data.tutorialShown)
        {
            GameControllerScript.Instance.startGame();
        }
        else
        {
            // The flag is saved before the tutorial is shown, so it never shows twice, even if the
            // game is left during the tutorial. startGame is handed to the tutorial as its
            // callback.
            SaveDataManager.data.tutorialShown = true;
            SaveDataManager.Save();
            tutorial.Show(GameControllerScript.Instance.startGame);
        }
    }

    public void RetryGameButtonDown()
    {
        PlaySound("click");
        gameOverPanel.SetActive(false);
        uiGlobalShare.Close();
        darkLayer.Hide(DarkLayerController.AnimationType.Slide);
        GameControllerScript.Instance.resetGame();
    }

    public void ShowGameOver()
    {
        // The scores and panel are set inside the callback given to ShowSlideY, so they show the
        // values at the moment the dark layer calls back, not at the moment of the call.
        darkLayer.ShowSlideY(480f, 0f, 0.3f, () =>
        {
            gameOverScoreText.text = GameControllerScript.Instance.scorenow.ToString();
            gameOverHighScoreText.text = SaveDataManager.data.highScore.ToString();
            gameOverPanel.SetActive(true);
            uiGlobalShare.Show();
        }, 0.5f);
    }

    public void ShowAchievement(string text)
    {
        achievementText.text.text = text;
        achievementText.gameObject.SetActive(true);
    }

    void OpenShop()
    {
        PlaySound("click");
        uiShopManager.Open();
    }

    public void OpenShopGem()
    {
        PlaySound("click");
        // from is shop when the shop panel is open, else title on the title screen, else game. The
        // shop check comes first.
        string from = uiShopManager.gameObject.activeSelf ? "shop" : GameControllerScript.Instance.isTitleScreen ? "title" : "game";
        uiShopGemManager.Open(from);
    }

    public void ShowShopPopup(UIShopPopupType type, int price, string id, string statusText, string descText, bool showPrice, bool showOkButton, bool showDescText)
    {
        popupType = type;
        popupPrice = price;
        popupId = id;

        // statusText goes to the popup's descText and descText goes to orText, which is shown only
        // when showDescText is true. The price is written even when it is hidden.
        uiShopPopup.descText.text = statusText;
        uiShopPopup.orText.text = descText;
        uiShopPopup.orText.gameObject.SetActive(showDescText);
        uiShopPopup.priceText.text = price.ToString();
        uiShopPopup.priceText.gameObject.SetActive(showPrice);
        uiShopPopup.okButton.gameObject.SetActive(showOkButton);
        uiShopPopup.gameObject.SetActive(true);
    }

    void PopupOkButtonDown()
    {
        SaveData data = SaveDataManager.data;
        // A purchase is refused only when coins are fewer than the price: 100 coins at a price of
        // 100 buys and leaves 0. On refusal nothing changes and the popup stays open.
        if (data.coins < popupPrice)
        {
            uiShopPopup.ShowCoinNotEnough(null);
            return;
        }
        data.coins -= popupPrice;
        switch (popupType)
        {
            case UIShopPopupType.character:
                // popupId must be the name of an enum member, since Enum.Parse throws on any other
                // string.
                data.boughtCharacters.Add((CharacterType)System.Enum.Parse(typeof(CharacterType), popupId));
                break;
            case UIShopPopupType.powerup:
                PowerupType powerupType = (PowerupType)System.Enum.Parse(typeof(PowerupType), popupId);
                // A locked powerup becomes unlocked and any other becomes bought, so two purchases
                // move it from locked to unlocked, then to bought.
                data.powerupStateDict[powerupType] = data.powerupStateDict[powerupType] == PowerupState.locked ? PowerupState.unlocked : PowerupState.bought;
                break;
            case UIShopPopupType.bg:
                data.backgroundAvaibilityDict[(BackgroundType)System.Enum.Parse(typeof(BackgroundType), popupId)] = BackgroundAvaibilityState.unlocked;
                break;
        }
        SaveDataManager.Save();
        // After saving, the coin count and every shop button set are redrawn so the purchase
        // shows.
        GameControllerScript.Instance.updateCoin();
        uiShopManager.uiShopPowerupAndBackgroundManager.RefreshPowerupButtons();
        uiShopManager.uiShopPowerupAndBackgroundManager.RefreshBackgroundButtons();
        uiShopManager.uiShopCharacterManager.UpdateCharacterLeftButtonSprite();
        uiShopManager.uiShopCharacterManager.UpdateCharacterRightButtonSprite();
        ClosePopup();
    }

    void ClosePopup()
    {
        PlaySound("click");
        uiShopPopup.gameObject.SetActive(false);
    }
}
