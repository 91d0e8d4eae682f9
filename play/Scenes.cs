// The scenes and prefabs, built in code the way Unity would load them: objects are built under an
// inactive root, their fields filled, then the root is activated so Awake sees its fields.
using System;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using WelbeVel.Common;

public static class Scenes
{
    /// <summary>
    /// Scenes are built fresh under a new "Canvas" root on each load. Each prefab builder makes a
    /// new parentless object per call. The keys are the names the game code asks for: "InfoWindow",
    /// "OilAddCanvas", "Windows/" plus a GameWindow name, and the "Prefabs/..." paths read through
    /// Prefab&lt;T&gt;.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["Cover"] = Cover;
        Host.Scenes["Help"] = Help;
        Host.Scenes["Loading"] = () => Scene(root => Add<Loading>("Loading", root));
        Host.Scenes["Garage"] = Garage;
        Host.Scenes["ingame"] = Ingame;
        Host.Prefabs["InfoWindow"] = () => Add<InfoWindowsCtrl>("InfoWindow", null).gameObject;
        Host.Prefabs["WatchAdToUnlockItem"] = () => Add<WatchAdToUnlockItem>("WatchAdToUnlockItem", null).gameObject;
        Host.Prefabs["ExitGame"] = () => Add<ExitGame>("ExitGame", null).gameObject;
        Host.Prefabs["Windows/DailyBonus"] = () => Add<DailyBonusCtrl>("DailyBonus", null).gameObject;
        Host.Prefabs["OilAddCanvas"] = OilAddCanvas;
        Host.Prefabs["Prefabs/ItemBuyButton"] = () => Add<ItemBuyButton>("ItemBuyButton", null).gameObject;
        Host.Prefabs["Prefabs/BuyCarCell"] = () => Add<BuyCarItemView>("BuyCarCell", null).gameObject;
        Host.Prefabs["Prefabs/ItemCell"] = () => Add<CarItemsView>("ItemCell", null).gameObject;
    }

    static void Scene(Action<Transform> build)
    {
        // The root stays inactive while build runs and is activated at the end. Awake of the
        // children therefore waits until every field is filled.
        var root = new GameObject("Canvas");
        root.SetActive(false);
        build(root.transform);
        root.SetActive(true);
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var obj = new GameObject(name);
        obj.SetActive(active);
        // Passing false keeps the new object's local position, rotation and scale as they are.
        if (parent != null) obj.transform.SetParent(parent, false);
        return obj;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        // Creates the object, adds T and then fills T's empty public engine and UI fields at once.
        return Fill(Obj(name, parent, active).AddComponent<T>());
    }

    /// <summary>Gives the component's empty engine and UI fields child objects named after the field.</summary>
    static T Fill<T>(T component) where T : Component
    {
        // GetFields() gives public fields only, so private fields are never touched.
        foreach (var f in component.GetType().GetFields())
        {
            // Skips readonly fields and fields that already hold an engine object. So Fill run
            // after hand wiring, as for Garage and CarParkUICtrl, fills only what is still empty.
            if (f.IsInitOnly || f.GetValue(component) is UnityEngine.Object) continue;
            var type = f.FieldType;
            if (type == typeof(GameObject)) f.SetValue(component, Obj(f.Name, component.transform));
            else if (type == typeof(Transform) || type == typeof(RectTransform)) f.SetValue(component, Obj(f.Name, component.transform).transform);
            else if (type == typeof(Text) || type == typeof(Image) || type == typeof(Button) || type == typeof(Slider))
                f.SetValue(component, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Obj(f.Name, component.transform), null));
        }
        return component;
    }

    static GameObject Panel(string name, Transform parent, bool active = false)
    {
        // tweenName is the object's name, so UITween.ShowTween("Setting") finds the panel named
        // "Setting". Panels start inactive unless active is passed.
        var panel = Add<UITween>(name, parent, active);
        panel.tweenName = name;
        return panel.gameObject;
    }

    /// <summary>
    /// Loads through the registered Prefabs builders, so the key must be one that Register added.
    /// </summary>
    static T Prefab<T>(string path) { return (Resources.Load(path) as GameObject).GetComponent<T>(); }

    static void Cover() => Scene(root =>
    {
        Add<Cover>("Title", root);
        Panel("Cover", root);
        Panel("Setting", root);
        Panel("FreeModePanel", root);
        var tip = Add<FreeModeShowTip>("FreeModeShowTip", root);
        tip.UITweenName = "FreeModeTip";
        // The tip text moves under an active panel named after tip.UITweenName, so it shows and
        // hides with that panel.
        tip.TipText.transform.SetParent(Panel("FreeModeTip", tip.transform, true).transform);
        tip.TipText.text = "Win stars in pro mode to unlock free mode";
    });

    static void Help() => Scene(root =>
    {
        Panel("Help", root);
        Add<HelpCtrl>("HelpCtrl", root);
    });

    static void Garage() => Scene(root =>
    {
        var carLock = Panel("CarLock", root);
        var buyCarBanner = Panel("BuyCarBanner", root);
        var paintBanner = Panel("PaintBanner", root);
        var wheelBanner = Panel("WheelBanner", root);
        var upgradeBanner = Panel("UpgardeBanner", root);
        var upgradeButton = Panel("UpgradeButton", upgradeBanner.transform);
        Panel("OnlyMoney", carLock.transform);
        Panel("unlockbg", root);
        var garage = Obj("Garage", root).AddComponent<Garage>();
        // Both maxima are set to 40 by one chained assignment.
        garage.maxSpeedValue = garage.maxHandingValue = 40;
        garage.shakeDuration = 0.5f;
        garage.shakeStrength = 0.3f;
        garage.animoney = Panel("animoney", root);
        garage.cashBuyCarButton = Obj("cashBuyCarButton", carLock.transform).AddComponent<Button>();
        garage.realMoneyBuyCarButton = Obj("realMoneyBuyCarButton", carLock.transform).AddComponent<Button>();
        garage.claimCarButton = Obj("claimCarButton", carLock.transform).AddComponent<Button>();
        // buyButton and buyButton2 are the GameObjects of the cash and real-money buttons, not new
        // objects.
        garage.buyButton = garage.cashBuyCarButton.gameObject;
        garage.buyButton2 = garage.realMoneyBuyCarButton.gameObject;
        garage.upgradeNeedMoney = Obj("upgradeNeedMoney", upgradeButton.transform).AddComponent<Text>();
        garage.speedInfo = Add<ImageSlot>("SpeedBar", upgradeBanner.transform);
        garage.handingInfo = Add<ImageSlot>("HandlingBar", upgradeBanner.transform);
        garage.upgradeReward = Add<RewardWatchAdButton>("UpgradeReward", upgradeButton.transform);
        garage.paintButton = Add<ThreeStateButton>("PaintTab", root);
        garage.wheelButton = Add<ThreeStateButton>("WheelTab", root);
        garage.upgredeButton = Add<ThreeStateButton>("UpgradeTab", root);
        garage.buyCarButton = Add<ThreeStateButton>("CarTab", root);
        garage.buyCarScroller = Add<EnhancedScroller>("CarScroller", buyCarBanner.transform);
        garage.paintScroller = Add<EnhancedScroller>("PaintScroller", paintBanner.transform);
        garage.wheelScroller = Add<EnhancedScroller>("WheelScroller", wheelBanner.transform);
        garage.CarControl = Add<BuyCarControl>("BuyCarControl", root);
        garage.CarControl.scroller = garage.buyCarScroller;
        garage.CarControl.cellPrefab = Prefab<BuyCarItemView>("Prefabs/BuyCarCell");
        garage.CarControl.garage = garage;
        garage.paintItemControl = Add<PaintItemControl>("PaintItemControl", root);
        garage.wheelControl = Add<WheelItemControl>("WheelItemControl", root);
        // Both controls go into a PaintItemControl[], so WheelItemControl must derive from
        // PaintItemControl. They share one cell prefab and the garage but get different scrollers
        // below.
        foreach (var control in new PaintItemControl[] { garage.paintItemControl, garage.wheelControl })
        {
            control.cellPrefab = Prefab<CarItemsView>("Prefabs/ItemCell");
            control.garage = garage;
        }
        garage.paintItemControl.scroller = garage.paintScroller;
        garage.wheelControl.scroller = garage.wheelScroller;
        garage.carls = Add<ItemListCtrl>("CarList", buyCarBanner.transform);
        garage.carls.buttonPrefab = Prefab<ItemBuyButton>("Prefabs/ItemBuyButton");
        garage.carls.unlockItem = Add<NewUnlockItem>("UnlockButtons", buyCarBanner.transform);
        // The unlock buttons start hidden. HideButton uses coinButton and realMoneyButton, which
        // Add's Fill created.
        garage.carls.unlockItem.HideButton();
        // Runs last, so only the Garage fields not wired above get child objects.
        Fill(garage);
        Add<Coins>("Coins", Add<TopBarW>("TopBar", root).transform);
    });

    static GameObject OilAddCanvas()
    {
        // Built without Obj, so it is active from the start. WatchReward is set before Fill, so
        // Fill keeps it.
        var popup = new GameObject("OilAddCanvas").AddComponent<OilAddCanvas>();
        popup.WatchReward = Add<RewardWatchAdButton>("WatchReward", popup.transform);
        return Fill(popup).gameObject;
    }

    static void Ingame() => Scene(root =>
    {
        var car = Obj("Car", root);
        var vehicle = car.AddComponent<VehicleController>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<GoUpTriger>().car = car;
        var rule = Obj("GameRule", root).AddComponent<CarParkGameRule>();
        rule.userCar = vehicle;
        var ui = Obj("UI", root).AddComponent<CarParkUICtrl>();
        ui.gameRule = rule;
        ui.speedInfo = Add<SpeedInfo>("SpeedInfo", ui.transform);
        ui.pause = Panel("Pause", ui.transform);
        ui.win = Panel("win", ui.transform);
        ui.fail = Panel("Fail", ui.transform);
        var info = Panel("ShowInfo", ui.transform);
        // These five Text fields on the win panel are set by name through reflection.
        foreach (var name in new[] { "starBonue", "timeBonus", "totalBonus", "starInfo", "timeInfo" })
            typeof(CarParkUICtrl).GetField(name).SetValue(ui, Obj(name, ui.win.transform).AddComponent<Text>());
        ui.failHint = Obj("failHint", ui.fail.transform).AddComponent<Text>();
        ui.infoText = Obj("infoText", info.transform).AddComponent<Text>();
        Fill(ui);
        Add<Coins>("Coins", root);
        var points = Obj("WalkPoints", root);
        var at = new[] { new Vector3(0, 0, 4), new Vector3(3, 0, 7), new Vector3(3, 1, 11) };
        var walk = new Transform[at.Length];
        // Point1 to Point3 sit under WalkPoints at the positions in at. Both dancers share the one
        // walk array.
        for (int i = 0; i < at.Length; i++) (walk[i] = Obj("Point" + (i + 1), points.transform).transform).position = at[i];
        for (int i = 1; i <= 2; i++)
        {
            var dancer = Obj("Dancer" + i, root);
            // Dancer1 stands at x = 0 and Dancer2 at x = 1.
            dancer.transform.position = new Vector3(i - 1, 0, 0);
            dancer.AddComponent<Animator>();
            var people = dancer.AddComponent<DancePeople>();
            people.danceArray = new[] { "dance" };
            people.walkPoints = walk;
        }
        var door = Obj("ColorDoor", root);
        door.AddComponent<Renderer>();
        door.AddComponent<ColorDoor>();
    });
}
