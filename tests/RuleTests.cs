/*
 * Each test sets up one boundary case, sometimes by adding objects or moving the player directly,
 * and checks where a rule applies and where it does not.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules that the jobs rest on, through the host's scenes.</summary>
public class RuleTests : HostTest
{
    [Fact]
    public void SceneWithoutMusicLogsAWarning()
    {
        // Added in the menu, where no music is set for Main Menu; the warning prints after the
        // next frame.
        new GameObject("Music").AddComponent<ThemeMusicController>();
        Assert.Contains("Warning: No music associated with scene: Main Menu", Run("wait 0.05"));
    }

    [Fact]
    public void JumpInTheAirIsRefused()
    {
        Play();
        Find("Player").transform.position = new Vector3(0, 5, 0);
        Assert.DoesNotContain("Sound: Jump", Run("press space", "wait 0.05"));
    }

    [Fact]
    public void LightKillsOnlyAGhost()
    {
        Play();
        Assert.DoesNotContain("Lose_VO", Run("goto LampPost2Light", "wait 0.1"));
        // Light alone is harmless; only a dodge while standing in it kills.
        Assert.Contains("Sound: Lose_VO on LampPost2Light", Run("press leftShift", "wait 0.05"));
    }

    [Fact]
    public void SlowDownZoneGoesOnAnyFirstContactButSlowsOnlyAGhost()
    {
        Play();
        Run("goto SlowDownZone", "wait 0.05", "press d", "wait 0.05");
        Assert.Empty(Engine.FindAll("SlowDownZone"));
        // Without a dodge the zone is still used up, but the speed stays 5.
        Assert.Equal(5f, Velocity.x, 3);
    }

    [Fact]
    public void SecondSlowDownDoesNotExtendTheFirst()
    {
        Play();
        Run("press leftShift", "wait 0.05", "goto SlowDownZone", "wait 0.5");
        var second = new GameObject("SecondZone");
        second.transform.position = new Vector3(16, 1, 0);
        second.AddComponent<BoxCollider2D>().isTrigger = true;
        second.AddComponent<SlowDownTriggerCheck>();
        // The second zone appears about 0.55 s after goto; 1.15 s after goto it is gone and the
        // speed is 5, so touching it did not keep the slow going.
        Run("wait 0.05", "press d", "wait 0.6");
        Assert.Empty(Engine.FindAll("SecondZone"));
        Assert.Equal(5f, Velocity.x, 3);
    }

    [Fact]
    public void OnlyTheChurchGetsTheFinalVoiceAndWinMusic()
    {
        Play(3);
        string win = Run("goto Finish", "wait 0.05");
        Assert.Contains("Sound: Win_VO_Final on Finish", win);
        Assert.Contains("Sound: WinMusic on Finish", win);
        Assert.DoesNotContain("Win_VO_Middle", win);
        // From the last level, NextLevel prints an error and the scene stays at build index 3.
        Assert.Contains("Error: ", Run("click NextLevel", "wait 0.1"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PauseIsIgnoredOnceTheGameIsOverOrWon()
    {
        Play();
        Run("goto Spikes", "wait 3.1", "press escape", "wait 0.05", "release escape");
        // Escape after death, or after a win, leaves time at 1.
        Assert.Equal(1f, Time.timeScale);
        Run("click Restart", "wait 0.1", "goto Finish", "wait 0.05", "press escape", "wait 0.05");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PauseMenu").activeSelf);
    }
}
