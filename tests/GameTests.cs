/*
 * Plays one scenario per player action through Play's helpers and checks the scene name,
 * PlayerPrefs keys, UI texts, Appodeal's onScreen and positions compared against Game.Cell. Every
 * test begins where Play's constructor leaves it: in the Idioma scene, with prefs deleted and
 * Random seeded with 1. Random is reseeded right before any action that draws from it, such as a
 * play, continue or again, so fruit and enemy placement repeat from run to run. Open, Click and
 * Keys each run a second of frames after acting, so most checks see the settled result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

// One test for each thing a player does, played through the example's scenes.
public class GameTests : Play
{
    [Fact]
    public void LanguageChooserSavesTheChoiceAndOpensItsMenu()
    {
        // The prefs were just deleted, so no language is saved yet and the chooser stays open.
        Open("Idioma");
        Assert.Equal("Idioma", Host.scene);
        Click("portugues");
        Assert.Equal(1, PlayerPrefs.GetInt("Idioma"));
        Assert.Equal("mainScenept", Host.scene);
        // With Idioma saved as 1, opening the chooser forwards straight to the Portuguese menu.
        Open("Idioma");
        Assert.Equal("mainScenept", Host.scene);
        Click("language");
        Assert.Equal(0, PlayerPrefs.GetInt("Idioma"));
        Assert.Equal("Idioma", Host.scene);
        // After the English choice, opening the chooser forwards to the English menu, unlike the
        // first open made with empty prefs.
        Click("english");
        Assert.Equal("mainScene", Host.scene);
        Open("Idioma");
        Assert.Equal("mainScene", Host.scene);
    }

    [Fact]
    public void MenuButtonsFadeIntoTheirScenesAndTheMenuClearsTheCarriedScore()
    {
        // A carried score is planted so that opening the menu can be seen resetting it to 0.
        PlayerPrefs.SetInt("ContScore", 120);
        Open("mainScene");
        Assert.Equal(0, PlayerPrefs.GetInt("ContScore"));
        Assert.True(Game.Click("about"));
        // The scene has not changed 0.3 seconds after the click but has by 0.8 seconds, so the
        // fade's scene load lands between the two.
        Game.Run(0.3f);
        Assert.Equal("mainScene", Host.scene);
        Game.Run(0.5f);
        Assert.Equal("Scene_About", Host.scene);
        Click("back");
        Assert.Equal("mainScene", Host.scene);
        Click("play");
        Assert.Equal("Scene_Base", Host.scene);
        // The label is in English and ends with a space after the number.
        Assert.Equal("Score : 0 ", Text("ScoreText"));
    }

    [Fact]
    public void KeypadMovesTheHeroOneCellAndHandsTheTurnToTheEnemies()
    {
        StartGame("portugues");
        // A single frame after the key, the turn already belongs to the enemies; a further second
        // gives it back.
        Input.Press(Keypad8);
        Host.Frame();
        Assert.False(Manager.playerTurn);
        Game.Run(1f);
        Assert.True(Manager.playerTurn);
        AssertAt(Game.Cell(0, 1), Hero.transform);
        // One step is worth 10 points and counts once in passos.
        Assert.Equal(10, Manager.Score);
        Assert.Equal(1, Manager.passos);
        Assert.Equal("Pontos : 10 ", Text("ScoreText"));
        Keys(Keypad8, Keypad8);
        AssertAt(Game.Cell(0, 2), Hero.transform);
        Assert.Equal(20, Manager.Score);
        Assert.Equal(2, Manager.passos);
        Assert.True(Manager.playerTurn);
        // Two keys in one frame: the later move takes over, so the hero ends on the side it faces.
        Input.Press(Keypad4);
        Input.Press(Keypad6);
        Game.Run(1f);
        AssertAt(Game.Cell(1, 1), Hero.transform);
        Assert.True(Hero.transform.localScale.x < 0f);
    }

    /// <summary>
    /// Each row gives a swipe in pixels and the cell where the hero ends. A side swipe's vertical
    /// sign picks one of two cells: (100, 30) gives Cell(1, 0) and (100, -30) gives Cell(1, -1).
    /// The rows (0, 60) and (100, 0) both leave the hero at Cell(0, 0).
    /// </summary>
    [Theory]
    [InlineData(0f, 100f, 0, 1)]
    [InlineData(0f, -100f, 0, -1)]
    [InlineData(100f, 30f, 1, 0)]
    [InlineData(-100f, 30f, -1, 1)]
    [InlineData(100f, -30f, 1, -1)]
    [InlineData(-100f, -30f, -1, 0)]
    [InlineData(0f, 60f, 0, 0)]
    [InlineData(100f, 0f, 0, 0)]
    public void SwipePastSeventyPixelsMovesTheHeroTheWayItPoints(float dx, float dy, int i, int j)
    {
        StartGame();
        Game.Swipe(dx, dy);
        Game.Run(1f);
        AssertAt(Game.Cell(i, j), Hero.transform);
    }

    [Fact]
    public void EatingFruitAddsFiftyAndPlacesAnother()
    {
        // Seed 0 draws the first fruit at Cell(1, 0), one Keypad9 step away.
        StartGame(seed: 0);
        var fruit = GameObject.FindGameObjectWithTag("Item");
        AssertAt(Game.Cell(1, 0), fruit.transform);
        Keys(Keypad9);
        // 10 for the step plus 50 for the fruit.
        Assert.Equal(60, Manager.Score);
        Assert.True(fruit == null);
        // Exactly one Item remains: the replacement, on a board cell.
        var placed = Assert.Single(Host.objects, o => o.tag == "Item");
        Assert.True(OnBoard(placed.transform.position));
    }

    [Fact]
    public void EnemyAppearsAfterTheStepsWaitsATurnThenEntersAndMoves()
    {
        StartGame();
        // Nine steps alternate up and back, keeping the hero near the centre; the tenth step
        // brings the first enemy.
        for (int step = 1; step < 10; step++) Keys(step % 2 == 1 ? Keypad8 : Keypad5);
        Assert.Empty(Enemies);
        Keys(Keypad5);
        var enemy = Assert.Single(Enemies);
        var spawn = enemy.transform.position;
        var spawns = new[] { new Vector3(-2.35f, 3.8f, 0f), new Vector3(-4.41f, -0.22f, 0f), new Vector3(-2.42f, -4.06f, 0f), new Vector3(2.35f, -4.06f, 0f), new Vector3(4.44f, -0.22f, 0f) };
        Assert.Contains(spawns, s => Near(s, spawn));
        // The enemy appears off the board and enters a board cell on the following turn.
        Keys(Keypad8);
        Assert.True(OnBoard(enemy.transform.position));
        var entered = enemy.transform.position;
        Keys(Keypad8, Keypad5, Keypad8);
        Assert.False(Near(entered, enemy.transform.position));
        Assert.True(OnBoard(enemy.transform.position));
    }

    // Zone 2's opening move finds the hero two cells up-left of the centre.
    static Enemy CaughtInZoneTwo()
    {
        // Two up-left steps from the centre earn 10 points each, which is the 20 the game-over
        // checks expect.
        var enemy = Spawn(2);
        Keys(Keypad7, Keypad7);
        return enemy;
    }

    [Fact]
    public void EnemyReachingTheHeroShowsTheGameOverScreen()
    {
        StartGame();
        var enemy = CaughtInZoneTwo();
        Assert.Equal(0, Hero.GetComponent<Player>().life);
        AssertAt(Game.Cell(-2, 2), enemy);
        Assert.NotNull(GameObject.Find("CanvaGameOver"));
        // No ad is on screen while the game-over canvas shows.
        Assert.Equal(Appodeal.NONE, Appodeal.onScreen);
        Assert.Equal(20, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(20, PlayerPrefs.GetInt("ContScore"));
        Assert.Equal("Best Score 20 ", Text("txtBestScore"));
        Assert.Equal("Continues: 1", Text("txtContinue"));
        Assert.Contains("continue", Game.Clickable());
    }

    [Fact]
    public void ContinueCarriesTheScoreOnceAgainStartsAfreshAndMenuLeaves()
    {
        StartGame();
        CaughtInZoneTwo();
        // Continue is refused once no continues are left, so its true result here means one was
        // available.
        Assert.True(Game.Click("continue"));
        Assert.Equal(Appodeal.REWARDED_VIDEO, Appodeal.onScreen);
        // The reload after the rewarded video draws from Random, so it is reseeded to the same
        // placement StartGame uses.
        Random.InitState(1);
        Game.Run(1f);
        // The 20 points from before the catch carry into the new game.
        Assert.Equal("Score : 20 ", Text("ScoreText"));
        CaughtInZoneTwo();
        Assert.Equal("Continues: 0", Text("txtContinue"));
        Assert.False(Game.Click("continue"));
        // Again starts at 0 points and leaves the saved Continues count at 1.
        Assert.True(Game.Click("again"));
        Assert.Equal(Appodeal.INTERSTITIAL, Appodeal.onScreen);
        Random.InitState(1);
        Game.Run(1f);
        Assert.Equal("Score : 0 ", Text("ScoreText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Continues"));
        CaughtInZoneTwo();
        Click("menu");
        Assert.Equal("mainScene", Host.scene);
        Random.InitState(1);
        Click("play");
        Assert.Equal("Score : 0 ", Text("ScoreText"));
    }

    [Fact]
    public void EscapeAsksAndASecondPressWithinThreeSecondsQuits()
    {
        Open("mainScene");
        Keys(Escape);
        Assert.NotNull(GameObject.Find("QuitMessage"));
        // The Bar animator gets the Escaped trigger with the first press.
        Assert.Equal("Escaped", GameObject.Find("Bar").GetComponent<Animator>().lastTrigger);
        // With the second of frames after Escape, 3.5 seconds pass and the message is gone. The
        // next Escape therefore asks again instead of quitting.
        Game.Run(2.5f);
        Assert.Null(GameObject.Find("QuitMessage"));
        Keys(Escape);
        Assert.False(Application.quitRequested);
        // This press comes one second after that Escape and is expected to request the quit.
        Keys(Space);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TutorialPanelsCloseAndStayHiddenAfterABestScoreAboveFifty()
    {
        StartGame();
        Click("next");
        Assert.Null(GameObject.Find("tut1"));
        Assert.NotNull(GameObject.Find("tut2"));
        Click("close");
        Assert.Null(GameObject.Find("tut2"));
        // With a best score of 60, reopening the game scene shows neither tutorial panel.
        PlayerPrefs.SetInt("BestScore", 60);
        Open("Scene_Base");
        Assert.Null(GameObject.Find("tut1"));
        Assert.Null(GameObject.Find("tut2"));
    }

    [Fact]
    public void GameShowsTheTopBannerAndRegainingFocusResumes()
    {
        StartGame();
        Assert.Equal(Appodeal.BANNER_TOP, Appodeal.onScreen);
        int resumes = Appodeal.resumes;
        // Losing focus leaves the resume count alone; only regaining it adds exactly one.
        Host.Focus(false);
        Assert.Equal(resumes, Appodeal.resumes);
        Host.Focus(true);
        Assert.Equal(resumes + 1, Appodeal.resumes);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SteppingOntoAnEnemyKillsItOnlyOnEveryOtherMove(bool ready)
    {
        StartGame();
        // The extra step shifts the parity: the killing Keypad7 is the third key press with ready
        // and the fourth without it.
        if (!ready) Keys(Keypad8);
        var enemy = Spawn(2);
        Keys(ready ? Keypad7 : Keypad4, Keypad5);
        AssertAt(Game.Cell(-2, 1), enemy);
        int score = Manager.Score;
        Keys(Keypad7);
        // The private enemies list is read by reflection to check whether the enemy still takes
        // turns.
        var turnList = (List<Enemy>)typeof(GameManager).GetField("enemies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Manager);
        Assert.Equal(ready, Near(Game.Cell(-2, 1), Hero.transform.position));
        // The kill adds exactly 100, and a refused step adds nothing at all.
        Assert.Equal(ready ? score + 100 : score, Manager.Score);
        Assert.Equal(!ready, turnList.Contains(enemy));
        Assert.Equal(!ready, enemy.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(ready, enemy.GetComponent<Animator>().lastTrigger == "die");
    }
}
