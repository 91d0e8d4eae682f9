using UnityEngine;

/// <summary>
/// The player's car: its speed, and whether it takes the player's input and can be ridden.
/// </summary>
public class VehicleController : MonoBehaviour
{
    public float Speed;
    public bool canControl = true;
    public bool isCanUse = true;
}
