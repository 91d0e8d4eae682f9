/*
 * Shows one car in a looping car picker: its icon, a lock overlay and a gift badge. Clicking
 * scrolls the car toward the center, then tells the garage which car was picked. SetData must run
 * before RefreshCellView, which reads _data.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using DG.Tweening;

public class BuyCarItemView : EnhancedScrollerCellView
{
    private GameDataEditor.GDECarData _data = null;
    public Image view;
    public GameObject lockObj;
    public GameObject giftImage;
    public Garage garage;

    public void SetData(GameDataEditor.GDECarData data)
    {
        _data = data;
        RefreshCellView();
    }
    public override void RefreshCellView()
    {
        SetLock(!_data.isunlcok);

        view.overrideSprite = Resources.Load<Sprite>("Icon/CarIcons/" + _data.number.ToString());

        // The gift badge appears only when this field is exactly "gift".
        if (_data.buycarneedrealmoney == "gift")
        {
            giftImage.SetActive(true);
        }else{
            giftImage.SetActive(false);
        }
    }
    //设置锁启用
    public void SetLock(bool isLock=true)
    {
        lockObj.SetActive (isLock);
    }

	public void OnClick()
	{
		if (dataIndex >= parentEnhancedScroller.centerNumber)
		{
			parentEnhancedScroller.JumpToDataIndex(dataIndex - parentEnhancedScroller.centerNumber, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
		}
		else
		{
			// Adding NumberOfCells keeps the target index non-negative: with centerNumber 2 and 30
			// cells, dataIndex 1 jumps to 29.
			parentEnhancedScroller.JumpToDataIndex(dataIndex - parentEnhancedScroller.centerNumber+ parentEnhancedScroller.NumberOfCells, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
		}
	}

	public void JumpOver()
	{
		int realCount = parentEnhancedScroller.NumberOfCells / 3;
		// For centerNumber below realCount, this equals dataIndex modulo realCount: with 30 cells,
		// realCount 10 and centerNumber 2, dataIndex 9 gives 11%10-2 = -1, raised to 9.
		int index = (dataIndex + parentEnhancedScroller.centerNumber) % realCount - parentEnhancedScroller.centerNumber;
		if (index < 0)
		{
			index += realCount;
		}
		garage.BuyCarDragEnd(index);
	}
}
