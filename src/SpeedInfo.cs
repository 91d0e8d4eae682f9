/*
 * Shows a speed in speedText as a whole number. The int cast drops the fraction toward zero, so
 * 59.9 shows "59".
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.Common
{
    /// <summary>
    /// The speed readout.
    /// </summary>
    public class SpeedInfo : MonoBehaviour
    {
        public Text speedText;

        public void SetSpeed(float speed)
        {
            speedText.text = ((int)speed).ToString();
        }
    }
}
