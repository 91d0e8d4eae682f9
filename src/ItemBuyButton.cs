/*
 * A button in a paint, wheel or car list. LoadData stores a GDEItemData and draws it locked or
 * unlocked, and OnClick decides what a press does. An unlocked item is selected; for a car this
 * changes Garage.garage.nowCar and refreshes the garage. A locked car is selected and given coin
 * and real-money buy options through buyUnlcokButton. A locked paint or wheel opens a prompt
 * offering coins or an ad. BuyYes, after paying, and WatchBuyOk both end by unlocking the data and
 * redrawing it.
 */
using GameDataEditor;

using UnityEngine;

using UnityEngine.UI;

public class ItemBuyButton : MonoBehaviour
{
    public ItemListCtrl datalist;
    /// <summary>
    /// Position of this item in its list. For cars it is the garage's car index.
    /// </summary>
    public int nowIndex;
    public Image SelectImage;
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;
    public GDEItemData data;
    /// <summary>
    /// Must be set before LoadData, since SetLock and SetUnLock branch on it.
    /// </summary>
    public ItemBuyButton.ItemType type;
    public NewUnlockItem buyUnlcokButton;

    void Start()
    {
    }

    public void LoadData(GDEItemData ndata)
    {
        data = ndata;

        if (data.isunlcok)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }
    }




    /// <summary>
    /// CheckSelect runs first on every press. A car item whose index differs from the list's
    /// NowItemIndex switches the garage car whether it is locked or not. For a locked car, the buy
    /// options that follow read Garage.GetNowCar after nowCar is set here.
    /// </summary>
    public void OnClick(bool isSound = true)
    {
        datalist.CheckSelect(this);
        if (data.isunlcok)
        {
            if (type == ItemType.car && datalist.NowItemIndex != nowIndex)
            {
                Garage.garage.nowCar = nowIndex;
                datalist.NowItemIndex = nowIndex;
                Garage.garage.FreashPage();
            }
            else
            {
                ChangeData(this,isSound);
            }
            buyUnlcokButton.HideButton();
        }
        else if (type == ItemType.car && datalist.NowItemIndex != nowIndex)
        {
            Garage.garage.nowCar = nowIndex;
            datalist.NowItemIndex = nowIndex;
            Garage.garage.FreashPage();
            // Coin buying goes to Garage.BuyCar, and real-money success goes to
            // Garage.BuySucceeded.
            buyUnlcokButton.SetRealMoneyButton(data.money.ToString(), Garage.garage.GetNowCar().buyItNowKey, Garage.garage.GetNowCar().buyItNowPrice.ToString(), (Garage.garage.BuyCar), (Garage.garage.BuySucceeded));
        }
        else
        {
            if (type == ItemType.paint)
            {
                // The prompt names BuyYes and WatchBuyOk, methods on this component, as its coin
                // and ad actions.
                InfoWindowsCtrl.AddWatchADInfo(gameObject, "Do you wanna unlock this paint?", data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
            if (type == ItemType.wheel)
            {
                InfoWindowsCtrl.AddWatchADInfo(gameObject, "Do you wanna unlock this tyre?", data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
        }
    }

    /// <summary>
    /// The shared end of ad and coin unlocks: unlocks the data, redraws it as unlocked, applies it
    /// with sound and hides the buy button.
    /// </summary>
    void WatchBuyOk()
    {
        data.isunlcok = true;
        SetUnLock();
        ChangeData(this,true);
        buyUnlcokButton.HideButton();
        MasterAudio.PlaySound("Buy");
    }

    void ChangeData(ItemBuyButton item, bool isSound)
    {
    }

    /// <summary>
    /// For example, 500 coins and a price of 200 leave 300 and unlock the item. With 150 coins, the
    /// shop prompt opens instead.
    /// </summary>
    void BuyYes()
    {

        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            WatchBuyOk();

        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you wanna buy some?","GoShop");
        }
    }

    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop, false);
    }


    /// <summary>
    /// Locked look: a paint swatch uses half its paint color at full alpha, wheels and cars load
    /// their icon sprite, the button is dimmed to half white, and the lock and price are shown. For
    /// example, paint color (1, 0.4, 0.2, 1) becomes (0.5, 0.2, 0.1, 1).
    /// </summary>
    private void SetLock()
    {
        Color c = data.paintcolor * 0.5f;
        if (type == ItemType.paint)
        {
            c.a = 1f;
            paintColor.color = c;
        }
        if (type == ItemType.wheel)
        {
            c = Color.white * 0.5f;
            c.a = 1;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        if (type == ItemType.car)
        {
            c = Color.white * 0.5f;
            c.a = 1;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        c = Color.white*0.5f;
        c.a = 1f;
        button.color = c;

        carlock.gameObject.SetActive(true);
        needmoney.text = string.Empty + data.money;
    }

    /// <summary>
    /// Paint swatches take the full paint color. Wheels and cars set their icon, then reset the
    /// color to white so the sprite shows untinted.
    /// </summary>
    private void SetUnLock()
    {

        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.car)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }

        button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only car makes OnClick switch the garage car. Wheel and car share the icon drawing in
    /// SetLock and SetUnLock.
    /// </summary>
    public enum ItemType
    {
        wheel,
        paint,
        car

    }
}
