/*
 * Plays the game through Program.Start and Program.Run as a user of the host would, then checks
 * the printed line or the engine's objects, time values and stored scores. Start reloads scene 0
 * and clears its objects, but PlayerPrefs, Time.time and Time.timeScale carry over from one test
 * to the next. Play, Drop and Count are the shared steps: reach the game scene, put a prefab copy
 * into it, and count copies by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the game played through the scenes that example/ builds, as a player would.
public class GameTests
{
    // Opens the game from the menu and runs its first frame.
    static Player Play()
    {
        // The "play" frame only asks for scene 2, which loads at that frame's end; the empty
        // command then runs its first frame, so every script has had Start.
        Program.Start();
        Program.Run("play");
        Program.Run("");
        return Object.FindObjectOfType<Player>();
    }

    // A copy of the prefab that a spawner pattern holds: 0 an obstacle, 3 the gem.
    static GameObject Drop(int pattern, float x, float y) =>
        Object.Instantiate(Object.FindObjectOfType<spawner>().obstaclePatterns[pattern].GetComponent<spawnPoint>().obstacle, new Vector2(x, y), Quaternion.identity);

    /// <summary>
    /// Copies carry the "(Clone)" suffix and prefabs are outside Engine.objects, so only copies in
    /// the scene are counted.
    /// </summary>
    static int Count(string name) => Engine.objects.Count(g => g.name == name);

    [Fact]
    public void MenuButtonsLoadTheGameAndHelp()
    {
        Program.Start();
        Assert.StartsWith("scene 1 |", Program.Run("help"));
        Assert.StartsWith("scene 2 |", Program.Run("play"));
        Program.Start();
        Assert.StartsWith("scene 2 |", Program.Run("play"));
    }

    [Fact]
    public void TouchAboveTheBottomFifthLoadsHelpAndInItQuits()
    {
        Program.Start();
        Assert.Equal("scene 0 | [Play]  [Help]", Program.Run("1"));
        // With Screen.height at 1000 in the stub, a fifth is 200: a touch at 201 opens help, and
        // one at 200 quits.
        Assert.StartsWith("scene 1 |", Program.Run("touch 201"));
        Program.Start();
        Assert.Equal("scene 0 | [Play]  [Help] | quit", Program.Run("touch 200"));
    }

    [Fact]
    public void ArrowsMoveThePlayerOneLaneAtItsSpeed()
    {
        var p = Play();
        Program.Run("UpArrow");
        Program.Run("");
        Assert.Equal(p.speed / 60, p.transform.position.y, 4);
        Assert.Equal(1, Count("MoveEffect(Clone)"));
        Assert.Equal(1, Count("Effect(Clone)"));
        // Ten more frames exceed the 5 that the remaining 2.5 needs at 0.5 a frame, so the player
        // has reached the lane.
        Assert.StartsWith("scene 2 | height 3 |", Program.Run("10"));
        Program.Run("DownArrow");
        Assert.StartsWith("scene 2 | height 0 |", Program.Run("10"));
    }

    [Fact]
    public void PressesAtTheLaneEdgesDoNothing()
    {
        Play();
        Program.Run("UpArrow");
        // 40 frames, about 0.67 s, outlast the 0.5 s MoveEffect copy, so a count of 0 below means
        // the press at the edge made none.
        Program.Run("40");
        Program.Run("UpArrow");
        Assert.StartsWith("scene 2 | height 3 |", Program.Run("10"));
        Assert.Equal(0, Count("MoveEffect(Clone)"));
        Program.Run("DownArrow");
        Program.Run("10");
        Program.Run("DownArrow");
        Program.Run("40");
        Program.Run("DownArrow");
        Assert.StartsWith("scene 2 | height -3 |", Program.Run("10"));
        Assert.Equal(0, Count("MoveEffect(Clone)"));
    }

    [Fact]
    public void ObstacleScrollsHurtsThePlayerAndGoes()
    {
        Play();
        var rock = Drop(0, 3, 0);
        Program.Run("");
        Assert.Equal(3 - 7f / 60, rock.transform.position.x, 4);
        // Two size-1 boxes overlap when their centres are less than 1 apart, which the rock
        // reaches from about x 2.88 in some 17 frames; the hit takes health from 10 to 9.
        Assert.Contains("|   Health  9 |", Program.Run("30"));
        Assert.DoesNotContain(rock, Engine.objects);
        Assert.Equal(1, Count("HitEffect(Clone)"));
        Assert.Equal(1, Count("Effect(Clone)"));
    }

    [Fact]
    public void GemHealsThePlayer()
    {
        Play();
        var jewel = Drop(3, 3, 0);
        Assert.Contains("|   Health  11 |", Program.Run("30"));
        Assert.DoesNotContain(jewel, Engine.objects);
    }

    [Fact]
    public void ObstaclesThatGetPastScoreAndGemsDoNot()
    {
        Play();
        Drop(0, -8, 3);
        Drop(3, -8, -3);
        // In 30 frames each drop moves 3.5 left to -11.5 and meets the board once past x -9. Both
        // lanes are 3 away from the player at 0, so health stays 10 and only the rock scores.
        Assert.Contains("|   Health  10 | Score 1 |", Program.Run("30"));
    }

    [Fact]
    public void ScorePastEachStageSpeedsTheGameUp()
    {
        Play();
        var board = Object.FindObjectOfType<scoreManager>();
        // Each pair is a score and the time scale expected two frames later. 15 and 16 mark the
        // first stage's edge, and 101 and 102 show the scale staying at 2.
        foreach (var (score, scale) in new[] { (15, 1f), (16, 1.2f), (36, 1.35f), (61, 1.55f), (101, 2f), (102, 2f) })
        {
            board.score = score;
            Program.Run("2");
            Assert.Equal(scale, Time.timeScale);
        }
    }

    [Fact]
    public void PauseFreezesAndResumesAtTheStageSpeed()
    {
        Play();
        Object.FindObjectOfType<scoreManager>().score = 16;
        Program.Run("2");
        var rock = Drop(0, 5, 3);
        Assert.StartsWith("scene 2 | height 0 | Press P to Resume |", Program.Run("P"));
        float x = rock.transform.position.x;
        Program.Run("10");
        Assert.Equal(x, rock.transform.position.x);
        Assert.StartsWith("scene 2 | height 0 | Press P to Pause |", Program.Run("P"));
        // Score 16 set the scale to 1.2 before the pause, and resuming brings back that value, not
        // 1.
        Assert.Equal(1.2f, Time.timeScale);
    }

    [Fact]
    public void InstructionsToggle()
    {
        Play();
        Program.Run("I");
        Assert.EndsWith("| Press I to hide Instructions | Press Down key to move down | Press Up Key to move up", Program.Run(""));
        Program.Run("I");
        Assert.EndsWith("| Score 0 | Press I to display instructions", Program.Run(""));
    }

    // Plays on to game over at score 5, against a saved best.
    static string GameOverAgainst(int best)
    {
        PlayerPrefs.SetInt("HighScore", best);
        // Health 1 lets a single hit end the game; the rock at x 2 in the player's lane overlaps
        // it within about 9 frames.
        Play().health = 1;
        Object.FindObjectOfType<scoreManager>().score = 5;
        Drop(0, 2, 0);
        return Program.Run("30");
    }

    [Fact]
    public void GameOverKeepsANewBestAndTRestarts()
    {
        Assert.EndsWith("| Congratulations New High Score!! | Game Over | Score 5 |  High Score 5 | Press T to play Again", GameOverAgainst(4));
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore", 0));
        Assert.StartsWith("scene 0 |", Program.Run("T"));
    }

    [Fact]
    public void GameOverWithALowerScoreKeepsTheOldBestAndIgnoresR()
    {
        Assert.EndsWith("| Game Over | Score 5 |  High Score 9 | Press T to play Again", GameOverAgainst(9));
        Assert.Equal(9, PlayerPrefs.GetInt("HighScore", 0));
        // After game over, R leaves scene 2 as it is, while before it R loads the menu, as
        // RRestartsAndEQuits shows.
        Assert.StartsWith("scene 2 |", Program.Run("R"));
    }

    [Fact]
    public void RRestartsAndEQuits()
    {
        Play();
        Assert.StartsWith("scene 0 |", Program.Run("R"));
        Play();
        Assert.EndsWith("| quit", Program.Run("E"));
    }

    [Fact]
    public void SpawnerPlacesPatternsAfterTheWarmUpEachShorterCountdown()
    {
        Play();
        var s = Object.FindObjectOfType<spawner>();
        // The first pattern appears between frame 50 and frame 65, and each spawn takes
        // decreaseTime 0.05 off the countdown: 2, then 1.95, then 1.9.
        Program.Run("50");
        Assert.Equal(0, Count("Pattern(Clone)"));
        Program.Run("15");
        Assert.Equal(1, Count("Pattern(Clone)"));
        Assert.Equal(1.95f, s.startTimeBtwSpawn, 4);
        var thing = Engine.objects.Single(g => g.name == "Obstacle(Clone)" || g.name == "Gem(Clone)");
        Assert.Equal(0, thing.transform.position.y);
        Assert.InRange(thing.transform.position.x, 9, 10);
        Program.Run("120");
        Assert.Equal(2, Count("Pattern(Clone)"));
        Assert.Equal(1.9f, s.startTimeBtwSpawn, 4);
    }

    [Fact]
    public void SpawnCountdownStopsShrinkingAtMinTime()
    {
        Play();
        var s = Object.FindObjectOfType<spawner>();
        // Starting at minTime, the spawn still happens but the countdown is not cut below it.
        s.startTimeBtwSpawn = s.minTime;
        Program.Run("65");
        Assert.Equal(1, Count("Pattern(Clone)"));
        Assert.Equal(s.minTime, s.startTimeBtwSpawn);
    }

    [Fact]
    public void BackgroundScrollsAndSnapsBack()
    {
        Play();
        var bg = Object.FindObjectOfType<bgrepeat>();
        float x = bg.transform.position.x;
        Program.Run("");
        Assert.Equal(x - bg.speed / 60, bg.transform.position.x, 4);
        // Just inside endX, one frame's move of 2/60, about 0.033, carries it past, and it is back
        // at startX.
        bg.transform.position = new Vector2(bg.endX + 0.01f, 0);
        Program.Run("");
        Assert.Equal(bg.startX, bg.transform.position.x);
    }

    [Fact]
    public void EffectsGoAfterTheirLifetime()
    {
        Play();
        Program.Run("UpArrow");
        var effect = Engine.objects.Single(g => g.name == "MoveEffect(Clone)");
        // The 0.5 s lifetime is 30 frames at time scale 1: the copy remains after 28 more frames
        // and is gone after 4 further ones.
        Program.Run("28");
        Assert.Contains(effect, Engine.objects);
        Program.Run("4");
        Assert.DoesNotContain(effect, Engine.objects);
    }

    [Fact]
    public void StopAudioStopsTheHitSound()
    {
        Play();
        var rock = Drop(0, 5, 3);
        var jewel = Drop(3, 5, -3);
        Program.Run("");
        Engine.Call(rock.GetComponent<obstacle>(), "StopAudio");
        Engine.Call(jewel.GetComponent<gem>(), "StopAudio");
        Assert.False(rock.GetComponent<AudioSource>().isPlaying);
        Assert.False(jewel.GetComponent<AudioSource>().isPlaying);
    }
}
