/*
 * The central screen switcher. Awake finds each screen by child name under this object and locates
 * the GameController. It then wires screen buttons and the revive event to navigation methods and
 * to GameController restart or revive calls. The public methods show and hide sets of screens and
 * pass text updates for level, score, progress, coins and best to the screens that display them.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    [HideInInspector]
    public GamePlayScreen GamePlay;
    [HideInInspector]
    public WinScreen WinScreen;
    [HideInInspector]
    public LoseScreen LoseScreen;
    [HideInInspector]
    public MainMenu MainMenu;
    [HideInInspector]
    public ShopScreen Shop;
    private GameController _gameController;

    private void Awake()
    {
        // Child names must match exactly. A missing child makes Find return null, and GetComponent
        // then throws, so Awake stops before any event is subscribed.
        GamePlay = transform.Find(nameof(GamePlay)).GetComponent<GamePlayScreen>();
        WinScreen = transform.Find("Win").GetComponent<WinScreen>();
        LoseScreen = transform.Find("Lose").GetComponent<LoseScreen>();
        MainMenu = transform.Find(nameof(MainMenu)).GetComponent<MainMenu>();
        Shop = transform.Find("ShopScreen").GetComponent<ShopScreen>();
        _gameController = FindObjectOfType<GameController>();
        LoseScreen.OnRevive += Revive;
        LoseScreen.OnSkipBtnClick.AddListener(RestartingTheLevel);
        MainMenu.OnStartGameBtnClick.AddListener(StartGame);
        MainMenu.OnShopBtnClick.AddListener(ShowShop);
        Shop.OnBackBtnClick.AddListener(HideShop);
    }

    public void ShowMainMenu()
    {
        LoseScreen.Hide();
        // Passing false skips the fade, so only the lose screen and the menu animate here.
        GamePlay.Hide(false);
        WinScreen.Hide(false);
        MainMenu.Show();
    }

    public void ShowShop()
    {
        Shop.Show();
        GamePlay.Hide(false);
        MainMenu.Hide();
    }

    public void HideShop()
    {
        MainMenu.Show();
        Shop.Hide();
    }

    public void StartGame()
    {   
        GamePlay.Show();
        LoseScreen.Hide(false); 
        WinScreen.Hide(false);
        MainMenu.Hide();
    }

    public void ShowWinScreen()
    {
        GamePlay.Hide(false);
        WinScreen.Show(faded : false);
    }

    public void ShowLoseScreen()
    {
        GamePlay.Hide();
        LoseScreen.Show();
    }

    public void Revive()
    {
        _gameController.Revive();
    }

    public void ChangeLevel(string level)
    {
        GamePlay.ChangeLevel(level);
        LoseScreen.ChangeLevel(level);
        WinScreen.ChangeLevel(level);
    }

    public void ChangeScore(string value)
    {
        GamePlay.ChangeScore(value);
    }

    public void ChangeLevelProgress(string currentLevel, string nextLevel)
    {
        GamePlay.ChangeProgressLevel(currentLevel, nextLevel);
    }

    public void ChangeProgress(string currentValue, float progress)
    {
        // progress is the numeric value for the gameplay screen, while currentValue is the text
        // shown on the lose screen.
        GamePlay.ChangeProgress(progress);
        LoseScreen.ChangeProgress(currentValue);
    }

    public void ChangeCoin(string value)
    {
        GamePlay.ChangeCoin(value);
    }

    public void ChangeBest(string value)
    {
        GamePlay.ChangeBest(value);
    }

    /// <summary>
    /// This is invoked by the lose screen's skip button, as wired in Awake.
    /// </summary>
    public void RestartingTheLevel()
    {
        _gameController.RestartLevel();
    }
}
