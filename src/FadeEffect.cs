using DG.Tweening;
using UnityEngine;

/// <summary>
/// A screen fade: after the delay it fades out, sends the method to the target, then fades in.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    public static void DoFade(float time, GameObject target, string method, float delay)
    {
        GameObject fade = new GameObject("FadeEffect");
        fade.AddComponent<FadeEffect>();
        DOVirtual.DelayedCall(delay + time / 2, () => target.SendMessage(method));
        Destroy(fade, delay + time);
    }
}
