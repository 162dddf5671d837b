/*
 * Shop popup holding text fields, buttons and coin images. ShowCoinNotEnough plays a negative
 * sound and starts a coroutine that blinks the coin HUD and then runs the given callback.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using System.Collections;

public class UIShopPopup : MonoBehaviour
{
    public TextMeshProUGUI descText;
    public TextMeshProUGUI orText;
    public TextMeshProUGUI priceText;

    public Button cancelButton;
    public Button okButton;
    public Button discountButton;

    public Image coin;
    public RectTransform coinContainer;
    public RectTransform coinHUD;

    public void ShowCoinNotEnough(System.Action completedAction)
    {
        GameControllerScript.Instance.uiManager.PlaySound("negative");
        StartCoroutine(DoAnimateCoinNotEnough(completedAction));
    }
 
    public IEnumerator DoAnimateCoinNotEnough(System.Action completedAction)
    {
        // Each of the three cycles waits 0.085 s, hides the HUD, waits again and shows it. That is
        // about 6 × 0.085 = 0.51 s in total, and the HUD ends up visible.
        float maxTimerFade = .085f;
        int fadeCounter = 3;
 
        Debug.Log("masuk");
        while(fadeCounter > 0)
        {
            yield return new WaitForSeconds(maxTimerFade);
            coinHUD.gameObject.SetActive(false);
            yield return new WaitForSeconds(maxTimerFade);
            coinHUD.gameObject.SetActive(true);
            fadeCounter--;
            Debug.Log(fadeCounter);
        }

        // The callback is optional; null simply ends the coroutine.
        if(completedAction != null)
            completedAction();
    }
 
    private IEnumerator DoAnimateHideCoin(float maxTimerFade = .2f)
    {
        // Adds up frame time until maxTimerFade (0.2 s by default) has passed, then hides the coin
        // HUD and leaves it hidden.
        float timerFade = 0f;
        while (timerFade < maxTimerFade)
        {
            timerFade += Time.deltaTime;
            yield return null;
        }
        coinHUD.gameObject.SetActive(false);
    }



}
