/*
 * Gem shop panel. Init hooks the close button and binds each gem button to GemButtonDown. Open
 * shows the panel, refreshes the coin display, pushes Close onto the back-key stack and sends an
 * "openGemShop" analytics event tagged with the caller's source. Close pops that back-key entry. A
 * gem button press asks IAPManager to buy the product id mapped from that button's productId.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class UIShopGemManager : MonoBehaviour
{
    public UnityEngine.UI.Button closeButton;

    public UIShopGemButtonController[] gemButtonList;

    public void Init()
    {
        closeButton.onClick.AddListener(Close);
        for (int i = gemButtonList.Length - 1; i >= 0; i--)
        {
            // A fresh local on each iteration gives each lambda its own button rather than the
            // last one.
            UIShopGemButtonController gemButton = gemButtonList[i];
            gemButton.Init();
            gemButton.AddButtonFuction(() =>
            {
                GemButtonDown(gemButton);
            });
        }
    }

    public void Open(string from)
    {
        gameObject.SetActive(true);
        GameControllerScript.Instance.updateCoin();
        // Close removes the last back-key action, so each Open has to be matched by one Close to
        // keep the stack aligned.
        GameControllerScript.Instance.AddBackKeyAction(Close, false);

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("from", from);
        Analytics.CustomEvent("openGemShop", parameters);
    }

    public void Close()
    {
        GameControllerScript.Instance.uiManager.PlaySound("click");
        gameObject.SetActive(false);
        GameControllerScript.Instance.RemoveLastBackKeyAction();
    }

    private void GemButtonDown(UIShopGemButtonController gemButton)
    {
        GameControllerScript.Instance.uiManager.PlaySound("click");

        PlayerPrefs.DeleteAll();

        //purchase 
        IAPManager.Instance.BuyProductID(IAPManager.GetProductIdString(gemButton.productId));
    }
}
