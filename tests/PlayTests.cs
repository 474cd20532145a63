/*
 * Drives the game scene end to end through the GameTest helpers: scene loads, simulated touches,
 * bounces, deaths and frame steps. Each test then checks the tower, the screens, texts, score and
 * saved prefs, and what Host.Asked recorded for sounds, vibration and ads. Every test starts from
 * Load or Host.LoadScene, and most call Play before acting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void GameSceneStartsWithTheFirstLevelTintedAndTheMainMenu()
    {
        // Set before Load so that the coins text has to show the saved value.
        PlayerPrefs.SetInt("Coins", 7);
        Load();

        Assert.Equal(3, Tower.StageCount);
        // Every block of every stage must carry the platform color of style 0 on level 1.
        var color = Find<StyleController>().GetStyleInfo(0).PlatformColor;
        Assert.All(Tower.Stages.SelectMany(s => s.Blocks), b => Assert.Equal(color, b.Color));
        Assert.True(Tower.Stages[0].CoinsLine.gameObject.activeSelf);
        Assert.False(Tower.Stages[1].CoinsLine.gameObject.activeSelf);
        Assert.True(Screen("MainMenu").activeSelf);
        Assert.Equal("1", Text("GamePlay", "Level"));
        Assert.Equal("0", Text("GamePlay", "Score"));
        Assert.Equal("Best: 0", Text("GamePlay", "Best"));
        Assert.Equal("7", Text("GamePlay", "Coins"));
        Assert.Equal("Level 1", Text("Lose", "Level"));
    }

    [Fact]
    public void FirstTouchStartsTheBallAndSwipesTurnTheTowerUnlessOverUIOrFrozen()
    {
        Load();
        var ball = Find<Player>().GetComponent<Rigidbody>();
        // A touch that begins over UI must neither release the ball nor turn the tower, even when
        // a move follows it.
        Finger(TouchPhase.Began, 500, overUI: true);
        Finger(TouchPhase.Moved, 560);
        Assert.True(ball.isKinematic);
        Assert.Equal(0, Angle(Tower.transform));
        Finger(TouchPhase.Ended, 560);

        // The first touch off UI makes the ball non-kinematic and switches to the GamePlay screen,
        // and the move after it turns the tower.
        Finger(TouchPhase.Began, 500);
        Assert.False(ball.isKinematic);
        Assert.True(Screen("GamePlay").activeSelf);
        Finger(TouchPhase.Moved, 560);
        Assert.NotEqual(0, Angle(Tower.transform));

        // After death the tower angle is recorded, and it must not change under a new swipe.
        Die();
        var angle = Angle(Tower.transform);
        Finger(TouchPhase.Began, 500);
        Finger(TouchPhase.Moved, 600);
        Assert.Equal(angle, Angle(Tower.transform));
    }

    [Fact]
    public void BounceBreaksTheBlockUnderTheBallAndWhatSitsOnIt()
    {
        Load();
        Play();
        // The block that carries the first extra point is picked, so a single bounce should clear
        // both.
        var extraPoint = Tower.CurrentStage.ExtraLine.ExtraPoints[0];
        var block = BlockOf(extraPoint.transform);

        Bounce(block.transform);

        Assert.False(block.gameObject.activeSelf);
        Assert.False(extraPoint.gameObject.activeSelf);
        // One broken block gives a score of 1, and Best follows it.
        Assert.Equal(1, Score);
        Assert.Equal("Best: 1", Text("GamePlay", "Best"));
        Assert.Equal(4, Screen("GamePlay").GetComponentInChildren<UnityEngine.UI.Slider>().value);
        Assert.Contains("sound Break", Host.Asked);
    }

    [Fact]
    public void LastBlockRaisesTheTowerAndLastStageWinsAndLoadsTheNextLevelStyled()
    {
        Load();
        Play();
        Assert.False(Tower.CurrentStage.Completed);
        BreakStage();
        Assert.True(Tower.Stages[0].Completed);
        Assert.Equal(1, Tower.CurrentStageIndex);
        // The height is compared to two decimal places after the first stage is cleared.
        Assert.Equal(0.83f, Tower.transform.position.y, 2);
        Assert.False(Tower.Stages[0].gameObject.activeSelf);
        Assert.True(Tower.Stages[1].CoinsLine.gameObject.activeSelf);

        BreakStage();
        Tower.Stages.Last().Blocks.ForEach(b => Bounce(b.transform, 12));
        Assert.True(Screen("Win").activeSelf);
        Assert.Equal("Level 1", Text("Win", "Level"));
        Assert.Contains("sound Win", Host.Asked);
        Assert.Contains("admob interstitial shown", Host.Asked);

        // After 77 frames level 2 must be loaded, with one more stage than level 1 and blocks
        // tinted by style 1.
        Frames(77);
        Assert.Equal("2", Text("GamePlay", "Level"));
        Assert.Equal(4, Tower.StageCount);
        var color = Find<StyleController>().GetStyleInfo(1).PlatformColor;
        Assert.Equal(color, Tower.Stages[0].Blocks[0].Color);
    }

    [Fact]
    public void DieBlockOrObstacleKillsTheBallAndShowsTheLoseScreen()
    {
        Load();
        Play();
        Die();
        // Ten frames are stepped before the ball is expected to be destroyed and the Lose screen
        // shown.
        Frames(10);
        Assert.Null(Find<Player>());
        Assert.True(Screen("Lose").activeSelf);
        Assert.False(Screen("GamePlay").activeSelf);
        Assert.Equal("Level 1", Text("Lose", "Level"));
        Assert.Equal("0% Complete", Text("Lose", "Progress"));
        Assert.Contains("vibrate", Host.Asked);

        // The level is pinned to 1 so the second half reloads the same level before testing a hit
        // on an obstacle.
        GameController.LevelNumber = 1;
        Load();
        Play();
        Bounce(Tower.CurrentStage.ObstacleLine.Obstacles[0].transform);
        Assert.Null(Find<Player>());
        Assert.Contains("sound BounceBreak", Host.Asked);
    }

    [Fact]
    public void RewardedAdRevivesTheBallAndSkipRestartsTheLevel()
    {
        Load();
        Play();
        var ball = Find<Player>();
        var start = ball.transform.position;
        Die();

        // Revive, after the rewarded ad, puts the same ball back at its start position and resets
        // the tower angle to 0.
        Assert.True(Scenes.Click("Revive"));
        Assert.Contains("admob rewarded shown", Host.Asked);
        Assert.True(ball.gameObject.activeSelf);
        Assert.Equal(start, ball.transform.position);
        Assert.Equal(0, Angle(Tower.transform), 2);
        Assert.True(Screen("GamePlay").activeSelf);
        Assert.False(Screen("Lose").activeSelf);

        // A block is broken first so that the skip can be seen to reset the score to 0.
        Bounce(Tower.CurrentStage.Blocks[0].transform);
        Die();
        Frames(130);
        var tower = Tower;
        Assert.True(Scenes.Click("Skip"));
        Host.Frame();
        // Compared with == because Unity's overloaded equality reports a destroyed object as null,
        // which Assert.Null would not detect.
        Assert.True(tower == null);
        Assert.Equal(0, Score);
        Assert.Equal("1", Text("GamePlay", "Level"));
    }

    [Fact]
    public void CoinPickupAddsACoinAndShowsIt()
    {
        Load();
        Play();
        // Stages are broken until the current one has at least one coin to pick up.
        while (Tower.CurrentStage.CoinsLine.Coins.Count == 0)
        {
            BreakStage();
        }
        var coin = Tower.CurrentStage.CoinsLine.Coins[0];

        Bounce(coin.transform);

        Assert.Equal("1", Text("GamePlay", "Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("sound Coin", Host.Asked);
        Assert.False(coin.gameObject.activeSelf);
    }

    [Fact]
    public void ExtraPointsGiveOneTwoThreeInARowAndOneAgainAfterBlocks()
    {
        Load();
        Play();
        var extraPoint = Tower.CurrentStage.ExtraLine.ExtraPoints[0];
        var trigger = extraPoint.GetComponentInChildren<ExtraPointTrigger>().gameObject;
        var ball = Find<Player>().GetComponent<Collider>();

        // Extra points taken in a row add 1, 2, then 3, giving totals of 1, 3 and 6.
        foreach (var total in new[] { 1, 3, 6 })
        {
            trigger.SendMessage("OnTriggerEnter", ball);
            Assert.Equal(total, Score);
        }
        Assert.StartsWith("+1  ", Find<TextParticle>().GetComponentInChildren<UnityEngine.UI.Text>().text);

        var own = BlockOf(extraPoint.transform);
        // Two other blocks add 1 each and restart the run. The next extra point then gives 1 (6 +
        // 2 + 1 = 9) and the one after it gives 2 (9 + 2 = 11).
        foreach (var block in Tower.CurrentStage.Blocks.Where(b => b != own).Take(2).ToList())
        {
            Bounce(block.transform, 12);
        }
        trigger.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(6 + 2 + 1, Score);
        trigger.SendMessage("OnTriggerEnter", ball);
        Assert.Equal(9 + 2, Score);
    }

    [Fact]
    public void SoundAndVibrationSwitchesAreSavedAndObeyed()
    {
        Load();
        // Both switches are turned off from the main menu, so nothing after this may ask for a
        // sound or a vibration.
        Assert.True(Scenes.Click("Sound"));
        Assert.True(Scenes.Click("Vibration"));
        Play();
        Bounce(Tower.CurrentStage.Blocks[0].transform, 12);
        Die();
        Assert.DoesNotContain(Host.Asked, a => a.StartsWith("sound") || a == "vibrate");

        // After reloading, the switch must still be off, which shows the choice was saved. One
        // click then turns it and the audio back on.
        Load();
        var sound = Screen("MainMenu").transform.Find("Sound").GetComponent<Switcher>();
        Assert.False(sound.IsOn);
        Assert.True(sound.OffState.activeSelf);
        Assert.True(Scenes.Click("Sound"));
        Assert.True(AudioController.Instance.Enable);
        Assert.True(sound.OnState.activeSelf && !sound.OffState.activeSelf);
    }

    [Fact]
    public void ScreensFadeInAndOutAndHideAtOnceWithoutFade()
    {
        // The scene is loaded directly and stepped one frame so that the screens' first fades can
        // be watched.
        Host.LoadScene(Scenes.Game);
        Host.Frame();
        Assert.False(Screen("Win").activeSelf);
        Assert.True(Screen("Lose").activeSelf);
        Frames(10);
        Assert.False(Screen("Lose").activeSelf);
        var menu = Screen("MainMenu");
        Finger(TouchPhase.Began, 500);
        Host.Frame();
        Assert.True(menu.activeSelf);
        // An alpha strictly between 0 and 1 shows that the menu is still fading out one frame
        // after the touch.
        Assert.InRange(menu.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        Frames(10);
        Assert.False(menu.activeSelf);

        Die();
        var lose = Screen("Lose").GetComponent<CanvasGroup>();
        Assert.InRange(lose.alpha, 0.01f, 0.99f);
        // Eight frames bring the Lose screen fully in.
        Frames(8);
        Assert.Equal(1, lose.alpha);
    }
}
