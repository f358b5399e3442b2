// The engine's part, and no more: builds the game's scene in code as the Unity scene holds it, runs its
// frames in game time and delivers typed taps and clicks, one command a line (README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UniShare;
using UnityEngine;

/// <summary>
/// Builds the whole object graph once in the constructor, in the order the parts need each other,
/// and is then driven from outside: Do turns a command into input, Run advances frames, and Screen
/// reads the state back through public and private fields.
/// </summary>
class Game
{
    /// <summary>
    /// Run turns seconds into a count of these frames, so the half second that follows each command
    /// is Math.Round(0.5 / (1/60)) = 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// Filled only by Button, keyed by the command word; Do looks the first word of a command up
    /// here, and a second button with the same name would replace the first.
    /// </summary>
    public readonly Dictionary<string, tk2dUIItem> buttons = new Dictionary<string, tk2dUIItem>();
    public readonly SceneChange sceneChange;
    public readonly QueueArea queue;
    public readonly Toilet toilet;
    public readonly Combo combo;
    public readonly GameOver gameOver;
    public readonly Share share;
    public readonly SpawnPool shits;
    public readonly LogoAnim logo;
    public readonly GuestRule guestRule;
    public readonly TabRule tabRule;
    public readonly ToiletRule toiletRule;
    public readonly TabToStart tabToStart;
    /// <summary>
    /// Shared by every FontNum made through Number, so it has to exist before the first Number call
    /// (the high score, a few lines down).
    /// </summary>
    readonly SpawnPool numbers;

    public Game()
    {
        PlayerLoop.Reset();
        Transform world = Make("World", null).transform;
        // Made inactive, so the doors and tap fields under it are inactive in the hierarchy until
        // something activates the playfield; Do checks exactly that before a left or right choice
        // counts.
        GameObject playfield = Make("Playfield", world, false);
        numbers = Pool("Numbers", world, Prefab<tk2dSprite>("Num"));
        Add<AdManager>("AdManager", null);
        Add<SmoothAudio>("SmoothAudio", null).clips = Clips("Score1", "Score2", "GameOver");
        Add<ShakeCamera>("ShakeCamera", null).things = Make("Camera", null).transform;
        MuteScript mute = Add<MuteScript>("MuteScript", null);
        mute.moreGames = "https://play.google.com/store/apps/developer?id=YOUR_COMPANY";

        GuestManager guests = Add<GuestManager>("GuestManager", null);
        guests.collections = new[] { new GuestCollection { sex = Sex.Male, prefix = "M", count = 5 }, new GuestCollection { sex = Sex.Female, prefix = "F", count = 5 } };
        QueueSupply supply = Add<QueueSupply>("QueueSupply", null);
        guestRule = Add<GuestRule>("GuestRule", null);
        guestRule.guestM = guests;
        guestRule.supply = supply;
        tabRule = Add<TabRule>("TabRule", null);
        toilet = Add<Toilet>("Toilet", null);
        // The left door starts as Male and the right as Female; Screen reports these sexes as they
        // change.
        toilet.left = new ToiletData { dir = Direction.Left, sex = Sex.Male, point = At("LeftPoint", world, -3f, 3f), pic = Add<tk2dSprite>("LeftDoor", playfield.transform) };
        toilet.right = new ToiletData { dir = Direction.Right, sex = Sex.Female, point = At("RightPoint", world, 3f, 3f), pic = Add<tk2dSprite>("RightDoor", playfield.transform) };
        // The door pictures are placed apart from the ToiletData points, which sit higher at y 3.
        toilet.left.pic.transform.position = new Vector3(-3f, 2f, 0f);
        toilet.right.pic.transform.position = new Vector3(3f, 2f, 0f);
        toiletRule = Add<ToiletRule>("ToiletRule", null);
        toiletRule.toilet = toilet;
        Player player = Add<Player>("Player", null);
        player.highScoreText = Number("Score", world);
        player.rules = new Rule[] { guestRule, tabRule, toiletRule };

        // Prefab leaves the template inactive at the root; the Character component is added to it
        // before it is registered with the guest pool under its object name.
        Transform character = Prefab<tk2dSprite>("Character");
        character.gameObject.AddComponent<Character>();
        queue = Add<QueueArea>("QueueArea", null);
        queue.pool = Pool("Guests", world, character);
        queue.toilet = toilet;
        queue.toToilet = Add<ToToilet>("ToToilet", null);
        queue.toToilet.pool = queue.pool;
        queue.fullFill = new Change();
        queue.rule = supply;
        queue.cd = Add<Countdown>("Countdown", null);
        queue.cd.rule = tabRule;
        // Order matters: Do takes index 0 for "left" and index 1 for "right".
        queue.tabFields = new[] { Add<Collider>("LeftField", playfield.transform), Add<Collider>("RightField", playfield.transform) };
        queue.popHint = Add<tk2dSprite>("PopHint", world);
        // A zero scale is how the hint counts as hidden; Screen prints its sprite name only while
        // its x scale is above 0.
        queue.popHint.transform.localScale = Vector3.zero;
        GuestActController acts = queue.actController = Add<GuestActController>("Acts", null);
        // The vertical variants are kept in locals only so their type can be set; the horizontal
        // ones keep their default type.
        GuestJuggle juggleV = Add<GuestJuggle>("JuggleV", acts.transform);
        juggleV.type = JuggleType.UpDown;
        GuestStretch stretchV = Add<GuestStretch>("StretchV", acts.transform);
        stretchV.type = StretchType.V;
        acts.acts = new[]
        {
            new GuestAct { anim = Add<GuestJuggle>("JuggleH", acts.transform), file = "Juggle_H" },
            new GuestAct { anim = juggleV, file = "Juggle_V" },
            new GuestAct { anim = Add<GuestStretch>("StretchH", acts.transform), file = "S_H" },
            new GuestAct { anim = stretchV, file = "S_V" }
        };
        SpitUndress spit = queue.spitUndress = Add<SpitUndress>("SpitUndress", null);
        spit.shitPool = shits = Pool("Shits", world, Prefab<tk2dSprite>("Shit"));
        spit.guestPool = queue.pool;
        spit.left = new BoxField { center = At("LeftFloor", world, -2f, -2f) };
        spit.right = new BoxField { center = At("RightFloor", world, 2f, -2f) };
        combo = Add<Combo>("Combo", null);
        combo.comboGroup = Make("ComboGroup", world).transform;
        // Hidden by zero scale, like the pop hint.
        combo.comboGroup.localScale = Vector3.zero;
        combo.change = new Change();
        combo.label = Add<tk2dTextMesh>("ComboLabel", combo.comboGroup);
        combo.label.text = "0";
        combo.cAudio = combo.gameObject.AddComponent<ComboAudio>();
        combo.cAudio.tones = Clips("Do", "Re", "Mi", "Fa", "Sol", "La", "Si");
        queue.combo = combo;

        sceneChange = Add<SceneChange>("SceneChange", null);
        sceneChange.mask = Add<tk2dSlicedSprite>("FadeMask", null, false);
        GameObject menuView = Make("MenuView", null);
        // Each scene is a child of SceneChange, and its id is what Screen prints first and
        // compares against "Menu".
        Menu menu = Add<Menu>("Menu", sceneChange.transform);
        menu.id = "Menu";
        menu.objs = new[] { menuView };
        menu.flySE = new AudioClip("fly");
        logo = Add<LogoAnim>("Logo", menuView.transform);
        logo.heads = new[] { new Head { obj = At("Head1", logo.transform, -1f, 4f) }, new Head { obj = At("Head2", logo.transform, 1f, 4f) } };
        Button("play", menuView, menu.ChangeToReady);
        Button("rate", menuView, menu.BeginRate);
        Button("more", menuView, mute.GetMoreGames);
        Button("mute", menuView, mute.Mute);

        Ready ready = Add<Ready>("Ready", sceneChange.transform);
        ready.id = "Ready";
        // Starts inactive, and the same object is given to the GameManager as its tabToStart.
        TabToStart tab = tabToStart = ready.tabToStart = Add<TabToStart>("TabToStart", null, false);
        tab.left = Add<tk2dSprite>("TabLeft", tab.transform);
        tab.right = Add<tk2dSprite>("TabRight", tab.transform);
        tab.group = Make("TabGroup", tab.transform);
        tab.start = Make("TabStart", tab.group.transform);
        ready.objs = new[] { tab.gameObject };
        // The playfield is listed so the Ready scene keeps it when it leaves.
        ready.dontDestroy = new[] { playfield };

        GameObject overView = Make("GameOverView", null, false);
        gameOver = Add<GameOver>("GameOver", sceneChange.transform);
        gameOver.id = "GameOver";
        gameOver.objs = new[] { overView };
        // The panel starts at y 10 and its PartAnim goal is at y 1; the button panel likewise
        // moves from y -10 to y -2.
        Transform scorePanel = At("ScorePanel", overView.transform, 0f, 10f);
        gameOver.score = Number("OverScore", scorePanel);
        gameOver.bestScore = Number("BestScore", scorePanel);
        gameOver.newFlag = Make("New", scorePanel);
        gameOver.mask = Make("Mask", overView.transform, false);
        Transform buttonPanel = At("ButtonPanel", overView.transform, 0f, -10f);
        gameOver.anims = new[] { new PartAnim { obj = scorePanel, goal = At("ScoreGoal", world, 0f, 1f) }, new PartAnim { obj = buttonPanel, goal = At("ButtonGoal", world, 0f, -2f) } };
        Button("retry", buttonPanel.gameObject, gameOver.Retry);
        Button("share", buttonPanel.gameObject, gameOver.Share);

        GameObject sharing = Make("Sharing", null);
        SharePart part = gameOver.part = sharing.AddComponent<SharePart>();
        share = part.share = sharing.AddComponent<Share>();
        Border border = part.border = sharing.AddComponent<Border>();
        border.group = At("SharePanel", sharing.transform, 0f, -8f);
        // Hidden until shown; Screen adds "share panel" while this group is active.
        border.group.gameObject.SetActive(false);
        border.des = At("SharePanelShown", sharing.transform, 0f, 0f);
        share.hint = Add<tk2dSprite>("ShareHint", sharing.transform, false);
        // A null click adds no handler here; the buttons are still registered in the dictionary,
        // so their names are known commands.
        share.weixin = new ShareStatus { btn = Button("wechat", border.group.gameObject, null), plat = PlatformType.Tencent };
        share.sinaWeibo = new ShareStatus { btn = Button("weibo", border.group.gameObject, null), plat = PlatformType.SinaWeibo };
        share.twitter = new ShareStatus { btn = Button("twitter", border.group.gameObject, null), plat = PlatformType.Twitter };
        share.fb = new ShareStatus { btn = Button("facebook", border.group.gameObject, null), plat = PlatformType.Facebook };

        GameManager manager = Add<GameManager>("GameManager", null);
        manager.whiteMask = Add<tk2dSprite>("WhiteMask", null);
        manager.queueArea = queue;
        manager.guestRule = guestRule;
        manager.gameOver = gameOver;
        manager.tabToStart = tab.gameObject;
        // One frame runs before Main prints the first screen.
        PlayerLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Read by reflection from QueueArea's private "charas" field on every call.
    /// </summary>
    public List<Character> guests { get { return Field<List<Character>>(queue, "charas"); } }

    /// <summary>Plays one command, runs the game half a second, and tells what the screen shows.</summary>
    public string Do(string command)
    {
        // Main passes only trimmed lines that are not empty, so words has at least one element; an
        // empty command would make words[0] throw.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        tk2dUIItem button;
        if (words[0] == "tap" || words[0] == "left" || words[0] == "right")
        {
            PlayerLoop.Tap();
            // "tap" has no field, so only the tap itself is delivered; "left" picks field 0 and
            // "right" picks field 1.
            Collider field = words[0] == "tap" ? null : queue.tabFields[words[0] == "left" ? 0 : 1];
            // If the chosen field is disabled or inactive, for example while the playfield is
            // inactive, a left or right command is only a plain tap.
            if (field != null && field.enabled && field.gameObject.activeInHierarchy)
            {
                if (words[0] == "left")
                {
                    queue.OnChooseLeft();
                }
                else
                {
                    queue.OnChooseRight();
                }
            }
        }
        else if (words[0] == "back")
        {
            PlayerLoop.Press(KeyCode.Escape);
        }
        else if (words[0] == "wait" && words.Length > 1)
        {
            Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (!buttons.TryGetValue(words[0], out button))
        {
            return "unknown command: " + command;
        }
        else if (!button.gameObject.activeInHierarchy)
        {
            // The command names a real button, but it is hidden on the current screen, so nothing
            // is clicked and no time passes.
            return "nothing there: no " + words[0] + " button on this screen";
        }
        else
        {
            button.SimulateClick();
        }
        // Every command that was accepted ends with 30 more frames before the screen is read.
        Run(0.5f);
        return Screen();
    }

    public void Run(float seconds)
    {
        // The loop stops early once PlayerLoop.quit is set. The frame count is rounded, so 0.02 s
        // gives Math.Round(1.2) = 1 frame, and anything under half a frame gives none.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !PlayerLoop.quit; i++)
        {
            PlayerLoop.Frame(FrameTime);
        }
    }

    public string Screen()
    {
        // The current scene is read from SceneChange's private "curScene" field.
        Scene scene = Field<Scene>(sceneChange, "curScene");
        string line = "== " + scene.id;
        // A reference comparison: the game-over scene shows its own score panel instead of the
        // play state.
        if (scene == gameOver)
        {
            line += " | score " + Digits(gameOver.score) + " | best " + Digits(gameOver.bestScore) + (gameOver.newFlag.activeSelf ? " | new" : string.Empty);
            line += gameOver.part.border.group.gameObject.activeSelf ? " | share panel" : string.Empty;
            return line + (share.hint.gameObject.activeSelf ? " | hint " + share.hint.spriteName : string.Empty);
        }
        if (scene.id == "Menu")
        {
            // Muted means the listener volume is exactly 0.
            return line + (AudioListener.volume == 0f ? " | muted" : string.Empty);
        }
        // The score comes from the static Player.instance; each guest in the queue is printed as
        // face(sex), in list order.
        line += " | score " + Player.instance.score + " | queue " + string.Join(" ", guests.Select(guest => guest.face + "(" + guest.sex + ")"));
        line += " | toilets left " + toilet.left.sex + ", right " + toilet.right.sex;
        // The timer is shown only while playing, and is clamped at 0 because Countdown keeps
        // subtracting past zero.
        if (GameManager.state == GameState.Playing)
        {
            line += " | time " + Math.Max(0f, Field<float>(queue.cd, "time")).ToString("0.0", CultureInfo.InvariantCulture);
        }
        line += queue.popHint.transform.localScale.x > 0f ? " | " + queue.popHint.spriteName : string.Empty;
        return line + " | combo " + combo.label.text;
    }

    static string Digits(FontNum number)
    {
        // Joins the sprite names of the number's active child digits, in child order; inactive
        // children are skipped.
        return string.Concat(number.transform.Cast<Transform>().Where(digit => digit.gameObject.activeSelf).Select(digit => digit.GetComponent<tk2dSprite>().spriteName));
    }

    static T Field<T>(object owner, string name)
    {
        // Only non-public instance fields are found. A missing name makes GetField return null, so
        // GetValue throws; a field of another type fails the cast.
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        if (!active)
        {
            // Deactivated only after parenting, so a child of an inactive parent is also inactive
            // in the hierarchy.
            gameObject.SetActive(false);
        }
        return gameObject;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Transform At(string name, Transform parent, float x, float y)
    {
        Transform point = Make(name, parent).transform;
        // Sets the world position, not the local one, whatever the parent is.
        point.position = new Vector3(x, y, 0f);
        return point;
    }

    static Transform Prefab<T>(string name) where T : Component, new()
    {
        // Templates are inactive and at the root; only their pools refer to them.
        return Add<T>(name, null, false).transform;
    }

    static SpawnPool Pool(string name, Transform parent, Transform prefab)
    {
        SpawnPool pool = Add<SpawnPool>(name, parent);
        // The prefab is keyed by its GameObject name, so a second prefab of the same name would
        // replace the first.
        pool.prefabs[prefab.gameObject.name] = prefab;
        return pool;
    }

    static AudioClip[] Clips(params string[] names)
    {
        // Clips carry only their names; SmoothAudio.PlayExistClip finds a clip by that name.
        return names.Select(name => new AudioClip(name)).ToArray();
    }

    /// <summary>
    /// Not static, because every number needs the shared digit pool.
    /// </summary>
    FontNum Number(string name, Transform parent)
    {
        FontNum number = Add<FontNum>(name, parent);
        number.pool = numbers;
        return number;
    }

    tk2dUIItem Button(string name, GameObject parent, Action click)
    {
        // The indexer assignment replaces any earlier button with the same name.
        tk2dUIItem button = buttons[name] = Add<tk2dUIItem>(name, parent.transform);
        button.OnClick += click;
        return button;
    }

    static void Main()
    {
        Game game = new Game();
        Console.WriteLine(game.Screen());
        string line;
        // Ends at the end of input or once the game sets quit; blank lines print nothing and run
        // no frames.
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(game.Do(line.Trim()));
            }
        }
    }
}
