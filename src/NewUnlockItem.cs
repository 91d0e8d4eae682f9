/*
 * Drives the two unlock buttons of a locked car. SetRealMoneyButton fills their labels, stores the
 * billing key and both callbacks and shows the buttons; HideButton hides them. A coin click runs
 * the coin callback directly, while a real-money click bills the key through the SDK, and the
 * BuySucceeded override runs the paid callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The unlock buttons of a locked car: one pays its coin price, the other bills its real-money key.
/// </summary>
public class NewUnlockItem : ZallalinComponent
{
    public GameObject coinButton;
    public GameObject realMoneyButton;
    public Text coinText;
    public Text realMoneyText;
    private string key;
    private Action onCoinBuy;
    private Action onPaid;

    public void SetRealMoneyButton(string coins, string buyKey, string price, Action coinBuy, Action paid)
    {
        coinText.text = coins;
        // The price gets a "$" in front, so "0.99" shows "$0.99".
        realMoneyText.text = "$" + price;
        key = buyKey;
        onCoinBuy = coinBuy;
        onPaid = paid;
        coinButton.SetActive(true);
        realMoneyButton.SetActive(true);
    }

    public void HideButton()
    {
        coinButton.SetActive(false);
        realMoneyButton.SetActive(false);
    }

    public void OnCoinClick()
    {
        onCoinBuy();
    }

    public void OnRealMoneyClick()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        onPaid();
    }
}
