using UnityEngine;

/// <summary>
/// Whether the first-purchase offer still stands.
/// </summary>
public class FirstPurchaseSingleton
{
    public static readonly FirstPurchaseSingleton instance = new FirstPurchaseSingleton();

    public bool CheckButtonState()
    {
        return PlayerPrefs.GetInt("FirstPurchaseDone", 0) == 0;
    }
}
