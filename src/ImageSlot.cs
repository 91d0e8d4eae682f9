using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stat bar: the top value and the current value, each filled against the max value.
/// </summary>
public class ImageSlot : MonoBehaviour
{
    public Image topImage;
    public Image nowImage;
    private float maxValue = 1;

    public void Init(float max, float top)
    {
        maxValue = max;
        topImage.fillAmount = top / max;
    }

    public void FreshInfo(float now)
    {
        nowImage.fillAmount = now / maxValue;
    }
}
