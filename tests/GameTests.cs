/*
 * Drives the game through Program.Do as typed commands and checks the resulting objects, texts,
 * prefs and printed ad-manager calls. xUnit builds a new GameTests for each test, and its
 * constructor captures console output and calls Program.Boot, which clears prefs, resets the time
 * scale and reloads the menu scene. Helpers find objects by name in SceneManager.objects and turn
 * active flags into digit strings. Play skips the menus by setting the mode and both level prefs,
 * then loading scene 2 directly. All engine state is static, so anything a test changes that Boot
 * does not reset, such as Application.isPlaying, must be put back by that test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time over the engine's static state.
public class GameTests
{
    /// <summary>
    /// Everything printed during the test, including each stub ad-manager call name, collects here
    /// for Said to count.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        // Runs after Console.SetOut, so output printed while the menu scene wakes is captured too.
        Program.Boot();
    }

    static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
    }

    /// <summary>
    /// Throws if no object has the name. When names repeat, the first one created wins.
    /// </summary>
    static GameObject Get(string name) => SceneManager.objects.First(o => o.name == name);
    static string Text(string name) => Get(name).GetComponent<tk2dTextMesh>().text;
    /// <summary>
    /// One digit per name: 1 if that object is active, else 0.
    /// </summary>
    static string Flags(params string[] names) => string.Concat(names.Select(n => Get(n).activeSelf ? 1 : 0));
    static string Row(string array) => Flags(Enumerable.Range(0, 8).Select(i => $"{array}[{i}]").ToArray());
    /// <summary>
    /// A level counts as open only when its lock object is inactive and its Button has been
    /// enabled. Both conditions must hold, so "10000000" means only the first of eight is open.
    /// </summary>
    static string Open(string locks, string levels) => string.Concat(Enumerable.Range(0, 8)
        .Select(i => !Get($"{locks}[{i}]").activeSelf && Get($"{levels}[{i}]").GetComponent<Button>().enabled ? 1 : 0));
    /// <summary>
    /// The call name is used as a regex pattern, so it counts every occurrence, including one
    /// inside a longer name.
    /// </summary>
    int Said(string call) => Regex.Matches(output.ToString(), call).Count;

    static void Play(int mood, int level)
    {
        // Sets the mode directly on the singleton. It writes both level prefs, so the same number
        // serves stunt and race, and loads gameplay at once without the menus.
        GameManager.Instance.GameMood = mood;
        Do($"pref level {level}", $"pref Rlevel {level}");
        SceneManager.LoadScene(2);
    }

    [Fact]
    public void MenuIntroSlidesInThenPlayPulses()
    {
        Do("wait 1");
        // "wait 1" is 32 frames at scale 1, so the intro tweens have run for one full second.
        Assert.Equal(0.9f, Get("logo").transform.position.y, 3);
        Assert.True(Get("Play").transform.position.x < 2.4f);
        Do("wait 1");
        Assert.Equal((2.5f, -1.5f), (Get("Play").transform.position.x, Get("Play").transform.position.y));
        Assert.Equal(-1.5f, Get("rateus").transform.position.y, 3);
        Assert.Equal(1f, Get("Play").transform.localScale.x, 3);
        // After 12.5 s in all, the Play button's pulse has grown it back to 1.1.
        Do("wait 10.5");
        Assert.Equal(1.1f, Get("Play").transform.localScale.y, 3);
    }

    [Fact]
    public void EscapeBringsTheExitPromptNoSendsItBackYesQuits()
    {
        Do("wait 2", "key Escape", "wait 1.5");
        Assert.Equal((18f, -4f, -4f, 5f), (Get("AfterExit").transform.position.y, Get("Play").transform.position.y,
            Get("rateus").transform.position.y, Get("logo").transform.position.y));
        Do("tap No", "wait 1.5");
        Assert.Equal((24f, -1.5f, -1.5f), (Get("AfterExit").transform.position.y, Get("Play").transform.position.y,
            Get("rateus").transform.position.y));
        Assert.Equal(0.9f, Get("logo").transform.position.y, 3);
        Do("tap Yes");
        Assert.False(Application.isPlaying);
        // Quit clears this static flag, and Boot does not reset it, so it is restored for the
        // tests that follow.
        Application.isPlaying = true;
    }

    [Fact]
    public void RateAsksTheStoreAndPlayOpensLevelSelect()
    {
        Do("tap rate");
        Assert.Equal(1, Said("RateUs"));
        Do("tap Playgame");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SavedProgressUnlocksLevelsAndLevelOneIsAlwaysOpen()
    {
        Do("pref levelunlock 3", "pref raceunlock 2", "tap Playgame", "wait 0.1");
        Assert.Equal("11100000", Open("LevelLockImages", "Levels"));
        Assert.Equal("11000000", Open("racelock", "RLevels"));
        // Boot clears the saved unlocks, so only the first level of each row stays open.
        Program.Boot();
        Do("tap Playgame", "wait 0.1");
        Assert.Equal("10000000", Open("LevelLockImages", "Levels"));
        Assert.Equal("10000000", Open("racelock", "RLevels"));
    }

    [Fact]
    public void ModeChoiceShowsItsPanelAndBackHomeAndSelectionLeave()
    {
        Do("tap Playgame", "tap RaceMood");
        Assert.Equal((0.8f, 0.7f), (Get("Rbtn").transform.localScale.x, Get("Sbtn").transform.localScale.x));
        Do("tap SelectMood");
        Assert.Equal("010", Flags("Moods", "Racemood", "StuntMood"));
        Do("tap Back", "tap Stuntmood", "tap SelectMood");
        Assert.Equal("001", Flags("Moods", "Racemood", "StuntMood"));
        Assert.Equal((0.7f, 0.8f), (Get("Rbtn").transform.localScale.x, Get("Sbtn").transform.localScale.x));
        Do("tap BackToSelection");
        Assert.Equal("01", Flags("canvas", "CSelection"));
        Do("tap Home");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void NothingHappensBeforeAModeOrALevelIsPicked()
    {
        Do("tap Playgame", "wait 0.1", "tap SelectMood", "tap Select", "tap RSelect", "wait 0.5");
        Assert.Equal("100100", Flags("Moods", "Racemood", "StuntMood", "canvas", "loadingpanel", "CSelection"));
        // With no mode or level picked, the Select taps leave the scene at build index 1.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, Said("ShowAdmobInterstitial"));
    }

    [Fact]
    public void LevelPickSavesItAndSelectLoadsGameplayWithABar()
    {
        Do("tap Playgame", "tap LevelPlay 3");
        Assert.Equal((3, 1), (PlayerPrefs.GetInt("level"), GameManager.Instance.GameMood));
        Assert.Equal("00100000", Row("rings"));
        Do("tap RLevelPlay 2");
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("Rlevel"), GameManager.Instance.GameMood));
        Assert.Equal("01000000", Row("Rrings"));
        // "wait 0.07" runs three frames: 0, 1/32 and 2/32 are below 0.07, and 3/32 is not.
        Do("tap RSelect", "wait 0.07");
        Assert.Equal("01", Flags("canvas", "loadingpanel"));
        Assert.Equal(0.5f, Get("fill").GetComponent<tk2dClippedSprite>().ClipRect.width);
        Assert.Equal(1, Said("ShowAdmobInterstitial"));
        Do("wait 0.1");
        // Four more frames finish the load. The async progress grows by 0.25 per frame, and once
        // it reaches 1 the end of frame loads the pending scene.
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectLoadsTheInterstitialOnlyAfterGameplay()
    {
        // Clears the first-visit flag, so the first trip to level select loads no interstitial.
        GameManager.Instance.firsttime = false;
        Do("tap Playgame");
        Assert.Equal(0, Said("InitializeAdmobInterstitial"));
        Play(1, 1);
        Do("wait 0.1", "tap Menu", "tap Playgame");
        Assert.Equal(2, Said("InitializeAdmobInterstitial"));
    }

    [Fact]
    public void EachLevelShowsItsMapAndLimitAndOthersKeep300Seconds()
    {
        // Stunt time limits for levels 1 to 8. The ninth entry is the 300-second default expected
        // when there is no such level.
        var limits = new[] { 150, 150, 130, 120, 140, 130, 110, 150, 300 };
        for (int n = 1; n <= 9; n++)
        {
            Play(1, n);
            Do("wait 1");
            var map = string.Concat(Enumerable.Range(1, 8).Select(i => i == n ? 1 : 0));
            Assert.Equal((map, "00000000"), (Row("Levels"), Row("RLevels")));
            // One second has passed, so the limit minus 1 is shown. For level 3, 130 − 1 = 129 s,
            // which shows as "02:09".
            Assert.Equal(TimeSpan.FromSeconds(limits[n - 1] - 1).ToString(@"mm\:ss"), Text("time"));
            Play(2, n);
            Do("wait 1");
            // Race levels always show 300 − 1 = 299 s as "04:59".
            Assert.Equal(("00000000", map, "04:59"), (Row("Levels"), Row("RLevels"), Text("time")));
        }
    }

    [Fact]
    public void StuntAndRaceShowTheirOwnHudAndHideTheBanner()
    {
        Play(1, 1);
        Do("wait 0.1");
        Assert.Equal("111000", Flags("StuntMood", "respawnbtn", "timer", "RaceMood", "respawnbtn2", "position"));
        Assert.Equal((1, 1), (Said("HideAdmob"), Said("InitializeAdmobInterstitial")));
        Play(2, 1);
        Do("wait 0.1");
        Assert.Equal("000111", Flags("StuntMood", "respawnbtn", "timer", "RaceMood", "respawnbtn2", "position"));
    }

    [Fact]
    public void CountdownRunsOutIntoTimeOverWithOneAdUnlessTheLevelIsComplete()
    {
        Do("pref coins 7");
        Play(1, 1);
        Do("wait 20");
        // Level 1 allows 150 s, and 150 − 20 = 130 s reads "02:10". The coin pref set before
        // loading appears unchanged.
        Assert.Equal(("02:10", "7"), (Text("time"), Text("coinstext")));
        // 150 s have now passed, so the countdown has run out.
        Do("wait 130");
        Assert.Equal("100", Flags("TimeOver", "TimeAndPause", "rccCanves"));
        Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
        // The ad expected here is counted once, after five more waits.
        Do("wait 5");
        Assert.Equal(1, Said("ShowUnityAd"));
        Play(1, 7);
        Do("wait 0.1");
        GameManager.Instance.LevelCompleteDone = true;
        // Level 7 allows 110 s, so 120 s would run out, but the completed flag stops Time Over and
        // keeps time running.
        Do("wait 120");
        Assert.Equal(("011", 1f), (Flags("TimeOver", "TimeAndPause", "rccCanves"), Time.timeScale));
        Assert.Equal(1, Said("ShowUnityAd"));
    }

    [Fact]
    public void PauseFreezesTimeAndResumeUndoesIt()
    {
        Play(1, 1);
        Do("wait 1", "tap Pause", "wait 5");
        Assert.Equal("10000", Flags("PausPopUp", "TimeAndPause", "rccCanves", "arrow2", "arrow3"));
        // Only the second before the pause counted. At time scale 0, deltaTime is 0, so the five
        // paused seconds leave "02:29".
        Assert.Equal(("02:29", 0f, true), (Text("time"), Time.timeScale, AudioListener.pause));
        Do("tap Resume", "wait 1");
        Assert.Equal("01111", Flags("PausPopUp", "TimeAndPause", "rccCanves", "arrow2", "arrow3"));
        // The extra second after resuming counts, which gives "02:28".
        Assert.Equal(("02:28", 1f, false), (Text("time"), Time.timeScale, AudioListener.pause));
    }

    [Fact]
    public void NextLevelReplayAndMenuLeaveGameplay()
    {
        Play(1, 2);
        Do("wait 0.1", "tap Pause", "tap NextLevel", "wait 1");
        // NextLevel moves both level prefs from 2 to 3.
        Assert.Equal((3, 3), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("Rlevel")));
        // Level 3 shows its own map and 130 − 1 = 129 s as "02:09".
        Assert.Equal(("00100000", "02:09"), (Row("Levels"), Text("time")));
        Do("tap Pause", "tap RePlay", "wait 1");
        Assert.Equal((2, 1f, "02:09"), (Application.loadedLevel, Time.timeScale, Text("time")));
        // Clearing the captured output makes Said count only the calls made by the Menu tap.
        output.GetStringBuilder().Clear();
        Do("tap Menu");
        Assert.Equal((0, 1, 1), (Application.loadedLevel, Said("VisibleAdmob"), Said("ShowAdmobInterstitial")));
    }

    [Fact]
    public void StoryBookPlaysItsSoundAndTypesTheMission()
    {
        Play(1, 2);
        Do("wait 1");
        // After 32 frames the story text is still empty, and the three further frames below start
        // it.
        Assert.True(string.IsNullOrEmpty(Text("Storytext")));
        Do("wait 0.1");
        Assert.True(Get("StuntMood").GetComponent<AudioSource>().isPlaying);
        Assert.StartsWith("D", Text("Storytext"));
        Do("pref level 3", "tap btnBook", "wait 5");
        Assert.Equal("Steer 4x4 Hilux & Reach Blocked Road to Cut Tree.", Text("Storytext"));
    }

    [Fact]
    public void HintArrowsAppearInStepsAndTheCycleRepeats()
    {
        Play(1, 1);
        Do("wait 0.1");
        // Each step waits 0.5 s, which is 16 frames. After the third arrow all of them hide and
        // the cycle begins again.
        foreach (var seen in new[] { "100", "110", "111", "000", "100" })
        {
            Do("wait 0.5");
            Assert.Equal(seen, Flags("arrow1", "arrow2", "arrow3"));
        }
    }

    [Fact]
    public void TurningObjectTurnsEachFrame()
    {
        Play(1, 1);
        Do("wait 1");
        // After one second, which is 32 frames, the turning object's yaw has reached −14.4
        // degrees.
        Assert.Equal(-14.4f, Get("CheckRotate").transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void OrbitCameraTurnsAboutItsTargetWithPitchClamped()
    {
        Play(1, 1);
        Do("axis Vertical 0", "axis Horizontal 1", "wait 1");
        var camera = Get("MouseOrbit").transform;
        Assert.Equal(4f, camera.rotation.eulerAngles.y, 2);
        // The orbit radius puts the camera about 10 units from the target in the horizontal plane.
        Assert.Equal((-0.698f, -9.976f), (MathF.Round(camera.position.x, 3), MathF.Round(camera.position.z, 3)));
        Do("axis Horizontal 0", "axis Vertical -1", "wait 30");
        // Thirty seconds of full downward input pins the pitch at its upper clamp of 80 degrees.
        Assert.Equal(80f, camera.rotation.eulerAngles.x, 2);
        Do("axis Vertical 1", "wait 30");
        // Full upward input then pins it at the lower clamp of −20 degrees.
        Assert.Equal(-20f, camera.rotation.eulerAngles.x, 2);
        // With no target, the script is expected to make the cursor visible again within the next
        // frames.
        Get("MouseOrbit").GetComponent<MouseOrbit>().target = null;
        Cursor.visible = false;
        Do("wait 0.1");
        Assert.True(Cursor.visible);
    }
}
