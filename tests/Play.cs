// Loads the example's scenes through the engine stand-in for the tests, with fresh saved
// settings, and reads the scene back.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// Loads the scene with the saved settings cleared, then sets the given ones.
    /// </summary>
    public static void Load(string scene, params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Scenes.Start(scene);
    }

    /// <summary>
    /// Loads a level and closes the menu that it starts paused with.
    /// </summary>
    public static void Fly(string scene, params (string key, int value)[] saved)
    {
        Load(scene, saved);
        Click("Close menu (return to game)");
    }

    public static void Click(string text)
    {
        Engine.clicked = text;
        Engine.Frame();
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return (T) GameObject.Find(name).GetComponent(typeof(T));
    }

    public static int Count(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    public static bool Drew(string item)
    {
        return Engine.drawn.Contains(item);
    }

    public static string Info
    {
        get { return Get<GUIText>("Info").text; }
    }
}
