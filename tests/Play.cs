using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and plays the scenes that example/ builds, through
/// their buttons and frames.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetError(log);
        Game.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Constants.starttime = false;
    }

    protected static void Load(int scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    protected static void Press(string name, float seconds = 0.1f) => Assert.True(Game.Press(name, seconds), "no shown button " + name);

    protected static GameObject Obj(string name) => Engine.objects.Last(o => o.name == name);

    protected static T Find<T>() where T : class => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;

    protected static bool Shown(string name) => Obj(name).activeInHierarchy;

    protected static GameObject[] Children(Transform t) => Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).ToArray();

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    protected static float Z => Player.transform.position.z;

    protected static GameObject ShownBay => Engine.objects.Single(o => o.name.StartsWith("Bay") && o.activeInHierarchy);

    /// <summary>Starts the level and closes its objective, which starts the timer.</summary>
    protected static void StartLevel(int level)
    {
        PlayerPrefs.SetInt("levelno", level);
        Load(3);
        Press("OK");
    }

    /// <summary>Drives along the road with race or reverse and brakes in time to stop at z.</summary>
    protected static void DriveTo(float z)
    {
        string pedal = Z < z ? "Race" : "Reverse";
        float last = Z, speed = 0;
        while (Math.Abs(z - Z) > speed * speed / 40 + 0.5f)
        {
            Press(pedal, Time.frameStep);
            speed = Math.Abs(Z - last) / Time.frameStep;
            last = Z;
        }
        Press("Brake", 1);
    }
}
