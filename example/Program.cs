// The start: loads the first scene and plays lines typed on the console as the player's input,
// printing after each what the screen would show.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // The path is set first because setting it loads the saved values from that file; Register
        // must come before LoadScene, and the second of play lets the load take effect before Show
        // prints.
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        Game.Register();
        SceneManager.LoadScene("Idioma");
        Game.Run(1f);
        Show();
        string line;
        // The loop ends at end of input, when ReadLine gives null, or once the game has asked to
        // quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                // A blank line only plays another second.
                case null:
                    break;
                case "esc":
                    Input.Press(KeyCode.Escape);
                    break;
                case "space":
                    Input.Press(KeyCode.Space);
                    break;
                case "focus":
                    // Every object in the scene gets OnApplicationFocus with false, then with
                    // true.
                    Host.Focus(false);
                    Host.Focus(true);
                    break;
                case "click" when words.Length == 2:
                    if (!Game.Click(words[1])) Console.WriteLine("no button " + words[1] + " to click");
                    break;
                case "swipe" when words.Length == 3 && float.TryParse(words[1], out float dx) && float.TryParse(words[2], out float dy):
                    Game.Swipe(dx, dy);
                    break;
                default:
                    // A single character names a keypad key, so "7" becomes Keypad7; digits with
                    // no KeyCode, such as 1, and click or swipe lines with the wrong words fall
                    // through to the help text.
                    if (words[0].Length == 1 && Enum.TryParse("Keypad" + words[0], out KeyCode key)) Input.Press(key);
                    else Console.WriteLine("type 7 8 9 4 5 6, swipe DX DY, esc, space, click NAME, focus or an empty line");
                    break;
            }
            // Each command is followed by a second of play, so moves and fades settle before the
            // screen is printed.
            Game.Run(1f);
            Show();
        }
        if (Application.quitRequested) Console.WriteLine("the game quit");
    }

    static void Show()
    {
        Console.WriteLine("== " + Host.scene + " | buttons: " + string.Join(" ", Game.Clickable()));
        Print("QuitMessage", "quit? press esc or space again to quit");
        // GameObject.Find skips inactive objects, so each Print appears only while its object is
        // active; without ScoreText, outside the Base scenes, nothing follows the quit prompt.
        var score = GameObject.Find("ScoreText");
        if (score == null) return;
        Console.WriteLine(score.GetComponent<Text>().text);
        // Host.objects leaves out prefabs, so enemies and fruit are listed only as clones in the
        // scene.
        foreach (var o in Host.objects)
        {
            if (o.tag == "Player") Console.WriteLine("hero " + At(o) + (o.GetComponent<Player>().life == 0 ? " caught" : ""));
            if (o.GetComponent<Enemy>() != null) Console.WriteLine("enemy " + At(o) + (o.GetComponent<Collider2D>().enabled ? "" : " dead"));
            if (o.tag == "Item") Console.WriteLine("fruit " + At(o));
        }
        Print("tut1", "tutorial panel 1");
        Print("tut2", "tutorial panel 2");
        if (GameObject.Find("CanvaGameOver") == null) return;
        var txtContinue = GameObject.Find("txtContinue");
        Console.WriteLine("GAME OVER | " + GameObject.Find("txtBestScore").GetComponent<Text>().text
            + "| " + txtContinue.GetComponent<Text>().text
            + (txtContinue.GetComponent<Button>().interactable ? "" : " (can't continue)"));
    }

    static void Print(string name, string text)
    {
        if (GameObject.Find(name) != null) Console.WriteLine(text);
    }

    static string At(GameObject o) => $"at ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})";
}
