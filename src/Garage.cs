/*
 * Runs the garage screen. Awake reads every Car record from game data into cars, creates one
 * preview model per car under busSpace, and sets nowCar to the user's saved car. nowCar is the
 * shared index that drag-end handlers, arrow buttons, list clicks and purchase callbacks move or
 * read. FreashPage redraws the whole screen from it: the visible model, lock overlay, buy buttons,
 * stat bars, sliders and prices. Paint, wheel and board picks arrive as notifications and are
 * written onto the current car's data, either as the applied part or, when locked, as a temporary
 * preview. Coin purchases, real-money billing and rewarded ads feed the unlock and upgrade paths,
 * and each of these ends by calling FreashPage.
 */
using GameDataEditor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using milaTor.Widget;

public class Garage : ZallalinComponent
{
    public  CodeWriter thisCodeWriter = CodeWriter.HWW;
    /// <summary>
    /// Index into both cars and carShows for the car being shown. OnLeft and OnRight keep it within
    /// 0..cars.Count-1, while drag-end and list clicks assign it directly.
    /// </summary>
    public int nowCar;
    public Transform busSpace;
    /// <summary>
    /// Filled in Awake in the order GetKeysBySchema returns keys. carShows is built in the same
    /// loop order, so the two lists share indices.
    /// </summary>
    public List<GDECarData> cars = new List<GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();
    public Transform ccamera;
    public Button rightButton;
    public Button leftButton;
    public Image rightImage;
    public Image leftImage;
    public Color disableColor;
    public Color enableColor;
    public Text carNeedMoney;
    public Text CarNeedRealMoneyText;
    /// <summary>
    /// Scale for the speed bar, and the divisor for the speed sliders.
    /// </summary>
    public float maxSpeedValue;
    public ImageSlot speedInfo;
    public float maxHandingValue;
    public ImageSlot handingInfo;

    /// <summary>
    /// Each pair shows the current stat and the fully upgraded stat as a fraction of the max value.
    /// The second set below gets the same values.
    /// </summary>
    public Slider speedLevel;
    public Slider speedMaxLevel;
    public Slider handlLevel;
    public Slider handlMaxLevel;

    public Slider speedLevel2;
    public Slider speedMaxLevel2;
    public Slider handlLevel2;
    public Slider handlMaxLevel2;

    public Text upgradeNeedMoney;
    public Text fullyUpgradeNeedRealMoneyText;
    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public ItemListCtrl borads;
    public ItemListCtrl carls;
    /// <summary>
    /// Remembers whether the CarLock tween is showing, so FreashPage plays the show or hide tween
    /// only when the lock state changes rather than on every refresh.
    /// </summary>
    bool isnowPageLock = false;
    public GameObject daily;

    public string[] carsName;
    public Text motorNameText;
    public Sprite[] carsNameSprite;
    public Image carsNameImage;

    public Color itemChooseColor;
    public Color itemUnchooseColor;

    public bool hasShowPaintNow;

    public RewardWatchAdButton upgradeReward;

    public Image imagebg;
    /// <summary>
    /// Set in Awake. ItemBuyButton reaches the garage through this static to change nowCar and
    /// refresh the page.
    /// </summary>
    public static Garage garage;
    /// <summary>
    /// Copy of the current car's nowLevel, updated at the end of each FreashPage.
    /// </summary>
    public int nowcarlevel = 0;
    public GameObject oilPanel;

    /// <summary>
    /// Shows oilPanel only in free mode. The null checks let a scene leave oilPanel unassigned.
    /// </summary>
    public void SetMode()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            if (oilPanel)
            {
                oilPanel.SetActive(true);
            }
        }
        else if (oilPanel)
        {
            oilPanel.SetActive(false);
        }
    }

    void Awake()
    {
        garage = this;
        List<string> carKeys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < carKeys.Count; i++)
        {
            GDECarData data;
            GDEDataManager.DataDictionary.TryGetCustom(carKeys[i], out data);
            cars.Add(data);
        }

        for (int i = 0; i < cars.Count; i++)
        {
            // Loads the preview prefab named by the car's toshow value from Resources/ShowBus.
            // SetParent with false keeps the prefab's local transform under busSpace.
            GameObject carShow = Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)) as GameObject;
            carShow.transform.SetParent(busSpace, false);
            carShows.Add(carShow);
            // If no car matches the saved key, nowCar keeps its inspector value.
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }
        }
    }

    // Use this for initialization
    void Start ()
    {
        // SetMode and FreashPage run before the observers and listeners are attached, so this
        // first refresh uses the state built in Awake.
        SetMode();
        FreashPage();

        CarClick();
        // These observed names are the same as methods on this class: the two-argument-free
        // ChangeColor, ChangeWheel and ChangeBoard handlers, and FreashPage.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");
        buyCarScroller.DragEndEvent+=BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;
        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgardeClick);
        buyCarButton._button.onClick.AddListener(CarClick);
        UITween.SetTweenHide("CarLock");
        // Builds the car list with nowCar preselected. CarClick then selects the car tab and
        // refreshes the page again now that the list exists.
        carls.CreateCarList(cars, nowCar);

        CarClick();

        // Opens the daily bonus window when DailyBonusCtrl.IsGot reports false.
        if (!DailyBonusCtrl.IsGot())
        {
            GameWindowInterface.OpenWindow(GameWindow.DailyBonus,false);
        }

        if(upgradeReward!=null)
        {
            // A finished ad grants the full upgrade through SuccessFullyUpgradeCars, and a press
            // on the button starts the video through OnClickWatchVideo.
            upgradeReward.finishWatchAdAction = SuccessFullyUpgradeCars;
            upgradeReward.availableActionButton = OnClickWatchVideo;
        }

        // Schedules the tip only while its PlayerPrefs counter is below 1 and the first-purchase
        // check passes. ShowGarageTip1 raises the counter once the tip is shown.
        if (PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState())
        {
            Invoke("ShowGarageTip1", 1f);

        }
    }

    /// <summary>
    /// Shows the tip prefab only when no widget is stacked. If one is open, the counter is left
    /// unchanged, so the next Start schedules the tip again.
    /// </summary>
    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            Instantiate(Resources.Load("Garege_Tip1"));

            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0)+1);
        }
    }

    /// <summary>
    /// Selects the car at the index the scroller settled on. After FreashPage's FreshView(false),
    /// the paint and wheel lists are refreshed again with FreshView(true) for the new car.
    /// </summary>
    public void BuyCarDragEnd(int i)
    {
        nowCar = i;
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }

    /// <summary>
    /// Applies the paint the scroller settled on by finding which visible cell holds it. Cells 3
    /// and 2 of activeCellViews are checked in that order and compared by resouce. The matching
    /// cell's OnClick does the selection. If neither cell matches, only the page refreshes.
    /// </summary>
    public void PaintDragEnd(int i)
    {
        var achievePaint = cars[nowCar].paint_list[i];

        // The type is set before OnClick so the cell acts as a paint item.
        var item3 = (paintScroller.activeCellViews[3]) as CarItemsView;
        if (item3._data.resouce == achievePaint.resouce)
        {
            item3.type = CarItemsView.ItemType.paint;
            item3.OnClick();
            FreashPage();
            return;

        }

        var item2 = (paintScroller.activeCellViews[2]) as CarItemsView;
        if (item2._data.resouce == achievePaint.resouce)
        {
            item2.type = CarItemsView.ItemType.paint;
            item2.OnClick();
            FreashPage();
            return;

        }

        FreashPage();


    }

    /// <summary>
    /// Works the same way as PaintDragEnd, but compares the data objects with == instead of by
    /// resouce, and marks the cell as a wheel.
    /// </summary>
    public void WheelDragEnd(int i)
    {
        var achieveWheel = cars[nowCar].wheel_list[i];

        var item3 = (wheelScroller.activeCellViews[3]) as CarItemsView;
        if (item3._data == achieveWheel)
        {
            item3.type = CarItemsView.ItemType.wheel;
            item3.OnClick();
            FreashPage();
            return;
        }


        var item2 = (wheelScroller.activeCellViews[2]) as CarItemsView;
        if (item2._data == achieveWheel)
        {
            item2.type = CarItemsView.ItemType.wheel;
            item2.OnClick();
            FreashPage();
            return;

        }
        FreashPage();
    }

    public void OnRealMoneyBuy()
    {
        // Starts a store purchase of the current car's buyItNowKey, passing this component. The
        // BuySucceeded override below handles success.
        ZallalinSDK.Instance().BillItem(this, GetNowCar().buyItNowKey);
    }

    /// <summary>
    /// One purchase callback serves two items. A locked car is unlocked, its list data refreshed
    /// and the car selected, and interstitial ads are closed. An already unlocked car is raised to
    /// the top level, 5.
    /// </summary>
    public override void BuySucceeded()
    {
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            carls.FreashCarData();

            FreashPage();
            carls.DefaultOnCilic(nowCar);
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            GetNowCar().nowLevel = 5;
            MasterAudio.PlaySound("WheelUpdate");

        }

        FreashPage();
    }

    /// <summary>
    /// Reward for the upgrade ad button: raises the current car to level 5.
    /// </summary>
    private void SuccessFullyUpgradeCars()
    {
        GetNowCar().nowLevel = 5;
        MasterAudio.PlaySound("WheelUpdate");
        FreashPage();
    }

    /// <summary>
    /// Passes the pressed button as the target of the rewarded video.
    /// </summary>
    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }
    /// <summary>
    /// Opens level select when the previewed paint and wheel are both unlocked. Otherwise the temp
    /// parts are reset to the applied ones and the surface is redrawn. After one second, free mode
    /// loads the ingame scene directly and other modes open level select.
    /// </summary>
    public void Play()
    {
        if (cars[nowCar].temppaint.isunlcok && cars[nowCar].tempwheel.isunlcok)
        {
            Main.Sington().GetUserData().nowcar = GetNowCar().Key;

            // The two delegates show and hide the unlockbg tween around the level-select window.
            GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false, delegate { UITween.SetTweenTarget("unlockbg"); }, () => { UITween.SetTweenHide("unlockbg"); });
        }
        else
        {
            cars[nowCar].temppaint = cars[nowCar].nowpaint;
            cars[nowCar].tempwheel = cars[nowCar].nowwheel;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
            // The final true makes the one-second delay ignore Unity's time scale.
            DOVirtual.DelayedCall(1f, delegate
            {
                Main.Sington().GetUserData().nowcar = GetNowCar().Key;

                if (ModeInfo.GetSington().IsInFreeMode())
                {
                    Loading.LoadScene("ingame", "Loading", false);
                    return;
                }
                GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false, delegate { UITween.SetTweenTarget("unlockbg"); }, () => { UITween.SetTweenHide("unlockbg"); });
            }, true);

        }


    }

    /// <summary>
    /// The sender is cast to CarItemsView. An unlocked paint becomes nowpaint. A locked one only
    /// goes to temppaint as a preview, which Play later reverts.
    /// </summary>
    void ChangeColor(NotificationCenter.Notification note)
    {
        if (((CarItemsView)note.sender)._data.isunlcok)
        {
            GetNowCar().nowpaint = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            GetNowCar().temppaint = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Color");
        }

        MasterAudio.PlaySound("Paint");
    }

    /// <summary>
    /// Applies the item's paint with no unlock check. bol chooses whether the paint sound plays.
    /// </summary>
    public void ChangeColor(CarItemsView item, bool bol = false)
    {
        GetNowCar().nowpaint = item._data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        if (bol)  MasterAudio.PlaySound("Paint");
    }
    /// <summary>
    /// Wheel counterpart of the ChangeColor handler, writing nowwheel for unlocked wheels or
    /// tempwheel as a preview.
    /// </summary>
    void ChangeWheel(NotificationCenter.Notification note)
    {
        if (((CarItemsView)note.sender)._data.isunlcok)
        {
            GetNowCar().nowwheel = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
        else
        {
            GetNowCar().tempwheel = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface_Temp_Wheel");
        }
        MasterAudio.PlaySound("WheelUpdate");
    }

    /// <summary>
    /// Applies the item's wheel directly, like ChangeColor(item, bol).
    /// </summary>
    public void ChangeWheel(CarItemsView item, bool bol = false)
    {
        GetNowCar().nowwheel = item._data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        if (bol) MasterAudio.PlaySound("WheelUpdate");
    }
    /// <summary>
    /// Board picks keep no state here. The handler only asks the surface to redraw and plays a
    /// sound.
    /// </summary>
    void ChangeBoard(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate");
    }
    /// <summary>
    /// Has no bounds check, so nowCar must be a valid index into cars.
    /// </summary>
    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }
    public void OnBack()
    {
        // The || short-circuits, so CloseLastWindow runs only when the widget stack is empty. A
        // popped widget or closed window keeps the player in the garage; otherwise the game goes
        // to the Cover scene.
        if (WidgetManager.Instance.nowStackSize >= 1 || GameWindowInterface.CloseLastWindow())
        {
            WidgetManager.Instance.Pop(true);
        }
        else
        {
            ChangeScene.StartChange("Cover", 2);
        }


    }

    /// <summary>
    /// Rebuilds all garage UI from nowCar. Every path that changes the car, its level or its unlock
    /// state calls this afterward.
    /// </summary>
    public void FreashPage()
    {
        CarControl.freshData();

        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);
        // Hides every preview model, then shows only the current one.
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);

        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;

            }
        }
        else
        {
            // A buycarneedrealmoney value of exactly gift shows the claim button instead of the
            // coin and real-money buy buttons.
            if (cars[nowCar].buycarneedrealmoney == "gift")
            {
                claimCarButton.gameObject.SetActive(true);
                cashBuyCarButton.gameObject.SetActive(false);
                realMoneyBuyCarButton.gameObject.SetActive(false);
            }
            else 
            {
                claimCarButton.gameObject.SetActive(false);
                cashBuyCarButton.gameObject.SetActive(true);
                realMoneyBuyCarButton.gameObject.SetActive(true);
            }

            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                // When the page becomes locked, ResetCamera is posted along with the lock tween.
                NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
                isnowPageLock = true;
            }
        }



        upgradeNeedMoney.text = "$" + GetNowCar().upDateMoney;

        // Each stat is its base plus the per-level bonus times the level, and the max uses level
        // 5. For example, speed 100, speedAdd 4 and nowLevel 2 give a current 108 and a max 120.
        float _speed = GetNowCar().speed + GetNowCar().speedAdd * 5;
        float _now_speed = GetNowCar().speed + GetNowCar().speedAdd * GetNowCar().nowLevel;
        speedInfo.Init(maxSpeedValue, _speed);
        speedInfo.FreshInfo(_now_speed);

       

        float _handing = GetNowCar().handl + GetNowCar().handlAdd * 5;
        float _now_handing = GetNowCar().handl + GetNowCar().handlAdd * GetNowCar().nowLevel;
        handingInfo.Init(maxHandingValue, _handing);
        handingInfo.FreshInfo(_now_handing);

        // Sliders take ratios of the max values. For example, 108 over a maxSpeedValue of 200
        // gives 0.54.
        this.speedLevel.value = _now_speed / this.maxSpeedValue;
        this.speedMaxLevel.value = _speed / this.maxSpeedValue;
        this.handlLevel.value = _now_handing / this.maxHandingValue;
        this.handlMaxLevel.value = _handing / this.maxHandingValue;

        this.speedLevel2.value = _now_speed / this.maxSpeedValue;
        this.speedMaxLevel2.value = _speed / this.maxSpeedValue;
        this.handlLevel2.value = _now_handing / this.maxHandingValue;
        this.handlMaxLevel2.value = _handing / this.maxHandingValue;

        carNeedMoney.text = string.Empty + cars[nowCar].money;
        CarNeedRealMoneyText.text = "$" + GetNowCar().buycarneedrealmoney;

        // Level 5 is the cap shared with UpgradeYes, OnFullUpdate and the ad rewards. At the cap,
        // the upgrade button tween hides.
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }


        // A coin price of 0 shows the OnlyMoney tween; any other price hides it.
        if (cars[nowCar].money == 0)
        {
            UITween.ShowTween("OnlyMoney");
        }
        else
        {
            UITween.HideTween("OnlyMoney");
        }

        nowcarlevel = cars[nowCar].nowLevel;


    }

    /// <summary>
    /// Offers a rewarded video for an unlocked car below level 5. OnUnityVideoAdCompleted then
    /// grants level 5.
    /// </summary>
    public void OnFullUpdate()
    {
        if (GetNowCar().isunlcok && GetNowCar().nowLevel < 5)
        {
            Debug.Log(GetNowCar().fullUpdatekey);
            ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
        }
    }

    public override void OnUnityVideoAdCompleted()
    {
        cars[nowCar].nowLevel = 5;
        FreashPage();
        MasterAudio.PlaySound("upgrade");
    }

    public void OnClickUpdate()
    {
        if (GetNowCar().isunlcok && GetNowCar().nowLevel < 5)
        {
            UpgradeYes();
        }
    }

    /// <summary>
    /// Buys one level with coins. The level guard repeats so it holds even when this is reached
    /// without OnClickUpdate. For example, 300 coins with upDateMoney 120 leaves 180 and raises the
    /// level by one. With 100 coins, the shop prompt opens instead.
    /// </summary>
    void UpgradeYes()
    {
        if (GetNowCar().nowLevel >= 5)
        {
            return;
        }
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("WheelUpdate");
        }
        else
        {
            // The prompt names GoShop, the method below, as its action.
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop");
        }
    }

    public void BuyCar()
    {
        BuyCarYes();
    }

    /// <summary>
    /// Coin purchase of the current car: deducts the price, unlocks the car, refreshes the car list
    /// data and the page, then selects the car in the list.
    /// </summary>
    void BuyCarYes()
    {
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            carls.FreashCarData();

            FreashPage();

            carls.DefaultOnCilic(nowCar);
            MasterAudio.PlaySound("Buy");

        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop");
        }
    }
    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop, false);
    }
    /// <summary>
    /// Steps back one car and stops at index 0.
    /// </summary>
    public void OnLeft()
    {
        nowCar--;
        if (nowCar < 0)
        {
            nowCar = 0;
        }

        FreashPage();
    }

    /// <summary>
    /// Steps forward and undoes the step when it passes the last index. For example, with 4 cars,
    /// nowCar 3 goes to 4 and back to 3.
    /// </summary>
    public void OnRight()
    {
        nowCar++;
        if (nowCar == cars.Count)
        {
            nowCar--;
        }
        FreashPage();
    }

    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;
    /// <summary>
    /// These controls are refreshed by FreashPage and BuyCarDragEnd.
    /// </summary>
    public BuyCarControl CarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelControl;

    public EnhancedUI.EnhancedScroller.EnhancedScroller buyCarScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller paintScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller wheelScroller;

    /// <summary>
    /// FreashPage toggles these three depending on whether the locked car is a gift.
    /// </summary>
    public Button cashBuyCarButton;
    public Button realMoneyBuyCarButton;
    public Button claimCarButton;

    /// <summary>
    /// Each tab click shows its own banner, hides the other three and marks only its own button as
    /// chosen.
    /// </summary>
    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
    }

    public void WheelClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
    }
    public void UpgardeClick()
    {
        // Ignored for a locked car, so the upgrade tab can't open before purchase.
        if (!cars[nowCar].isunlcok)
        {
            return;
        }
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);
    }
    public void CarClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");
        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);
        // Unlike the other tabs, this also refreshes the page and closes any watch-ad unlock info.
        FreashPage();
        WatchAdToUnlockItem.CloseInfo();
    }


    public GameObject buyButton;
    public GameObject buyButton2;
    public float shakeStrength;
    public float shakeDuration;
    /// <summary>
    /// Kills running tweens and resets scale to one before shaking, so repeated calls don't stack
    /// shakes or leave a stretched scale. The first button starts half a duration after the second.
    /// </summary>
    public void ShakeTwoUnlockButtons()
    {
        buyButton.transform.DOKill();
        buyButton2.transform.DOKill();

        buyButton.transform.localScale = Vector3.one;
        buyButton2.transform.localScale = Vector3.one;

        buyButton.transform.DOShakeScale(shakeDuration, shakeStrength).SetDelay(shakeDuration / 2);
        buyButton2.transform.DOShakeScale(shakeDuration, shakeStrength);
    }

    public void OnGiftCarClaim()
    {
        // Sends the gift claim to the top bar's first-purchase flow.
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
        return;
    }

    public GameObject animoney;
    public GameObject COINBUTTON;
    /// <summary>
    /// Adds the coins right away, shows the animoney effect, and hides it through hideAnimoney 0.5
    /// seconds later.
    /// </summary>
    public void gainCoins(int coins)
    {
        animoney.SetActive(true);
        UITween.ShowTween("animoney");
        Main.Sington().GetUserData().money += coins;
        MasterAudio.PlaySound("Buy");
        Invoke("hideAnimoney", 0.5f);
    }

    public void hideAnimoney()
    {
        UITween.HideTween("animoney");
        animoney.SetActive(false);
    }

    /// <summary>
    /// Unlocks the first two cars by index, so cars needs at least two entries.
    /// </summary>
    public void firstPurchaseReward()
    {
        cars[0].isunlcok = true;
        cars[1].isunlcok = true;
    }

    public GameObject removeButton;
    public GameObject firstChargeBtnchoose;
    public ThreeStateButton charge;
    /// <summary>
    /// Runs each frame. removeButton mirrors whether COINBUTTON is active in the hierarchy. The
    /// charge button stays chosen only while the first-purchase panel is the top widget.
    /// </summary>
    void Update()
    {

        if (COINBUTTON && removeButton)
            removeButton.SetActive(COINBUTTON.activeInHierarchy);

        if(firstChargeBtnchoose && charge)
        {
            if (WidgetManager.Instance.nowStackSize >= 1 && WidgetManager.Instance.GetWidget(WidgetName.FirstPuechasePanel) == WidgetManager.Instance.GetTopWidget())
            {
                charge.SetChoosed(true);
            }
            else
            {
                charge.SetChoosed(false);
            }
        }
    }
}
