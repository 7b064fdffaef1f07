// The host's part that Unity plays: builds the Title and Game scenes in code as their scene files
// would, feeds typed input to the engine stand-in, and stands in for the ball hitting the pins.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

/// <summary>
/// Runs one scripted play session. The constructor registers the Title and Game builders with
/// SceneManager. Run turns each text command into input on the static Input or GUI, then runs
/// Engine frames. The public fields are filled by BuildGame and read by Status and the tests. They
/// still point at the last Game scene's objects after a return to Title, which is why Status checks
/// Scene first.
/// </summary>
public class Host
{
    public string Scene;
    public GameObject Ball, DeathBlow, Viewer, Options, Plane, Left, Right;
    public GameObject[] Pins;
    public GameParameter Parameter;
    public pinSpawner Spawner;
    public gatterSafe GatterSafe;
    public Text MissionText;
    /// <summary>
    /// Set by each builder, which SceneManager calls at the end of a frame. RunFrames reads it to
    /// add one more frame, so the new scene's scripts get Start before the command returns.
    /// </summary>
    private bool sceneLoaded;

    /// <summary>
    /// Input is static and shared by every Host, so keys or a button held in an earlier session are
    /// cleared here. LoadScene only records the request. The frame below builds Title at its end,
    /// and the extra frame from sceneLoaded starts its scripts.
    /// </summary>
    public Host()
    {
        Screen.width = 1280;
        Screen.height = 720;
        Input.leftButtonHeld = false;
        Input.heldKeys.Clear();
        SceneManager.AddSceneBuilder("Title", BuildTitle);
        SceneManager.AddSceneBuilder("Game", BuildGame);
        SceneManager.LoadScene("Title");
        RunFrames(1);
    }

    /// <summary>
    /// Only the Start object is built. A "click Start" command finds its Button by that name.
    /// </summary>
    private void BuildTitle()
    {
        Scene = "Title";
        var start = new GameObject("Start");
        // Set looks fields up on its type argument, so these names must be fields declared on
        // GameStartButton.
        Set(start.AddComponent<GameStartButton>(), ("gameStartButton", start.AddComponent<Button>()));
        sceneLoaded = true;
    }

    private void BuildGame()
    {
        Scene = "Game";
        Parameter = new GameObject("GameParameter").AddComponent<GameParameter>();
        var inputObj = new GameObject("InputManager");
        var input = Set(inputObj.AddComponent<InputManager>(), ("vectorSaver", inputObj.AddComponent<VectorSaver>()));

        Ball = new GameObject("Ball");
        // The ball's start point; the tests expect the ball back here after each throw.
        Ball.transform.position = new Vector3(0, 0.7f, 0);
        DeathBlow = Child(Ball, "DeathBlow");
        Set(Ball.AddComponent<BallController>(), ("rigidBody", Ball.AddComponent<Rigidbody>()), ("inputManager", input),
            ("gameParameter", Parameter), ("ballZValue", 0f), ("deathBlow", DeathBlow.AddComponent<DeathBlowPlayer>()));

        // Rows of 1, 2, 3 and 4 pins at z 16 to 19, and the spawner behind them.
        Pins = new GameObject[10];
        // Example: row 2, place 0 gives x (0 - 1) * 0.3 = -0.3 at z 18, and row 3, place 3 gives x
        // 0.45 at z 19. The rows hold 1 + 2 + 3 + 4 = 10 pins, which fills the array exactly.
        for (int row = 0, i = 0; row < 4; row++)
        {
            for (int place = 0; place <= row; place++, i++)
            {
                Pins[i] = new GameObject("Pin" + (i + 1));
                Pins[i].transform.position = new Vector3((place - row * 0.5f) * 0.3f, 0, 16 + row);
            }
        }
        var spawnerObj = new GameObject("PinSpawner");
        spawnerObj.transform.position = new Vector3(0, 0, 20);
        // The spawner copies these positions in its Start, so the pins must be placed before the
        // first frame.
        Spawner = Set(spawnerObj.AddComponent<pinSpawner>(), ("pins", Pins));

        var ruler = new GameObject("GameRuler").AddComponent<GameRuler>();
        var missions = new GameObject("MissionManager").AddComponent<MissionManager>();
        Set(new GameObject("MissionStructer").AddComponent<MissionStructer>(), ("missionManager", missions), ("pinSpawner", Spawner));
        var observer = new GameObject("MissionObserver").AddComponent<MissionObserver>();
        Viewer = new GameObject("MissionViewer");
        MissionText = Viewer.AddComponent<Text>();
        // The viewer is built before the observer's fields are set, because the observer needs it.
        // The ruler comes last because it needs the observer and the spawner.
        var viewer = Set(Viewer.AddComponent<MissionViewer>(), ("missionManager", missions), ("missionColumn", MissionText), ("inputManager", input));
        Set(observer, ("missionManager", missions), ("missionViewer", viewer));
        Set(ruler, ("gameParameter", Parameter), ("ballObj", Ball), ("missionObserver", observer), ("spawner", Spawner));

        Options = new GameObject("Options");
        // The panel's sound is missing art: a blank clip stands in.
        Set(Options.AddComponent<OptionController>(), ("gameParameter", Parameter), ("inputManager", input), ("audio", new AudioClip()),
            ("closeWidgetButton", Child(Options, "Close").AddComponent<Button>()), ("quitGameButton", Child(Options, "Quit").AddComponent<Button>()));

        Plane = new GameObject("Plane");
        Set(Plane.AddComponent<PlaneController>(), ("rigidBody", Plane.AddComponent<Rigidbody>()));
        var guard = new GameObject("GatterSafe");
        GatterSafe = guard.AddComponent<gatterSafe>();
        Left = Child(guard, "Left");
        // Status prints the x of these two children, and "safe" moves them through gatterSafe.
        Right = Child(guard, "Right");
        sceneLoaded = true;
    }

    /// <summary>
    /// The child keeps the zero position. Parenting only links it, so it follows the parent's
    /// active state and is found by GetComponentsInChildren.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // Sets serialized fields by name, as the scene loader does.
    private static T Set<T>(T component, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            // With these flags, GetField does not return private fields declared on a base class.
            // A name it cannot find gives null, and SetValue then throws NullReferenceException.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    /// Runs one command and returns the status line, or a line that says why it was skipped.
    public string Run(string line)
    {
        // A blank line returns the status without running a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Status();
        try
        {
            switch (words[0])
            {
                case "click":
                    // Find skips inactive objects, so a button on a hidden panel gives "no active
                    // button". The click runs inside the frame, after Start and before physics and
                    // Update.
                    var button = GameObject.Find(words[1])?.GetComponent<Button>();
                    if (button == null) return "no active button " + words[1];
                    RunFrames(1, () => button.onClick.Invoke());
                    break;
                case "down":
                case "move":
                case "up":
                    Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0);
                    // The button is held for down and move and released for up. Input finds press
                    // and release edges against the previous frame, so a second "down" while
                    // already held acts as a move.
                    Input.leftButtonHeld = words[0] != "up";
                    RunFrames(1);
                    break;
                case "key":
                    // TryParse is case-sensitive here, so the name must match the KeyCode member.
                    // The key stays held for the given number of frames (default 1), and
                    // GetKeyDown is true only on the first of them.
                    if (!Enum.TryParse(words[1], out KeyCode key)) return "unknown key " + words[1];
                    Input.heldKeys.Add(key);
                    RunFrames(Count(words, 2));
                    Input.heldKeys.Remove(key);
                    break;
                case "knock":
                    if (Scene != "Game") return "no pins in " + Scene;
                    // Tips over up to N upright, active pins in array order, head pin first. The
                    // 45-degree test matches the spawner's. Euler(90, 0, 0) turns a pin's up to
                    // (0, 0, 1), 90 degrees from upright. ToList fixes the pins chosen before any
                    // is turned. No frame runs.
                    foreach (var pin in Pins.Where(pin => pin.activeSelf && Vector3.Angle(pin.transform.up, Vector3.up) <= 45).Take(Count(words, 1)).ToList())
                    {
                        pin.transform.rotation = Quaternion.Euler(90, 0, 0);
                    }
                    break;
                case "slider":
                    // The index is the slider's place in the panel's OnGUI drawing order, and 0 is
                    // allowed there.
                    GUI.MoveSlider(Count(words, 1, 0), Number(words, 2));
                    // One frame draws the moved slider, the next lets the panel's Update apply it.
                    RunFrames(2);
                    break;
                case "safe":
                    if (Scene != "Game") return "no gutter guard in " + Scene;
                    // Calls the guard directly and runs no frame.
                    GatterSafe.SetGatterSafePos(Number(words, 1));
                    break;
                case "frame":
                    RunFrames(words.Length > 1 ? Count(words, 1) : 1);
                    break;
                default:
                    return "unknown command " + words[0];
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // FormatException comes from a bad number or from Count's lower bound.
            // IndexOutOfRangeException comes from a missing word.
            return "bad or missing number in: " + line;
        }
        return Status();
    }

    // After a scene load, one more frame starts the new scene's scripts.
    private void RunFrames(int count, Action events = null)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(i == 0 ? events : null);
        }
        // A builder runs only at the very end of a frame, so without this frame the new scene's
        // scripts would not start until the next command.
        if (sceneLoaded)
        {
            sceneLoaded = false;
            Engine.RunFrame();
        }
    }

    private static float Number(string[] words, int index)
    {
        // Invariant culture makes "0.8" parse with a dot whatever the machine's locale.
        return float.Parse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    private static int Count(string[] words, int index, int least = 1)
    {
        // A missing word counts as 1, even when least is 0. "frame 0" fails the bound and is
        // reported as a bad number.
        int count = words.Length > index ? int.Parse(words[index], CultureInfo.InvariantCulture) : 1;
        if (count < least) throw new FormatException();
        return count;
    }

    /// <summary>
    /// In Title only the scene name is returned. In Game the parts are joined with " | " in a fixed
    /// order, which the tests check with StartsWith and EndsWith.
    /// </summary>
    public string Status()
    {
        if (Scene != "Game") return Scene;
        var body = Ball.GetComponent<Rigidbody>();
        var options = Options.activeSelf ? "shown [" + string.Join("; ", GUI.labels) + "]" : "hidden";
        return string.Join(" | ", "Game",
            Invariant($"round {Parameter.GameRound} throw {Parameter.throwCount} score {Parameter.UserScore}"),
            Invariant($"pins standing {Spawner.GetStandPins()} knocked {Spawner.GetNowFramePinNum()}"),
            Invariant($"ball {Ball.transform.position} velocity {body.velocity}"),
            Invariant($"mission \"{MissionText.text}\" {Shown(Viewer)}"),
            Invariant($"special {Parameter.DeathBlowCredit} {Shown(DeathBlow)}"),
            Invariant($"options {options}"),
            Invariant($"height {Parameter.HeightScrollPercentage:0.00} power {Parameter.PlayerPower}"),
            Invariant($"plane z {Plane.transform.position.z:0.00}"),
            Invariant($"Left {Left.transform.position.x:0.00} Right {Right.transform.position.x:0.00}"));
    }

    private static string Shown(GameObject obj)
    {
        return obj.activeSelf ? "shown" : "hidden";
    }
}
