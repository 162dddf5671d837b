// Stand-in for DOTween (DG.Tweening): tweens of positions and colours advanced by the frame loop on scaled time, for running the game's scripts in a console host.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public delegate void TweenCallback();

/// <summary>
/// Only three eases exist here, where DOTween offers many more, so code using any other ease will
/// not compile against this stub.
/// </summary>
public enum Ease
{
    Linear,
    OutQuad,
    InQuad
}

public class Tween
{
    public object target;
    public float duration, elapsed;
    public Ease ease = Ease.OutQuad;
    public TweenCallback onComplete;
    internal System.Action<float> set;
}

public static class DOTween
{
    internal static List<Tween> tweens = new();

    /// <summary>
    /// Returns nothing and takes no complete flag, whereas DOTween.KillAll returns the number of
    /// tweens killed and can complete them first.
    /// </summary>
    public static void KillAll() => tweens.Clear();

    internal static Tween Add(object target, float duration, System.Action<float> set)
    {
        var t = new Tween { target = target, duration = duration, set = set };
        tweens.Add(t);
        return t;
    }

    internal static float L(float a, float b, float p) => p >= 1 ? b : a + (b - a) * p;

    internal static void Advance(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t))
            {
                continue;
            }
            if (t.target is Object o && !o)
            {
                tweens.Remove(t);
                continue;
            }
            t.elapsed += dt;
            float p = t.duration > 0 ? System.Math.Min(1, t.elapsed / t.duration) : 1;
            t.set(p >= 1 ? 1 : t.ease == Ease.OutQuad ? 1 - (1 - p) * (1 - p) : t.ease == Ease.InQuad ? p * p : p);
            if (p >= 1)
            {
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }
}

public static class ShortcutExtensions
{
    static Vector3 Y(Vector3 v, float y)
    {
        v.y = y;
        return v;
    }

    public static Tween DOLocalMoveY(this Transform t, float endValue, float duration)
    {
        float s = t.localPosition.y;
        return DOTween.Add(t, duration, p => t.localPosition = Y(t.localPosition, DOTween.L(s, endValue, p)));
    }

    public static Tween DOMoveY(this Transform t, float endValue, float duration)
    {
        float s = t.position.y;
        return DOTween.Add(t, duration, p => t.position = Y(t.position, DOTween.L(s, endValue, p)));
    }

    public static Tween DOColor(this Image i, Color endValue, float duration)
    {
        Color s = i.color, e = endValue;
        return DOTween.Add(i, duration, p => i.color = new Color(DOTween.L(s.r, e.r, p), DOTween.L(s.g, e.g, p), DOTween.L(s.b, e.b, p), DOTween.L(s.a, e.a, p)));
    }

    public static Tween DOAnchorPos(this RectTransform r, Vector2 endValue, float duration)
    {
        Vector2 s = r.anchoredPosition;
        return DOTween.Add(r, duration, p => r.anchoredPosition = new Vector2(DOTween.L(s.x, endValue.x, p), DOTween.L(s.y, endValue.y, p)));
    }

    public static void DOKill(this Component c) => DOTween.tweens.RemoveAll(t => t.target == c);

    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
    {
        t.onComplete = action;
        return t;
    }

    public static T SetEase<T>(this T t, Ease ease) where T : Tween
    {
        t.ease = ease;
        return t;
    }
}
