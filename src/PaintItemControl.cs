/*
 * Supplies a paint or wheel scroller. FreshView makes this object the delegate, reloads and may
 * jump; Type, Items and NowItem are virtual, so a subclass lists another set from the same car.
 * There are three copies of Items as cells, and each data index is mapped back by modulo.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The paint carousel's delegate: three copies of the current car's paints. A jump centres the paint
/// the car has now.
/// </summary>
public class PaintItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public CarItemsView cellPrefab;
    public Garage garage;

    protected virtual CarItemsView.ItemType Type { get { return CarItemsView.ItemType.paint; } }
    protected virtual List<GDEItemData> Items { get { return garage.GetNowCar().paint_list; } }
    protected virtual GDEItemData NowItem { get { return garage.GetNowCar().nowpaint; } }

    public void FreshView(bool jump)
    {
        scroller.Delegate = this;
        scroller.ReloadData();
        if (jump)
        {
            // Jumps into the middle copy, offset by centerNumber. With 5 paints, the current one
            // at index 2 and centerNumber 1, the jump goes to 5 + 2 - 1 = 6.
            scroller.JumpToDataIndex(Items.Count + Items.IndexOf(NowItem) - scroller.centerNumber, 0, 0, true, EnhancedScroller.TweenType.immediate, 0, null);
        }
    }

    public int GetNumberOfCells(EnhancedScroller s)
    {
        return Items.Count * 3;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller s, int dataIndex, int cellIndex)
    {
        CarItemsView cell = s.GetCellView(cellPrefab) as CarItemsView;
        cell.garage = garage;
        cell.type = Type;
        cell.SetData(Items[dataIndex % Items.Count]);
        return cell;
    }
}
