using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The one unlock prompt, opened from the "WatchAdToUnlockItem" prefab: pay coins (sends coinMethod to
/// the target) or watch an ad (then sends adMethod). A new request reuses the open prompt.
/// </summary>
public class WatchAdToUnlockItem : ZallalinComponent
{
    public Text infoText;
    public Text priceText;
    private static WatchAdToUnlockItem now;
    private GameObject target;
    private string coinMethod;
    private string adMethod;

    public static void AddInfo(GameObject target, string text, string price, string coinMethod, string adMethod)
    {
        if (now == null)
        {
            now = (Instantiate(Resources.Load("WatchAdToUnlockItem")) as GameObject).GetComponent<WatchAdToUnlockItem>();
        }
        now.target = target;
        now.coinMethod = coinMethod;
        now.adMethod = adMethod;
        now.infoText.text = text;
        now.priceText.text = price;
    }

    public static void CloseInfo()
    {
        if (now != null)
        {
            Destroy(now.gameObject);
            now = null;
        }
    }

    public void OnCoin()
    {
        GameObject t = target;
        CloseInfo();
        t.SendMessage(coinMethod);
    }

    public void OnWatchAd()
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
    }

    public override void OnUnityVideoAdCompleted()
    {
        GameObject t = target;
        CloseInfo();
        t.SendMessage(adMethod);
    }

    public void OnClose()
    {
        CloseInfo();
    }
}
