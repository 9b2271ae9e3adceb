/*
 * Drives the game through Game.Load and Game.Frame, the same calls the console loop makes, and
 * checks the returned status lines plus objects read back through Game's static fields. The scene
 * and the rest of the game's state are static and outlive a test, so every test starts by loading
 * a fresh row. Run wraps that and returns only the last frame's line. xUnit runs the tests of one
 * class one after another, so they never share that state at the same time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test drives the example's own scene and commands, as `dotnet run --project example` does.
public class GameTests
{
    static string Run(string row, params string[] lines)
    {
        Game.Load(row);
        string line = null;
        foreach (var command in lines) line = Game.Frame(command);
        return line;
    }

    /// <summary>
    /// Read afresh on each use, so after a new Load it refers to the new ball.
    /// </summary>
    static Vector3 Velocity => Game.ball.GetComponent<Rigidbody>().velocity;

    [Fact]
    public void Serve_follows_the_paddle_then_fire_launches_upward_at_speed_8_once()
    {
        // With speed 10 and 0.1 s frames, one right frame puts the paddle at x 1.00, and the
        // served ball is expected to follow it.
        Assert.Contains("ball (1.00, -1.86)", Run("NUL", "right"));
        Game.Frame("fire");
        var launched = Velocity;
        Assert.Equal(8f, MathF.Sqrt(launched.x * launched.x + launched.y * launched.y), 3);
        Assert.True(launched.y >= 0);
        Game.Frame("fire");
        Assert.Equal(launched, Velocity);
    }

    /// <summary>
    /// Worked case: 10 1 points about 5.7 degrees above horizontal and is expected to come out at
    /// 15 degrees, giving 8 times (cos 15, sin 15) = (7.73, 2.07); 3 4 already lies inside the
    /// range and only rescales to speed 8: (4.80, 6.40).
    /// </summary>
    [Theory]
    [InlineData("10 1", "7.73, 2.07")]
    [InlineData("1 10", "2.07, 7.73")]
    [InlineData("-10 -1", "-7.73, -2.07")]
    [InlineData("-1 -10", "-2.07, -7.73")]
    [InlineData("3 4", "4.80, 6.40")]
    public void Bounce_keeps_speed_8_within_15_to_75_degrees(string move, string velocity) =>
        Assert.Contains($"v ({velocity})", Run("NUL", "fire", "bounce " + move));

    [Fact]
    public void Paddle_moves_within_bounds_releases_its_child_and_stops_once_cleared()
    {
        // Five lefts of 1 unit would reach -5, so -4.00 shows the clamp at min, and one right then
        // gives -3.00.
        Assert.Contains("paddle -4.00", Run("N", "left", "left", "left", "left", "left"));
        Assert.Contains("paddle -3.00", Game.Frame("right"));
        Game.Frame("space");
        Assert.Equal(0, Game.paddle.transform.childCount);
        Game.Frame("hit 1");
        Assert.Contains("paddle -3.00", Game.Frame("right"));
    }

    [Fact]
    public void Hit_breaks_normal_bricks_not_unbreakable_ones_and_life_bricks_drop_a_pickup()
    {
        Game.Load("NUL");
        var sound = Game.bricks[0].GetComponent<Bricks>().hitSound;
        var line = Game.Frame("hit 1");
        Assert.Contains("Scores: 1", line);
        Assert.Contains("bricks 2 effects 1 pickups 0", line);
        Assert.Equal(1, sound.plays);
        // Numbers index the row as built, so hit 2 is still the U brick after brick 1 has gone.
        line = Game.Frame("hit 2");
        Assert.Contains("Scores: 1", line);
        Assert.Contains("bricks 2 effects 1 pickups 0", line);
        Assert.Equal(1, sound.plays);
        Assert.Contains("bricks 1 effects 2 pickups 1", Game.Frame("hit 3"));
    }

    [Fact]
    public void Hit_effect_is_gone_once_destoryTime_has_passed()
    {
        // The hit frame plus three empty frames is 0.4 s, short of destoryTime 0.5; the fifth
        // frame reaches it.
        Assert.Contains("effects 1", Run("N", "hit 1", "", "", ""));
        Assert.Contains("effects 0", Game.Frame(""));
    }

    [Fact]
    public void Caught_pickup_gives_a_life_and_a_dropped_one_is_only_removed()
    {
        Assert.Contains("Lives: 7", Run("LL", "hit 1", "catch"));
        Game.Frame("hit 2");
        var line = Game.Frame("drop");
        Assert.Contains("Lives: 7", line);
        Assert.Contains("pickups 0", line);
    }

    [Fact]
    public void Miss_costs_a_life_and_the_seventh_reloads_the_level()
    {
        Assert.Contains("Lives: 5 | Scores: 1 | ball (0.00, -1.86)", Run("NUL", "hit 1", "fire", "ground"));
        Assert.False(GM.instance.isPlaying);
        // Lives go 5, then 0 after five more misses; the next miss is the seventh in all.
        for (int miss = 0; miss < 5; miss++) Game.Frame("ground");
        var line = Game.Frame("ground");
        Assert.StartsWith("Level1 | Lives: 6 | Scores: 0", line);
        Assert.Contains("bricks 3", line);
    }

    [Fact]
    public void Clearing_the_level_shows_next_which_loads_level2_afresh()
    {
        var line = Run("NU", "fire", "hit 1");
        Assert.Contains("ball (0.00, -1.86)", line);
        Assert.EndsWith("congrats True next True", line);
        Assert.False(GM.instance.isPlaying);
        line = Game.Frame("next");
        Assert.StartsWith("Level2 | Lives: 6 | Scores: 0", line);
        Assert.Contains("bricks 2", line);
        Assert.EndsWith("congrats False next False", line);
        var gm = GM.instance;
        // Level3 is not registered, so LoadScene only writes an error and both the scene and GM
        // stay.
        new GameObject().AddComponent<SwitchScene>().switchScene("Level3");
        Assert.StartsWith("Level2", Game.Frame(""));
        Assert.Same(gm, GM.instance);
    }

    [Fact]
    public void Esc_ends_the_program()
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader("\nesc\nleft\n"));
        Console.SetOut(output);
        Game.Main(new[] { "N" });
        // Input is an empty line, esc, then left: two status lines are expected, so left is never
        // read.
        Assert.Equal(2, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }
}
