using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The wheel carousel's delegate: as the paints, with the current car's wheels.
/// </summary>
public class WheelItemControl : PaintItemControl
{
    protected override CarItemsView.ItemType Type { get { return CarItemsView.ItemType.wheel; } }
    protected override List<GDEItemData> Items { get { return garage.GetNowCar().wheel_list; } }
    protected override GDEItemData NowItem { get { return garage.GetNowCar().nowwheel; } }
}
