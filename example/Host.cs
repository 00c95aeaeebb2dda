using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the Menu scene, then reads one command a line from standard input and
/// runs one frame after each.
/// </summary>
public static class Host
{
    static bool quit;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene(0);
        FrameLoop.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            try
            {
                Execute(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot run \"" + line.Trim() + "\": " + e.Message);
            }
            FrameLoop.Frame();
        }
    }

    static void Execute(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "hit":
                Hit(words[1]);
                break;
            case "key":
                FrameLoop.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                FrameLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("no command " + words[0] + ": click, hit, key, wait or show");
                break;
        }
    }

    /// <summary>
    /// What a UI button or toggle bound to a public method does: the argument, if any, is an int
    /// or true/false.
    /// </summary>
    public static void Click(string objectName, string method, string argument = null)
    {
        var target = GameObject.Find(objectName);
        var script = target?.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
        if (script == null)
            Console.WriteLine("no active object " + objectName + " with a method " + method);
        else
            FrameLoop.Call(script, method, argument == null ? null : int.TryParse(argument, out int n) ? n : bool.Parse(argument));
    }

    /// <summary>
    /// The ball touches the object: the object gets OnTriggerEnter, OnTriggerExit and
    /// OnCollisionEnter, and the ball gets OnCollisionEnter.
    /// </summary>
    public static void Hit(string objectName)
    {
        var ball = GameObject.FindGameObjectWithTag("Ball");
        var target = GameObject.Find(objectName);
        if (ball == null || target == null)
        {
            Console.WriteLine(ball == null ? "no ball in play" : "no active object " + objectName);
            return;
        }
        var collider = ball.GetComponent<Collider>();
        target.SendMessage("OnTriggerEnter", collider);
        target.SendMessage("OnTriggerExit", collider);
        target.SendMessage("OnCollisionEnter", new Collision(ball));
        if (ball != null)
            ball.SendMessage("OnCollisionEnter", new Collision(target));
    }

    /// <summary>
    /// Prints each active object with what it shows, then time scale, volume and PlayerPrefs.
    /// </summary>
    public static void Show()
    {
        foreach (var go in FrameLoop.Objects.Where(o => o.activeInHierarchy))
            Console.WriteLine("  " + go.name + " " + string.Join(", ", go.GetComponents<Component>().Select(Describe).Where(s => s != null)));
        Console.WriteLine("  time scale " + Time.timeScale + ", volume " + AudioListener.volume);
        Console.WriteLine("  PlayerPrefs " + string.Join(", ", FrameLoop.Prefs.Select(p => p.Key + "=" + p.Value)));
    }

    static string Describe(Component c) => c switch
    {
        Text t => "\"" + t.text + "\"",
        Image i => "sprite " + (i.sprite == null ? "none" : i.sprite.name),
        Toggle t => t.isOn ? "on" : "off",
        Button b => b.interactable ? "enabled" : "disabled",
        AudioSource a => a.mute ? "muted" : "sound on",
        Rigidbody r => "velocity " + r.velocity,
        VehicleCamera v => "distance " + v.distance + " height " + v.height,
        _ => null
    };
}
