/*
 * Slides a share panel between its starting anchored position and targetShowPosition over 0.2
 * seconds. The share button sends the saved high score as text through NativeShare.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class UIGlobalShareScript : MonoBehaviour
{
    public Button shareButton;
    public Button closeButton;
    Vector2 initPos;
    public Vector2 targetShowPosition;

    RectTransform rectTransform;
    // Use this for initialization
    void Awake()
    {
        shareButton.onClick.AddListener(ShareButtonDown);
        closeButton.onClick.AddListener(CloseButtonDown);

        rectTransform = GetComponent<RectTransform>();
        // Close returns the panel to this position, captured at Awake.
        initPos = rectTransform.anchoredPosition;
    }

    public void Show()
    {
        // Killing running tweens first lets Show and Close interrupt each other without
        // conflicting.
        rectTransform.DOKill();
        rectTransform.DOAnchorPos(targetShowPosition, 0.2f).SetEase(Ease.OutQuad);
    }

    public void Close()
    {
        rectTransform.DOKill();
        rectTransform.DOAnchorPos(initPos, 0.2f).SetEase(Ease.InQuad);
    }

    void ShareButtonDown()
    {
        new NativeShare().SetText("My best score is " + SaveDataManager.data.highScore + "!").Share();
    }

    void CloseButtonDown()
    {
        Close();
    }
}
