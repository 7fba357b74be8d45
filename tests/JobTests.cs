/*
 * Each test drives the host through its text commands (select, click, press, release, wait, goto)
 * and then checks the printed log and the scene: the selection, positions, which objects are
 * active, the player's velocity and state, Time.timeScale and the active scene. Run returns only
 * what its own commands printed. Find demands exactly one object by a name, so a check also fails
 * if the name is missing or repeated. Times below add up the waits that follow Play's own 0.1 s.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job of shared/design.md, in its order, through the host's scenes and commands.</summary>
public class JobTests : HostTest
{
    /// <summary>
    /// Reads the selection of whichever EventSystem is current; if none is enabled, current is null
    /// and this throws.
    /// </summary>
    static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    /// <summary>
    /// Vector3 has no Equals of its own here, so the struct's field-by-field comparison needs the
    /// cursor to sit exactly on the anchor, with no tolerance.
    /// </summary>
    static void AssertCursorAt(string anchor) => Assert.Equal(Find(anchor).transform.position, Find("Cursor").transform.position);

    /// <summary>
    /// Throws rather than returning null when the object has no TMP_Text, since GetComponent then
    /// gives null.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    [Fact]
    public void MenuStartPostsMusicAndSelectsPlay()
    {
        Assert.Contains("Sound: Music on Menu", Output);
        Assert.Equal("Play", Selected.name);
        AssertCursorAt("PlayAnchor");
    }

    [Fact]
    public void MenuNavigationMovesCursorAndShowsLevelMenu()
    {
        Assert.False(Find("LevelMenu").activeSelf);
        Run("select Quit");
        AssertCursorAt("QuitAnchor");
        // The click output is gathered across both Runs because each Run returns only its own
        // output.
        string clicks = Run("click Levels");
        Assert.Equal("Level1", Selected.name);
        AssertCursorAt("Level1Anchor");
        clicks += Run("click Back");
        Assert.False(Find("LevelMenu").activeSelf);
        Assert.Equal("Levels", Selected.name);
        AssertCursorAt("LevelsAnchor");
        Assert.Contains("Sound: Button on Levels", clicks);
        Assert.Contains("Sound: Button on Back", clicks);
    }

    [Fact]
    public void LevelButtonLoadsLevelAtTimeScaleOne()
    {
        // Engine state is static, so setting 0 first proves that loading a level itself restores
        // 1.
        Time.timeScale = 0;
        string output = Play(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Movement Test_Hospital", SceneManager.GetActiveScene().name);
        Assert.Contains("Sound: HospitalState on ThemeMusic", output);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Run("click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void AfterDeathMovementIsIgnoredButPauseWorks()
    {
        Play();
        Run("press <Gamepad>/buttonEast", "wait 0.05");
        Assert.Equal(EPlayerState.Dodge, State);
        // Spikes kill the dodging player; a later move leaves the x velocity at 0, yet escape
        // still pauses.
        Run("goto Spikes", "wait 0.05", "press d", "wait 0.05");
        Assert.Equal(0f, Velocity.x);
        Run("press escape", "wait 0.05");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RunsAtMoveSpeedFacingItsWay()
    {
        Play();
        Run("press d", "wait 0.05");
        Assert.Equal(5f, Velocity.x);
        Assert.Equal(1f, Find("PlayerSprite").transform.localScale.x);
        Run("release d", "press a", "wait 0.05");
        Assert.Equal(-5f, Velocity.x);
        Assert.Equal(-1f, Find("PlayerSprite").transform.localScale.x);
        Run("release a", "wait 0.05");
        Assert.Equal(0f, Velocity.x);
    }

    [Fact]
    public void JumpsOnlyOnTheBeat()
    {
        Play();
        Assert.Contains("Sound: Jump on Player", Run("press space", "wait 0.05"));
        Assert.Equal(20f, Velocity.y);
        Run("release space", "wait 0.05");
        // Releasing early leaves the test expecting 0.5 upward, far below the jump's 20.
        Assert.Equal(0.5f, Velocity.y);
        // The presses land about 0.1 s and 0.6 s after loading; the first is expected on the beat
        // and the second off it, so the second prints the timing message and no jump sound.
        string offBeat = Run("wait 0.4", "press space", "wait 0.05");
        Assert.Contains("Input was not timed correctly.", offBeat);
        Assert.DoesNotContain("Sound: Jump", offBeat);
    }

    [Fact]
    public void DodgeLastsItsTimeThenCoolsDown()
    {
        Play();
        Run("press leftShift", "wait 0.05", "release leftShift");
        Assert.Equal(EPlayerState.Dodge, State);
        Run("wait 1");
        Assert.Equal(EPlayerState.Normal, State);
        // The cooldown runs for its own time after the dodge ends.
        Run("wait 1.9", "press leftShift", "wait 0.05", "release leftShift");
        Assert.Equal(EPlayerState.Normal, State);
        Run("wait 0.6", "press leftShift", "wait 0.05");
        Assert.Equal(EPlayerState.Dodge, State);
    }

    [Fact]
    public void DuckStaysDownUnderTheCeiling()
    {
        Play();
        Assert.Contains("Sound: Duck on Player", Run("press s", "wait 0.05"));
        Assert.False(Find("FullHitbox").activeSelf);
        Run("release s", "wait 0.05");
        Assert.True(Find("FullHitbox").activeSelf);
        // Ducking under LowCeiling keeps the hitbox off after release; moving out to CameraStart
        // brings it back without another key.
        Run("goto LowCeiling", "press s", "wait 0.05", "release s", "wait 0.05");
        Assert.False(Find("FullHitbox").activeSelf);
        Run("goto CameraStart", "wait 0.05");
        Assert.True(Find("FullHitbox").activeSelf);
    }

    [Fact]
    public void BloodDropsCountAndGoToTheEndScreen()
    {
        Play();
        // BloodDrop1 is touched twice but counted once, because it goes inactive on pickup, so two
        // drops give X 2.
        Run("goto BloodDrop1", "wait 0.05", "goto BloodDrop2", "wait 0.05", "goto BloodDrop1", "wait 0.05");
        Assert.Equal("X 2", Text("DropCount"));
        Assert.False(Find("BloodDrop1").activeSelf);
        Run("goto Finish", "wait 0.05");
        Assert.Equal("X 2", Text("WinningScore"));
    }

    [Fact]
    public void GarlicInvertsAndSlowsForAWhile()
    {
        Play();
        Assert.Contains("Sound: LoseControl on Player", Run("goto Garlic", "wait 0.05"));
        Assert.False(Find("Garlic").activeSelf);
        Run("press d", "wait 0.05");
        // Precision 3 rounds both values to three decimals; garlic turns the rightward 5 into -4,
        // and 1.5 s later the plain 5 is back.
        Assert.Equal(-4f, Velocity.x, 3);
        Run("wait 1.5");
        Assert.Equal(5f, Velocity.x, 3);
    }

    [Fact]
    public void SlowDownZoneSlowsAGhost()
    {
        Play();
        Run("press leftShift", "wait 0.05", "goto SlowDownZone", "wait 0.05", "press d", "wait 0.05");
        // The zone slows the run to 4 only because of the dodge; the zone object is gone, and 1 s
        // later the speed is 5 again.
        Assert.Equal(4f, Velocity.x, 3);
        Assert.Empty(Engine.FindAll("SlowDownZone"));
        Run("wait 1");
        Assert.Equal(5f, Velocity.x, 3);
    }

    [Fact]
    public void SpikesKillAndTheLosingScreenRestarts()
    {
        Play();
        Assert.Contains("Sound: Lose_VO on Spikes", Run("goto Spikes", "wait 0.05"));
        Assert.Equal("isDead", Find("Player").GetComponent<Animator>().state);
        Assert.Equal("X 0", Text("LosingScore"));
        float cameraX = CameraX;
        // Death comes about 0.05 s after goto; the losing canvas is still hidden at 2.95 s and
        // shown by 3.15 s, while the camera holds still.
        Run("wait 2.9");
        Assert.Equal(cameraX, CameraX);
        Assert.False(Find("LosingCanvas").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("LosingCanvas").activeSelf);
        Run("click Restart", "wait 0.1");
        Assert.Equal(0f, Find("Player").transform.position.x);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FinishShowsTheWinningScreenAndBlocksInput()
    {
        Play();
        string win = Run("goto Finish", "wait 0.05");
        Assert.Contains("Sound: Win_VO_Middle on Finish", win);
        // A finish outside the last level plays the middle voice line and no WinMusic; after it,
        // jumping is blocked and the camera holds.
        Assert.DoesNotContain("WinMusic", win);
        Assert.True(Find("WinningCanvas").activeSelf);
        float cameraX = CameraX;
        Assert.DoesNotContain("Sound: Jump", Run("press space", "wait 0.5"));
        Assert.Equal(cameraX, CameraX);
        Run("click NextLevel", "wait 0.1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CameraScrollsOverTheLevelTime()
    {
        Play();
        Run("wait 10");
        // Precision 0 rounds to whole units: the camera is near 20 after about 10.1 s and exactly
        // 100 after about 51.1 s.
        Assert.Equal(20f, CameraX, 0);
        Run("wait 41");
        Assert.Equal(100f, CameraX);
    }

    [Fact]
    public void LampPostsBlinkOrStayOn()
    {
        Play();
        Assert.True(Find("LampPost1Light").activeSelf);
        // Lamp 1's light starts active with its renderer off, and each second flips whether it is
        // active.
        Assert.False(Find("LampPost1Light").GetComponent<SpriteRenderer>().enabled);
        Run("wait 1");
        Assert.False(Find("LampPost1Light").activeSelf);
        Assert.True(Find("LampPost2Light").activeSelf);
        Run("wait 1");
        Assert.True(Find("LampPost1Light").activeSelf);
    }

    [Fact]
    public void HolyWaterDropsAtOnceThenEachInterval()
    {
        Play();
        Assert.Single(Engine.FindAll("WaterDrop(Clone)"));
        Run("wait 2");
        Assert.Equal(2, Engine.FindAll("WaterDrop(Clone)").Count);
    }

    [Fact]
    public void PauseStopsTimeAndBlocksInput()
    {
        Play();
        Run("press escape", "wait 0.05", "release escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("PauseMenu").activeSelf);
        float cameraX = CameraX;
        // Precision 1: the pause menu matches the camera's x to one decimal place.
        Assert.Equal(cameraX, Find("PauseMenu").transform.position.x, 1);
        Assert.DoesNotContain("Sound: Jump", Run("press space", "wait 0.5", "release space"));
        Assert.Equal(cameraX, CameraX);
        Run("press escape", "wait 0.05");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PauseMenu").activeSelf);
    }

    [Fact]
    public void MainMenuFromPauseStopsSoundAndLoadsTheMenu()
    {
        Play();
        string output = Run("press escape", "wait 0.05", "click MainMenu", "wait 0.1");
        Assert.Contains("Sound: every sound stops", output);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }
}
