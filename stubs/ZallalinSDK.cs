// Stand-in for the ads and billing SDK and the more-games panel: not rebuilt. Every call is printed.
// Billing always answers unpaid and calls nothing back; a rewarded video plays at once and reports
// it watched; interstitials only print.
using System;
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
    public virtual void OnUnityVideoAdCompleted() { }
}

public class ZallalinSDK
{
    static readonly ZallalinSDK instance = new ZallalinSDK();
    public static ZallalinSDK Instance() { return instance; }

    public void BillItem(ZallalinComponent buyer, string key) { Host.Print("[billing] " + key + ": unpaid"); }

    public void WatchRewardUnityVideoAd(ZallalinComponent viewer)
    {
        Host.Print("[ads] rewarded video watched");
        viewer.OnUnityVideoAdCompleted();
    }

    public void ShowInterstisialAdmob() { Host.Print("[ads] interstitial shown"); }
    public void CloseAdMobeInterstitialAllTheTime() { Host.Print("[ads] interstitials off"); }
    public void change_priority(int priority) { Host.Print("[ads] priority " + priority); }
}

/// <summary>A tap asks availableActionButton to play the ad; when it completes, finishWatchAdAction runs.</summary>
public class RewardWatchAdButton : ZallalinComponent
{
    public Action<RewardWatchAdButton> availableActionButton;
    public Action finishWatchAdAction;

    public void OnClick() { availableActionButton?.Invoke(this); }
    public override void OnUnityVideoAdCompleted() { finishWatchAdAction?.Invoke(); }
}

public class MoreGamesManager
{
    static readonly MoreGamesManager instance = new MoreGamesManager();
    public static MoreGamesManager GetInstance() { return instance; }
    public void Show() { Host.Print("[more games] shown"); }
}
