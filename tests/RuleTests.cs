/*
 * Checks the rules behind the scenarios by calling GameOver, Rush and Move directly, not through
 * input. Each check still starts from Play, so a player stands on the ground and the score is 1.
 */
using System;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnitySampleAssets._2D;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : FreshRun
{
    [Fact]
    public void OnlyAStrictlyHigherScoreBecomesTheBest()
    {
        Play();
        // The best equals the current score of 1, which is not strictly higher, so the best, the
        // record flag and the highscore table all stay unchanged.
        GlobalGameSettings.MainState.mEasy_Game_Score = GlobalSceneSettings.Score;
        Settings.GameOver();
        Assert.Equal((1f, false, ""), (GlobalGameSettings.MainState.mEasy_Game_Score, GlobalSceneSettings.IsNewRecord, PlayerPrefs.GetString("Highscores")));
        GlobalSceneSettings.Score = 2;
        Settings.GameOver();
        Assert.Equal((2f, true, "Player|2"), (GlobalGameSettings.MainState.mEasy_Game_Score, GlobalSceneSettings.IsNewRecord, PlayerPrefs.GetString("Highscores")));
    }

    [Fact]
    public void AdsAtGameOverFallBackAndTheVideoComesEveryFourthTime()
    {
        Play();
        // With no ad type loaded, each game over falls back to the AdMob banner, and the fourth
        // also shows the fallback video.
        for (int i = 0; i < 3; i++)
            Settings.GameOver();
        Assert.Equal(0, Printed("Advertisement.Show video"));
        Settings.GameOver();
        Assert.Equal((4, 1, 0), (Printed("AdMob banner Show"), Printed("Advertisement.Show video"), Printed("Appodeal.show VIDEO")));

        // Once both types are loaded, the four game overs use the Appodeal banner each time and
        // its video on the fourth. The AdMob count stays at 4 and the fallback video at 1.
        Appodeal.loaded = Appodeal.BANNER_TOP | Appodeal.VIDEO;
        for (int i = 0; i < 4; i++)
            Settings.GameOver();
        Assert.Equal((4, 4, 1, 1), (Printed("Appodeal.show BANNER_TOP"), Printed("AdMob banner Show"), Printed("Appodeal.show VIDEO"), Printed("Advertisement.Show video")));

        // With the window with no ads just started, four more game overs leave every ad count
        // unchanged.
        GlobalGameSettings.MainState.mTimeAdsOff = DateTime.UtcNow;
        for (int i = 0; i < 4; i++)
            Settings.GameOver();
        Assert.Equal((4, 1), (Printed("Appodeal.show BANNER_TOP"), Printed("Appodeal.show VIDEO")));
    }

    [Fact]
    public void BoostSpendsAWholeUnitWhileFuelIsAboveZeroAndNoneWhenEmpty()
    {
        var player = Play();
        var body = player.GetComponent<Rigidbody2D>();
        float speed = body.velocity.x;
        // Fuel of 0.5 is above zero, so one boost spends a whole unit and leaves -0.5, adding 20
        // to the velocity. The second boost finds fuel at or below zero, spends nothing and adds
        // nothing, so the velocity stays at the old speed plus 20.
        PlatformerCharacter2D.CurrentRushTime = 0.5f;
        player.Rush();
        Assert.Equal((-0.5f, speed + 20), (PlatformerCharacter2D.CurrentRushTime, body.velocity.x));
        player.Rush();
        Assert.Equal((-0.5f, speed + 20), (PlatformerCharacter2D.CurrentRushTime, body.velocity.x));
    }

    [Fact]
    public void HeldJumpLiftsAtMostJumpTimeStepsAndReleaseRefills()
    {
        var player = Play();
        var body = player.GetComponent<Rigidbody2D>();
        int lifts = 0;
        PlatformerCharacter2D._Jump = true;
        // The loop runs jumpTime + 1 steps and pushes the body downward before each one, so
        // exactly jumpTime steps may lift it.
        for (int i = 0; i <= player.jumpTime; i++)
        {
            body.velocity = new Vector2(0, -1);
            player.Move(0.7f, false, false);
            lifts += body.velocity.y > 0 ? 1 : 0;
        }
        Assert.Equal(player.jumpTime, lifts);
        PlatformerCharacter2D._Jump = false;
        // One step with the jump released refills the jump, so the next press lifts at once to a
        // vertical speed of 8.
        player.Move(0.7f, false, false);
        PlatformerCharacter2D._Jump = true;
        player.Move(0.7f, false, false);
        Assert.Equal(8, body.velocity.y);
    }

    [Theory]
    [InlineData(400, true)]
    [InlineData(401, false)]
    public void TouchOnTheMiddleCountsAsTheLeftHalf(float x, bool jump)
    {
        Play();
        Program.Touch(x, true);
        Engine.Frame();
        Assert.Equal((jump, !jump), (PlatformerCharacter2D._Jump, PlatformerCharacter2D._Rush));
    }

    [Fact]
    public void JumpButtonStandsForTouchesWhereTheBuildIsNotAndroid()
    {
        // In a build that is not Android, touches are ignored and the Jump button drives the jump.
        GlobalSceneSettings.IsAndroidBuild = false;
        Play();
        Program.Touch(100, true);
        Engine.Frame();
        Assert.False(PlatformerCharacter2D._Jump);
        // SetButtonDown marks the press for the next frame, which is the one Engine.Frame runs
        // here.
        CrossPlatformInputManager.SetButtonDown("Jump");
        Engine.Frame();
        Assert.True(PlatformerCharacter2D._Jump);
        CrossPlatformInputManager.SetButtonUp("Jump");
        Engine.Frame();
        Assert.False(PlatformerCharacter2D._Jump);
    }
}
