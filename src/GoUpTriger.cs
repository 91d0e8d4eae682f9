/*
 * Switches riding with keys: V fades and then runs DoRide, which enables the car's
 * VehicleController and posts RideCar; C does the reverse through DoUnRide and UnRideCar. Both
 * notifications carry this trigger under the RideCar key. havePeople tracks collider contact, but
 * the key handlers don't read it.
 */
using UnityEngine;
using System.Collections;

public class GoUpTriger : MonoBehaviour
{
    public GameObject car;
    public bool havePeople;
    // Use this for initialization
    void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.V))
	    {
	        // DoRide is passed by name to run when the fade finishes.
	        FadeEffect.DoFade(1, gameObject, "DoRide", 0);
	        MasterAudio.PlaySound("Ride");
	    }
	    if (Input.GetKeyDown(KeyCode.C))
	    {
	        FadeEffect.DoFade(1, gameObject, "DoUnRide", 0);
	        MasterAudio.PlaySound("Ride");
	    }
	}

    /// <summary>
    /// Disables driving before announcing UnRideCar, the reverse of DoRide, which enables driving
    /// before posting RideCar.
    /// </summary>
    void DoUnRide()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("RideCar", this);
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", hashtable);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable hashtable = new Hashtable();
        hashtable.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", hashtable);
    }

    void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
