/*
 * Refill dialog that offers oil for a rewarded ad or for a real-money purchase, and shows the
 * refill and purchase-period countdowns taken from OilAdder. Start wires the ad callbacks, sets
 * the button states and labels, and registers for the CheckBuyState notification so the state can
 * be refreshed from elsewhere. Both reward paths end in OnClose, which rearms OilAdder's
 * empty-tank latch and destroys the dialog.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class OilAddCanvas : ZallalinComponent {
	public RewardWatchAdButton	WatchReward;

	public GameObject watchADsMask;
	public GameObject buyButtonMask;
	public GameObject buyButton;
	public GameObject waitBuyButton;
	public Text    remainTime_24Hour;
	public Text    remainTime_OneLife;
	public float   watchAdAwardPesent  = 50;
	public Text    watchAdAwardPesentText;
	public string  oilPrice     = "$1.99";
	public string  oilKey       = "OilKey_2.99";
	public GameObject garageButton;
	public Text realMoneyText;
	void Start(){
		if( WatchReward != null ){
			WatchReward.finishWatchAdAction = SuccessWatchADs;
			WatchReward.availableActionButton = OnClickWatchVideo;
		}
		
		CheckBuyState();
		NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
		StartFreshData();
	}

	public void StartFreshData(){
		watchAdAwardPesentText.text = watchAdAwardPesent.ToString() + "%";
		realMoneyText.text = oilPrice;
	}

	public void CheckBuyState(){
		// There are three states. During the purchase period the buy button is hidden and the ad
		// option is masked; with a full tank both options are masked; otherwise both are open.
		if(PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1 ){
			watchADsMask.SetActive(true);
			buyButtonMask.SetActive(false);
			buyButton.SetActive(false);
		}else if(OilAdder.GetSington().OilIsFull()){
			waitBuyButton.SetActive(false);
			watchADsMask.SetActive(true);
			buyButtonMask.SetActive(true);
		}else{
			waitBuyButton.SetActive(false);
			watchADsMask.SetActive(false);
			buyButtonMask.SetActive(false);
		}

		// In the "ingame" scene the refill timer is hidden, since OilAdder does not refill there,
		// and a garage button is shown instead.
		if(Application.loadedLevelName == "ingame"){
			garageButton.SetActive(true);
			remainTime_OneLife.gameObject.SetActive(false);
		}else{
			garageButton.SetActive(false);
			remainTime_OneLife.gameObject.SetActive(true);
		}
	}
	public void Update(){
		FreshTime();
	}

	public void FreshTime(){
		// A full tank shows 00:00 rather than a leftover countdown.
		if(!OilAdder.GetSington().OilIsFull()){
			OilAdder.GetSington().SetTime(remainTime_OneLife,OilAdder.GetSington().remainAddoilTime);
		}else{
			OilAdder.GetSington().SetTime(remainTime_OneLife,0);
		}
		OilAdder.GetSington().SetTime(remainTime_24Hour,OilAdder.GetSington().RemainTime_24Hour);
	}


	public void OnRealMoneyBuy(){
		ZallalinSDK.Instance().BillItem (this, oilKey);
	}

	public override void BuySucceeded ()
	{
		MasterAudio.PlaySound("Buy");
		PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil,1);
		// The 24-hour period ends 24*60*60 seconds from now, counted from the start of the year, the
		// same scale OilAdder compares against. OilAdder.Update clears the flag once this time passes.
		PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil, 
		                      (DateTime.Now.DayOfYear*60*60*24+DateTime.Now.TimeOfDay.TotalSeconds+24*60*60).ToString());
		// Fills the tank straight to MaxOil; WatchADsdPlayerLife has no scene check.
		OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
		ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
		CarParkGameRule.instanse.userCar.canControl = true;
		// Rearms the interstitial so that the next empty tank shows one again.
		OilAdder.GetSington().showADsFlag = true;
		OnClose();
	}

	private void SuccessWatchADs(){
		MasterAudio.PlaySound("Buy");
		// Adds watchAdAwardPesent units, capped at MaxOil; with a MaxOil of 100, the default of 50
		// restores half a tank.
		OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
		CarParkGameRule.instanse.userCar.canControl = true;
		OilAdder.GetSington().showADsFlag = true;
		OnClose();
	}

	private void OnClickWatchVideo(RewardWatchAdButton target){
		ZallalinSDK.Instance().WatchRewardUnityVideoAd (target);
	}

	public void OnClose(){
		// Reopens OilAdder's one-shot latch so that the next time oil reaches zero the out-of-oil
		// sequence fires again.
		OilAdder.GetSington().postOnBuyOil = true;
		Destroy(this.gameObject);
	}

	public void OnGarage(){
		Loading.LoadScene("Garage","Loading");
	}
}
