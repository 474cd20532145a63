/*
 * Keeps the run score and the stored best score, and updates the score, progress and level labels
 * through UIController. Init needs Holder.Stages already built. It refreshes the UI and subscribes
 * to each stage's block and extra-point events. A broken block scores 1. An extra point scores a
 * bonus from CheckExtraPointScore, shown as floating text above the player.
 */
using UnityEngine;

public class ScoreController
    : MonoBehaviour
{
    [SerializeField]
    private TextParticle _textParticlePrefab;

    public int BestScore {
        // Stored in PlayerPrefs under "BestScore". A missing key reads as 0.
        get { return PlayerPrefs.GetInt("BestScore"); }
        private set { PlayerPrefs.SetInt("BestScore", value); }
    }

    private UIController _ui;

    private int _currentScore;

    private int _extraPointDestroyBlocks;

    private int _extraPointScore;

    /// <summary>
    /// One phrase is picked at random for each bonus text.
    /// </summary>
    private string[] _scoreTexts = {"Good!", "Woow!", "Yeah!", "Awesome!", "Fantastic!", "Cool!" };

    private Holder      _holder;
    private Player      _player;

    private void Awake()
    {
        _ui              = FindObjectOfType<UIController>();
        _holder          = FindObjectOfType<Holder>();
    }

    private void Start()
    {
        // The player is found in Start, so CreateExtraPointParticle relies on Start having run.
        _player          = FindObjectOfType<Player>();
    }

    public void Init()
    {
        UpdateScoreUI();
        UpdateProgress();
        UpdateProgressLevel();

        foreach (var stage in _holder.Stages)
        {
            stage.OnDestroyBlock += OnDestroyBlock;
            stage.OnPickUpExtraPoint += OnPickUpExtraPoint;
        }
    }

    private void UpdateProgress()
    {
        _ui.ChangeProgress(_holder.Progress.ToString(), _holder.Progress);
    }

    private void UpdateProgressLevel()
    {
        // Shows the next two numbers after LevelNumber, for example 4 shows "5" and "6".
        _ui.ChangeLevelProgress((GameController.LevelNumber + 1).ToString(), (GameController.LevelNumber + 2) .ToString());
    }

    private void OnDestroyBlock()
    {
        IncreaseScore(1);
        // Counts blocks broken since the last bonus, for CheckExtraPointScore.
        _extraPointDestroyBlocks++;

        UpdateProgress();
    }

    private void OnPickUpExtraPoint()
    {
        // The bonus is computed first, so the text shows the value actually added. The first
        // pickup is worth 1, because _extraPointScore starts at 0.
        CheckExtraPointScore();
        CreateExtraPointParticle(_extraPointScore);

        IncreaseScore(_extraPointScore);
    }

    private void CreateExtraPointParticle(int score)
    {
        var particle           = Instantiate(_textParticlePrefab);
        particle.transform.position        = _player.transform.position + new Vector3(0.0f, 0.5f, 0.0f);
        // Produces text such as "+3  Cool!".
        particle.Play("+" + score + "  " + _scoreTexts[Random.Range(0, _scoreTexts.Length)]);
    }

    /// <summary>
    /// If more than one block broke since the last reset, the bonus goes back to 1; otherwise the
    /// bonus grows, e.g. back-to-back pickups give 1, 2, 3. Either way the counter is cleared.
    /// </summary>
    private void CheckExtraPointScore()
    {
        if (_extraPointDestroyBlocks > 1)
            _extraPointScore = 1;
        else
        {
            _extraPointScore++;
        }
        _extraPointDestroyBlocks = 0;
    }

    public void IncreaseScore(int count = 1)
    {
        _currentScore += count;

        if (_currentScore > BestScore)
        {
            // The best score is written to PlayerPrefs on every increase past it.
            BestScore = _currentScore;
        }

        UpdateScoreUI();
    }

    public void UpdateScoreUI()
    {
        _ui.ChangeScore(_currentScore.ToString());
        _ui.ChangeBest(BestScore.ToString());
    }
}
