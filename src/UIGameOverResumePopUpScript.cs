/*
 * Offers a revive after game over. Show records that the popup was shown, fills in the saved high
 * score, and reveals the yes/no container after a 1.8 second delay. No ends the run through the
 * game controller. Yes requests a rewarded revive ad. Both buttons hide the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGameOverResumePopUpScript : MonoBehaviour
{
	[SerializeField] GameObject container;
    public Text highScoreText;
    public Button noButton;
    public Button yesButton;

    void Awake()
    {
        noButton.onClick.AddListener(NoButtonDown);
        yesButton.onClick.AddListener(YesButtonDown);
		container.SetActive(false);
    }

    public void Show()
    {
        GameControllerScript.Instance.hasShownGameOverResumePopup = true;
        gameObject.SetActive(true);
        // Hiding the container again makes every Show repeat the delay, even if an earlier call
        // revealed it.
        this.container.SetActive(false);
        highScoreText.text = SaveDataManager.data.highScore.ToString();
        StartCoroutine(DoShow());
    }

    IEnumerator DoShow()
    {
        yield return new WaitForSeconds(1.8f);
        container.SetActive(true);
    }

    void NoButtonDown()
    {
        GameControllerScript.Instance.resetSP();
        GameControllerScript.Instance.prepareGameOver();
        GameControllerScript.Instance.UnpauseGame();
        GameControllerScript.Instance.uiManager.PlaySound("click");
        gameObject.SetActive(false);
    }

    void YesButtonDown()
    {

        GameControllerScript.Instance.adManager.ShowRewardedAd(AdsScript.Reward.revive, null);
        GameControllerScript.Instance.uiManager.PlaySound("click");
        gameObject.SetActive(false);
    }
}
