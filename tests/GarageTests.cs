/*
 * Drives the Garage scene through the test host. Each test loads the scene, sometimes seeding
 * saved data in the load callback, then plays scripted clicks and waits through Game.Run. It
 * checks visible objects, label text and the Garage's public fields, and reads printed SDK lines
 * from Host.Lines. Waits advance game time so that delayed panels and animations finish before
 * they are read. State carries through a test, so later steps depend on the coins, unlocks and
 * current car that earlier steps leave.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// Read afresh on every use, so after a scene reload it gives whatever the static Garage.garage
    /// then holds.
    /// </summary>
    static Garage Garage { get { return Garage.garage; } }

    [Fact]
    public void EnteringChoosesTheSavedCarAndShowsItsPricesStatsAndLock()
    {
        // The callback saves Car2 before the garage reads it, and the garage turns that name into
        // zero-based index 1, whose prices of 1000 coins and $1.99 fill the lock panel.
        Game.Load("Garage", () => Game.User.nowcar = "Car2");
        Assert.Equal(1, Garage.nowCar);
        Assert.True(Game.Shown("busSpace/Car2"));
        Assert.False(Game.Shown("busSpace/Car1"));
        Assert.Equal("1000", Game.Get<Text>("carNeedMoney").text);
        Assert.Equal("$1.99", Game.Get<Text>("CarNeedRealMoneyText").text);
        // OnLeft goes back to the owned index 0, so the upgrade tab opens, and the half-second
        // wait comes before the bars are read.
        Game.Run("click Garage OnLeft", "click Garage UpgardeClick", "wait 0.5");
        // Index 0's speed is expected at 0.3 of the bar with a ceiling of 0.5; topImage repeats
        // the ceiling and nowImage the current value.
        Assert.Equal(0.3f, Game.Get<Slider>("speedLevel").value, 3);
        Assert.Equal(0.5f, Game.Get<Slider>("speedMaxLevel").value, 3);
        Assert.Equal(0.5f, Garage.speedInfo.topImage.fillAmount, 3);
        Assert.Equal(0.3f, Garage.speedInfo.nowImage.fillAmount, 3);
        Assert.True(Game.Shown("UpgradeButton"));
        Assert.False(Game.Shown("CarLock"));
        // Moving right to the locked index 1 shows both purchase buttons but not the claim button
        // that a gift car gets.
        Game.Run("click Garage OnRight", "wait 0.5");
        Assert.True(Game.Shown("CarLock/cashBuyCarButton"));
        Assert.True(Game.Shown("CarLock/realMoneyBuyCarButton"));
        Assert.False(Game.Shown("CarLock/claimCarButton"));
    }

    [Fact]
    public void DailyBonusTipAndOilPanelShowWhenDue()
    {
        Game.Load("Garage");
        // The oil panel stays hidden outside free mode.
        Assert.False(Game.Shown("oilPanel"));
        Game.Run("click DailyBonus OnGet");
        // Collecting turns the starting 1500 coins into 1600 and closes the bonus window.
        Assert.Equal(1600, Game.User.money);
        Assert.False(Game.Shown("DailyBonus"));
        // The first tip appears only after a delay, here within one second.
        Game.Run("wait 1");
        Assert.True(Game.Shown("Garege_Tip1"));
        // After the free-mode flag is saved and the scene reloaded, neither the bonus nor the tip
        // shows, but the oil panel does within 1.5 s.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Game.Run("scene Garage", "wait 1.5");
        Assert.False(Game.Shown("DailyBonus"));
        Assert.False(Game.Shown("Garege_Tip1"));
        Assert.True(Game.Shown("oilPanel"));
    }

    [Fact]
    public void BrowsingStopsAtTheEndsAndTheCarListChoosesWithUnlockPrices()
    {
        Game.Load("Garage");
        // OnLeft at the first car leaves the index at 0 rather than wrapping, and four OnRight
        // clicks then stop at 3.
        Game.Run("click Garage OnLeft");
        Assert.Equal(0, Garage.nowCar);
        Game.Run("click Garage OnRight", "click Garage OnRight", "click Garage OnRight", "click Garage OnRight");
        Assert.Equal(3, Garage.nowCar);
        // Choosing from the list jumps straight to that car; index 2 is locked, so its prices of
        // 3000 coins and $2.99 fill the unlock buttons.
        Game.Run("click CarList/ItemBuyButton#2 OnClick");
        Assert.Equal(2, Garage.nowCar);
        Assert.Equal("3000", Game.Get<Text>("UnlockButtons/coinText").text);
        Assert.Equal("$2.99", Game.Get<Text>("UnlockButtons/realMoneyText").text);
        Assert.True(Game.Shown("UnlockButtons/coinButton"));
        // Index 0 is owned, so the coin unlock button hides.
        Game.Run("click CarList/ItemBuyButton#0 OnClick");
        Assert.Equal(0, Garage.nowCar);
        Assert.False(Game.Shown("UnlockButtons/coinButton"));
    }

    [Fact]
    public void TappingACarouselCellCentresItAndChoosesItsCarWrappingBelowTheCentre()
    {
        Game.Load("Garage");
        // Visible carousel cells are read by position, with the chosen one centred at position 2;
        // centring data index 1 puts 11 two places to its left, so the indices wrap below 0.
        Game.Run("click CarScroller/BuyCarCell#1 OnClick");
        Assert.Equal(1, Garage.nowCar);
        Assert.Equal(1, Garage.buyCarScroller.activeCellViews[2].dataIndex);
        Assert.Equal(11, Garage.buyCarScroller.activeCellViews[0].dataIndex);
        // With 1 centred the cells run 11, 0, 1, 2, 3, so position 4 holds index 3, which then
        // becomes the centre and the chosen car.
        Game.Run("click CarScroller/BuyCarCell#4 OnClick");
        Assert.Equal(3, Garage.buyCarScroller.activeCellViews[2].dataIndex);
        Assert.Equal(3, Garage.nowCar);
        var cell = Garage.buyCarScroller.activeCellViews[4] as BuyCarItemView;
        // Data indices run past the car indices: a cell forced to 9 is centred as 9 but chooses
        // car 1, consistent with indices repeating every four cars (9 mod 4 = 1).
        cell.dataIndex = 9;
        cell.OnClick();
        Assert.Equal(1, Garage.nowCar);
        Assert.Equal(9, Garage.buyCarScroller.activeCellViews[2].dataIndex);
    }

    [Fact]
    public void BuyingWithCoinsTakesThePriceOrOffersTheShop()
    {
        Game.Load("Garage");
        // 1000 coins is exactly index 1's price, so the purchase leaves 0 and hides the lock on
        // its list entry.
        Game.User.money = 1000;
        Game.Run("click CarList/ItemBuyButton#1 OnClick", "click UnlockButtons OnCoinClick");
        Assert.Equal(0, Game.User.money);
        Assert.True(Garage.cars[1].isunlcok);
        Assert.False(Game.Get<ItemBuyButton>("CarList/ItemBuyButton#1").carlock.gameObject.activeSelf);
        // With no coins left, BuyCar on index 2 keeps it locked and asks whether to buy coins;
        // answering yes opens the shop.
        Game.Run("click Garage OnRight", "click Garage BuyCar");
        Assert.False(Garage.cars[2].isunlcok);
        Assert.Equal("Not enough coins!\nDo you want to buy some?", Game.Get<Text>("InfoWindow/infoText").text);
        Game.Run("click InfoWindow OnYes");
        Assert.True(Game.Shown("Shop"));
    }

    [Fact]
    public void RealMoneyIsUnpaidUntilBillingSucceedsAndGiftCarsAreClaimed()
    {
        Game.Load("Garage");
        // The billing stub only prints unpaid and never calls back, so the car stays locked until
        // the test calls BuySucceeded itself in place of the store.
        Game.Run("click Garage OnRight", "click Garage OnRealMoneyBuy");
        Assert.Contains("[billing] car2_buy: unpaid", Host.Lines);
        Assert.False(Garage.cars[1].isunlcok);
        Garage.BuySucceeded();
        Assert.True(Garage.cars[1].isunlcok);
        // A second success for a car already owned is expected to raise it to level 5 instead.
        Garage.BuySucceeded();
        Assert.Equal(5, Garage.cars[1].nowLevel);
        // Index 3 is a gift car: it shows a claim button in place of the coin purchase, and
        // claiming makes the first-purchase panel the top widget.
        Game.Run("click Garage OnRight", "click Garage OnRight", "wait 0.5");
        Assert.True(Game.Shown("CarLock/claimCarButton"));
        Assert.False(Game.Shown("CarLock/cashBuyCarButton"));
        Game.Run("click Garage OnGiftCarClaim");
        Assert.Equal(WidgetManager.Instance.GetWidget(WidgetName.FirstPuechasePanel), WidgetManager.Instance.GetTopWidget());
        Assert.True(Game.Shown("FirstPuechasePanel"));
    }

    [Fact]
    public void UpgradingCostsCoinsAndStopsAtLevelFive()
    {
        Game.Load("Garage");
        // One upgrade from level 1 costs 200, taking 1500 down to 1300.
        Game.Run("click Garage OnClickUpdate");
        Assert.Equal(2, Garage.cars[0].nowLevel);
        Assert.Equal(1300, Game.User.money);
        // From level 4 the first click pays 200 more (1300 to 1100), the second changes nothing at
        // the level-5 cap, and the upgrade button hides.
        Garage.cars[0].nowLevel = 4;
        Game.Run("click Garage OnClickUpdate", "click Garage OnClickUpdate", "wait 0.5");
        Assert.Equal(5, Garage.cars[0].nowLevel);
        Assert.Equal(1100, Game.User.money);
        Assert.False(Game.Shown("UpgradeButton"));
        // At 199 coins, one short of the 200 price, the level stays at 1 and a window opens
        // instead.
        Garage.cars[0].nowLevel = 1;
        Game.User.money = 199;
        Game.Run("click Garage OnClickUpdate");
        Assert.Equal(1, Garage.cars[0].nowLevel);
        Assert.True(Game.Shown("InfoWindow"));
        // After declining, the rewarded upgrade is used; the ad stub completes at once, and the
        // reward lifts the car straight from level 1 to 5.
        Game.Run("click InfoWindow OnNo", "click Garage OnLeft", "click Garage UpgardeClick", "click UpgradeReward OnClick");
        Assert.Equal(5, Garage.cars[0].nowLevel);
    }

    [Fact]
    public void PaintsAndWheelsApplyOwnedAndUnlockByCoinsOrAd()
    {
        Game.Load("Garage");
        var car = Garage.cars[0];
        // Paint_Blue is owned, so tapping it applies it at once.
        Game.Run("click Garage PaintClick", "click PaintScroller/ItemCell#1 OnClick_Jump");
        Assert.Equal("Paint_Blue", car.nowpaint.Key);
        // A locked paint is only previewed in temppaint, nowpaint keeps the owned one, and the
        // unlock window shows the 500-coin price.
        Game.Run("click PaintScroller/ItemCell#3 OnClick_Jump");
        Assert.Equal("Paint_Green", car.temppaint.Key);
        Assert.Equal("Paint_Blue", car.nowpaint.Key);
        Assert.Equal("500", Game.Get<Text>("WatchAdToUnlockItem/priceText").text);
        // 499 is one coin short, so OnCoin opens the question window, and declining leaves the
        // unlock window open.
        Game.User.money = 499;
        Game.Run("click WatchAdToUnlockItem OnCoin", "click InfoWindow OnNo");
        Assert.True(Game.Shown("WatchAdToUnlockItem"));
        // Exactly 500 pays for the paint, applies it and closes the unlock window.
        Game.User.money = 500;
        Game.Run("click WatchAdToUnlockItem OnCoin");
        Assert.Equal(0, Game.User.money);
        Assert.Equal("Paint_Green", car.nowpaint.Key);
        Assert.False(Game.Shown("WatchAdToUnlockItem"));

        // Unlocking by ad costs no coins, applies the wheel and centres it at position 2.
        Game.Run("click Garage WheelClick", "click WheelScroller/ItemCell#1 OnClick_Jump", "click WatchAdToUnlockItem OnWatchAd");
        Assert.Equal("Wheel_Sport", car.nowwheel.Key);
        Assert.Equal(0, Game.User.money);
        Assert.Equal(1, Garage.wheelScroller.activeCellViews[2].dataIndex);
        // Position 2 now holds the unlocked wheel, so tapping it opens no unlock window.
        Game.Run("click WheelScroller/ItemCell#2 OnClick_Jump");
        Assert.False(Game.Shown("WatchAdToUnlockItem"));
    }

    [Fact]
    public void TabsShowTheirBannerAndTheUpgradeTabNeedsAnOwnedCar()
    {
        Game.Load("Garage");
        // The paint tab swaps in its banner and marks itself as chosen.
        Game.Run("click Garage PaintClick", "wait 0.5");
        Assert.True(Game.Shown("PaintBanner"));
        Assert.False(Game.Shown("BuyCarBanner"));
        Assert.True(Game.Shown("PaintTab/choosed"));
        // The upgrade tab does nothing for the locked index 1, so the paint banner stays.
        Game.Run("click Garage OnRight", "click Garage UpgardeClick", "wait 0.5");
        Assert.True(Game.Shown("PaintBanner"));
        // Back on the owned index 0, the tab's own button switches to the upgrade banner and
        // clears the paint tab's mark.
        Game.Run("click Garage OnLeft", "click UpgradeTab/_button", "wait 0.5");
        Assert.True(Game.Shown("UpgardeBanner"));
        Assert.False(Game.Shown("PaintTab/choosed"));
    }

    [Fact]
    public void PlaySavesTheCarOrRestoresThePreviewsFirst()
    {
        Game.Load("Garage");
        // Three rights and two lefts end on index 1, so Play saves Car2 and opens level select.
        Game.Run("click Garage OnRight", "click Garage OnRight", "click Garage OnRight", "click Garage OnLeft", "click Garage OnLeft", "click Garage Play");
        Assert.Equal("Car2", Game.User.nowcar);
        Assert.True(Game.Shown("LevelSelect"));
        // Playing with an unbought paint previewed leaves Paint_Red in index 1's temppaint.
        Game.Run("click Garage PaintClick", "click PaintScroller/ItemCell#2 OnClick_Jump", "click Garage Play");
        Assert.Equal("Paint_Red", Garage.cars[1].temppaint.Key);
        // Free mode is set after the click, and the scene is expected to be ingame by 2.2 s.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Game.Run("wait 2.2");
        Assert.Equal("ingame", Application.loadedLevelName);
    }

    [Fact]
    public void BackClosesTheNewestWindowThenReturnsToTheTitle()
    {
        Game.Load("Garage");
        // The first back press closes the daily bonus window without leaving the garage; the
        // second returns to the Cover scene within two seconds.
        Game.Run("click Garage OnBack");
        Assert.False(Game.Shown("DailyBonus"));
        Assert.Equal("Garage", Application.loadedLevelName);
        Game.Run("click Garage OnBack", "wait 2");
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void CoinsCountToANewBalanceAndOpenTheShop()
    {
        Game.Load("Garage");
        Assert.Equal("1500", Game.Get<Text>("Coins/text").text);
        // Gaining 50 shows the coin animation; one second later the balance and the label both
        // read 1550 and the animation is hidden.
        Game.Run("click Garage gainCoins 50");
        Assert.True(Game.Shown("animoney"));
        Game.Run("wait 1");
        Assert.Equal(1550, Game.User.money);
        Assert.Equal("1550", Game.Get<Text>("Coins/text").text);
        Assert.False(Game.Shown("animoney"));
        // One second after the shake, each unlock button's scale is back at 1.
        Game.Run("click Garage ShakeTwoUnlockButtons", "wait 1");
        Assert.Equal(1, Garage.buyButton.transform.localScale.x);
        Assert.Equal(1, Garage.buyButton2.transform.localScale.y);
        Game.Run("click Coins OnShop");
        Assert.True(Game.Shown("Shop"));
    }
}
