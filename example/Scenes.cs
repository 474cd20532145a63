// The host's part for the example: builds the game scene and the obstacle scene as the Unity scenes
// would hold them (objects, child names, prefabs, inspector values, blank art), and delivers the
// ball's contacts and button clicks as the engine would.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds both scenes through the builders it registers with Host, and stands in for the physics
/// the host lacks. Bounce sends contacts, UnderBall finds the next solid collider, and Click
/// presses a button by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Names under which the builders are registered; Program loads one of them depending on its
    /// first argument.
    /// </summary>
    public const string Game = "Game";
    public const string Obstacles = "Obstacles";

    public static void Register()
    {
        Host.RegisterScene(Game, BuildGame);
        Host.RegisterScene(Obstacles, BuildObstacles);
    }

    /// <summary>
    /// The ball meets what lies under it: every trigger on the way, then the first solid collider,
    /// which it enters and leaves. Then one frame runs. False when there is no active ball.
    /// </summary>
    public static bool Bounce()
    {
        var ball = Object.FindObjectOfType<Player>();
        if (ball == null)
        {
            return false;
        }
        var ballCollider = ball.GetComponent<Collider>();
        var origin = ball.transform.position;
        // The ray runs straight down from the ball's centre with no length limit, so it meets
        // whatever lies below, however far.
        while (Physics.Raycast(origin, Vector3.down, out var hit, Mathf.Infinity))
        {
            var other = hit.collider.gameObject;
            if (hit.collider.isTrigger)
            {
                other.SendMessage("OnTriggerEnter", ballCollider);
                // Restarting just past the hit point keeps the next cast from meeting the same
                // trigger again; a trigger hit at y 0.15 restarts the ray from 0.149.
                origin = hit.point + Vector3.down * 0.001f;
                continue;
            }
            // The ball gets its message first and the struck object second, each with a Collision
            // naming the other's collider.
            ball.gameObject.SendMessage("OnCollisionEnter", new Collision(hit.collider));
            other.SendMessage("OnCollisionEnter", new Collision(ballCollider));
            // Exit messages are sent only if the ball is still active in the hierarchy after both
            // enter messages; if an enter handler deactivated it, neither side gets an exit.
            if (ball.gameObject.activeInHierarchy)
            {
                ball.gameObject.SendMessage("OnCollisionExit", new Collision(hit.collider));
                other.SendMessage("OnCollisionExit", new Collision(ballCollider));
            }
            // Only the first solid collider is met. With nothing solid below, no collision is
            // sent, yet the frame still runs and true is returned.
            break;
        }
        Host.Frame();
        return true;
    }

    /// <summary>
    /// The collider the ball would meet first, triggers aside.
    /// </summary>
    public static Collider UnderBall()
    {
        // Walks the same ray as Bounce and skips triggers the same way, but sends no messages, so
        // Show can report it without changing the scene.
        var ball = Object.FindObjectOfType<Player>();
        var origin = ball.transform.position;
        while (Physics.Raycast(origin, Vector3.down, out var hit, Mathf.Infinity))
        {
            if (!hit.collider.isTrigger)
            {
                return hit.collider;
            }
            origin = hit.point + Vector3.down * 0.001f;
        }
        return null;
    }

    /// <summary>
    /// Presses the active button of that name, then runs ten frames, a finger's pace, in which the
    /// screens' fades end. False when there is none.
    /// </summary>
    public static bool Click(string name)
    {
        var ui = Object.FindObjectOfType<UIController>();
        if (ui == null)
        {
            return false;
        }
        // The first button whose object name matches is pressed, and the search stops there.
        foreach (var button in ui.GetComponentsInChildren<Button>())
        {
            if (button.gameObject.name == name)
            {
                button.onClick.Invoke();
                for (int i = 0; i < 10; i++)
                {
                    Host.Frame();
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds, in this order, the controller object with the game's components, the camera and
    /// background, the coin icon, the tower, the ball, and the UI.
    /// </summary>
    private static void BuildGame()
    {
        // Made first, so that its Awake has initialised the ads before any screen asks for one.
        var controller = Make("GameController");
        AddDevices(controller);
        controller.AddComponent<GameController>();
        controller.AddComponent<CoinController>();
        controller.AddComponent<Shop>();
        // Every prefab is built once here, and the level creator, style and score components share
        // these instances.
        var prefabs = new Prefabs();
        var levelCreator = controller.AddComponent<LevelCreator>();
        levelCreator.Stage = prefabs.Stage;
        levelCreator.Obstacles = new List<Obstacle> { prefabs.Spike, prefabs.Wall };
        levelCreator.Coin = prefabs.Coin;
        levelCreator.ExtraPoint = prefabs.ExtraPoint;
        // Three levels of growing size: 3 stages with 2 coins and 1 extra point, then 4 stages
        // with 1 obstacle, then 5 stages with 2 obstacles, one simple and one hard.
        levelCreator.LevelBuildInfos = new List<LevelBuildInfo>
        {
            new LevelBuildInfo { StageCount = 3, CointCount = 2, ExtraPointCount = 1 },
            new LevelBuildInfo { StageCount = 4, CointCount = 3, ExtraPointCount = 2, ObstacleCount = 1 },
            new LevelBuildInfo
            {
                StageCount = 5, CointCount = 3, ExtraPointCount = 2, ObstacleCount = 2,
                ObstacleQualitys = new List<ObstacleQuality> { ObstacleQuality.Simple, ObstacleQuality.Hard }
            }
        };
        var camera = AddCamera();
        var styles = new List<StyleInfo>();
        // Each tint gives one style: a blank named background sprite and a platform colour whose
        // red is the tint and whose blue is its complement. For example, 0.9 gives (0.9, 0.4,
        // 0.1).
        float[] tints = { 0.9f, 0.5f, 0.2f };
        for (int i = 0; i < tints.Length; i++)
        {
            styles.Add(new StyleInfo { BgSprite = new Sprite { name = "Background" + i }, PlatformColor = new Color(tints[i], 0.4f, 1 - tints[i]) });
        }
        // The background renderer is a child of the camera, 20 units along its local z, so it
        // moves with the camera.
        Set(controller.AddComponent<StyleController>(), "_styleInfos", styles,
            "_bg", Make("Background", camera, 0, 0, 20).AddComponent<SpriteRenderer>());
        Set(controller.AddComponent<ScoreController>(), "_textParticlePrefab", prefabs.TextParticle);

        // The coin icon also hangs from the camera, up and to the right of its view.
        Make("CoinIcon", camera, 1.2f, 3, 5).AddComponent<CoinAnimation>();
        AddTower();
        AddBall(prefabs);
        AddUI();
    }

    /// <summary>
    /// Three stages placed by hand, with an obstacle and a pusher on the first, and a die block
    /// destroyer under the die block of the second.
    /// </summary>
    private static void BuildObstacles()
    {
        // Unlike the game scene, this one has no GameController, LevelCreator, styles or UI, and
        // its stages are placed here rather than generated.
        Make("ObstacleCreateController").AddComponent<ObstacleCreateController>();
        AddDevices(Make("Devices"));
        AddCamera();
        var prefabs = new Prefabs();
        var tower = AddTower();
        var stages = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            var stage = Object.Instantiate(prefabs.Stage).gameObject;
            stage.transform.SetParent(tower.transform);
            // Each stage steps down 0.83 and turns one 36-degree segment, so the third stage sits
            // at y -1.66, turned 72 degrees.
            stage.transform.localPosition = new Vector3(0, -0.83f * i, 0);
            stage.transform.localRotation = Quaternion.Euler(0, 36 * i, 0);
            stages.Add(stage);
        }
        var spike = Object.Instantiate(prefabs.Spike).gameObject;
        // The spike goes under the first stage's ObstacleLine, turned 36 degrees, the angle of
        // that stage's Block1.
        spike.transform.SetParent(stages[0].transform.Find("ObstacleLine"));
        spike.transform.localRotation = Quaternion.Euler(0, 36, 0);
        var pusher = Make("Pusher", stages[0]);
        pusher.transform.localRotation = Quaternion.Euler(0, 72, 0);
        // At 72 degrees the pusher sits over Block2 of the first stage; its box spans y 0.05 to
        // 0.15, resting on the block's top at 0.05.
        Box(pusher, new Vector3(0, 0.1f, -1), new Vector3(0.3f, 0.1f, 0.3f));
        pusher.AddComponent<Pusher>();
        // DieBlock9 of the second stage turns 36 + 9·36 = 360 degrees, back to angle 0, so it lies
        // at z -1 straight above this object, which is 1.2 below the tower's origin.
        Make("DieBlockDestroyer", null, 0, -1.2f, -1).AddComponent<DieBlockDestroyer>();
        AddBall(prefabs);
    }

    /// <summary>
    /// The clips are blank and named only. The game scene puts audio and vibration on its
    /// controller, and the obstacle scene puts them on a separate Devices object.
    /// </summary>
    private static void AddDevices(GameObject go)
    {
        var audio = go.AddComponent<AudioController>();
        audio.ClipBreak = new AudioClip { name = "Break" };
        audio.ClipCoin = new AudioClip { name = "Coin" };
        audio.ClipBonus = new AudioClip { name = "Bonus" };
        audio.ClipWin = new AudioClip { name = "Win" };
        audio.ClipBounce = new AudioClip { name = "Bounce" };
        audio.ClipBounceBreak = new AudioClip { name = "BounceBreak" };
        go.AddComponent<VibrationController>();
    }

    private static GameObject AddCamera()
    {
        // The camera stands 2 up and 6 back from the tower's origin, tilted 15 degrees down
        // towards it.
        var camera = Make("Main Camera", null, 0, 2, -6);
        camera.tag = "MainCamera";
        camera.transform.localRotation = Quaternion.Euler(15, 0, 0);
        camera.AddComponent<Camera>();
        return camera;
    }

    private static GameObject AddTower()
    {
        // The tower stays at the world origin; the obstacle scene parents its stages to it.
        var tower = Make("Tower");
        tower.AddComponent<Holder>();
        tower.AddComponent<InputController>();
        return tower;
    }

    /// <summary>
    /// The ball hangs over the ring, at the tower's angle 0; only the host moves it, by its contacts.
    /// </summary>
    private static GameObject AddBall(Prefabs prefabs)
    {
        var ball = Make("Ball", null, 0, 0.6f, -1);
        ball.tag = "Player";
        var player = ball.AddComponent<Player>();
        ball.GetComponent<SphereCollider>().radius = 0.2f;
        // A kinematic body is not moved by gravity or forces, so the ball stays where it is
        // placed.
        ball.GetComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<Animation>();
        // Three skins, as many as the shop's items, and only Skin0 starts active.
        var skins = new GameObject[3];
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i] = Make("Skin" + i, ball);
            skins[i].AddComponent<RandomRotatator>();
            skins[i].SetActive(i == 0);
        }
        // The arguments alternate between a field name and its value: Player's blockDestroy,
        // ballPieces and _skins.
        Set(player, "blockDestroy", prefabs.BallParticle, "ballPieces", prefabs.BallPieces, "_skins", skins);
        return ball;
    }

    /// <summary>
    /// Screens are children of UI in this order: GamePlay, Win, Lose, MainMenu, ShopScreen.
    /// UIController is added last, once every screen beneath it exists.
    /// </summary>
    private static void AddUI()
    {
        var ui = Make("UI");
        var gamePlay = Make("GamePlay", ui);
        var progress = Make("Progress", gamePlay).AddComponent<Slider>();
        progress.maxValue = 100;
        Set(gamePlay.AddComponent<GamePlayScreen>(), "_score", Label(gamePlay, "Score"), "_coin", Label(gamePlay, "Coins"),
            "_best", Label(gamePlay, "Best"), "_level", Label(gamePlay, "Level"), "_progress", progress,
            "_currentProgressTxt", Label(gamePlay, "CurrentLevel"), "_nextProgressTxt", Label(gamePlay, "NextLevel"));

        var win = Make("Win", ui);
        Set(win.AddComponent<WinScreen>(), "_levelNumber", Label(win, "Level"));

        var lose = Make("Lose", ui);
        var revivePanel = Make("RevivePanel", lose);
        // RevivePanel is a child of Lose and holds the Revive button; the screen is given both.
        Set(lose.AddComponent<LoseScreen>(), "_levelNumber", Label(lose, "Level"), "_progressCount", Label(lose, "Progress"),
            "_skip", Press(lose, "Skip"), "_revive", Press(revivePanel, "Revive"), "_revivePanel", revivePanel);

        var menu = Make("MainMenu", ui);
        Set(menu.AddComponent<MainMenu>(), "_switcherVibrate", Switch(menu, "Vibration"), "_switcherSound", Switch(menu, "Sound"),
            "_startBtn", Press(menu, "Start"), "_shopBtn", Press(menu, "Shop"));
        var title = Label(menu, "Title");
        title.text = "Tap to play";
        // The title starts inactive; the menu's EasyTween targets its transform, and
        // ActivateOnEnable holds that tween.
        title.gameObject.SetActive(false);
        var intro = menu.AddComponent<EasyTween>();
        intro.rectTransform = title.transform;
        menu.AddComponent<ActivateOnEnable>().EasyTweenStart = intro;
        // Its purchase comes from the store, which this host does not have.
        Make("RemoveAds", menu).AddComponent<AdsRemoveButton>();

        var shop = Make("ShopScreen", ui);
        Set(shop.AddComponent<ShopScreen>(), "_back", Press(shop, "Back"));
        // Item i gets a Price label, the buttons BuySkin i and UseSkin i, and a UsedSkin i object;
        // item 1 costs 3, and "click BuySkin1" finds its button.
        int[] prices = { 0, 3, 5 };
        for (int i = 0; i < prices.Length; i++)
        {
            var item = Make("Item" + i, shop);
            var itemUI = item.AddComponent<ItemUI>();
            itemUI.Price = Label(item, "Price" + i);
            itemUI.BuyBtn = Press(item, "BuySkin" + i);
            itemUI.UseBtn = Press(item, "UseSkin" + i);
            itemUI.UsedBtn = Make("UsedSkin" + i, item);
            var shopItem = item.AddComponent<Item>();
            shopItem.Price = prices[i];
            shopItem.Index = i;
        }
        // Only the shop screen starts switched off; the other screens begin active.
        shop.SetActive(false);
        ui.AddComponent<UIController>();
    }

    /// <summary>
    /// A button with On and Off child images, where Off starts hidden, so each switch first shows
    /// its on look.
    /// </summary>
    private static Switcher Switch(GameObject parent, string name)
    {
        var go = Press(parent, name).gameObject;
        var switcher = go.AddComponent<Switcher>();
        switcher.OnState = Make("On", go);
        switcher.OnState.AddComponent<Image>();
        switcher.OffState = Make("Off", go);
        switcher.OffState.AddComponent<Image>();
        switcher.OffState.SetActive(false);
        return switcher;
    }

    private static Text Label(GameObject parent, string name)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    private static Button Press(GameObject parent, string name)
    {
        var go = Make(name, parent);
        var button = go.AddComponent<Button>();
        // The button's target graphic is an Image on its own object.
        button.targetGraphic = go.AddComponent<Image>();
        return button;
    }

    /// <summary>
    /// The coordinates are local when a parent is given, and world coordinates otherwise.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static void Box(GameObject go, Vector3 center, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
    }

    /// <summary>
    /// Sets serialized fields, private ones too, as the inspector does.
    /// </summary>
    private static T Set<T>(T target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            FieldInfo field = null;
            for (var type = target.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            field.SetValue(target, pairs[i + 1]);
        }
        return target;
    }

    /// <summary>
    /// The prefabs both scenes use. The ring has ten 36-degree segments: eight blocks and two die blocks.
    /// </summary>
    private class Prefabs
    {
        public readonly StageMaster Stage;
        public readonly Obstacle Spike;
        public readonly Obstacle Wall;
        public readonly Coin Coin;
        public readonly ExtraPoint ExtraPoint;
        public readonly TextParticle TextParticle;
        /// <summary>
        /// Field initialisers run before the constructor body, so these two particles are the first
        /// prefabs built.
        /// </summary>
        public readonly ParticleSystem BallParticle = Particle("BallParticle").GetComponent<ParticleSystem>();
        public readonly GameObject BallPieces = Particle("BallPieces");

        public Prefabs()
        {
            // One block particle prefab, with an inner particle system child, is shared by all
            // eight blocks.
            var blockParticle = Particle("BlockParticle");
            Make("Inner", blockParticle).AddComponent<ParticleSystem>();

            var stage = Prefab("Stage");
            Stage = Set(stage.AddComponent<StageMaster>(), "_stageParticle", Particle("StageParticle"));
            // Blocks 0 to 7 take the angles 0 to 252 degrees; die blocks 8 and 9 take 288 and 324,
            // under DieLine.
            for (int i = 0; i < 8; i++)
            {
                var block = Segment("Block" + i, stage, i);
                Set(block.AddComponent<Block>(), "_destroyParticle", blockParticle);
                Make("ParticlePosition", block, 0, 0.1f, -1);
            }
            var dieLine = Make("DieLine", stage);
            dieLine.AddComponent<DieLine>();
            for (int i = 8; i < 10; i++)
            {
                Segment("DieBlock" + i, dieLine, i).AddComponent<DieBlock>();
            }
            Make("ObstacleLine", stage).AddComponent<ObstacleLine>();
            Make("CoinsLine", stage).AddComponent<CoinsLine>();
            Make("ExtraPointsLine", stage).AddComponent<ExtraPointsLine>();

            // Spike is simple and Wall is hard, covering both qualities the third level asks for.
            Spike = MakeObstacle("Spike", ObstacleQuality.Simple, new Vector3(0.3f, 0.2f, 0.3f));
            Wall = MakeObstacle("Wall", ObstacleQuality.Hard, new Vector3(0.6f, 0.3f, 0.15f));

            var coin = Prefab("Coin");
            Coin = Set(coin.AddComponent<Coin>(), "_coinParticle", Particle("CoinParticle"));
            var coinTrigger = Trigger("CoinTrigger", coin);
            coinTrigger.AddComponent<CoinTrigger>();
            // The coin's trigger also carries BlockSnaper, while the extra point's trigger carries
            // only its own component.
            coinTrigger.AddComponent<BlockSnaper>();

            var extraPoint = Prefab("ExtraPoint");
            ExtraPoint = Set(extraPoint.AddComponent<ExtraPoint>(), "_explision", Particle("Explosion"));
            Trigger("ExtraPointTrigger", extraPoint).AddComponent<ExtraPointTrigger>();

            var textParticle = Prefab("TextParticle");
            Label(textParticle, "Text");
            TextParticle = textParticle.AddComponent<TextParticle>();
        }

        private static GameObject Prefab(string name)
        {
            // The object is built and handed to Host.Prefab, and whatever Host returns is used as
            // the prefab.
            return Host.Prefab(Make(name));
        }

        private static GameObject Particle(string name)
        {
            var particle = Prefab(name);
            particle.AddComponent<ParticleSystem>();
            return particle;
        }

        /// <summary>
        /// A box 0.66 wide, 0.1 high and 0.6 deep, centred one unit out along -z and turned 36·step
        /// degrees about y; ten steps close the ring at 360.
        /// </summary>
        private static GameObject Segment(string name, GameObject parent, int step)
        {
            var segment = Make(name, parent);
            segment.transform.localRotation = Quaternion.Euler(0, 36 * step, 0);
            Box(segment, new Vector3(0, 0, -1), new Vector3(0.66f, 0.1f, 0.6f));
            segment.AddComponent<Renderer>();
            return segment;
        }

        private static Obstacle MakeObstacle(string name, ObstacleQuality quality, Vector3 size)
        {
            var obstacle = Prefab(name);
            Box(Make("Body", obstacle), new Vector3(0, 0.15f, -1), size);
            var component = obstacle.AddComponent<Obstacle>();
            component.Quality = quality;
            return component;
        }

        private static GameObject Trigger(string name, GameObject parent)
        {
            // A sphere of radius 0.12 on the ring's radius, 0.15 above its line, so a downward ray
            // passing over it meets the trigger before the segment beneath.
            var trigger = Make(name, parent, 0, 0.15f, -1);
            var sphere = trigger.AddComponent<SphereCollider>();
            sphere.radius = 0.12f;
            sphere.isTrigger = true;
            return trigger;
        }
    }
}
