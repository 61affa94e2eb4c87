// The engine's part for the example and the tests: builds in code the scenes that the scripts load
// (Unity's scene files are not here; the art is blank), and plays the player's clicks, keys and swipes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code through Host.RegisterScene and plays the player's input; buttons holds
/// the buttons of the scene built last.
/// </summary>
public static class Game
{
    /// <summary>
    /// These are physics layers, and the scripts get them as bit masks 1 &lt;&lt; layer, so
    /// BlockingLayer 8 gives 256, EnemyLayer 512 and PlayerLayer 1024; Physics2D.Linecast tests
    /// these bits against each collider's layer.
    /// </summary>
    public const int BlockingLayer = 8, EnemyLayer = 9, PlayerLayer = 10;
    static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    /// <summary>
    /// Must run before the first SceneManager.LoadScene so the names can be found; each English and
    /// Portuguese pair shares one builder, and the flag pt picks the LoadLevel methods ending in
    /// pt.
    /// </summary>
    public static void Register()
    {
        Scene("Idioma", Idioma);
        Scene("mainScene", () => Menu(false));
        Scene("mainScenept", () => Menu(true));
        Scene("Scene_About", () => About(false));
        Scene("Scene_Aboutpt", () => About(true));
        Scene("Scene_Base", () => Base(false));
        Scene("Scene_Basept", () => Base(true));
    }

    // The buttons that can be clicked now.
    public static IEnumerable<string> Clickable() =>
        buttons.Where(b => b.Value.gameObject.activeInHierarchy && b.Value.interactable).Select(b => b.Key);

    public static bool Click(string name)
    {
        // Returns false and calls nothing when the name is unknown, or when the button is not
        // interactable or stands on or under an inactive object.
        if (!Clickable().Contains(name)) return false;
        buttons[name].onClick();
        return true;
    }

    // A touch that begins, then moves by (dx, dy) pixels on the next frame.
    public static void Swipe(float dx, float dy)
    {
        // Input keeps a touch for one frame only, because Host.Frame clears it at the end, so the
        // two phases need two frames; Swipe(100, 0) begins at (500, 500) and moves to (600, 500).
        Input.AddTouch(TouchPhase.Began, new Vector2(500f, 500f));
        Host.Frame();
        Input.AddTouch(TouchPhase.Moved, new Vector2(500f + dx, 500f + dy));
        Host.Frame();
    }

    public static void Run(float seconds)
    {
        // With the fixed 0.02 s frame, Run(1f) plays about 50 frames, and it stops early once
        // Application.Quit has set quitRequested.
        for (float t = 0f; t < seconds && !Application.quitRequested; t += Time.deltaTime) Host.Frame();
    }

    static void Scene(string name, Action build) => Host.RegisterScene(name, () =>
    {
        // This runs when Host loads the scene, after the old objects were removed, so the previous
        // scene's buttons never reach Clickable.
        buttons.Clear();
        build();
    });

    static void Idioma()
    {
        var level = Fade();
        var verify = new GameObject("IdiomaVerify").AddComponent<IdiomaVerify>();
        verify.animfade = level.animfade;
        verify.imgfade = level.imgfade;
        Button("english", level.LoadLevelMain);
        Button("portugues", level.LoadLevelMainpt);
    }

    static void Menu(bool pt)
    {
        var level = Fade();
        new GameObject("RESETGAMECOUNT").AddComponent<RESETGAMECOUNT>();
        var quit = new GameObject("Quit").AddComponent<Quit>();
        // QuitMessage starts inactive, so GameObject.Find skips it and Program prints no quit
        // prompt until the object is activated.
        quit.quitMessageGameObject = new GameObject("QuitMessage");
        quit.quitMessageGameObject.SetActive(false);
        quit.bar = new GameObject("Bar").AddComponent<Animator>();
        Button("play", pt ? level.LoadLevel0pt : level.LoadLevel0);
        Button("about", pt ? level.LoadLevelAboutpt : level.LoadLevelAbout);
        Button("language", level.LoadLevelChangeIdioma);
    }

    static void About(bool pt)
    {
        var level = Fade();
        Button("back", pt ? level.LoadLevelMainpt : level.LoadLevelMain);
    }

    static void Base(bool pt)
    {
        var level = Fade();
        var manager = new GameObject("GameManager");
        var gameManager = manager.AddComponent<GameManager>();
        gameManager.LevelStartDellay = 0.5f;
        gameManager.turnDellay = 0.1f;
        // Once taken out of the scene, this object's GameManager gets no Start or Update; the
        // Loader is given the object, and any clone made from it by Instantiate gets Awake.
        Host.Prefab(manager);
        new GameObject("Loader").AddComponent<Loader>().gameManager = manager;

        var hero = Body("Player", 0, 0, PlayerLayer);
        hero.tag = "Player";
        var player = hero.AddComponent<Player>();
        player.sfxyer = new[] { new AudioClip(), new AudioClip() };
        player.blockingLayer = 1 << BlockingLayer;
        player.enemyLayer = 1 << EnemyLayer;

        // The enemy and the fruit are prefabs, so only their clones collide or appear in Program's
        // listing; Respaw is given both.
        var zombie = Body("Enemy", 0, 0, EnemyLayer);
        var enemy = zombie.AddComponent<Enemy>();
        enemy.sfxnemy = new[] { new AudioClip() };
        enemy.blockingLayer = 1 << BlockingLayer;
        enemy.enemyLayer = 1 << EnemyLayer;
        enemy.PlayerLayer = 1 << PlayerLayer;
        Host.Prefab(zombie);
        var fruit = new GameObject("Caqui") { tag = "Item" };
        var trigger = fruit.AddComponent<Collider2D>();
        trigger.isTrigger = true;
        // The bodies have radius 0.4, so Host.Contacts sends OnTriggerEnter2D once the two centres
        // come closer than 0.7.
        trigger.radius = 0.3f;
        Host.Prefab(fruit);
        var respaw = new GameObject("Respaw").AddComponent<Respaw>();
        respaw.enemy = zombie;
        respaw.caqui = fruit;
        new GameObject("GetTouch").AddComponent<GetTouch>();

        var tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
        tutorial.tut1 = new GameObject("tut1");
        // Passing tut1 as gameObject puts the button on the panel itself, so the button is
        // clickable only while that panel is active.
        Button("next", tutorial.onetotwo, tutorial.tut1);
        tutorial.tut2 = new GameObject("tut2");
        Button("close", tutorial.exittut, tutorial.tut2);

        new GameObject("LevelImage").AddComponent<Animator>();
        new GameObject("Imgbar01").AddComponent<Animator>();
        new GameObject("Imgbar02").AddComponent<Animator>();
        new GameObject("ScoreText").AddComponent<Text>();
        var gameOver = new GameObject("CanvaGameOver");
        Child("txtBestScore", gameOver).AddComponent<Text>();
        var txtContinue = Child("txtContinue", gameOver);
        txtContinue.AddComponent<Text>();
        // The continue button sits on txtContinue, where Program's Show reads its interactable
        // flag; all three buttons sit under CanvaGameOver and become unclickable whenever that
        // object is inactive.
        Button("continue", pt ? level.LoadContinuept : level.LoadContinue, gameOver, txtContinue);
        Button("again", pt ? level.LoadLevel1pt : level.LoadLevel1, gameOver);
        Button("menu", pt ? level.LoadLevelMainpt : level.LoadLevelMain, gameOver);

        // The hexagon of 19 cells, walled by the 18 cells around it.
        for (int i = -3; i <= 3; i++)
            for (int j = -3; j <= 3; j++)
                if (Math.Max(Math.Max(Math.Abs(i), Math.Abs(j)), Math.Abs(i + j)) == 3)
                {
                    // A wall is placed on each ring cell: (3, -1) gives max(3, 1, 2) = 3, a wall,
                    // while (2, -1) gives 2 and is inside. Walls keep the default radius 0.5 and
                    // have no Rigidbody2D and no trigger, so they join no trigger contact but are
                    // found by line casts whose mask has bit 8.
                    var wall = new GameObject("Wall") { layer = BlockingLayer };
                    wall.transform.position = Cell(i, j);
                    wall.AddComponent<Collider2D>();
                }
    }

    /// <summary>
    /// Each step in i moves 1.32 right and 0.75 up, and each step in j moves 1.5 up. Cell(1, 0) is
    /// (1.29, 0.495) and Cell(0, 1) is (-0.03, 1.245), each about 1.5 from the centre.
    /// </summary>
    public static Vector3 Cell(int i, int j) => new Vector3(-0.03f + 1.32f * i, -0.255f + 0.75f * i + 1.5f * j, 0f);

    static GameObject Body(string name, int i, int j, int layer)
    {
        var body = new GameObject(name) { layer = layer };
        body.transform.position = Cell(i, j);
        body.AddComponent<Animator>();
        body.AddComponent<SpriteRenderer>();
        // The physics stub treats this collider as a circle of radius 0.4, and the Rigidbody2D
        // makes the object a body in trigger checks and lets it use MovePosition.
        body.AddComponent<PolygonCollider2D>().radius = 0.4f;
        body.AddComponent<Rigidbody2D>();
        return body;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void Button(string name, Action onClick, GameObject parent = null, GameObject gameObject = null)
    {
        gameObject ??= parent == null ? new GameObject(name) : Child(name, parent);
        var button = gameObject.AddComponent<Button>();
        button.onClick = onClick;
        buttons[name] = button;
    }

    static LoadLevel Fade()
    {
        var fade = new GameObject("Fade");
        fade.AddComponent<FadeClip>();
        var level = new GameObject("LoadLevel").AddComponent<LoadLevel>();
        level.animfade = fade.AddComponent<Animator>();
        level.imgfade = fade.AddComponent<Image>();
        level.imgfade.color = new Color(0f, 0f, 0f, 0f);
        return level;
    }
}

// Stands for the fade's animation clip: once "Fade" is set, the image's alpha rises to exactly 1 in half a second.
class FadeClip : MonoBehaviour
{
    void Update()
    {
        // Alpha grows by 0.04 a frame at the fixed 0.02 s step, so it takes about 25 frames;
        // GetBool stays false while Fade has never been set.
        var image = GetComponent<Image>();
        if (GetComponent<Animator>().GetBool("Fade"))
            image.color = new Color(0f, 0f, 0f, Math.Min(1f, image.color.a + 2f * Time.deltaTime));
    }
}
