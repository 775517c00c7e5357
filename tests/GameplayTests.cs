/*
 * Checks the level flow around the gameplay handler: loading and objective dialogs, pause with its
 * slowed time and ads, failure and completion dialogs with their sounds, saved unlock progress and
 * the one-time rate request. Each test starts from GameTest's cleared save on the menu, plays a
 * level through Play or the same menu commands, then asserts on objects found by name,
 * Time.timeScale, PlayerPrefs, the result sound and the captured log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// GameObject.Find only finds active objects, so read this only while the objective dialog
    /// shows.
    /// </summary>
    static string Objective => Find("ObjectiveText").GetComponent<Text>().text;
    static AudioSource Result => SoundManager_Script._instance.resultSource;

    [Fact]
    public void LevelStart_LoadingThenObjective_OkHidesButtonsFor2s_SecondaryObjective()
    {
        Do("MenuHandler playButton", "MenuHandler PlayLevel 1", "wait 1");
        // One second in, the level's object exists but the loading screen still covers it and no
        // objective is shown.
        Assert.True(Active("Level1") && Active("Loading"));
        Assert.False(Active("Level2") || Active("ObjectiveDialog"));
        Do("wait 1.1");
        Assert.False(Active("Loading"));
        Assert.Equal("Level 1: destroy the criminal car.", Objective);
        Do("GameplayHandler Ok_dailoug_pressed");
        // Pressing Ok hides the dialog and the steering, auto-aim and pause buttons for 2 s before
        // they return.
        Assert.False(Active("ObjectiveDialog") || Active("Steering") || Active("AutoAimButton") || Active("PauseButton"));
        Do("wait 2");
        Assert.True(Active("Steering") && Active("AutoAimButton") && Active("PauseButton"));
        Do("GameplayHandler showSecondaryObjectives 1");
        Assert.Equal(Find("Level1").GetComponent<LevelViewModel_Handler>().secObjective[1], Objective);
    }

    [Fact]
    public void LevelStart_WithCutScene_ShowsObjectiveTwoSecondsLater()
    {
        PlayerPrefs.SetInt("unlockLevel", 2);
        Play(2);
        // With the cut scene of level 2 the objective is still hidden after Play's 2.1 s wait and
        // appears 2 s later.
        Assert.False(Active("ObjectiveDialog"));
        Do("wait 2");
        Assert.Equal("Level 2: destroy the criminal car.", Objective);
    }

    [Fact]
    public void Pause_StopsMusicAndSlowsTime_ResumeUndoes_RestartAndHomeReload()
    {
        Play(1);
        Do("key Escape");
        Assert.True(Active("PauseDialog"));
        Assert.False(Active("Steering") || Music.isPlaying);
        Do("wait 0.5");
        Assert.True(Time.timeScale < 0.001f);
        Assert.Contains("Ad shown: interstitial, place 3", Log);
        Do("GameplayHandler resume_game_play");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("Steering") && Music.isPlaying && !Active("PauseDialog"));
        ClearLog();
        Do("GameplayHandler pause_game_play", "wait 0.2", "GameplayHandler resume_game_play", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        // The log was cleared, so a pause resumed after 0.2 s must show no ad and still restore
        // timeScale 1.
        Assert.DoesNotContain("Ad shown", Log);
        Gameplay_Script_Handler before = Gameplay_Script_Handler.gsh;
        Do("GameplayHandler restart_game_play");
        Assert.Equal(2, Scene);
        // Restarting reloads scene 2 and gives a new handler instance in
        // Gameplay_Script_Handler.gsh.
        Assert.NotSame(before, Gameplay_Script_Handler.gsh);
        Do("GameplayHandler home");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void LevelFailed_ShowsDialogWithSoundAndVibration_ThenSlowsTime_AndBlocksComplete()
    {
        Play(1);
        Do("GameplayHandler level_fail_dailoug");
        Assert.True(Active("LevelFailed") && Result.isPlaying);
        Assert.Equal("LevelFail", Result.clip.name);
        Assert.Contains("Vibrate", Log);
        Assert.False(Active("Level1"));
        // Failure shows its dialog at once but slows time only within the next second.
        Assert.Equal(1f, Time.timeScale);
        Do("wait 1");
        Assert.True(Time.timeScale < 0.001f);
        Do("GameplayHandler level_complete_dailoug");
        Assert.False(Active("LevelComplete"));
        // After a failure the complete dialog stays hidden and nothing unlocks; the saves were
        // cleared, so the default 1 is what GetInt returns.
        Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel", 1));
    }

    [Fact]
    public void LevelComplete_UnlocksNextLevel_NextReturnsToMenu()
    {
        Play(1);
        Do("GameplayHandler level_complete_dailoug");
        Assert.True(Active("LevelComplete"));
        Assert.False(Active("RateUs") || Active("Level1"));
        Assert.Equal("LevelComplete", Result.clip.name);
        // Completing level 1 raises unlockLevel from 1 to 2, shows no rate request and blocks a
        // later failure dialog.
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Do("GameplayHandler level_fail_dailoug");
        Assert.False(Active("LevelFailed"));
        Do("GameplayHandler next_button_pressed");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void LevelComplete_OnAReplay_KeepsProgress()
    {
        PlayerPrefs.SetInt("unlockLevel", 3);
        Play(1);
        Do("GameplayHandler level_complete_dailoug");
        // Completing a level below the saved unlock leaves it at 3, not lowering it to 2.
        Assert.Equal(3, PlayerPrefs.GetInt("unlockLevel"));
    }

    [Fact]
    public void RateUs_OnlyOnceAndOnlyAfterLevel3_NotNowShowsComplete()
    {
        PlayerPrefs.SetInt("unlockLevel", 3);
        Play(3);
        Do("GameplayHandler level_complete_dailoug");
        Assert.True(Active("RateUs"));
        Do("GameplayHandler not_now_rate");
        // Not now closes the request and shows the complete dialog behind it.
        Assert.False(Active("RateUs"));
        Assert.True(Active("LevelComplete"));
        Do("GameplayHandler next_button_pressed");
        Play(3);
        Do("GameplayHandler level_complete_dailoug");
        // Next returns to the menu, so Play(3) starts a fresh level; the request must not come a
        // second time.
        Assert.False(Active("RateUs"));
    }
}
