/*
 * A fading win screen whose label shows "Level " followed by the given level text.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Fade))]
public class WinScreen : ScreenBase
{
    [SerializeField]
    private Text _levelNumber;

    public void ChangeLevel(string level)
    {
        _levelNumber.text = "Level " + level;
    }
}
