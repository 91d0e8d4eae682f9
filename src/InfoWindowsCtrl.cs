using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A yes/no prompt opened from the "InfoWindow" prefab. Yes sends yesMethod to the target, No sends
/// noMethod when one is given; either closes the prompt. oneButton hides No.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    public GameObject noButton;
    private GameObject target;
    private string yesMethod;
    private string noMethod;

    public static void AddInfo(GameObject target, string text, string yesMethod, bool oneButton = false, string noMethod = null)
    {
        InfoWindowsCtrl info = (Instantiate(Resources.Load("InfoWindow")) as GameObject).GetComponent<InfoWindowsCtrl>();
        info.target = target;
        info.yesMethod = yesMethod;
        info.noMethod = noMethod;
        info.infoText.text = text;
        info.noButton.SetActive(!oneButton);
    }

    public static void AddWatchADInfo(GameObject target, string text, string price, string coinMethod, string adMethod)
    {
        WatchAdToUnlockItem.AddInfo(target, text, price, coinMethod, adMethod);
    }

    public void OnYes()
    {
        Destroy(gameObject);
        target.SendMessage(yesMethod);
    }

    public void OnNo()
    {
        Destroy(gameObject);
        if (noMethod != null)
        {
            target.SendMessage(noMethod);
        }
    }
}
