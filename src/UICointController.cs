/*
 * Opens the gem shop through the global UI manager when the plus button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICointController : MonoBehaviour
{

    public Button plusButton;

    // Use this for initialization
    public void Awake()
    {
        // An unassigned button is skipped.
        if (plusButton != null)
        {
            plusButton.onClick.AddListener(OnPointerClick);
        }
    }

    public void OnPointerClick()
    {
		GameControllerScript.Instance.uiManager.OpenShopGem ();
    }

}
