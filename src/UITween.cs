using DG.Tweening;
using UnityEngine;

/// <summary>
/// A named panel that is shown or hidden over a short time. The static calls reach every panel of
/// that name in the scene, active or not; a name with no panel does nothing.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float duration = 0.3f;
    private float tweenEnd;

    static UITween[] Find(string name)
    {
        return System.Array.FindAll(FindObjectsOfType<UITween>(true), t => t.tweenName == name);
    }

    public static void ShowTween(string name)
    {
        foreach (UITween t in Find(name))
        {
            DOTween.Kill(t);
            t.gameObject.SetActive(true);
            t.tweenEnd = Time.time + t.duration;
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween t in Find(name))
        {
            DOTween.Kill(t);
            t.tweenEnd = Time.time + t.duration;
            DOVirtual.DelayedCall(t.duration, () => t.gameObject.SetActive(false)).SetId(t);
        }
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween t in Find(name))
        {
            DOTween.Kill(t);
            t.gameObject.SetActive(false);
        }
    }

    public static void SetTweenTarget(string name)
    {
        foreach (UITween t in Find(name))
        {
            DOTween.Kill(t);
            t.gameObject.SetActive(true);
        }
    }

    public static bool GetIsTweening(string name)
    {
        return System.Array.Exists(Find(name), t => Time.time < t.tweenEnd);
    }
}
