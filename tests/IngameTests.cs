/*
 * Drives the in-game scene and the fuel system through the test host by loading a scene, seeding
 * saved values in the load callback, and playing clicks, keys and waits. The UI controller is
 * found by name, and the player's car comes through CarParkGameRule.instanse. Billing, ad and
 * sound calls are checked through printed lines in Host.Lines. Fuel timestamps go into PlayerPrefs
 * as seconds since 1970 on the local clock, the scale that Now gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IngameTests
{
    static CarParkUICtrl UI { get { return Game.Get<CarParkUICtrl>("UI"); } }
    static VehicleController Car { get { return CarParkGameRule.instanse.userCar; } }
    /// <summary>
    /// Subtracts the 1970 epoch with no time-zone change, so a DateTime.Now argument gives
    /// local-clock seconds; Now - 100 is a hundred seconds ago on that scale.
    /// </summary>
    static double Seconds(DateTime time) { return (time - new DateTime(1970, 1, 1)).TotalSeconds; }
    static double Now { get { return Seconds(DateTime.Now); } }

    /// <summary>
    /// Each method carries a notification's name and records it, so the order of the posts can be
    /// checked.
    /// </summary>
    class Listener : MonoBehaviour
    {
        public List<string> heard = new List<string>();
        void RideCar() { heard.Add("RideCar"); }
        void UnRideCar() { heard.Add("UnRideCar"); }
    }

    [Fact]
    public void OverlayShowsTheClockAndSpeedAndDropsTheMask()
    {
        Game.Load("ingame");
        // 42.7 is expected to show as 42, with the fraction dropped.
        Car.Speed = 42.7f;
        // At 0.3 s the black mask still shows; by 2 s in all, the clock reads 00:02 and the mask
        // is gone.
        Game.Run("wait 0.3");
        Assert.True(Game.Shown("blackmask"));
        Game.Run("wait 1.7");
        Assert.Equal("00:02", Game.Get<Text>("gameTimeText").text);
        Assert.Equal("42", Game.Get<Text>("speedText").text);
        Assert.False(Game.Shown("blackmask"));
    }

    [Fact]
    public void PauseClosesAfterASecondUnlessOpenedAgain()
    {
        Game.Load("ingame");
        // Reopening within a second of a close cancels that close, so the panel is still up 1.5 s
        // after ClosePause; a close that is not followed by a reopen hides it after just over a
        // second.
        Game.Run("click UI OpenPause", "click UI ClosePause", "wait 0.5", "click UI OpenPause", "wait 1");
        Assert.True(Game.Shown("Pause"));
        Game.Run("click UI ClosePause", "wait 1.1");
        Assert.False(Game.Shown("Pause"));
    }

    [Fact]
    public void WinFailInfoAndControlsPanelsFillAndShow()
    {
        Game.Load("ingame");
        // Win amounts of 30 and 20 are expected to total 50, with 20 kept as this round's
        // earnings.
        UI.SetWinInfo(30, 20, "3 stars", "00:45");
        // ShowInfo gets "Park here" for both the fail hint and the info text; 125.7 s shows as
        // 02:05, because 125 = 2 × 60 + 5 and the fraction is dropped.
        Game.Run("click UI OpenWin", "click UI OpenFail", "click UI ShowInfo Park here", "click UI FreashStarTime 125.7");
        Assert.Equal("50", Game.Get<Text>("totalBonus").text);
        Assert.Equal(20, UI.nowGameGetMoney);
        Assert.True(Game.Shown("win"));
        Assert.Equal("Park here", Game.Get<Text>("failHint").text);
        Assert.Equal("Park here", Game.Get<Text>("infoText").text);
        Assert.Equal("02:05", Game.Get<Text>("starTimeText").text);
        // Once the fail panel has been hidden, OpenFail is expected to leave it hidden.
        UI.fail.SetActive(false);
        Game.Run("click UI OpenFail");
        Assert.False(Game.Shown("Fail"));
        // Showing the skip button shrinks the control buttons' root to scale 0, and hiding it
        // restores 1 even when skipButton is null.
        Game.Run("click UI SetSkipButtonState true");
        Assert.True(Game.Shown("skipButton"));
        Assert.Equal(0, UI.controlButtonsRoot.localScale.x);
        UI.skipButton = null;
        Game.Run("click UI SetSkipButtonState false");
        Assert.Equal(1, UI.controlButtonsRoot.localScale.x);
    }

    [Fact]
    public void TankRefillsWholeOverdueUnitsOutsideTheLevelUpToTheMax()
    {
        Game.Load("Garage", () =>
        {
            PlayerPrefs.SetInt("fristStart_Oil", 1);
            // A refill timestamp 100 s old is expected to add two whole units, so 50 becomes 52.
            PlayerPrefs.SetString("lastRemainTime_Oil", (Now - 100).ToString());
            Game.User.gameOil = 50;
        });
        // Fetching the adder after the load and waiting 0.2 s lets it add the overdue oil.
        OilAdder.GetSington();
        Game.Run("wait 0.2");
        Assert.Equal(52, Game.User.gameOil);
        // 99.5 + 2 is capped at the maximum of 100.
        Game.User.gameOil = 99.5f;
        OilAdder.GetSington().AddPlayerLife(2);
        Assert.Equal(100, Game.User.gameOil);
        var text = Game.Get<Text>("carNeedMoney");
        // SetTime writes mm:ss for 380 s (6 min 20 s) and hh:mm:ss for 3 h 5 min 7 s.
        OilAdder.GetSington().SetTime(text, 380);
        Assert.Equal("06:20", text.text);
        OilAdder.GetSington().SetTime(text, 3 * 3600 + 5 * 60 + 7);
        Assert.Equal("03:05:07", text.text);
        // A refill time stored late last December is long overdue in the new year.
        Game.Load("Garage", () =>
        {
            PlayerPrefs.SetInt("fristStart_Oil", 1);
            PlayerPrefs.SetString("lastRemainTime_Oil", Seconds(new DateTime(DateTime.Now.Year - 1, 12, 31, 23, 0, 0)).ToString());
            Game.User.gameOil = 50;
        });
        // The overdue amount would pass the maximum, so the tank stops at 100.
        OilAdder.GetSington();
        Game.Run("wait 0.2");
        Assert.Equal(100, Game.User.gameOil);
    }

    [Fact]
    public void AnEmptyTankStopsTheCarAndOpensTheRefillPopupWhoseAdRefills()
    {
        // In free mode, 0.05 of fuel runs out within a second; the car then loses control, and the
        // refill popup opens with a 50% ad reward and a $1.99 purchase.
        Game.Load("ingame", () => PlayerPrefs.SetInt("IsFreeMode", 1));
        Game.User.gameOil = 0.05f;
        Game.Run("wait 1");
        Assert.Equal(0, Game.User.gameOil);
        Assert.False(Car.canControl);
        Assert.Equal("50%", Game.Get<Text>("watchAdAwardPesentText").text);
        Assert.Equal("$1.99", Game.Get<Text>("OilAddCanvas/realMoneyText").text);
        Assert.True(Game.Shown("garageButton"));
        Assert.False(Game.Shown("watchADsMask"));
        // The billing stub reports unpaid and never calls back, so the tank stays empty.
        Game.Run("click OilAddCanvas OnRealMoneyBuy");
        Assert.Contains("[billing] OilKey_2.99: unpaid", Host.Lines);
        Assert.Equal(0, Game.User.gameOil);
        // Within 20 s control returns, and exactly one interstitial has been shown.
        Game.Run("wait 20");
        Assert.True(Car.canControl);
        Assert.Single(Host.Lines, "[ads] interstitial shown");
        // The ad stub completes at once, so the reward fills the tank to about 50 (a touch less as
        // draining goes on) and the popup closes; a second later the level is below 50.
        Game.Run("click WatchReward OnClick");
        Assert.InRange(Game.User.gameOil, 49.9f, 50);
        Assert.False(Game.Shown("OilAddCanvas"));
        Game.Run("wait 1");
        Assert.True(Game.User.gameOil < 50);
    }

    [Fact]
    public void BuyingFuelStartsTwentyFourHoursWithoutDrainAndCloseRearmsThePopup()
    {
        Game.Load("ingame", () => PlayerPrefs.SetInt("IsFreeMode", 1));
        Game.User.gameOil = 10;
        // The popup is spawned straight from Resources, and BuySucceeded is called by hand in
        // place of the store callback.
        var popup = (UnityEngine.Object.Instantiate(Resources.Load("OilAddCanvas")) as GameObject).GetComponent<OilAddCanvas>();
        Game.Run("wait 0.2");
        popup.BuySucceeded();
        Game.Run("wait 1");
        // A purchase fills the tank to 100 and starts a 24-hour countdown; the check allows five
        // seconds of slack.
        Assert.Equal(100, Game.User.gameOil);
        Assert.InRange(OilAdder.GetSington().RemainTime_24Hour, 24 * 3600 - 5, 24 * 3600);
        // With postOnBuyOil cleared and the garage loaded, a new popup shows the one-life timer
        // and the ad mask but neither the garage button nor the buy button; OnClose then sets
        // postOnBuyOil again.
        OilAdder.GetSington().postOnBuyOil = false;
        Game.Run("scene Garage");
        var again = (UnityEngine.Object.Instantiate(Resources.Load("OilAddCanvas")) as GameObject).GetComponent<OilAddCanvas>();
        Game.Run("wait 0.1");
        Assert.True(Game.Shown("remainTime_OneLife"));
        Assert.False(Game.Shown("garageButton"));
        Assert.True(Game.Shown("watchADsMask"));
        Assert.False(Game.Shown("OilAddCanvas/buyButton"));
        Game.Run("click OilAddCanvas OnClose");
        Assert.True(OilAdder.GetSington().postOnBuyOil);
    }

    [Fact]
    public void RidingKeysFadeThenSetTheCarAndPost()
    {
        Game.Load("ingame");
        // The listener sits on the Car object and is registered for both notifications.
        var listener = Program.Find("Car").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(listener, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(listener, "UnRideCar");
        // C dismounts and V remounts, each checked after half a second; UnRideCar is posted before
        // RideCar, and the ride sound prints twice.
        Game.Run("key C", "wait 0.5");
        Assert.False(Car.isCanUse);
        Game.Run("key V", "wait 0.5");
        Assert.True(Car.isCanUse);
        Assert.Equal(new[] { "UnRideCar", "RideCar" }, listener.heard);
        Assert.Equal(2, Host.Lines.Count(l => l == "[sound] Ride"));
    }

    [Fact]
    public void DancersDanceThenWalkThePointsAndLeave()
    {
        Game.Load("ingame");
        Assert.Equal("dance", Game.Get<Animator>("Dancer2").state);
        // Given @WalkPoints, the dancer switches to IdleWalk at once, walks uphill above ground by
        // 5 s, and is deactivated by 11 s.
        Game.Run("click Dancer1 WalkToTarget @WalkPoints");
        Assert.Equal("IdleWalk", Game.Get<Animator>("Dancer1").state);
        Game.Run("wait 5");
        var dancer = Program.Find("Dancer1");
        Assert.Equal("UphillWalk", dancer.GetComponent<Animator>().state);
        Assert.True(dancer.transform.position.y > 0);
        Game.Run("wait 6");
        Assert.False(dancer.activeSelf);
    }

    [Fact]
    public void ColorDoorCyclesRedGreenYellowAtHalfBrightness()
    {
        Game.Load("ingame");
        var door = Game.Get<Renderer>("ColorDoor").material;
        // Checks come at 0.2, 0.5, 0.7 and 1.1 s after load: red at 0.5, then green at 0.5 with
        // red at 0, then red at 0.33, then red at 0.5 with green at 0, so each colour reaches half
        // of full strength.
        Game.Run("wait 0.2");
        Assert.Equal(0.5f, door.color.r, 2);
        Game.Run("wait 0.3");
        Assert.Equal(0.5f, door.color.g, 2);
        Assert.Equal(0, door.color.r, 2);
        Game.Run("wait 0.2");
        Assert.Equal(0.33f, door.color.r, 2);
        Game.Run("wait 0.4");
        Assert.Equal(0.5f, door.color.r, 2);
        Assert.Equal(0, door.color.g, 2);
    }
}
