/*
 * Gem pack button. Init writes the gem count and price set on the component into its labels and
 * wires the click through the base class. The float price is appended directly after "$", so 0.99
 * prints "$0.99" and 1 prints "$1". The gem manager reads productId when buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopGemButtonController : UIShopButtonController
{
    public int numGem;
    public float price;

    public Text numGemText;
    public Text priceText;

    public IAPProductIdEnum productId;

    public override void Init()
    {
        numGemText.text = numGem.ToString();
        priceText.text = "$" + price;
        button = GetComponent<Button>();
        base.Init();
    }
}
