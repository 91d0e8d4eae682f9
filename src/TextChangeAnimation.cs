/*
 * ChangeNum records the start and target and enables the component; each Update moves the shown
 * number linearly toward the target, then disables itself and calls back once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts its Text from the number it shows to a new value over a short time.
/// </summary>
public class TextChangeAnimation : MonoBehaviour
{
    public float duration = 0.5f;
    private Text text;
    private int from;
    private int to;
    private float elapsed;
    private Action onDone;

    public void ChangeNum(int value, Action done)
    {
        text = GetComponent<Text>();
        // Text that is not an integer leaves from at 0.
        int.TryParse(text.text, out from);
        to = value;
        elapsed = 0;
        onDone = done;
        enabled = true;
    }

    void Update()
    {
        if (text == null)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = Math.Min(1, elapsed / duration);
        // From 0 to 100 over 0.5 seconds, 0.25 seconds in shows 50.
        text.text = string.Empty + (int)(from + (to - from) * t);
        if (t >= 1)
        {
            enabled = false;
            if (onDone != null)
            {
                onDone();
            }
        }
    }
}
