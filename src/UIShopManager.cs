/*
 * Top-level shop that switches between the power-up/background page and the character page. Init
 * prepares both pages, starts on the power-up page, wires the toggle, VS and close buttons, and
 * stores the closeAction that Close invokes. Open always resets to the power-up page and registers
 * the back key. Only one toggle button is visible at a time, and it always leads to the hidden
 * page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopManager : MonoBehaviour
{
    private enum State
    {
        powerup, character
    }

    private State state;

    public UIShopPowerupAndBackgroundManager uiShopPowerupAndBackgroundManager;
    public UIShopCharacterManager uiShopCharacterManager;

    public Button vsButton, closeButton;
    public Button characterShopButton, backgroundAndPowerupShopButton;

    private UnityEngine.Events.UnityAction closeAction;

    public void Init(UnityEngine.Events.UnityAction closeAction)
    {
        uiShopPowerupAndBackgroundManager.Init();
        uiShopCharacterManager.Init();

        UpdateState(State.powerup);
        characterShopButton.onClick.AddListener(ChangeShopButtonDown);
        backgroundAndPowerupShopButton.onClick.AddListener(ChangeShopButtonDown);
        vsButton.onClick.AddListener(VSButtonDown);
        closeButton.onClick.AddListener(CloseButtonDown);

        // closeAction is only used by Close, so storing it after UpdateState is enough.
        this.closeAction = closeAction;
    }

    public void Open()
    {
        gameObject.SetActive(true);

        // Each Open returns to the power-up page, whichever page was showing last.
        UpdateState(State.powerup);

        GameControllerScript.Instance.updateCoin();
        // The back key runs CloseButtonDown, which also pops this same entry.
        GameControllerScript.Instance.AddBackKeyAction(CloseButtonDown, false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        // Close hides the shop and runs the callback but leaves the back-key stack unchanged;
        // CloseButtonDown pops it.
        closeAction();

    }

    private void UpdateState(State state)
    {
        this.state = state;

        if (state == State.powerup)
        {
            uiShopPowerupAndBackgroundManager.Show();
            uiShopCharacterManager.Close();

            // Both toggle buttons call ChangeShopButtonDown, and only the one that leads to the
            // hidden page is shown.
            characterShopButton.gameObject.SetActive(true);
            backgroundAndPowerupShopButton.gameObject.SetActive(false);
        }
        else
        {
            uiShopPowerupAndBackgroundManager.Close();
            uiShopCharacterManager.Show();

            characterShopButton.gameObject.SetActive(false);
            backgroundAndPowerupShopButton.gameObject.SetActive(true);
        }
    }

    public void ChangeShopButtonDown()
    {
        if (state == State.powerup)
        {
            UpdateState(State.character);
        }
        else
        {
            UpdateState(State.powerup);
        }
        GameControllerScript.Instance.uiManager.PlaySound("click");
    }

    public void VSButtonDown()
    {
        Close();

        // After closing, a new game starts from the title screen; otherwise the current game is
        // retried.
        if (GameControllerScript.Instance.isTitleScreen)
        {
            GameControllerScript.Instance.uiManager.StartGameButtonDown();
        }
        else
        {
            GameControllerScript.Instance.uiManager.RetryGameButtonDown();
        }
    }

    public void CloseButtonDown()
    {
        Close();
        GameControllerScript.Instance.RemoveLastBackKeyAction();
    }
}
