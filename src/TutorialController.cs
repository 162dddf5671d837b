/*
 * Pages through the tutorial_img sprites on this object's Image: prev and next step an index, and
 * close appears once the last page is reached. Show restarts at the first page and stores a
 * callback that CloseBtnDown runs after hiding the panel. Each page change slides the panel up
 * from y -10 to 0 over a quarter second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;

public class TutorialController : MonoBehaviour
{
    public Button prevBtn;
    public Button nextBtn;
    public Button closeBtn;
    public Sprite[] tutorial_img;
    Image image;
    int tutoridx;
    Action closeAction;
    void Awake()
    {
        image = GetComponent<Image>();
        prevBtn.onClick.AddListener(PrevBtnDown);
        nextBtn.onClick.AddListener(NextBtnDown);
        closeBtn.onClick.AddListener(CloseBtnDown);
    }

    public void Show(Action closeAction)
    {
        gameObject.SetActive(true);
        // Hiding close here means it shows only after reaching the last page, and stepping back
        // later leaves it visible.
        tutoridx = 0;
        closeBtn.gameObject.SetActive(false);
        UpdateTutorial();
        this.closeAction = closeAction;
    }

    public void PrevBtnDown()
    {
        if (tutoridx > 0)
        {
            tutoridx--;
            UpdateTutorial();
            GameControllerScript.Instance.uiManager.PlaySound("click");
        }
    }

    public void NextBtnDown()
    {
        // Presses past either end are ignored and play no click sound.
        if (tutoridx < tutorial_img.Length - 1)
        {
            tutoridx++;
            UpdateTutorial();
            GameControllerScript.Instance.uiManager.PlaySound("click");
        }
    }

    public void CloseBtnDown()
    {
        gameObject.SetActive(false);
        GameControllerScript.Instance.uiManager.PlaySound("click");
        if (closeAction != null)
        {
            closeAction();
        }

    }

    void UpdateTutorial()
    {
        image.sprite = tutorial_img[tutoridx];
        if (tutoridx == 0)
        {
            prevBtn.gameObject.SetActive(false);
        }
        else
        {
            prevBtn.gameObject.SetActive(true);
        }

        // With a single sprite, page 0 is also the last, so prev and next hide and close shows at
        // once.
        if (tutoridx == tutorial_img.Length - 1)
        {
            nextBtn.gameObject.SetActive(false);
            closeBtn.gameObject.SetActive(true);
        }
        else
        {
            nextBtn.gameObject.SetActive(true);
        }
        // This is a world-space position, reset before every tween so each page replays the slide.
        transform.position = new Vector3(0, -10, 0);
        transform.DOMoveY(0, .25f);
    }
}
