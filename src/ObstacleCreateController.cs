/*
 * Scene bootstrap. Awake finds the Holder, Player and InputController. Start builds the stages,
 * listens for level completion and player death, unfreezes input and starts the ball. Both
 * completion and death reload the active scene by name, so every run begins with fresh scene
 * objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObstacleCreateController : MonoBehaviour
{

    private Holder               _holder;
    private Player               _player;
    private InputController      _input;

    private void Awake()
    {
        _holder              = FindObjectOfType<Holder>();
        _player              = FindObjectOfType<Player>(); 
        _input               = FindObjectOfType<InputController>();
    }

    private void Start()
    {
        // Init must come before InitStages, because InitStages iterates the Stages list that Init
        // builds.
        _holder.Init();
        _holder.InitStages();

        _holder.OnLevelComplete += LevelComplete;

        _player.OnDie         += PlayerDie;

        _input.Freeze          = false;
        _player.StartMove();
    }

    private void LevelComplete()
    {
        RestartLevel();
    }

    private void PlayerDie()
    {
        RestartLevel();
    }

    public void RestartLevel() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
