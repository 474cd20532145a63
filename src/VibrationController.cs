/*
 * A singleton whose Vibrate triggers Handheld.Vibrate only when vibration is enabled. Awake sets
 * Instance, so the last instance to wake wins.
 */
using UnityEngine;

public class VibrationController : MonoBehaviour {
    public static VibrationController Instance;

    public bool Enable {
        // The flag is stored inverted (0 means enabled), so a missing key counts as on.
        get { return PlayerPrefs.GetInt("Vibrate") == 0; }
        set { PlayerPrefs.SetInt("Vibrate", value ? 0 : 1); }
    }

    private void Awake() {
        Instance = this;
    }

    public void Vibrate() {
        if (Enable) {
            Handheld.Vibrate();
        }
    }
}
