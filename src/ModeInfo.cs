using UnityEngine;

/// <summary>
/// Pro or free mode, kept in PlayerPrefs. Free mode unlocks once the saved stars reach the data's
/// unlockStarsNumber.
/// </summary>
public class ModeInfo
{
    private static ModeInfo sington;
    public string IsFreeMode = "IsFreeMode";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public string StarNumber = "StarNumber";

    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            sington = new ModeInfo();
        }
        return sington;
    }

    public void GameStartSet()
    {
        PlayerPrefs.SetInt(IsFreeMode, 0);
    }

    public bool IsInFreeMode()
    {
        return PlayerPrefs.GetInt(IsFreeMode, 0) == 1;
    }

    public int NowStarNumber()
    {
        return PlayerPrefs.GetInt(StarNumber, 0);
    }

    public bool UnlockFreeMode()
    {
        return NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber;
    }
}
