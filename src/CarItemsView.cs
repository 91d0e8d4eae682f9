/*
 * Shows one wheel or paint item in a looping scroller, with a lock overlay, and handles picking
 * it. A click on a locked item opens an unlock prompt offering cash or an ad, then posts a
 * ChangeColor or ChangeWheel notification that carries this cell. A jump click scrolls the cell
 * toward the center and reports its index to the garage. Unlocking sets isunlcok on the item data,
 * so later refreshes hide the lock. Buying takes cash from the user data held by Main.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using EnhancedUI; 
using DG.Tweening;

public class CarItemsView : EnhancedScrollerCellView 
{
    public enum ItemType
    {
        wheel,
        paint
    }
    public GameDataEditor.GDEItemData _data = null;
    public Image view;
    public GameObject lockObj;
    public ItemType type;
    public Color _color;
    public Garage garage;

    public void SetData(GameDataEditor.GDEItemData data)
    {
        _data = data;
        RefreshCellView();
        // _color is set after the refresh, so it holds the paint color even for wheel items.
        _color = _data.paintcolor;
    }
    public override void RefreshCellView () 
    {
        SetLock(!_data.isunlcok);

        if (type == ItemType.paint)
        {
            view.color = _data.paintcolor;
        }
        else{
            // Wheel icons load from Resources under Icon/ using the item's icon name.
            view.overrideSprite = Resources.Load<Sprite>("Icon/"+ _data.icon);
        }
    }
    //设置锁启用
    public void SetLock(bool isLock=true)
    {
        lockObj.SetActive (isLock);
    }
    //点击按钮
    public void OnClick()
    {
        if (_data.isunlcok == true)
        {
            WatchAdToUnlockItem.CloseInfo();
        }
        else
        {
            if (type == ItemType.paint)
            {
				// The prompt carries the price and the names of BuyYes and WatchBuyOk, the
				// handlers in this class that unlock the item.
				WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this paint?", _data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
            if (type == ItemType.wheel)
            {

				WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this tyre?", _data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
        }
        // This runs for locked items too, so listeners receive this cell whether or not it is
        // unlocked.
        ChangeData();

    }
    void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
    }

    void WatchBuyOk()
    {
        _data.isunlcok = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }
    void BuyYes()
    {
        // Money equal to the price is enough. On a shortfall, the info window names GoShop and
        // OnClick instead.
        if (Main.Sington().GetUserData().money >= _data.money)
        {

            Main.Sington().GetUserData().money-=_data.money;

            _data.isunlcok = true;
            SetLock(false);

            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else{

            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, "OnClick");
        }
    }
    void GoShop()
    {
        GameWindowInterface.OpenWindow (GameWindow.Shop);
    }
	public void OnClick_Jump ()
	{   

		if (dataIndex >= parentEnhancedScroller.centerNumber)
		{
			parentEnhancedScroller.JumpToDataIndex(dataIndex - parentEnhancedScroller.centerNumber, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
		}
		else
		{
			parentEnhancedScroller.JumpToDataIndex(dataIndex - parentEnhancedScroller.centerNumber+ parentEnhancedScroller.NumberOfCells, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
		}
	}

	public void JumpOver()
	{
		int realCount = parentEnhancedScroller.NumberOfCells / 3;
		// realCount is a third of the cell count, and this equals dataIndex modulo realCount: with
		// 30 cells and centerNumber 2, dataIndex 21 gives 23%10-2 = 1.
		int index = (dataIndex + parentEnhancedScroller.centerNumber) % realCount - parentEnhancedScroller.centerNumber;
		if (index < 0)
		{
			index += realCount;
		}
		if (type == ItemType.paint)
		{
			garage.PaintDragEnd (index);
		}
		if (type == ItemType.wheel)
		{
			garage.WheelDragEnd (index);
		}
	}
    public void fitPosition ()
	{
        float startPosX = transform.parent.GetComponent<EnhancedScroller>().startPosX;
        float cellWidth = transform.rectTransform().sizeDelta.x;
        float spacing = transform.parent.GetComponent<EnhancedScroller>().spacing;
        float fullWidth = cellWidth + spacing;
	}
}
