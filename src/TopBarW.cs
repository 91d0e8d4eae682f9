using milaTor.Widget;
using UnityEngine;

/// <summary>
/// The garage's top bar.
/// </summary>
public class TopBarW : MonoBehaviour
{
    public void OnFirstPuechaseClick()
    {
        WidgetManager.Instance.Push(WidgetName.FirstPuechasePanel);
    }
}
