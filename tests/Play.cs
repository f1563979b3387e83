using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scenes with typed commands, as a user does, and looks at what they show.
/// </summary>
static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    public static string ActiveScene => SceneManager.GetActiveScene().name;

    public static void Scene(string name)
    {
        Application.quitRequested = false;
        Do("scene " + name);
        Assert.Equal(name, ActiveScene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    /// <summary>
    /// The named object, an active one first.
    /// </summary>
    public static GameObject Obj(string name)
    {
        return Program.All().OrderBy(o => !o.activeInHierarchy).First(o => o.name == name);
    }

    public static GameObject Under(string root, string name)
    {
        return Program.All().First(o => o.name == name && o.transform.root.name == root);
    }

    public static IEnumerable<GameObject> Below(string root)
    {
        return Program.All().Where(o => o.transform.root.name == root && o.name != root);
    }

    public static bool Shown(string name) => Obj(name).activeInHierarchy;
    public static string Text(string name) => Obj(name).GetComponent<Text>().text;
    public static bool Clickable(GameObject part) => part.GetComponent<Collider>().enabled;
    public static bool Flashing(GameObject part) => part.GetComponent<HighlightableObject>().flashing;
    public static Color Colour(GameObject part) => part.GetComponent<Renderer>().sharedMaterial.color;
    public static float Alpha(GameObject part) => Colour(part).a;

    public static bool Playing(string root, string clip)
    {
        return Obj(root).GetComponent<Animation>().IsPlaying(clip);
    }

    /// <summary>
    /// The clip playing on the root's Animation, or "".
    /// </summary>
    public static string Clip(string root)
    {
        Animation animation = Obj(root).GetComponent<Animation>();
        return animation.Cast<AnimationState>().Select(s => s.name).FirstOrDefault(animation.IsPlaying) ?? "";
    }
}
