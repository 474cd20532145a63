using System.Collections;
using Ads;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game scene: builds the level, wires the screens and the ads, and moves on to the lose
/// screen, the win screen and the next level.
/// </summary>
public class GameController : MonoBehaviour
{
    [SerializeField]
    private float _nextLevelDelay = 1.5f;

    private UIController _ui;
    private Holder _holder;
    private Player _player;
    private InputController _input;
    private LevelCreator _levelCreator;
    private StyleController _styleController;
    private ScoreController _scoreController;
    private CoinController _coinController;

    /// <summary>
    /// Zero-based; PlayerPrefs returns 0 when the key has never been set.
    /// </summary>
    public static int LevelNumber
    {
        get { return PlayerPrefs.GetInt("Level"); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    private void Awake()
    {
        _ui = FindObjectOfType<UIController>();
        _holder = FindObjectOfType<Holder>();
        _player = FindObjectOfType<Player>();
        _input = FindObjectOfType<InputController>();
        _levelCreator = FindObjectOfType<LevelCreator>();
        _styleController = FindObjectOfType<StyleController>();
        _scoreController = FindObjectOfType<ScoreController>();
        _coinController = GetComponent<CoinController>();
        AdsSystem.Instance.Init();
    }

    /// <summary>
    /// Levels past the last build info start again from the first.
    /// </summary>
    private void Start()
    {
        _levelCreator.Build(LevelNumber % _levelCreator.LevelBuildInfos.Count, _holder, _styleController);
        _scoreController.Init();
        _coinController.Init(_holder);
        _ui.ChangeLevel((LevelNumber + 1).ToString());
        _ui.ShowMainMenu();

        AdsSystem.Instance.RequestBanner(loadedCallback: result => AdsSystem.Instance.ShowBanner());
        AdsSystem.Instance.RequestInterstitial();

        _holder.OnLevelComplete += LevelComplete;
        _player.OnDie += PlayerDie;
        _input.OnFirstTouch += FirstTouch;
    }

    private void FirstTouch()
    {
        _ui.StartGame();
        _player.StartMove();
    }

    private void PlayerDie()
    {
        _holder.FreezeRotate = true;
        _ui.ShowLoseScreen();
    }

    public void Revive()
    {
        _player.Revive();
        _holder.Revive();
        _ui.StartGame();
        _holder.FreezeRotate = false;
    }

    private void LevelComplete()
    {
        _holder.FreezeRotate = true;
        LevelNumber++;
        _styleController.SetNextStyle();
        _ui.ShowWinScreen();
        AdsSystem.Instance.ShowInterstitial();
        StartCoroutine(NextLevel());
    }

    private IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(_nextLevelDelay);
        RestartLevel();
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
