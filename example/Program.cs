// The start: does Unity's part and no more. It loads the scenes that Scenes builds, runs frames,
// and turns typed commands, one a line, into button presses and mouse clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main feeds Run one line at a time, beginning with a built-in scene command, until input ends or
/// a script asks to quit. Run picks a command by its first word and its word count, and puts the
/// mouse on a named object through MouseOver. The engine moves forward only through Frame, which
/// also reports a newly built scene and runs that scene's first frame. All and Tree walk the scene
/// depth-first for Press and State, and Describe turns an object's components into one printed
/// line.
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 30f;

    public static void Main()
    {
        Scenes.Register();
        // The first command is built in, so the main scene is loaded before any input is read.
        string line = "scene 0_MainScene";
        // Console.ReadLine gives null at end of input, which ends the loop just as a quit does.
        while (line != null && Run(line))
        {
            line = Console.ReadLine();
        }
    }

    /// <summary>
    /// Runs one command; false once a script has quit the program.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds, dx, dy;
        // A command is known by its word and its number of words.
        switch (words.Length == 0 ? "" : words[0] + "/" + words.Length)
        {
            // A blank or all-space line splits into no words, gets the key "", and does nothing;
            // "drag Cube 2 0" gets the key "drag/4".
            case "":
                break;
            case "scene/2":
                SceneManager.LoadScene(words[1]);
                // LoadScene only asks for the scene; the frame that follows builds it, and Frame
                // then reports it and runs its first frame.
                Frame();
                break;
            case "button/2":
                Press(words[1]);
                break;
            case "click/2":
                if (MouseOver(words[1]))
                {
                    // The button is held for one frame and let go on the next, so the scripts see
                    // the press and the release in separate frames.
                    Input.mouseHeld = true;
                    Frame();
                    Input.mouseHeld = false;
                    Frame();
                }
                break;
            case "hover/2":
                if (MouseOver(words[1]))
                {
                    Frame();
                }
                break;
            // If either offset is not a number, the when clause fails and the line falls to the
            // default case as an unknown command.
            case "drag/4" when Number(words[2], out dx) && Number(words[3], out dy):
                if (MouseOver(words[1]))
                {
                    Input.mouseHeld = true;
                    Frame();
                    // The offset is spread over five held frames: drag Cube 10 0 moves the pointer
                    // 2 units a frame, 10 in all.
                    for (int i = 0; i < 5; i++)
                    {
                        Input.mousePosition += new Vector3(dx / 5, dy / 5, 0);
                        Frame();
                    }
                    Input.mouseHeld = false;
                    Frame();
                }
                break;
            case "wait/2" when Number(words[1], out seconds):
                // Time is rounded to whole frames: wait 1 gives 1 / (1/30) = 30 frames, and wait
                // 0.01 gives 0.3, which rounds to 0 frames.
                for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                {
                    Frame();
                }
                break;
            case "state/1":
            case "state/2":
                // "state" alone lists every active object; "state Name" prints that object and
                // everything below it.
                State(words.Length == 2 ? words[1] : null);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // This is checked after every command, so a quit asked for in any frame ends the loop in
        // Main.
        return !Application.quitRequested;
    }

    /// <summary>
    /// Every object of the loaded scene, active or not, parents before their children.
    /// </summary>
    public static IEnumerable<GameObject> All()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
    }

    /// <summary>
    /// Pre-order recursion: the object, then each child's whole subtree in child order, with no
    /// check of active flags.
    /// </summary>
    private static IEnumerable<GameObject> Tree(GameObject obj)
    {
        yield return obj;
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            foreach (GameObject child in Tree(obj.transform.GetChild(i).gameObject))
            {
                yield return child;
            }
        }
    }

    /// <summary>
    /// Runs a frame; after a scene switch, prints its name and runs one more so its scripts start.
    /// </summary>
    private static void Frame()
    {
        Engine.RunFrame(FrameTime);
        if (Scenes.loaded)
        {
            // The flag was set by the scene build that ran inside the frame just run; clearing it
            // first means each load is reported once.
            Scenes.loaded = false;
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            Engine.RunFrame(FrameTime);
        }
    }

    private static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// Calls the public method of that name on the scene's script that has it, as a UI button does.
    /// </summary>
    private static void Press(string method)
    {
        foreach (MonoBehaviour script in All().SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            // Only a parameterless public method declared on the script's own class counts, not an
            // inherited one; only the first script in scene order that has one is called.
            MethodInfo button = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (button != null)
            {
                button.Invoke(script, null);
                Frame();
                return;
            }
        }
        Console.WriteLine("no button " + method + " in this scene");
    }

    private static bool MouseOver(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no active object " + name);
            return false;
        }
        // The pointer is put on the object's screen point, so that the next frame's mouse raycast
        // from the main camera starts over it.
        Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
        return true;
    }

    /// <summary>
    /// Prints the active objects, or the named one and all below it, with what a player would see.
    /// </summary>
    private static void State(string name)
    {
        if (name == null)
        {
            foreach (GameObject obj in All().Where(o => o.activeInHierarchy))
            {
                Console.WriteLine(Describe(obj));
            }
            return;
        }
        // Ordering by !activeInHierarchy puts active objects first, so with duplicate names an
        // active one wins; OrderBy is stable, so scene order settles ties.
        GameObject target = All().OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name);
        if (target == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        foreach (GameObject obj in Tree(target))
        {
            Console.WriteLine(Describe(obj));
        }
    }

    private static string Describe(GameObject obj)
    {
        StringBuilder line = new StringBuilder(obj.name + (obj.activeInHierarchy ? "" : " (inactive)"));
        foreach (Component component in obj.GetComponents<Component>())
        {
            // Cases are tried in order, and only the first type that fits adds text for a given
            // component.
            switch (component)
            {
                case Text text:
                    line.Append(" text=\"" + text.text + "\"");
                    break;
                case Image image:
                    // A missing sprite prints as "sprite=" with nothing after it.
                    line.Append(" sprite=" + image.sprite?.name);
                    break;
                case RectTransform rect:
                    line.Append(" size=" + rect.sizeDelta);
                    break;
                case Transform transform:
                    line.Append(" at " + transform.position);
                    break;
                case Scrollbar scrollbar:
                    line.Append(" scrollbar=" + scrollbar.value);
                    break;
                case Collider collider:
                    line.Append(collider.enabled ? " collider on" : " collider off");
                    break;
                case HighlightableObject highlight:
                    // A highlight that is not flashing adds nothing.
                    line.Append(highlight.flashing ? " flashing " + highlight.currentColor : "");
                    break;
                case Renderer renderer:
                    line.Append(" colour=" + renderer.sharedMaterial.color);
                    break;
                case Animation animation:
                    foreach (AnimationState state in animation)
                    {
                        line.Append(animation.IsPlaying(state.name) ? " playing " + state.name + "@" + state.normalizedTime.ToString("0.00") : "");
                    }
                    break;
            }
        }
        return line.ToString();
    }
}
