/*
 * Reads commands from standard input until input ends or Application.Quit is called, and prints
 * Level.Command's answer to each. Level.Build clears the engine's static state, creates every game
 * object, and links the game's scripts to one another. It then runs one zero-length frame so each
 * script's Start runs. Command turns a verb and an optional argument into one of three things:
 * axis or key input, a contact message, or a scene or volume call. Input verbs are played out
 * through Run in frames of FrameTime, and the answer is State's one-line summary of the level.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

Level level = Level.Build();
string line;
// hasQuit is checked before the next read, so after "quit" the loop ends without waiting for
// another line.
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(level.Command(line));
}

// The engine's part: builds the level's objects as its scene would and runs the player loop on typed commands.
public class Level
{
    // Seconds a frame: whole and half seconds add up to it exactly.
    public const float FrameTime = 0.125f;
    /// <summary>
    /// Command and State reach the level through these fields. The game may destroy player or ice,
    /// after which they compare equal to null through Object's operator, and State checks for that.
    /// </summary>
    public GameObject player, evo, camera, ice, endScreen, rip, win, volume;

    public static Level Build()
    {
        // The world, input, open scenes and time are static. Without this reset, a second Build
        // would leave the first level's scripts running in every frame.
        PlayerLoop.Reset();
        // Single mode clears the list, so the open scenes start as just "Level".
        SceneManager.LoadScene("Level", LoadSceneMode.Single);
        Level level = new Level();
        level.evo = new GameObject("EvoControler");
        // AddComponent has already called Awake, but Start runs only in the first frame, so Start
        // sees this timer value.
        level.evo.AddComponent<EvoControler>().evolutionTimer = 5;
        // The panels start inactive, so PlayerLoop skips their scripts and State lists no panel
        // until the game activates one.
        level.endScreen = Inactive("Interface");
        level.rip = Inactive("RIPPannel");
        level.win = Inactive("WINPannel");

        level.player = new GameObject("main_char") { tag = "Player" };
        Escaravelho beetle = level.player.AddComponent<Escaravelho>();
        beetle.animator = level.player.AddComponent<Animator>();
        beetle.audioFootSteps = level.player.AddComponent<AudioSource>();
        level.player.AddComponent<Rigidbody2D>();
        // These links are set after Awake and before the first frame, so they are available from
        // Start onward.
        beetle.EvoControler = level.evo;
        beetle.Interface = level.endScreen;
        beetle.RIPPannel = level.rip;
        beetle.WINPannel = level.win;
        beetle.jumpSpeed = 300;
        beetle.dashSpeed = 500;
        beetle.flightSpeed = 200;

        level.camera = new GameObject("Main Camera");
        // The camera starts at y 1 and z -10, and the tests expect only its x to change after
        // that.
        level.camera.transform.position = new Vector3(0, 1, -10);
        level.camera.AddComponent<Camera>().target = level.player.transform;
        new GameObject("Clock").AddComponent<Clock>().EvoControler = level.evo;
        level.ice = new GameObject("Ice");
        // State reports the ice as "held" while this flag is set and as "falling" once it is
        // cleared.
        level.ice.AddComponent<Rigidbody2D>().isKinematic = true;
        level.ice.AddComponent<Ice>();
        new GameObject("SceneManager").AddComponent<SceneManagerController>();
        level.volume = new GameObject("Volume");
        level.volume.AddComponent<SetVolume>().mixer = new AudioMixer();
        // A first frame of no length: every script starts before any contact comes in.
        PlayerLoop.Frame(0);
        return level;
    }

    /// <summary>
    /// GameObject.Find does not return objects made here while they stay inactive.
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    public void Run(float seconds)
    {
        // The number of frames is seconds / 0.125, rounded. For example, 1 gives 8 frames and 0.5
        // gives 4. For 0.1, 0.8 rounds to 1 frame. Math.Round rounds halves to even, so 0.0625
        // gives 0 frames. A negative count runs none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            PlayerLoop.Frame(FrameTime);
        }
    }

    // Answers with the state line, or with what was wrong.
    public string Command(string line)
    {
        // Extra spaces are dropped. An empty line leaves no words, so verb becomes "" and falls to
        // the unknown-command answer.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = player;
        // "ice touch X" or "ice hit X" sends the contact to the ice instead of the player, after
        // dropping the word "ice". A bare "ice" stays the verb and is unknown.
        if (words.Length > 1 && words[0] == "ice" && (words[1] == "touch" || words[1] == "hit"))
        {
            target = ice;
            words = words[1..];
        }
        string verb = words.Length > 0 ? words[0] : "";
        string arg = words.Length > 1 ? words[1] : null;
        // A missing argument is null and fails to parse. The invariant culture makes "0.5" parse
        // the same way in every locale.
        bool hasNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        // The or-pattern belongs to "is", so the number check applies only to these four verbs.
        if (!hasNumber && verb is "right" or "left" or "wait" or "volume")
        {
            return $"{verb} needs a number";
        }
        if (arg == null && verb is "touch" or "hit" or "go" or "load" or "unload")
        {
            return $"{verb} needs a name";
        }
        switch (verb)
        {
            case "right":
            case "left":
            case "wait":
                // "wait" holds the axis at 0. The axis is reset after the run, so the next command
                // does not keep walking.
                Input.SetAxis("Horizontal", verb == "right" ? 1 : verb == "left" ? -1 : 0);
                Run(number);
                Input.SetAxis("Horizontal", 0);
                break;
            case "jump":
            case "dash":
                // Frame clears pressed keys at its end, so the key counts as down for exactly this
                // one frame.
                Input.PressKey(verb == "jump" ? KeyCode.Space : KeyCode.X);
                Run(FrameTime);
                break;
            case "touch":
            case "hit":
                // A fresh object named and tagged as the argument stands for the other body. No
                // frame is run, so State shows the target's immediate reaction.
                GameObject other = new GameObject(arg) { tag = arg };
                if (verb == "touch")
                {
                    target.SendMessage("OnTriggerEnter2D", other.AddComponent<Collider2D>());
                }
                else
                {
                    target.SendMessage("OnCollisionEnter2D", new Collision2D(other));
                }
                break;
            case "volume":
                volume.GetComponent<SetVolume>().SetLevel(number);
                break;
            case "go":
            case "load":
            case "unload":
                SceneManagerController scenes = SceneManagerController.Instance;
                // A numeric argument is treated as a build index. For example, "load 2" loads
                // index 2, which the scene list shows as "2".
                bool byIndex = int.TryParse(arg, out int index);
                if (verb == "go" && byIndex) scenes.GoToSceneByIndex(index);
                else if (verb == "go") scenes.GoToSceneByName(arg);
                else if (verb == "load" && byIndex) scenes.LoadSceneByIndex(index);
                else if (verb == "load") scenes.LoadSceneByName(arg);
                else if (byIndex) scenes.UnloadSceneByIndex(index);
                else scenes.UnloadSceneByName(arg);
                break;
            case "quit":
                SceneManagerController.Instance.ExitGame();
                // The answer is just "quit", with no state line.
                return "quit";
            default:
                return $"unknown command: {line.Trim()}";
        }
        return State();
    }

    public string State()
    {
        // Each value stays "gone" once the player has been destroyed.
        string x = "gone", facing = "gone", velocity = "gone";
        if (player != null)
        {
            x = Number(player.transform.position.x);
            facing = player.GetComponent<Escaravelho>().facingRight ? "right" : "left";
            Vector2 v = player.GetComponent<Rigidbody2D>().velocity;
            velocity = $"({Number(v.x)}, {Number(v.y)})";
        }
        string iceState = ice == null ? "gone" : ice.GetComponent<Rigidbody2D>().isKinematic ? "held" : "falling";
        // Active panels are joined in order with "+", for example "Interface+RIPPannel". An empty
        // join is shown as "none".
        string panels = string.Join("+", new[] { endScreen, rip, win }.Where(p => p.activeSelf).Select(p => p.name));
        // "unset" is shown until something has stored MusicVol in the mixer.
        string music = volume.GetComponent<SetVolume>().mixer.GetFloat("MusicVol", out float db) ? Number(db) + " dB" : "unset";
        // Frame clears lastLabel before OnGUI, so the clock shows only this frame's label, or
        // nothing if none was drawn.
        return $"x={x} facing={facing} form={evo.GetComponent<EvoControler>().evolution} velocity={velocity}"
            + $" clock={GUI.lastLabel} camera={Number(camera.transform.position.x)} ice={iceState}"
            + $" panels={(panels == "" ? "none" : panels)} scenes={string.Join(",", SceneManager.openScenes)} MusicVol={music}";
    }

    /// <summary>
    /// Shows up to three decimals with a dot. For example, 5 gives "5", 2.5 gives "2.5" and 0.12345
    /// gives "0.123".
    /// </summary>
    static string Number(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);
}
