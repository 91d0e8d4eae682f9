/*
 * Builds one ItemBuyButton per car under content and keeps them in buttons in car order, so a
 * car's index is also its button's index. CreateCarList must run before the other methods, which
 * read that list; CheckSelect shows the SelectImage of the chosen button only.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The car list: one ItemBuyButton per car, the chosen one marked.
/// </summary>
public class ItemListCtrl : MonoBehaviour
{
    public ItemBuyButton buttonPrefab;
    public Transform content;
    public NewUnlockItem unlockItem;
    public int NowItemIndex;
    private readonly List<ItemBuyButton> buttons = new List<ItemBuyButton>();

    public void CreateCarList(List<GDECarData> cars, int now)
    {
        for (int i = 0; i < cars.Count; i++)
        {
            ItemBuyButton button = Instantiate(buttonPrefab);
            button.transform.SetParent(content, false);
            // Every button points back to this list and shares unlockItem.
            button.datalist = this;
            button.nowIndex = i;
            button.type = ItemBuyButton.ItemType.car;
            button.buyUnlcokButton = unlockItem;
            button.LoadData(cars[i]);
            buttons.Add(button);
        }
        NowItemIndex = now;
        // now must be a valid car index, or buttons[now] throws.
        CheckSelect(buttons[now]);
    }

    public void FreashCarData()
    {
        foreach (ItemBuyButton button in buttons)
        {
            // Reloads each button from the data it already holds.
            button.LoadData(button.data);
        }
    }

    public void DefaultOnCilic(int index)
    {
        buttons[index].OnClick(false);
    }

    public void CheckSelect(ItemBuyButton selected)
    {
        foreach (ItemBuyButton button in buttons)
        {
            button.SelectImage.gameObject.SetActive(button == selected);
        }
    }
}
