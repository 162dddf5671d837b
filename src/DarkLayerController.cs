/*
 * Shows a dimming overlay in one of two ways, using DOTween: by tweening the alpha of a fade
 * image, or by sliding a second image vertically. Both show methods store an optional callback and
 * delay in shared fields. When the tween completes, ShowAnimationDone starts a coroutine that
 * waits that delay and then runs whichever callback was stored last. Hide only deactivates the
 * chosen image and leaves this controller's own GameObject active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DarkLayerController : MonoBehaviour
{
    public Image layerFade;
    public Image layerSlide;

    private System.Action showDoneAction;
    private float showCompleteActionDelay;

    public enum AnimationType
    {
        Fade, Slide
    }

    public void Init()
    {
        Debug.Log("test" + layerFade.transform.localPosition.y);
    }

    /// <summary>
    /// The slide image is snapped to startY before tweening, so every slide starts from the same
    /// spot. It then moves linearly over duration seconds, for example from startY -600 to endY 0
    /// in 0.3 s.
    /// </summary>
    public void ShowSlideY(float startY, float endY, float duration, System.Action showDoneAction = null, float showCompleteActionDelay = 0f)
    {
        gameObject.SetActive(true);
        layerSlide.gameObject.SetActive(true);
        Vector3 newPos = layerSlide.transform.localPosition;
        newPos.y = startY;
        layerSlide.transform.localPosition = newPos;

        layerSlide.transform.DOLocalMoveY(endY, duration)
            .OnComplete(ShowAnimationDone)
            .SetEase(Ease.Linear);

        // Both show methods share these fields, so a later Show call replaces the callback and
        // delay of an earlier one that is still running.
        this.showDoneAction = showDoneAction;
        this.showCompleteActionDelay = showCompleteActionDelay;
    }

    /// <summary>
    /// Only the alpha changes and the RGB of the current color is kept. With the default duration
    /// of 0, the new alpha is applied in a single tween step.
    /// </summary>
    public void ShowFade(float alpha, float transitionDuration = 0f, System.Action showDoneAction = null, float showCompleteActionDelay = 0f)
    {
        gameObject.SetActive(true);
        layerFade.gameObject.SetActive(true);
        Color newColor = layerFade.color;
        newColor.a = alpha;

        layerFade.DOColor(newColor, transitionDuration)
            .OnComplete(ShowAnimationDone)
            .SetEase(Ease.OutQuad);

        this.showDoneAction = showDoneAction;
        this.showCompleteActionDelay = showCompleteActionDelay;
    }

    private void ShowAnimationDone()
    {
        // Without a callback, no coroutine is started at all.
        if (showDoneAction != null)
        {
            StartCoroutine(DoShowCompleteActionDelay());
        }
    }

    private IEnumerator DoShowCompleteActionDelay()
    {
        // WaitForSeconds uses scaled time, so the delay does not advance while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(showCompleteActionDelay);

        showDoneAction();
    }

    public void Hide(AnimationType animationType)
    {
        switch (animationType)
        {
            case AnimationType.Fade:
                layerFade.gameObject.SetActive(false);
                break;
            case AnimationType.Slide:
                layerSlide.gameObject.SetActive(false);
                break;
        }
    }
}
