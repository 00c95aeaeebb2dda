using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and loads its scene from the example's builders;
/// clicks and ball contacts go through the host's own Click and Hit, each followed by a frame.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        System.Console.SetOut(output);
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        FrameLoop.Frame();
    }

    protected static void Click(string target, string method, string argument = null)
    {
        Host.Click(target, method, argument);
        FrameLoop.Frame();
    }

    protected static void Hit(string target)
    {
        Host.Hit(target);
        FrameLoop.Frame();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static int Pref(string key) => PlayerPrefs.GetInt(key, -1);

    protected static string SpriteOf(GameObject go) => go.GetComponent<Image>().sprite.name;

    protected static MenuManager Menu => Find<MenuManager>("MenuManager");
    protected static CanvasController Canvas => Find<CanvasController>("CanvasController");
    protected static PracticeManager Practice => Find<PracticeManager>("PracticeManager");
    protected static Rigidbody Player => Find<Rigidbody>("Car0(Clone)");
    protected static Rigidbody Ball => GameObject.FindGameObjectWithTag("Ball")?.GetComponent<Rigidbody>();
}
