using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab button that shows its chosen mark while chosen.
/// </summary>
public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public GameObject choosed;

    public void SetChoosed(bool isChoosed)
    {
        choosed.SetActive(isChoosed);
    }
}
