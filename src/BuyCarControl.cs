/*
 * Supplies the garage's car scroller. freshData makes this object the scroller's delegate and
 * reloads the scroller, which asks for three times garage.cars.Count cells. Each cell gets the car
 * at dataIndex modulo the car count, so with 4 cars there are 12 cells and dataIndex 9 shows car
 * 1.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;

/// <summary>
/// The car carousel's delegate: three copies of the car list.
/// </summary>
public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public BuyCarItemView cellPrefab;
    public Garage garage;

    public void freshData()
    {
        scroller.Delegate = this;
        scroller.ReloadData();
    }

    public int GetNumberOfCells(EnhancedScroller s)
    {
        return garage.cars.Count * 3;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller s, int dataIndex, int cellIndex)
    {
        BuyCarItemView cell = s.GetCellView(cellPrefab) as BuyCarItemView;
        cell.garage = garage;
        cell.SetData(garage.cars[dataIndex % garage.cars.Count]);
        return cell;
    }
}
