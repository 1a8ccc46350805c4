/*
 * Checks how UserGameState is stored in PlayerPrefs under "MainUserXML". Every new UserGameState
 * reads that store when it is made, so making one after a change shows exactly what was persisted.
 * The checks cover a full round trip, the defaults with no save, a save with missing attributes,
 * the game-over statistics, and the window with no ads.
 */
using System;
using UnityEngine;
using Xunit;

public class ProgressStoreTests : FreshRun
{
    [Fact]
    public void EveryFieldIsSavedAndReadBack()
    {
        // Each field gets a value that differs from its default, so a field that was not saved
        // would show up.
        var state = new GameState.UserGameState
        {
            msUserName = "Ann", mEasy_Game_Score = 12.5f, mCoins_white = 1, mCoins_blue = 2, mCoins_purple = 3,
            mTotalGamesDone = 4, mTimeAdsOff = new DateTime(2026, 1, 2, 3, 4, 5), mNoAdsVideo = 2,
            mMusicOn = false, mSoundOn = true, IsRatedGame = true
        };
        state.SaveToPlayerPrefs();

        var read = new GameState.UserGameState();
        // The state is stored as XML, with the name as an attribute of a user element.
        Assert.Contains("<user name=\"Ann\"", PlayerPrefs.GetString("MainUserXML"));
        Assert.Equal(("Ann", 12.5f, 1f, 2f, 3f, 4), (read.msUserName, read.mEasy_Game_Score, read.mCoins_white, read.mCoins_blue, read.mCoins_purple, read.mTotalGamesDone));
        Assert.Equal((state.mTimeAdsOff, 2, false, true, true), (read.mTimeAdsOff, read.mNoAdsVideo, read.mMusicOn, read.mSoundOn, read.IsRatedGame));
    }

    [Fact]
    public void WithNoSaveTheDefaultsHold()
    {
        var state = new GameState.UserGameState();
        Assert.Equal(("Player", 0f, 0, true, true, 0), (state.msUserName, state.mEasy_Game_Score, state.mTotalGamesDone, state.mMusicOn, state.mSoundOn, state.mNoAdsVideo));
        Assert.True(state.IsAds());
    }

    [Fact]
    public void MissingOptionalAttributesKeepTheFieldDefault()
    {
        // Only three attributes are present. The missing music and sound flags come back false,
        // unlike the true defaults when there is no save at all.
        PlayerPrefs.SetString("MainUserXML", "<user name=\"Ann\" Easy_Game_Score=\"7\" TotalGamesDone=\"3\" />");
        var state = new GameState.UserGameState();
        Assert.Equal(("Ann", 7f, 3, 0f, false, false, DateTime.MinValue), (state.msUserName, state.mEasy_Game_Score, state.mTotalGamesDone, state.mCoins_blue, state.mMusicOn, state.mSoundOn, state.mTimeAdsOff));
    }

    [Fact]
    public void GameOverStatisticCountsTheGameAndGivesCoinsToTheCurrentLeagueOnly()
    {
        var state = GlobalGameSettings.MainState;
        GlobalGameSettings.CurentGameLevel = GlobalGameSettings.GameLevel.blue;
        // A score of 0 does not beat the best of 0, so there is no record and no highscore line,
        // while the 3 coins go to the blue league.
        state.SetGameOverStatistic(3, 0);
        Assert.Equal((0f, 0f, 3f, 0f, 1, false), (state.mEasy_Game_Score, state.mCoins_white, state.mCoins_blue, state.mCoins_purple, state.mTotalGamesDone, GlobalSceneSettings.IsNewRecord));
        Assert.Equal("", PlayerPrefs.GetString("Highscores"));

        // Level 7 names no league, so no league's coins grow; the sum stays 3. A score of 50 beats
        // 0 and becomes a record.
        GlobalGameSettings.CurentGameLevel = (GlobalGameSettings.GameLevel)7;
        state.SetGameOverStatistic(5, 50);
        Assert.Equal((50f, 3f, 2, true), (state.mEasy_Game_Score, state.mCoins_white + state.mCoins_blue + state.mCoins_purple, state.mTotalGamesDone, GlobalSceneSettings.IsNewRecord));
        Assert.Equal("Player|50", PlayerPrefs.GetString("Highscores"));
        // The games count is written at once, not only on a later save.
        Assert.Equal(2, new GameState.UserGameState().mTotalGamesDone);
    }

    [Fact]
    public void TheThirdVideoStartsTheAdFreeWindow()
    {
        var state = GlobalGameSettings.MainState;
        state.NoAdsVideoIsWatch();
        state.NoAdsVideoIsWatch();
        Assert.Equal(2, new GameState.UserGameState().mNoAdsVideo);
        Assert.True(state.IsAds());

        // The third video resets the counter to 0 and starts the window with no ads.
        state.NoAdsVideoIsWatch();
        Assert.Equal(0, state.mNoAdsVideo);
        Assert.False(state.IsAds());

        // A start just 0.01 hour older than NoAdsHours puts the window in the past, so ads return.
        state.mTimeAdsOff = DateTime.UtcNow.AddHours(-GlobalGameSettings.NoAdsHours - 0.01);
        Assert.True(state.IsAds());
    }
}
