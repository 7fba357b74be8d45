/*
 * Drives the game from standard input as the engine would. The constructor registers four scenes
 * with Engine.Boot and runs one frame. Main then feeds each typed line to Run until "quit", the
 * end of input or a quit request. Run turns a line into queued input values, into whole frames of
 * Engine.Step, or into direct work on scene objects found by name. It reports unreadable lines
 * instead of stopping.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The console host: does the engine's part. It registers the build list, starts in the main menu and runs
/// frames of 1/60 s on the commands typed, one a line.
/// </summary>
public class Host
{
    public Host()
    {
        // The build list order sets the scene indices: 0 is the main menu, which Boot loads first,
        // and 1 to 3 are the three levels, all built by the same Scenes.Level.
        Engine.Boot(("Main Menu", Scenes.MainMenu), ("Movement Test_Graveyard", Scenes.Level),
            ("Movement Test_Hospital", Scenes.Level), ("Movement Test_Church", Scenes.Level));
        // One frame runs right away, so the menu's components have had Start before the first
        // command.
        Engine.Step();
    }

    public static void Main()
    {
        // The invariant culture keeps printed vectors and numbers using a dot, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var host = new Host();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            host.Run(line);
    }

    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The rest of the line is joined back together, so object names with spaces still match; a
        // run of spaces collapses to one.
        string argument = string.Join(" ", words.Skip(1));
        // A missing word, a bad number or an unknown name is caught below and printed with the
        // line; other exceptions from game code are not caught.
        try
        {
            switch (words[0])
            {
                case "press":
                    // Without a value, a control is pressed fully, at 1; the value reaches the
                    // actions only at the next Step.
                    InputSystem.QueueValue(Control(words[1]), words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 1);
                    break;
                case "release":
                    InputSystem.QueueValue(Control(words[1]), 0);
                    break;
                case "wait":
                    // Seconds become whole frames of 1/60 s, rounded: 0.5 gives 30 frames, 0.01
                    // gives 1 and 0.005 gives 0. A quit request ends the wait early.
                    for (int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) * 60); frames > 0 && !Engine.QuitRequested; frames--)
                        Engine.Step();
                    break;
                case "goto":
                    var player = Find("Player").transform;
                    // Only x is taken from the target, so the player keeps its height and depth.
                    player.position = new Vector3(Find(argument).transform.position.x, player.position.y, player.position.z);
                    break;
                case "click":
                    var button = Find(argument).GetComponent<Button>();
                    if (button == null || !button.gameObject.activeInHierarchy) Console.WriteLine(argument + " is not a button on screen");
                    else button.onClick.Invoke();
                    break;
                case "select":
                    (EventSystem.current ?? throw new ArgumentException("no event system in this scene")).SetSelectedGameObject(Find(argument));
                    break;
                case "show":
                    Show(argument);
                    break;
                default:
                    Console.WriteLine("Commands: press KEY [VALUE], release KEY, wait SECONDS, goto NAME, click NAME, select NAME, show NAME, quit");
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("Cannot read: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>A keyboard key alone, such as space, stands for its control path.</summary>
    static string Control(string key) => key.StartsWith("<") ? key : "<Keyboard>/" + key;

    static GameObject Find(string name) =>
        Engine.FindAll(name).FirstOrDefault() ?? throw new ArgumentException("no object named " + name + " in this scene");

    static void Show(string name)
    {
        var obj = Find(name);
        int count = Engine.FindAll(name).Count;
        Console.WriteLine($"{name}{(count > 1 ? $" (the first of {count})" : "")}: active {obj.activeInHierarchy}, position {obj.transform.position}, scale {obj.transform.localScale}");
        if (obj.TryGetComponent(out TMP_Text text)) Console.WriteLine($"  text \"{text.text}\", colour {text.color}");
        if (obj.TryGetComponent(out Rigidbody2D body)) Console.WriteLine($"  velocity {body.velocity}, gravity {body.gravityScale}");
        if (obj.TryGetComponent(out Animator animator))
            Console.WriteLine($"  animator state {animator.state ?? "-"}, " + string.Join(", ", animator.parameters.Select(p => p.Key + " " + p.Value)));
        if (obj.TryGetComponent(out PlayerController player)) Console.WriteLine("  player state " + player.GetPlayerState());
        if (obj.TryGetComponent(out SpriteRenderer sprite)) Console.WriteLine("  sprite " + (sprite.enabled ? "shown" : "hidden"));
    }
}
