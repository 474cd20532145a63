// The example host: loads the game scene (or, with "obstacles", the obstacle scene), then reads host
// commands from standard input, one a line, until its end:
//   frames N | touch X [ui] | move X | release | click NAME | bounce | nofill admob|facebook|none | show
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        // Both scenes are registered before one is loaded by name; any first argument other than
        // "obstacles", or none at all, loads the game scene.
        Scenes.Register();
        Host.LoadScene(args.Length > 0 && args[0] == "obstacles" ? Scenes.Obstacles : Scenes.Game);
        string line;
        // Set once the first frame has run, so that frame runs exactly once, whichever command
        // comes first.
        var started = false;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with "#" are skipped without echo and
            // without starting the scene.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            if (!started && words[0] != "nofill")
            {
                // The scene's first frame runs before anything but nofill meets it, as no input reaches a Unity scene sooner.
                Host.Frame();
                started = true;
            }
            // The second word, or empty; later words are read only by "touch", which looks for
            // "ui" anywhere among them.
            var argument = words.Length > 1 ? words[1] : "";
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "frames":
                    // "frames 5" runs five frames; zero or a negative count runs none, and a word
                    // that is not a number makes int.Parse throw.
                    for (int i = int.Parse(argument); i > 0; i--)
                    {
                        Host.Frame();
                    }
                    break;
                case "touch":
                    // For example "touch 120 ui" begins a touch at x 120 marked as over the UI,
                    // and Finger then runs one frame.
                    Finger(TouchPhase.Began, argument, words.Contains("ui"));
                    break;
                case "move":
                    Finger(TouchPhase.Moved, argument, false);
                    break;
                case "release":
                    // The finger lifts at the x of the current first touch, so it ends where it
                    // was last moved; with no touch it lifts at 0.
                    Finger(TouchPhase.Ended, Input.touches.Length > 0 ? Input.touches[0].position.x.ToString(CultureInfo.InvariantCulture) : "0", false);
                    break;
                case "click":
                    if (!Scenes.Click(argument))
                    {
                        Console.WriteLine("no active button " + argument);
                    }
                    break;
                case "bounce":
                    if (!Scenes.Bounce())
                    {
                        Console.WriteLine("no active ball");
                    }
                    break;
                case "nofill":
                    // The flags accumulate: after "nofill admob" and then "nofill facebook" both
                    // networks report no fill. Only "none" clears them, and any other word leaves
                    // each flag as it was.
                    GoogleMobileAds.Api.MobileAds.NoFill = argument == "admob" || argument != "none" && GoogleMobileAds.Api.MobileAds.NoFill;
                    AudienceNetwork.AdSettings.NoFill = argument == "facebook" || argument != "none" && AudienceNetwork.AdSettings.NoFill;
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }

    /// <summary>
    /// The x is parsed with the invariant culture, so "1.5" reads the same under any locale; each
    /// phase is followed by exactly one frame, in which the scene sees it.
    /// </summary>
    private static void Finger(TouchPhase phase, string x, bool overUI)
    {
        Host.Touch(phase, float.Parse(x, CultureInfo.InvariantCulture), overUI);
        Host.Frame();
    }

    /// <summary>
    /// Prints every active UI screen's texts, sliders and buttons, then the tower, background,
    /// ball, what lies under the ball, the score and stored counters, and the names in Host.Asked,
    /// which it then clears so the next show lists only newer ones.
    /// </summary>
    private static void Show()
    {
        var ui = Object.FindObjectOfType<UIController>();
        if (ui != null)
        {
            for (int i = 0; i < ui.transform.childCount; i++)
            {
                var screen = ui.transform.GetChild(i).gameObject;
                // Only the screen's own active flag is checked, and screens switched off are left
                // out of the listing.
                if (!screen.activeSelf)
                {
                    continue;
                }
                Console.WriteLine("[" + screen.name + "]");
                foreach (var text in screen.GetComponentsInChildren<Text>())
                {
                    Console.WriteLine("  " + text.gameObject.name + ": " + text.text);
                }
                foreach (var slider in screen.GetComponentsInChildren<Slider>())
                {
                    Console.WriteLine("  " + slider.gameObject.name + " slider: " + slider.value);
                }
                foreach (var button in screen.GetComponentsInChildren<Button>())
                {
                    Console.WriteLine("  (" + button.gameObject.name + ")");
                }
            }
        }
        var tower = Object.FindObjectOfType<Holder>();
        // The stage is printed counting from 1, so CurrentStageIndex 0 prints as "stage 1 of N".
        Console.WriteLine("tower: angle " + tower.transform.localRotation.eulerAngles.y.ToString("0.0") + ", height " + tower.transform.position.y.ToString("0.00")
            + ", stage " + (tower.CurrentStageIndex + 1) + " of " + tower.StageCount);
        var background = Object.FindObjectOfType<SpriteRenderer>();
        Console.WriteLine("background: " + (background != null && background.sprite != null ? background.sprite.name : "none"));
        var ball = Object.FindObjectOfType<Player>();
        Console.WriteLine(ball != null ? "ball: " + ball.transform.position + ", active" : "ball: not active");
        // UnderBall reads the ball's position, so it is called only when a ball exists.
        var under = ball != null ? Scenes.UnderBall() : null;
        Console.WriteLine("under the ball: " + (under != null ? under.name + " of stage " + (tower.Stages.IndexOf(under.GetComponentInParent<StageMaster>()) + 1) : "nothing"));
        // With no UIController the score prints as "-"; otherwise it is the text of
        // GamePlay/Score.
        var score = ui != null ? ui.transform.Find("GamePlay/Score").GetComponent<Text>().text : "-";
        // Best score and coins come from the PlayerPrefs keys "BestScore" and "Coins"; the level
        // is shown counting from 1.
        Console.WriteLine("score " + score + ", best " + PlayerPrefs.GetInt("BestScore") + ", coins " + PlayerPrefs.GetInt("Coins") + ", level " + (GameController.LevelNumber + 1));
        Console.WriteLine("asked: " + string.Join(", ", Host.Asked));
        Host.Asked.Clear();
    }
}
