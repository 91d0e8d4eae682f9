/*
 * Plain data records for items, cars and the player. GDECarData adds to the item record its paint
 * and wheel lists, the now and temp paint and wheel entries, its level, speed and handling values
 * and its purchase keys. GDEUserData holds money, the current car key, fuel values and the star
 * count needed for unlocking.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>A paint, a wheel or a car: what it costs and whether it is owned.</summary>
    public class GDEItemData
    {
        public string Key;
        public bool isunlcok;
        public Color paintcolor;
        public string icon;
        public int money;
        public string resouce;
    }

    public class GDECarData : GDEItemData
    {
        public int number;
        public string toshow;
        public string buycarneedrealmoney;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
        public GDEItemData temppaint;
        public GDEItemData tempwheel;
        public int nowLevel;
        public int upDateMoney;
        public float speed;
        public float speedAdd;
        public float handl;
        public float handlAdd;
        public string buyItNowKey;
        public float buyItNowPrice;
        public string fullUpdatekey;
    }

    public class GDEUserData
    {
        public string Key;
        public int money;
        public string nowcar;
        public float gameOil;
        public float MaxOil;
        public float oilAddTime;
        public int unlockStarsNumber;
    }
}
