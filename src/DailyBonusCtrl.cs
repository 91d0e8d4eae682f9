using System;
using UnityEngine;

/// <summary>
/// The daily bonus window: its button adds the bonus coins once a day.
/// </summary>
public class DailyBonusCtrl : MonoBehaviour
{
    public int bonus = 100;
    private const string GotDay = "DailyBonusDay";

    public static bool IsGot()
    {
        return PlayerPrefs.GetString(GotDay) == DateTime.Now.ToString("yyyy-MM-dd");
    }

    public void OnGet()
    {
        if (IsGot())
        {
            return;
        }
        Main.Sington().GetUserData().money += bonus;
        PlayerPrefs.SetString(GotDay, DateTime.Now.ToString("yyyy-MM-dd"));
        MasterAudio.PlaySound("Buy");
        GameWindowInterface.CloseLastWindow();
    }
}
