/*
 * Plays the Help tween on enable and returns to Cover on back.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour
{
	// Use this for initialization
	void OnEnable () {
        UITween.ShowTween("Help");
	}

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }
}
