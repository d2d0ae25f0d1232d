/*
 * Checks that GameData writes settings and level progress to the PlayerPrefs file and that a new
 * run restores them. It also checks that a malformed entry stops the load, and how GameManager
 * derives which levels are unlocked. Tests call NewRun between the two runs and then reload with
 * loadDatas.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    static GameManager Gm => Singleton<GameManager>.Instance;

    // A new process: GameData starts blank and PlayerPrefs reload from the saved file.
    static void NewRun()
    {
        string saved = Application.persistentDataPath;
        EngineHost.SetPersistentDataPath(saved + "-blank");
        // Loading while the path points at an empty folder leaves GameData with default values, so
        // any value seen later has to come from the saved file.
        GameData.Instance.loadDatas();
        EngineHost.Reset();
        EngineHost.SetPersistentDataPath(saved);
    }

    [Fact]
    public void LoadingReadsSavedProgressMutesAndLoadsTheTargetAfterItsDelay()
    {
        GameData.Instance.setAudioOn(false);
        GameData.Instance.setMaxAvailableId(3);
        NewRun();
        LoadingManager.SCENE_NAME = "Map";
        float delay = LoadingManager.delay;
        Scene("Loading", () => Add<LoadingManager>("loading"));
        // With a maximum id of 3, entries 0 through 3 of the six are clickable.
        Assert.Equal(new[] { true, true, true, true, false, false }, Gm.levelClick);
        Assert.Equal(0f, AudioListener.volume);
        // The switch to the target scene falls within 0.2 s either side of LoadingManager.delay.
        EngineHost.Run(delay - 0.2f);
        Assert.Equal("Loading", EngineHost.ActiveScene);
        EngineHost.Run(0.4f);
        Assert.Equal("Map", EngineHost.ActiveScene);
        Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void SettingsAndProgressComeBackInANewRun()
    {
        GameData.Instance.setAudioOn(false);
        GameData.Instance.setMaxAvailableId(4);
        GameData.Instance.completeLevel(2, 1);
        GameData.Instance.completeLevel(5, 3);
        GameData.Instance.completeLevel(7, 1);
        NewRun();
        GameData.Instance.loadDatas();
        Assert.False(GameData.Instance.AudioOn);
        Assert.Equal(4, GameData.Instance.MaxAvailableId);
        // Only levels 2 and 5 come back as complete; level 7 does not.
        Assert.Equal(new[] { false, true, false, false, true, false, false },
            Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6, 7 }, GameData.Instance.isLevelComplete));
    }

    [Fact]
    public void ACorruptedCompletedLevelsStringStopsTheLoadAtTheBadEntry()
    {
        GameData.Instance.completeLevel(1, 1);
        GameData.Instance.completeLevel(3, 1);
        string file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        // A single character after the entry for level 1 becomes "x", so parsing that entry throws
        // FormatException.
        File.WriteAllText(file, File.ReadAllText(file).Replace("1-0-1-", "1-x-1-"));
        EngineHost.Reset();
        Assert.Throws<FormatException>(() => GameData.Instance.loadDatas());
        // Entries parsed before the bad one keep their values: level 1 is complete and level 3 is
        // not.
        Assert.True(GameData.Instance.isLevelComplete(1));
        Assert.False(GameData.Instance.isLevelComplete(3));
    }

    [Fact]
    public void SetMaxLevelOnlyMovesForwardAndLevelSixFinishesTheGame()
    {
        Gm.SetMaxLevel(3);
        Assert.Equal(3, Gm.newLevelIndex);
        // A lower value is ignored: newLevelIndex drops back to 0 and MaxAvailableId stays at 3.
        Gm.SetMaxLevel(2);
        Assert.Equal(0, Gm.newLevelIndex);
        Assert.Equal(3, GameData.Instance.MaxAvailableId);
        Assert.Equal(new[] { true, true, true, true, false, false }, Gm.levelClick);
        Assert.False(Gm.gameFinish);
        // Reaching 6 sets gameFinish, and the value 6 is saved for the next run.
        Gm.SetMaxLevel(6);
        Assert.True(Gm.gameFinish);
        NewRun();
        GameData.Instance.loadDatas();
        Assert.Equal(6, GameData.Instance.MaxAvailableId);
    }
}
