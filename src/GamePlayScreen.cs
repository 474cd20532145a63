/*
 * Gameplay HUD that writes ready-made strings into its text fields and a float into the progress
 * slider. Callers do all formatting except the "Best: " prefix. RequireComponent keeps a Fade on
 * the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Fade))]
public class GamePlayScreen : ScreenBase
{
    [SerializeField] private Text _score;
    [SerializeField] private Text _coin;
    [SerializeField] private Text _best;
    [SerializeField] private Text _level;
    [SerializeField] private Slider _progress;
    [SerializeField] private Text _currentProgressTxt;
    [SerializeField] private Text _nextProgressTxt;

    public void ChangeLevel(string level)
    {
        _level.text = level;
    }

    public void ChangeScore(string score)
    {
        _score.text = score;
    }

    public void ChangeCoin(string coin)
    {
        _coin.text = coin;
    }
    public void ChangeProgressLevel(string current, string next)
    {
        _currentProgressTxt.text = current;
        _nextProgressTxt.text = next;
    }

    public void ChangeProgress(float progress)
    {
        // Unity's Slider clamps this value to its min and max range.
        _progress.value = progress;
    }

    public void ChangeBest(string best)
    { 
        _best.text = "Best: " + best;
    }
}
