using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through the stand-in engine as a player would: clicks, keys and frames.
public abstract class Play
{
    static Play() => Game.Register();

    // Leaves the last test's scene first, so that nothing it left running writes to the prefs.
    protected Play()
    {
        Open("Idioma");
        PlayerPrefs.DeleteAll();
        Application.quitRequested = false;
        Random.InitState(1);
    }

    protected static GameManager Manager => GameManager.instance;

    protected static GameObject Hero => GameObject.FindGameObjectWithTag("Player");

    protected static Enemy[] Enemies => Host.objects.Select(o => o.GetComponent<Enemy>()).Where(e => e != null).ToArray();

    protected static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Game.Run(1f);
    }

    protected static void Click(string button)
    {
        Assert.True(Game.Click(button), button);
        Game.Run(1f);
    }

    protected static void Keys(params KeyCode[] keys)
    {
        foreach (var key in keys)
        {
            Input.Press(key);
            Game.Run(1f);
        }
    }

    // From the language chooser to a new game; the seed draws the first fruit (seed 1 puts it out of the way).
    protected static void StartGame(string language = "english", int seed = 1)
    {
        Open("Idioma");
        Click(language);
        Random.InitState(seed);
        Click("play");
    }

    // Sets Random so that Respaw puts the next enemy in the given zone, and lets it do so.
    protected static Enemy Spawn(int zone)
    {
        int seed = 0;
        do Random.InitState(++seed); while (Random.Range(1, 6) != zone);
        Random.InitState(seed);
        Manager.gatilhoEnemy = true;
        Host.Frame();
        return Enemies.Last();
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static bool OnBoard(Vector3 p) =>
        Enumerable.Range(-2, 5).Any(i => Enumerable.Range(-2, 5).Any(j => System.Math.Abs(i + j) <= 2 && Near(Game.Cell(i, j), p)));

    protected static bool Near(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 0.0001f;

    protected static void AssertAt(Vector3 expected, Component component) =>
        Assert.True(Near(expected, component.transform.position),
            $"expected ({expected.x}, {expected.y}), at ({component.transform.position.x}, {component.transform.position.y})");
}
