using UnityEngine;

/// <summary>
/// The level's rule: counts the time played, drains fuel while in free mode and the player has
/// control, and opens the refill popup when the tank runs dry.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule instanse;
    public VehicleController userCar;
    public float time;

    void Awake()
    {
        instanse = this;
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
    }

    void Update()
    {
        time += Time.deltaTime;
        OilAdder.GetSington().decreaseOil = ModeInfo.GetSington().IsInFreeMode() && userCar.canControl;
    }

    void OnBuyOil()
    {
        Instantiate(Resources.Load("OilAddCanvas"));
    }
}
