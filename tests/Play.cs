// Loads the example's scenes through the engine stand-in for the tests, with fresh saved
// settings and input, and reads the scene back.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// Loads the scene with the saved settings cleared, then the given ones saved.
    /// </summary>
    public static void Load(string scene, params (string key, object value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        Engine.Touch();
        Engine.SetAxis("Vertical", 0);
        foreach ((string key, object value) in saved)
        {
            if (value is float f)
            {
                PlayerPrefs.SetFloat(key, f);
            }
            else
            {
                PlayerPrefs.SetInt(key, (int) value);
            }
        }
        Scenes.Start(scene);
    }

    /// <summary>
    /// Loads a level and closes the menu that it starts paused with.
    /// </summary>
    public static void Fly(string scene, params (string key, object value)[] saved)
    {
        Load(scene, saved);
        Click("Close menu (return to game)");
    }

    /// <summary>
    /// Clicks in one frame; the next frame draws what the click led to.
    /// </summary>
    public static void Click(string text)
    {
        Engine.clicked = text;
        Engine.Frame();
        Engine.Frame();
    }

    public static T Get<T>(string name) where T : Component
    {
        return (T) GameObject.Find(name).GetComponent(typeof(T));
    }

    public static GameObject Plane
    {
        get { return GameObject.FindGameObjectWithTag("Avion"); }
    }

    public static float Angle(GameObject o)
    {
        return o.transform.rotation.eulerAngles.z;
    }

    public static string Info
    {
        get { return Get<GUIText>("Info").text; }
    }

    public static GameObject Copy(GameObject prefab, Vector3 position)
    {
        return (GameObject) Object.Instantiate(prefab, position, Quaternion.identity);
    }

    public static int Count(string name)
    {
        return Engine.objects.Count(o => o.name == name);
    }
}
