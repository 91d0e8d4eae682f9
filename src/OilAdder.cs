/*
 * Tracks the player's oil: it regenerates over real time outside the "ingame" scene, drains while
 * driving, and stays unlimited for a period after a purchase. GetSington lazily creates one
 * persistent instance. Start seeds PlayerPrefs on first launch and starts the drain coroutine, and
 * Update grants overdue refills and counts down the purchase period on every frame. When the tank
 * empties, DecreasePLayerLife shows an interstitial once, then DelayPost freezes the car and posts
 * "OnBuyOil" for the refill UI.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Persistent singleton that handles timed refill, driving drain and the unlimited-purchase period.
/// Its refill timestamps are seconds since 1970, so they keep counting when the year rolls over; the
/// purchase end time is DayOfYear*86400 plus the seconds of the day.
/// </summary>
public class OilAdder : ZallalinComponent {
	
	public bool waitToAddOne = true;
	
	private float oneLifeWaitTime;
	/// <summary>
	/// Due time of the next refill unit, loaded from and saved to the lastRemainTime_Oil key.
	/// </summary>
	private double lastLifeTime;
	public float  remainAddoilTime  = 0;
	private float WaitTime_24Hour = 24*60*60;
	public float RemainTime_24Hour = 0;
	private double futureTime_24Hour = 0;
	
	public string lastRemainTime_Oil = "lastRemainTime_Oil";
	public string realMoneyBuy_Oil  = "realMoneyBuy_Oil";
	public string futureTime_24Hour_Oil  = "futureTime_24Hour_Oil";

	/// <summary>
	/// postOnBuyOil and showADsFlag are one-shot latches: the empty-tank sequence clears them, and
	/// OilAddCanvas sets them again.
	/// </summary>
	public bool postOnBuyOil = true;
	public bool showADsFlag = true;                                  
	private static OilAdder sington;
	public bool decreaseOil;
	private float waitTimeToCheckDecreaseOil = 0.1f;
	public float DecreaseOilPerSecond = 20f;
	public static OilAdder GetSington(){
		if(sington == null){
			GameObject obj = new GameObject();
			obj.name = "OilAdderSington";
			DontDestroyOnLoad(obj);
			sington = obj.AddComponent<OilAdder>();
		}
		return sington;
	}

	void Start () {
		// Seconds per unit of oil; for example, an oilAddTime of 3600 with a MaxOil of 100 gives
		// 36 s.
		oneLifeWaitTime = Main.Sington().GetUserData().oilAddTime / Main.Sington().GetUserData().MaxOil;  
		// Seeding the keys on first launch lets the double.Parse below succeed.
		if(PlayerPrefs.GetInt("fristStart_Oil",0) == 0 ){
			PlayerPrefs.SetInt("fristStart_Oil",1);
			PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now-new DateTime(1970,1,1)).TotalSeconds+oneLifeWaitTime).ToString());
			PlayerPrefs.SetString(futureTime_24Hour_Oil, (DateTime.Now.DayOfYear*60*60*24+DateTime.Now.TimeOfDay.TotalSeconds+WaitTime_24Hour).ToString());
			PlayerPrefs.SetInt(realMoneyBuy_Oil,0);
		}
		lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
		StartCoroutine(DecreaseOil());

		showADsFlag = true;
	}
	
	void Update () {
		if(CanUpdateOil()){
			float timeBetween = (float)(lastLifeTime - (DateTime.Now-new DateTime(1970,1,1)).TotalSeconds);
			
			// When overdue by more than one period, all whole elapsed periods are granted and the
			// timer restarts from now; for example, a period of 36 with timeBetween at -100 gives
			// 2 units.
			if( timeBetween < -oneLifeWaitTime){
				int addNumber = (int)Mathf.Abs(timeBetween / oneLifeWaitTime);
				AddPlayerLife(addNumber);
				PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now-new DateTime(1970,1,1)).TotalSeconds+oneLifeWaitTime).ToString());
				lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
			}else{
				if(timeBetween <= 0 ){
					AddPlayerLife(1);
					PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now-new DateTime(1970,1,1)).TotalSeconds+oneLifeWaitTime).ToString());
					lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
				}
				// Seconds until full by this formula: for example, a MaxOil of 100, gameOil of 98,
				// a period of 36 and 10 s left on the current unit give 2*36+10 = 82.
				remainAddoilTime = (Main.Sington().GetUserData().MaxOil- Main.Sington().GetUserData().gameOil) * oneLifeWaitTime + timeBetween; 
			}
		}else{
			remainAddoilTime = (Main.Sington().GetUserData().MaxOil- Main.Sington().GetUserData().gameOil) * oneLifeWaitTime;
			
			// While in "ingame" or with a full tank, an expired timer is pushed forward, so no
			// refill time builds up there.
			float timeBetween = (float)(lastLifeTime - (DateTime.Now-new DateTime(1970,1,1)).TotalSeconds);
			
			if(timeBetween <= 0 ){
				PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now-new DateTime(1970,1,1)).TotalSeconds+oneLifeWaitTime).ToString());
				lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
			}
		}

		if(PlayerPrefs.GetInt(realMoneyBuy_Oil) == 1){
			// RemainTime_24Hour feeds the 24-hour countdown label in OilAddCanvas.
			float timeBetween = (float)(double.Parse(PlayerPrefs.GetString(futureTime_24Hour_Oil)) - (DateTime.Now.DayOfYear*60*60*24+DateTime.Now.TimeOfDay.TotalSeconds));
			RemainTime_24Hour = timeBetween;
			if(timeBetween <= 0 ){
				PlayerPrefs.SetInt(realMoneyBuy_Oil,0);
			}
		}
	}

	public float OilPesent(){
		float ret = 0;
		// Returns a value from 0 to 100; for example, a gameOil of 50 out of a MaxOil of 200 gives
		// 25.
		if(Main.Sington().GetUserData().MaxOil == 100){
			ret = Main.Sington().GetUserData().gameOil;
		}else{
			ret = 100 *(Main.Sington().GetUserData().gameOil/ Main.Sington().GetUserData().MaxOil);
		}
		return ret;
	}

	public bool OilIsFull(){
		if(Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil){
			return true;
		}else{
			return false;
		}
	}
	public bool CanAddOil(){
		// Refill is blocked in "ingame" unless the purchase period is active.
		if(PlayerPrefs.GetInt(GetSington().realMoneyBuy_Oil) == 1){
			return true;
		}else if(Application.loadedLevelName == "ingame"){
			return false;
		}else{
			return true;
		}
	}

	public bool CanUpdateOil(){
		if(Application.loadedLevelName == "ingame"){
			return false;
		}else{
			if(Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil){
				return true;
			}else{
				return false;
			}
		}
	}

	public void AddPlayerLife(float i){
		if(CanAddOil()){
			if(Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil){
				// Clamps at MaxOil and does nothing if the tank is already full.
				if(Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil){
					Main.Sington().GetUserData().gameOil += i;	
				}else{
					Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
				}
			}
		}
	}

	/// <summary>
	/// Performs the same clamped add as AddPlayerLife but skips the CanAddOil check, so rewards
	/// apply in any scene.
	/// </summary>
	public void WatchADsdPlayerLife(float i){
		if(Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil){
			if(Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil){
				Main.Sington().GetUserData().gameOil += i;	
			}else{
				Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
			}
		}
	}

	

	public void DecreasePLayerLife(float i){
		// Oil does not drain during the purchase period.
		if(PlayerPrefs.GetInt(realMoneyBuy_Oil) == 0){
			if(Main.Sington().GetUserData().gameOil > 0){
				Main.Sington().GetUserData().gameOil -= i;
			}else{
				Main.Sington().GetUserData().gameOil = 0;
				// Runs once per empty tank until OilAddCanvas.OnClose rearms postOnBuyOil; the
				// interstitial also needs showADsFlag, which a purchase or an ad reward restores.
				if(postOnBuyOil){
					postOnBuyOil  = false;
					if(showADsFlag){
                        ZallalinSDK.Instance().change_priority(1);
						ZallalinSDK.Instance().ShowInterstisialAdmob();
						showADsFlag = false;
					}
					Invoke("DelayPost",0.1f);
				}
			}
		}

	}

	public void DelayPost(){
		NotificationCenter.DefaultCenter.PostNotification(this,"OnBuyOil");
		decreaseOil = false;
		// Control is taken away and then returned after 20 s no matter what; speed and rigidbody
		// motion are zeroed so the car stops at once.
		CarParkGameRule.instanse.userCar.canControl = false;
		DOVirtual.DelayedCall(20,() =>{
			CarParkGameRule.instanse.userCar.canControl = true;
		});
		CarParkGameRule.instanse.userCar.Speed = 0;
		Rigidbody rigidbody = CarParkGameRule.instanse.userCar.GetComponent<Rigidbody>();
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

    IEnumerator DecreaseOil()
    {
        // While decreaseOil is set, 0.033 is drained every 0.1 s, about 0.33 per second; the
        // coroutine restarts itself for as long as the object lives.
        yield return new WaitForSeconds(waitTimeToCheckDecreaseOil);
        if(decreaseOil)
        {
            DecreasePLayerLife(0.033f);
        }
        StartCoroutine(DecreaseOil());
    }
    
	public void SetTime(Text text , float time){
		// Times under an hour show as mm:ss, for example 125 s gives "02:05"; longer times show as
		// hh:mm:ss, for example 3725 s gives "01:02:05".
		if(time < 60*60 ){
			int minute  = (int)(time/60);
			int second = (int)(time - minute * 60);
			text.text =  minute.ToString("00") + ":" + second.ToString("00");
		}else{
			TimeSpan ts = TimeSpan.FromSeconds(time);
			text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours,ts.Minutes,ts.Seconds);
		}
	}
}
