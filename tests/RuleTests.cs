/*
 * Checks single game rules with seeded Random and direct sets of GameManager's trigger flags. The
 * rules covered are the sorting layer by row, the steps before the first enemy by carried score,
 * where fruit may land, the cell each spawn zone opens onto, and how enemies face and animate. It
 * reuses Play's helpers, and it compares positions with Near against Game.Cell.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

// The rules that the game rests on, where a fault could hide from the game tests.
public class RuleTests : Play
{
    /// <summary>
    /// Reads the sorting layer name from the SpriteRenderer on the same object as the component.
    /// </summary>
    static string Layer(Component c) => c.GetComponent<SpriteRenderer>().sortingLayerName;

    [Fact]
    public void SortingLayerFollowsHeightForHeroAndEnemy()
    {
        StartGame();
        // Each pair is a key and the layer expected after it. Keypad8 lowers the name by two,
        // Keypad5 raises it by two, and the two side moves each raise it by one.
        var layers = new[] { (Keypad8, "3"), (Keypad8, "1"), (Keypad6, "2"), (Keypad5, "4"), (Keypad5, "6"), (Keypad5, "8"), (Keypad4, "9"), (Keypad8, "7"), (Keypad8, "5") };
        foreach (var (key, layer) in layers)
        {
            Keys(key);
            Assert.Equal(layer, Layer(Hero.transform));
        }
        var enemy = Spawn(3);
        Host.Frame();
        // Before it enters, the new enemy is already on layer 9.
        Assert.Equal("9", Layer(enemy));
        Keys(Keypad8, Keypad5);
        AssertAt(Game.Cell(-1, -1), enemy);
        Assert.Equal("8", Layer(enemy));
    }

    /// <summary>
    /// At no carried score the first enemy takes ten steps; these rows shorten that from 8 at 1500
    /// down to 3 at 17500.
    /// </summary>
    [Theory]
    [InlineData(1500, 8)]
    [InlineData(5500, 6)]
    [InlineData(8500, 5)]
    [InlineData(13500, 4)]
    [InlineData(17500, 3)]
    public void HigherScoreBringsEnemiesAfterFewerSteps(int carriedScore, int steps)
    {
        PlayerPrefs.SetInt("ContScore", carriedScore);
        Open("Scene_Base");
        for (int step = 1; step < steps; step++) Keys(step % 2 == 1 ? Keypad8 : Keypad5);
        Assert.Empty(Enemies);
        Keys(steps % 2 == 1 ? Keypad8 : Keypad5);
        Assert.Single(Enemies);
    }

    [Theory]
    [InlineData(Keypad7)]
    [InlineData(Keypad9)]
    [InlineData(Keypad4)]
    [InlineData(Keypad6)]
    public void FruitIsNotPlacedInTheHerosOuterQuadrant(KeyCode key)
    {
        StartGame();
        Keys(key);
        var hero = Hero.transform.position;
        // Setting gatilhoCaqui places a fruit, and the flag is clear again half a second later.
        for (int fruit = 0; fruit < 20; fruit++)
        {
            Manager.gatilhoCaqui = true;
            Game.Run(0.5f);
            Assert.False(Manager.gatilhoCaqui);
            var p = Host.objects.Last(o => o.tag == "Item").transform.position;
            // The fruit fails the rule only when it is on the hero's side past x ±1 and also in
            // the hero's band above 0.4 or below -0.7.
            bool side = hero.x < -1f && p.x < -1f || hero.x > 1f && p.x > 1f;
            bool band = hero.y > 0.4f && p.y > 0.4f || hero.y < -0.7f && p.y < -0.7f;
            Assert.False(side && band, $"fruit at ({p.x}, {p.y})");
        }
    }

    [Theory]
    [InlineData(1, 0, 2)]
    [InlineData(2, -2, 1)]
    [InlineData(3, -1, -1)]
    [InlineData(4, 1, -2)]
    [InlineData(5, 2, -1)]
    public void EachSpawnZoneOpensOntoItsCell(int zone, int i, int j)
    {
        StartGame();
        var enemy = Spawn(zone);
        // Two turns pass: the one where the enemy enters and one more, where it reaches the listed
        // cell.
        Keys(Keypad8, Keypad5);
        AssertAt(Game.Cell(i, j), enemy);
    }

    // Two enemies chase the hero in the lower left: each step turns and animates the enemy that takes it.
    [Fact]
    public void EachEnemyFacesAndAnimatesItsOwnSteps()
    {
        StartGame();
        Keys(Keypad4, Keypad5);
        var enemies = new[] { Spawn(1), Spawn(5) };
        int downLeft = 0, firstSteps = 0;
        for (int turn = 0; turn < 30 && Hero.GetComponent<Player>().life == 1; turn++)
        {
            var before = enemies.Select(e => e.transform.position).ToArray();
            // Triggers are cleared each turn, so any trigger seen afterwards came from this turn's
            // step.
            foreach (var e in enemies) e.GetComponent<Animator>().lastTrigger = null;
            Keys(turn % 2 == 0 ? Keypad7 : Keypad6);
            if (Hero.GetComponent<Player>().life == 0) break;
            for (int n = 0; n < enemies.Length; n++)
            {
                var step = enemies[n].transform.position - before[n];
                // Enemies are skipped if they were off the board before the turn, did not move, or
                // had their collider disabled.
                if (!OnBoard(before[n]) || step.sqrMagnitude < 0.01f || !enemies[n].GetComponent<Collider2D>().enabled) continue;
                if (System.Math.Abs(step.x) > 0.1f) Assert.Equal(step.x < 0f ? -1.5f : 1.5f, enemies[n].transform.localScale.x, 0.001f);
                Assert.Equal(step.y > 0f ? "Back" : "Front", enemies[n].GetComponent<Animator>().lastTrigger);
                if (step.x < 0f && step.y < 0f) downLeft++;
                if (n == 0) firstSteps++;
            }
        }
        // Requiring at least one down-left step and one step by the first enemy keeps the loop
        // from passing with nothing checked.
        Assert.True(downLeft > 0 && firstSteps > 0, $"{downLeft} steps down-left, {firstSteps} by the first enemy");
    }
}
