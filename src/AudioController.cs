using UnityEngine;

/// <summary>
/// Plays the game's sounds. Like VibrationController, the setting is stored inverted, so a missing key
/// (0) means sound is on.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour {
    public static AudioController Instance;

    public AudioClip ClipBreak;
    public AudioClip ClipCoin;
    public AudioClip ClipBonus;
    public AudioClip ClipWin;
    public AudioClip ClipBounce;
    public AudioClip ClipBounceBreak;

    private AudioSource _source;

    public bool Enable {
        get { return PlayerPrefs.GetInt("Sound") == 0; }
        set { PlayerPrefs.SetInt("Sound", value ? 0 : 1); }
    }

    private void Awake() {
        Instance = this;
        _source = GetComponent<AudioSource>();
    }

    public void PlayOnes(AudioClip clip) {
        if (Enable) {
            _source.PlayOneShot(clip);
        }
    }
}
