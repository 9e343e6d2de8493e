/*
 * Runs each thing the game offers end to end through the test host. Every test begins with
 * Game.Start, which clears saved prefs, seeds the random generator with 1, resets time scale and
 * the platform answer, then loads a scene, so no test leans on another's state. Game.Run feeds
 * host commands in order and returns the console text they printed, and the assertions match that
 * text by pattern or substring. A test that needs a paid or watched outcome sets
 * ExternalInterfaceHandler.TestAnswer to "true" after Start, and the next Start puts it back to
 * "false". The assembly turns off parallel runs because scene, prefs and console are shared.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test for each thing the game offers, each run from the start as a user would, with
/// the host's own scene and commands. Patterns start with (?s): ".*" spans lines.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Two seconds into the splash the menu is not up yet, and two more bring it. The platform
    /// calls are matched over both outputs joined, because InitExternalSDK and SignIn may fall on
    /// either side of the split.
    /// </summary>
    [Fact]
    public void LaunchShowsTheSplashThenTheMenu()
    {
        Game.Start("Splash", coins: 120);
        string splash = Game.Run("wait 2", "show");
        Assert.DoesNotContain("MainMenu_Android", splash);
        string menu = Game.Run("wait 2", "show");
        Assert.Matches("(?s)external: InitExternalSDK.*external: SignIn", splash + menu);
        // The last text on the menu is the coin total, which is the 120 handed to Start.
        Assert.Matches("(?s)texts: Claim \\| Remove Ads \\| 120\n.*music MainMenu ", menu);
    }

    [Fact]
    public void ArcadeScoresCombosMissesAndRunsOutOfBalls()
    {
        Game.Start();
        // These are the steps of Game.StartRound, with two shows added so the selection screen and
        // the walk-in can be checked.
        string start = Game.Run("wait 1", "tap Arcade", "wait 1", "show", "tap Next", "wait 4", "show", "drag 400 300 505 405", "wait 1");
        Assert.Matches("(?s)CurrentSelection.*\\[Main\\] Gameplay.*score 0 balls 5", start);   // the walk-in starts play
        string goals = Game.Run(Game.Score, "wait 2", "show", "wait 3", Game.Score, "wait 5", "show", "get SoundHandler _SoundSource.lastPlayed");
        Assert.Matches("(?s)ScoreParticle\\s+texts: [^|]+ \\| \\+50 \\| X  1.*texts: Balls Left \\| 5 \\| 150 \\| 2 \\| 2 \\| 6 ", goals);   // 50 + 2 x 50
        Assert.Contains("lastPlayed = \"BallTap\"", goals);   // the player dribbles while waiting to throw
        // One miss costs one ball, so 5 becomes 4.
        Assert.Matches("(?s)GoalMiss.*balls 4", Game.Run(Game.Miss, "wait 2", "show"));
        // Misses(4) uses the four balls left, and with none remaining the Revive popup opens.
        Assert.Contains("[Popup] Revive", Game.Misses(4));
    }

    [Fact]
    public void TimeAttackCountsDownTimesOutAndGainsTime()
    {
        Game.Start(coins: 100);
        Game.StartRound("TimeAttack");
        // No throw is made, so the clock runs out: the buzzer sounds near 56 s, then the TimeOut
        // popup, then Revive offering ten seconds.
        string s = Game.Run("wait 55.8", "get SoundHandler _SoundSource.lastPlayed", "wait 4.5", "show", "wait 1.5", "show");   // no throw yet
        Assert.Matches("(?s)lastPlayed = \"TimeOutBuzzer\".*\\[Popup\\] TimeOut\\s+texts: Time Up.*\\[Popup\\] Revive\\s+texts: [^\n]*\\+10 Seconds", s);
        // Buy spends the 100 coins given to Start on the extra time, and one goal follows.
        string bought = Game.Run("tap Buy", "wait 1", Game.Score, "wait 5", "show");
        Assert.Contains("time 6 ", bought);   // 10 bought, 3 for the goal
        s += bought + Game.Run("wait 10", "show");
        // Ten more seconds empty the clock again, so Revive shows a second time.
        Assert.Contains("[Popup] Revive", s);
        Assert.DoesNotContain("exception", s);   // each TimeOut popup is gone before Gameplay
    }

    [Fact]
    public void PauseHoldsTheBallUntilContinueThenRestartAndMainmenuReload()
    {
        Game.Start();
        Game.StartRound();
        // Escape comes 0.5 s after a scoring throw, and the score still reads 0 three seconds
        // later, so the ball waits through the pause.
        Assert.Matches("(?s)\\[Sub\\] Pause.*score 0 balls 5 state Pause", Game.Run(Game.Score, "wait 0.5", "key Escape", "wait 3", "show"));
        // Continue lets the held ball land, giving the 50 for a goal.
        Assert.Contains("score 50 ", Game.Run("tap Continue", "wait 4", "show"));
        // Restart passes through LoadingCanvas and starts a fresh Gameplay with 5 balls and score
        // 0.
        string restart = Game.Run("tap Pause", "tap Restart", "wait 0.5", "show", "wait 3", "show");
        Assert.Matches("(?s)LoadingCanvas.*\\[Main\\] Gameplay.*score 0 balls 5", restart);
        string menu = Game.Run("drag 400 300 505 405", "wait 1", "tap Pause", "tap Mainmenu", "wait 0.5", "show", "wait 3", "show");
        Assert.Matches("(?s)LoadingCanvas.*\\[Main\\] MainMenu_Android", menu);
    }

    [Fact]
    public void ReviveBuysBallsAtADoublingPriceThenSendsToTheCoinsStore()
    {
        Game.Start(coins: 100);
        Game.StartRound();
        // Five misses use all 5 balls, and the first revive costs 100 coins.
        Assert.Contains("100 Coins", Game.Misses(5));
        // Watch asks for a video, but the answer is "false", so nothing is earned; Buy then takes
        // the whole 100 coins and play resumes.
        Assert.Matches("(?s)external: Show_Video_Ads.*coins 0 score 0 balls 2 state GamePlay", Game.Run("tap Watch", "tap Buy", "wait 1", "show"));
        // Two more misses empty the balls again, and the price has doubled from 100 to 200.
        Assert.Contains("200 Coins", Game.Misses(2));
        // With 0 coins the Buy button leads to the Coins screen.
        Assert.Contains("[Sub] Coins", Game.Run("tap Buy", "wait 1", "show"));
    }

    [Fact]
    public void GameoverBanksCoinsSavesTheBestScoreAndGoesToTheMenu()
    {
        Game.Start();
        Game.StartRound();
        // One goal and five misses end the round, and the score is then forced to 6000 so a new
        // best is set.
        Game.Run(Game.Score, "wait 5");
        Game.Misses(5);
        string over = Game.Run("set DataHandler _CurrentScore 6000", "key Escape", "wait 0.8", "tap Info", "wait 3", "show");   // a tap while the bar fills
        // The score goes to the platform as "1_6000", followed by achievement 2.
        Assert.Matches("external: Send_Score 1_6000\\s+external: Send_Achievement 2", over);
        Assert.Matches("(?s)texts: Out Of Balls ! \\| 6000 \\| New High Score .*Game Details.*coins 43 ", over);   // 3 for the goal, 40 from the bar
        string menu = Game.Run("tap Coin", "wait 1", "tap Back", "wait 1", "tap Coin", "wait 1", "tap Back", "wait 1",   // the round's coins are banked once
            "tap MainMenu", "wait 4", "show", "get DataHandler _BestScoreArcade");
        // Back on the menu the total is still 43 after two trips through the Coins screen, and
        // 6000 is stored as the Arcade best.
        Assert.Matches("(?s)MainMenu_Android.*coins 43 .*_BestScoreArcade = 6000", menu);
    }

    [Fact]
    public void PlayerShopFromTheRoundBuysAPlayerWhosePerkPlays()
    {
        Game.Start(coins: 150);
        // At 0.75 the scrollbar shows a player costing 100 coins. Buying it leaves 150 - 100 = 50
        // and marks it Selected.
        string shop = Game.Run("wait 1", "tap Arcade", "wait 1", "tap Player_Change", "wait 1", "slide Scrollbar 0.75", "show", "tap Buy", "wait 1", "show");
        Assert.Matches("(?s)100 Coins \\| Watch \\| Unlock All \\| 150 \\| Longer aiming path, \\+1 ball.*texts: Selected \\| Unlock All \\| 50 ", shop);
        // The player at 0.5 is not bought: the video and the full unlock (InAppNonConsumable 2)
        // both get "false", and Buy with 50 coins opens the Coins screen.
        string poor = Game.Run("slide Scrollbar 0.5", "tap Watch", "tap UnlockAll", "tap Buy", "wait 1", "show");
        Assert.Matches("(?s)external: Show_Video_Ads .*external: InAppNonConsumable 2.*\\[Sub\\] Coins", poor);
        // Two Backs lead back to the round's selection screen, and the round starts as in
        // StartRound.
        string round = Game.Run("tap Back", "wait 1", "tap Back", "wait 1", "tap Next", "wait 1", "tap Tap To Play", "wait 3", "drag 400 300 505 405", "wait 1", "show");
        Assert.Contains("texts: Balls Left | 6 ", round);   // player 3's extra ball
    }

    [Fact]
    public void BallShopBuysABallWhoseTextureAndPerkPlay()
    {
        Game.Start(coins: 100);
        // The ball at 0.5 costs all 100 coins, which leaves 0, and its texture Ball2 goes onto the
        // basketball at once.
        string shop = Game.Run("wait 1", "tap Store", "wait 1", "tap Balls", "wait 1", "slide Scrollbar 0.5", "tap Buy", "wait 1", "show",
            "get ObjectCollection _MaBasketBall.mainTexture");
        Assert.Matches("(?s)texts: Selected \\| Unlock All \\| 0 \\| \\+2 s a goal in Time Attack.*mainTexture = \"Ball2\"", shop);
        // The ball at 0.25 goes unbought: the video, the unlock (InAppNonConsumable 3) and restore
        // all get "false", and Buy with 0 coins opens the Coins screen.
        string poor = Game.Run("slide Scrollbar 0.25", "tap Watch", "tap UnlockAll", "tap Restore", "tap Buy", "wait 1", "show");
        Assert.Matches("(?s)Show_Video_Ads .*InAppNonConsumable 3.*InAppNonConsumableRestore .*\\[Sub\\] Coins", poor);
        // Back from the Coins screen returns to the shop page it came from.
        Assert.Contains("[Sub] ShopPage", Game.Run("tap Back", "wait 1", "tap Back", "wait 1", "show"));
        Game.Run("tap Back", "wait 1");
        Game.StartRound("TimeAttack");
        Assert.Contains("time 58 ", Game.Run(Game.Score, "wait 5", "show"));   // 58 - 5 + 3 + 2 for ball 2
    }

    [Fact]
    public void CoinsStoreSellsAPackAndGoesBack()
    {
        Game.Start();
        Game.Run("wait 1", "tap Coin", "wait 1");
        ExternalInterfaceHandler.TestAnswer = "true";   // paid
        // The paid pack 1 raises the coins from 0 to 5000, and the Coins screen stays open.
        Assert.Matches("(?s)external: InAppConsumable 1.*\\[Sub\\] Coins.*coins 5000 ", Game.Run("tap Coins1", "wait 2", "show"));
        Assert.Contains("[Main] MainMenu_Android", Game.Run("tap Back", "wait 1", "show"));
    }

    [Fact]
    public void FreeCoinsClaimRestartsTheHourAndAVideoPays()
    {
        Game.Start();
        // Collecting pays 20 coins and starts an hour's countdown again, read a few seconds in as
        // 00:59:5x.
        string claimed = Game.Run("wait 1", "tap Claim", "wait 1", "tap CollectCoins", "wait 2", "show");
        // Once collected, CollectCoins is listed in parentheses; in a fresh cycle, as in the daily
        // test below, it is listed without them.
        Assert.Matches("(?s)texts: 00:59:5\\d .*buttons: \\(CollectCoins\\).*coins 20 ", claimed);
        ExternalInterfaceHandler.TestAnswer = "true";   // watched
        // The watched video adds 100 to the 20 already held, which makes 120.
        string paid = Game.Run("tap Watch", "get Animator mValues", "wait 2", "show", "get Animator mValues", "get CAfterDelay name");
        Assert.Matches("(?s)external: Show_Video_Ads.*mValues = \\[1\\].*coins 120 .*mValues = \\[0\\]\\s+cannot run 'get CAfterDelay name': no active", paid);   // the total pulses, then CAfterDelay stops it and goes
        // Close returns to the menu, where the 120 is kept.
        Assert.Contains("texts: Free Coins | Remove Ads | 120", Game.Run("tap Close", "wait 1", "show"));
    }

    [Fact]
    public void DailyRewardsPayOnceADayDoubleByVideoAndRestartTheCycle()
    {
        Game.Start();
        // Day 1 pays 50, after which its collect button is listed in parentheses.
        string day1 = Game.Run("wait 1", "tap DailyRewards", "wait 1", "tap CollectCoins", "wait 2", "show");
        Assert.Matches("(?s)Day 1.*buttons: Close \\(CollectCoins\\) \\(WatchVideo\\).*coins 50 ", day1);
        DaysAgo(1);
        ExternalInterfaceHandler.TestAnswer = "true";   // watched
        // Day 2 pays 100, and the video doubles it, so 50 + 200 = 250.
        Assert.Matches("(?s)Day 2.*coins 250 ", Game.Run("wait 0.1", "tap WatchVideo", "wait 2", "show"));   // 2 x 100
        DaysAgo(3);   // a day missed
        // After the missed day the cycle starts again at Day 1 with both buttons listed plainly.
        Assert.Matches("(?s)Day 1.*buttons: Close CollectCoins WatchVideo", Game.Run("wait 0.1", "show"));
    }

    // The daily cycle runs on the device clock: its stored start moves back n days and a second.
    static void DaysAgo(int n)
    {
        // The extra second keeps the gap above n whole days when the game compares the stored
        // ticks with its own clock.
        PlayerPrefs.SetString("TimeStored", DateTime.Now.AddDays(-n).AddSeconds(-1).Ticks.ToString());
    }

    [Fact]
    public void SettingsSetShadowsVolumesSignInMicAndPrivacy()
    {
        Game.Start();
        // Shadow turns the light's shadows to strength 0. The sliders set SFX to 0 and music to
        // 0.5. GooglePlay asks to sign in, OptOutOn sends MicStatus 1, and the privacy button
        // opens a web link.
        string s = Game.Run("wait 1", "tap Settings", "wait 1", "tap Shadow", "get Light shadowStrength", "slide SFX 0", "slide Music 0.5",
            "tap GooglePlay", "tap OptOutOn", "wait 0.6", "tap PrivacyPolicy", "show");
        Assert.Contains("Light.shadowStrength = 0\n", s);
        // After the tap the opt-out button is listed as OptOutOff.
        Assert.Matches("(?s)external: SignIn .*external: MicStatus 1.*open url: http.*buttons: Shadow GooglePlay Back OptOutOff PrivacyPolicy", s);
        Assert.Contains("music-volume 0.5 sound-volume 0", s);
        // Back from Settings returns to the main menu.
        Assert.Contains("buttons: Arcade", Game.Run("tap Back", "wait 1", "show"));
    }

    [Fact]
    public void CreditsOpenAndGoBack()
    {
        Game.Start();
        Assert.Contains("[Popup] CreditsPage\n  texts: Credits", Game.Run("wait 1", "tap Credits", "wait 1", "show"));
        Assert.Contains("[Main] MainMenu_Android", Game.Run("tap Back", "wait 1", "show"));
    }

    [Fact]
    public void RemoveAdsIsBoughtAndStaysBought()
    {
        Game.Start();
        ExternalInterfaceHandler.TestAnswer = "true";   // paid
        // The paid purchase is sent as InAppNonConsumable 1, the menu then shows the coin total 0,
        // and RemoveAds is listed in parentheses.
        Assert.Matches("(?s)external: InAppNonConsumable 1.*texts: Claim \\| 0\n.*\\(RemoveAds\\)", Game.Run("wait 1", "tap RemoveAds", "show"));
        // It stays listed that way after the menu is left and opened again.
        Assert.Contains("(RemoveAds)", Game.Run("tap Credits", "wait 1", "tap Back", "wait 1", "show"));
    }

    [Fact]
    public void LeaderboardAchievementsAndMoreGamesGoToThePlatform()
    {
        Game.Start();
        string s = Game.Run("wait 1", "tap LeaderBoard", "tap Achievements", "tap MoreGames");
        // LeaderBoard and MoreGames both send Show_Score, while Achievements sends
        // Show_Achievement.
        Assert.Matches("external: Show_Score \\s+external: Show_Achievement \\s+external: Show_Score ", s);
    }

    [Fact]
    public void TheBackKeyClosesEachMenuScreenAndQuitsFromTheMenu()
    {
        Game.Start();
        string s = Game.Run("wait 1");
        // Each path is tapped open screen by screen, then closed with one Escape for each screen
        // opened, so a two-step path such as Store/Player takes two.
        foreach (string path in new[] { "Credits", "Settings", "Coin", "Claim", "DailyRewards", "Arcade", "Store/Player", "Store/Balls" })
        {
            foreach (string screen in path.Split('/')) s += Game.Run("tap " + screen, "wait 1");
            foreach (string screen in path.Split('/')) s += Game.Run("key Escape", "wait 1");
        }
        s += Game.Run("show", "key Escape");
        Assert.DoesNotMatch("no button|not interactable", s);   // each tap found the menu back
        // At the end the menu is at state 0, and one more Escape on it asks the platform to quit.
        Assert.Matches("(?s)buttons: Arcade .*menu-state 0 .*external: ApplicationQuit", s);
    }

    [Fact]
    public void LevelToolsClearSwapLoadSaveAndDeleteLevels()
    {
        Game.Start();
        Game.StartRound();
        // The medium set, whose levels 3 and 4 have an obstacle; edit mode works on it by number.
        Game.Run("set LevelHandler miHardnessLoading 3", "set LevelEditor _bLoadCurrentLevel true", "wait 0.1", "set LevelEditor _bisLevelEditMode true");
        // Both clear flags are set on level 4, then the level changes to 3. Both flags come back
        // false, and the level dump shows level 3 untouched.
        string s = Game.Run("set LevelEditor _iCurrentLevel 4",
            "set LevelEditor _bClearBasketInfo true", "set LevelEditor _bClearObstacleInfo true", "wait 0.1", "set LevelEditor _iCurrentLevel 3", "wait 0.1",
            "get LevelEditor _bClearBasketInfo", "get LevelEditor _bClearObstacleInfo", "get LevelEditor _Levels");
        Assert.Matches("_bClearBasketInfo = false\\s+\\S+ = false", s);
        string[] level = Regex.Split(s, "\\{\"_PlayerInfo\"");   // level[i + 1] is level i
        Assert.Matches("\"_Curve\": \\{\"mKeys[^\n]*\"_liObstacleInfo\": \\[\\{", level[4]);   // level 3 kept
        Assert.Contains("\"_Curve\": null}, \"_liObstacleInfo\": []", level[5]);   // level 4's basket and obstacle cleared once
        // Level 0 is cleared, swapped with level 1, and level 1 is then loaded, so the cleared
        // player data comes into the scene.
        s = Game.Run("set LevelEditor _iCurrentLevel 0", "set LevelEditor _bClearLevel true", "wait 0.1",
            "set LevelEditorSwapper _iLevelToBeSwapped 1", "set LevelEditorSwapper _bSwapLevels true", "wait 0.1",
            "set LevelEditor _iCurrentLevel 1", "set LevelEditor _bLoadCurrentLevel true", "wait 0.1", "get PlayerHandler _PlayerInfo");
        Assert.Contains("_PlayerInfo = {\"_iArcRadius\": 1, \"_iPosNumber\": 0}", s);   // level 0 cleared, swapped to 1, loaded (radius clamped)
        Assert.DoesNotContain("exception", s);
        // Level 0 is written back from the scene, then level 1 is deleted. The dump had at least
        // five levels, since level[5] existed, and four remain.
        string levels = Game.Run("set LevelEditor _iCurrentLevel 0", "set LevelEditor _bSaveLevel true", "wait 0.1",
            "set LevelEditorSwapper _iLevelToDelete 1", "set LevelEditorSwapper _bDeleteLevel true", "wait 0.1", "get LevelEditor _Levels");
        Assert.Contains("_Levels = [{\"_PlayerInfo\": {\"_iArcRadius\": 1, \"_iPosNumber\": 0}", levels);   // level 0 saved from the scene
        Assert.Equal(4, Regex.Matches(levels, "_PlayerInfo").Count);   // level 1 deleted
    }

    [Fact]
    public void BasketsAndObstaclesMoveFireAndBlock()
    {
        Game.Start();
        Game.StartRound();
        // The first set's last level hands over to the medium set; edit mode then loads its levels by number.
        Game.Run("set LevelHandler miHardnessLoading 3", "set LevelEditor _bLoadCurrentLevel true", "wait 0.1", "set LevelEditor _bisLevelEditMode true");
        // After 1.5 s the level 0 basket has moved sideways, and the update flag copies where it
        // now is into its stored home.
        string basket = Game.Run("set LevelEditor _iCurrentLevel 0", "set LevelEditor _bLoadCurrentLevel true", "wait 1.5",
            "set BasketHandler bUpdateValues true", "wait 0.02", "get BasketHandler _BasketInfo");   // the capture flag reads where it is
        Assert.Matches("\"Horizontal\", \"_fDefaultPos\": \\{\"x\": (?!0,)-?\\d", basket);   // off its home x = 0
        // The level 3 obstacle moves up and down, so its captured y differs from the 3.2 it
        // started at.
        string obstacle = Game.Run("set LevelEditor _iCurrentLevel 3", "set LevelEditor _bLoadCurrentLevel true", "wait 1.5",
            "set ObstacleHandler _bUpdateDefaultValues true", "wait 0.02", "get ObstacleHandler _ObstacleInfo");
        Assert.Matches("\"Vertical\", \"_fDefaultPos\": \\{\"x\": [^,]+, \"y\": (?!3.2,)\\d", obstacle);   // off its home y = 3.2
        // Level 4 has an obstacle that fires balls; one throw into it and 2.5 s follow.
        string fired = Game.Run("set LevelEditor _iCurrentLevel 4", "set LevelEditor _bLoadCurrentLevel true", "wait 0.1",
            "drag 500 300 660 380", "wait 2.5", "get ObstacleHandler _ObstacleInfo", "get ObstacleHandler _GoBlockParticle.activeSelf");
        Assert.Contains("\"_IFiringBallsCount\": 2", fired);   // one ball fired after its 2 s delay
        Assert.Contains("_GoBlockParticle.activeSelf = true", fired);   // the throw hit it
        // The obstacle's movement type is set straight on the object. One second later it has kept
        // its place and turned about 30 degrees, which is 30 degrees a second.
        ObstacleHandler turning = UnityEngine.Object.FindObjectOfType<ObstacleHandler>();
        turning._ObstacleInfo._eObjectMovementType = geObjectMovementType.LeftRotation;
        Vector3 at = turning.transform.position;
        Quaternion facing = turning.transform.rotation;
        Game.Run("wait 1");
        Assert.True(Vector3.Distance(at, turning.transform.position) < 0.01f);   // it turns in place
        Assert.InRange(Quaternion.Angle(facing, turning.transform.rotation), 29f, 31f);
    }

    [Fact]
    public void InputTestSceneShowsTheTouch()
    {
        Game.Start("InputTest");
        // The drag ends at 300, 300, and the text reports one finger at that point.
        Assert.Contains("Text.text = \"User has 1 finger(s) touching the screen at (300.0, 300.0)\"", Game.Run("drag 100 100 300 300", "get Text text"));
    }

    [Fact]
    public void MusicCrossFadesIntoPlayAndIsMutedAtVolumeZero()
    {
        Game.Start();
        // 0.3 s after Next the volume is part way through the fade, and MainMenu music is still
        // the one named.
        Assert.Matches("(?s)AudioSource.volume = 0\\..*music MainMenu ", Game.Run("wait 1", "tap Arcade", "wait 1", "tap Next", "wait 0.3", "get AudioSource volume", "show"));
        // One second later the GamePlay music plays at full volume.
        Assert.Contains("music GamePlay music-volume 1", Game.Run("wait 1", "show"));
        // A second Start begins a fresh game in the same test, with the volumes back at their
        // defaults.
        Game.Start();
        string muted = Game.Run("wait 1", "tap Settings", "wait 1", "slide Music 0", "slide SFX 0", "tap Back", "wait 1", "tap Arcade", "wait 1",
            "tap Next", "wait 2", "show", "get SoundHandler _SoundSource.enabled");
        Assert.Contains("music MainMenu (stopped) music-volume 0 sound-volume 0", muted);   // no fade into play music
        // With SFX at 0 the effects source is turned off, not only silenced.
        Assert.Contains("_SoundSource.enabled = false", muted);
    }

    [Fact]
    public void CallsWithNoCallerWork()
    {
        Game.Start();
        Game.Run("wait 1");
        AddsHandlerScript ads = AddsHandlerScript.instance;
        // Each call maps to one platform request: BannerAddsManaging(0, 1) shows the bottom
        // banner, (1, 0) hides it, and FullScreenAdds(1) asks for a video.
        string s = Game.Call(() => { ads.BannerAddsManaging(0, 1); ads.BannerAddsManaging(1, 0); ads.FullScreenAdds(1); });
        Assert.Matches("external: Show_Banner_Bottom_Ads \\s+external: Hide_Banner_Ads \\s+external: Show_Video_Ads ", s);
        BBLevelManager spots = UnityEngine.Object.FindObjectOfType<BBLevelManager>();
        // Init fills the spots, GetPlayerNewPos takes one, and RemoveCurrentPosAfterLevel drops
        // it, so three spots are left in the list.
        s = Game.Call(() => { spots.Init(); Vector3 used = spots.GetPlayerNewPos; spots.RemoveCurrentPosAfterLevel(); },
            "get BBLevelManager _iCurrentRadius", "get BBLevelManager mListV3ControllerPos");
        Assert.Matches("_iCurrentRadius = 4\\s+\\S+ = \\[(\\{[^}]*\\}, ){2}\\{[^}]*\\}\\]", s);   // 4 spots less the one used
        BBSideControlHandler side = BBSideControlHandler.sinstance;
        // OnMissShot is called with no throw made, and 0.1 s is allowed for it to run.
        Game.Call(side.OnMissShot, "wait 0.1");
        Assert.False(side._isbonusGained);   // a miss plays the sad clip and earns no bonus
    }
}
