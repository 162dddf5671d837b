/*
 * Base for the shop buttons. Init routes the Button's click to ButtonDown, which invokes every
 * action combined through AddButtonFuction. Init reads the button field, so that field must
 * already hold a Button when Init runs.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UIShopButtonController : MonoBehaviour
{
    public Button button;

    public delegate void OnButtonClickDelegate();
    public OnButtonClickDelegate buttonClickDelegate;

    public virtual void Init()
    {
        button.onClick.AddListener(ButtonDown);
    }

    public void AddButtonFuction(OnButtonClickDelegate buttonAction, bool reset = true)
    {
        if (reset)
        {
            // Actions accumulate with +=, so adding the same action twice runs it twice on each
            // click.
            buttonClickDelegate += buttonAction;
        }
    }

    public void ButtonDown()
    {
        buttonClickDelegate();
    }
}
