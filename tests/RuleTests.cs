/*
 * Tests of the game's rules run against the live game in a loaded scene. The engine is advanced
 * frame by frame through EngineLoop, or through Game's scripted input and "show" output. State is
 * read back from the game's singletons and PlayerPrefs. Each test calls Game.Start first, and most
 * call Game.StartRound before throwing. The helpers build on one another: Until bounds every wait,
 * Throw releases the current ball, and Goal and Miss wait for play before one shot each.
 * RoundToGameover chains Goal and Miss up to the Gameover screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that play rests on, driven through the game's components in the SideControl scene.</summary>
public class RuleTests
{
    /// <summary>
    /// These singletons are read at each use rather than cached, so they return whatever instance
    /// the field holds at that moment, including after EngineLoop.LoadScene.
    /// </summary>
    static DataHandler Data { get { return DataHandler._instance; } }
    static GameModeHandler Mode { get { return GameModeHandler._instance; } }
    static GUIHandler Gui { get { return GUIHandler._sinstance; } }
    static Vector3 GoalSpot { get { return ObjectCollection.instance._GoGoalObject.transform.position; } }

    /// <summary>
    /// Until steps at most 2000 frames and stops as soon as done is true. It then asserts done once
    /// more, so a condition that is never met fails the test instead of hanging it. done may run
    /// 2000 times or more, so it must have no side effects.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++) EngineLoop.Step();
        Assert.True(done());
    }

    // Releases the waiting ball as BBSideControlHandler's throw does (perfect until it touches the rim or board).
    static BBFlickItemHandler Throw(Vector3 from, Vector3 velocity)
    {
        // The ball is made dynamic in turn: collider on, kinematic off, gravity on. Its velocity
        // is assigned last, once the body is no longer kinematic.
        BBFlickItemHandler ball = BBFlickItemHandler._sinstance;
        Mode._bIsPerfectGoal = true;
        ball.transform.position = from;
        ball._BallCollider.enabled = true;
        ball._RbBasketBall.isKinematic = false;
        ball._RbBasketBall.useGravity = true;
        ball._RbBasketBall.velocity = velocity;
        return ball;
    }

    // A shot dropped into the basket from above after `aim` seconds in play (0: while the quick-shot bar
    // is still full); dx = -0.22 grazes the rim. Returns once the next ball is handed over.
    static BBFlickItemHandler Goal(float aim = 1f, float dx = 0f)
    {
        // Waiting for GamePlay makes each throw start in play rather than during a popup or a
        // level change.
        Until(() => BBGameManager.sInstance._eGameState == eGameState.GamePlay);
        if (aim > 0) EngineLoop.Run(aim);
        // The ball starts 0.6 above the goal spot and falls at 2 units a second. dx shifts it
        // sideways, and -0.22 makes it touch the rim.
        BBFlickItemHandler ball = Throw(GoalSpot + new Vector3(dx, 0.6f, 0f), Vector3.down * 2f);
        // The game hands over a new ball once the shot is resolved. The thrown ball is returned so
        // callers can inspect it.
        Until(() => BBFlickItemHandler._sinstance != ball);
        return ball;
    }

    // A weak throw that lands short, by the game's own input.
    static void Miss()
    {
        Until(() => BBGameManager.sInstance._eGameState == eGameState.GamePlay);
        // The 2.5 s wait gives the short throw time to land and be counted as a miss.
        Game.Run(Game.Miss, "wait 2.5");
    }

    /// <summary>
    /// Splitting into whole lines lets Assert.Contains on the array match whole lines. With it,
    /// "external: Send_Achievement 1" does not match a line ending in "Send_Achievement 10".
    /// </summary>
    static string[] Lines(string output) { return output.Replace("\r", "").Split('\n'); }

    static bool Open(ScreenManager m, string screen) { return m.GetGUIItemManagerWithName(screen) != null; }

    // ---- engine behaviours the game depends on ----

    [Fact]
    public void CoinsArePaidInStepsTheLastMakingUpTheRemainder()
    {
        Game.Start(coins: 975);
        Game.Run("wait 1", "tap Claim", "wait 1");
        FreeCoinsScript free = FreeCoinsScript.instance;
        // The last argument, 4, is the number of steps. The 25 coins from 975 to 1000 arrive as 6,
        // 6, 6 and a final 7, which takes the remainder.
        Gui.TextMoveing(free._TextBuy.rectTransform, free._TeTotalCoins.rectTransform, 12, 1000, 975, free._CoinsText, 4);
        // Two more awards while the first is on its way: each waits its turn; the second, its coin gone
        // by then, only counts, and the third waits for that count too.
        RectTransform gone = (RectTransform)new GameObject("Coin", typeof(RectTransform)).transform;
        Gui.TextMoveing(gone, free._TeTotalCoins.rectTransform, 12, 1100, 1000, free._CoinsText, 4);
        UnityEngine.Object.Destroy(gone.gameObject);
        Gui.TextMoveing((RectTransform)new GameObject("Coin", typeof(RectTransform)).transform, free._TeTotalCoins.rectTransform, 12, 1140, 1100, free._CoinsText, 4);
        List<int> steps = new List<int>();
        // last is refreshed after every frame, so each recorded entry is one frame's change in the
        // total.
        for (int i = 0, last = 975; i < 300; i++, last = Data._TotalCoins)
        {
            EngineLoop.Step();
            if (Data._TotalCoins != last) steps.Add(Data._TotalCoins - last);
        }
        // Traced: 1000-975 = 25 gives 6+6+6+7. 1100-1000 = 100 gives four steps of 25. 1140-1100 =
        // 40 gives four steps of 10. The three awards are paid in order, never interleaved.
        Assert.Equal(new[] { 6, 6, 6, 7, 25, 25, 25, 25, 10, 10, 10, 10 }, steps);
    }

    [Fact]
    public void BonusWaitCountsDownSavesWhatIsLeftAndCompletesOnce()
    {
        Game.Start();
        WaitForBonus wait = BonusTimer._instance.mWaitForBonus;
        int completed = 0;
        wait._WaitCompleteCallBack += () => completed++;
        Game.Run("wait 1");
        Assert.Equal(1, completed);              // a first launch finds the gift ready, once
        // Claiming and collecting starts a new wait, so the completion count is reset.
        Game.Run("tap Claim", "wait 1", "tap CollectCoins");
        completed = 0;
        Time.timeScale = 60f;   // a minute of the hour a second
        EngineLoop.Run(30f);
        // At 60x, 30 s is 1800 s of the 3600 s hour. About 1800 s should remain, with a little
        // slack below.
        Assert.InRange(PlayerPrefs.GetInt("TimeRemaining"), 1790, 1800);
        Assert.Equal(0, completed);
        // 40 s more is 2400 s at 60x, well past the end. The wait must complete exactly once and
        // store 0.
        EngineLoop.Run(40f);
        // timeScale is a global engine setting, so it is restored before the remaining checks.
        Time.timeScale = 1f;
        Assert.Equal(1, completed);
        Assert.Equal(0, PlayerPrefs.GetInt("TimeRemaining"));
        Assert.Contains("Claim Coins", Game.Run("show"));
    }

    [Fact]
    public void ScreenLoadsByNameStartsNextFrameAndIsDestroyedAtFrameEnd()
    {
        Game.Start();
        Game.Run("wait 1");
        ScreenManager popup = Gui._PopupScreenManager;
        popup.LoadGUIItemManager("DailyRewards");
        GUIItemsManager screen = popup.GetGUIItemManagerWithName("DailyRewards");
        Assert.Equal("DailyRewards", screen.name);
        Assert.Same(popup.transform, screen.transform.parent);
        Assert.Same(popup, screen._ScreenManager);
        Text title = DailyRewardsScript._instance._TeTitle;
        // The screen's setup has not run in the frame it was loaded, so its title is still empty.
        Assert.Equal("", title.text);
        EngineLoop.Step();
        Assert.Equal("Daily Rewards - Day 1", title.text);
        popup.RemoveGUIItemManager("DailyRewards");
        // Removal drops the screen from the manager's list at once.
        Assert.False(Open(popup, "DailyRewards"));
        // The bool conversion of a Unity object turns false only once the object is destroyed. It
        // is still alive here and gone after the next step.
        Assert.True(screen);
        EngineLoop.Step();
        Assert.False(screen);
    }

    [Fact]
    public void OnlyABallThatCameDownThroughTheRingScores()
    {
        Game.Start();
        Game.StartRound();
        // The ball starts 0.6 below the ring, moving up and forward, so it passes up through it.
        BBFlickItemHandler rising = Throw(GoalSpot + Vector3.down * 0.6f, new Vector3(0f, 5f, 1.5f));
        Until(() => BBFlickItemHandler._sinstance != rising);
        Assert.False(rising._bisGoalHappened);
        // The upward pass cost a ball and scored nothing, so 4 of the 5 remain.
        Assert.Equal(4, Data._BallsRemaining);
        // Released 1 above the ring at rest, gravity alone carries this ball down through it.
        BBFlickItemHandler falling = Throw(GoalSpot + Vector3.up, Vector3.zero);
        Until(() => falling._bisGoalHappened);
        Assert.Equal(1, Data._iComboRef);   // GoalMade saw _bIsGoalDone set
    }

    [Fact]
    public void ADragPulledToAnEdgeIsCancelledAndLightsThatEdgeEachTime()
    {
        Game.Start();
        Game.StartRound();
        GamePlayScript play = GamePlayScript._sInstance;
        for (int i = 0; i < 2; i++)
        {
            // Each drag ends at the edge that the cancel image should light. The loop checks that
            // a second drag lights and pulses it again.
            Game.Run("drag 500 300 640 700");
            Assert.True(play._ImgCancelTop.enabled);
            Assert.False(play._ImgCancelDown.enabled);
            Assert.False(play._ImgCancelRight.enabled);
            Vector3 scale = play._GoCancelIMG.transform.localScale;
            EngineLoop.Run(0.2f);
            Assert.NotEqual(scale, play._GoCancelIMG.transform.localScale);   // its pulse plays each time
            EngineLoop.Run(1f);
        }
        // Cancelled drags fire nothing, so all 5 balls remain.
        Assert.Equal(5, Data._BallsRemaining);
    }

    // ---- the menu's camera ----

    [Fact]
    public void TheMenuFlyThroughPlaysEachShotInTurnTurningEitherWay()
    {
        Game.Start();
        CameraMovement fly = CameraMovement._instance;
        // Moving the rig checks that the shots are applied in local space.
        fly.transform.position = new Vector3(3f, 1f, 2f);                   // its rig away from the origin
        fly._CamMove[1]._V3StartRotation = new Vector3(8f, 300f, 0f);      // the second shot turns the other way
        fly._CamMove[1]._V3Endrotation = new Vector3(8f, 340f, 0f);
        List<int> shots = new List<int>();
        float turned = 0f;
        // Each frame, the yaw seen during shot 1 is recorded, along with each change of shot
        // number.
        for (int i = 0; i < 1000; i++)
        {
            EngineLoop.Step();
            if (fly._iCameraNumber == 1) turned = fly._GoCamera.transform.localEulerAngles.y;
            if (shots.Count == 0 || shots[shots.Count - 1] != fly._iCameraNumber) shots.Add(fly._iCameraNumber);
        }
        // After shot 2 the sequence returns to shot 0.
        Assert.Equal(new[] { 0, 1, 2, 0 }, shots);
        // localEulerAngles reports yaw in 0 to 360, so the end of shot 1 is read as 340 rather
        // than -20.
        Assert.InRange(turned, 339.8f, 340.2f);
    }

    // ---- achievements ----

    [Fact]
    public void AchievementsUnlockPastTheirThresholdsAndAreSentOnceUnlocked()
    {
        Game.Start();
        // The counters are preset just below their thresholds: 15 + 10 goals makes 25, and 290 +
        // 10 perfect goals makes 300.
        PlayerPrefs.SetInt("25GoalsTask", 15);
        PlayerPrefs.SetInt("_iPerfectGoals", 290);
        PlayerPrefs.SetInt("Contineous15QuickShot", 15);
        Game.StartRound();
        string[] first = Lines(RoundToGameover(10));
        Assert.Equal(25, PlayerPrefs.GetInt("25GoalsTask"));
        Assert.Equal(10, PlayerPrefs.GetInt("10CombosTask"));   // the combo reached, not the next bonus step
        // Achievement 1 is sent only at the second Gameover. Achievement 10 is sent at both, and
        // Acheivement1 is stored afterwards.
        Assert.DoesNotContain("external: Send_Achievement 1", first);
        Assert.Contains("external: Send_Achievement 5", first);    // 300 perfect goals
        Assert.Contains("external: Send_Achievement 6", first);    // a combo of 10
        Assert.Contains("external: Send_Achievement 10", first);
        Game.Run("tap Retry", "wait 3", "drag 400 300 505 405", "wait 1");   // a new round; its tutorial dismissed
        string[] second = Lines(RoundToGameover(1));
        Assert.Contains("external: Send_Achievement 1", second);
        Assert.Contains("external: Send_Achievement 10", second);
        Assert.Equal(1, PlayerPrefs.GetInt("Acheivement1"));
    }

    // Goals in a row, then the last ball missed and the revive declined; returns what the Gameover screen sent.
    static string RoundToGameover(int goals)
    {
        for (int i = 0; i < goals; i++) Goal();
        // With one ball left, the single miss ends the round and offers Revive. Close then
        // declines it, and the wait lets the Gameover screen send.
        Data._BallsRemaining = 1;
        Miss();
        Assert.True(Open(Gui._PopupScreenManager, "Revive"));
        return Game.Run("wait 1", "tap Close", "wait 2");
    }

    // ---- scoring ----

    [Fact]
    public void GoalPointsArePerfectOrNormalTimesTheComboPlusTheQuickShotBonus()
    {
        Game.Start();
        PlayerPrefs.SetInt("BallNumb", 3);       // ball 3: after a goal the quick-shot bar lasts 3.6 s, not 0.6
        PlayerPrefs.SetInt("Ball3", 1);
        PlayerPrefs.SetInt("BallUse3", 10);
        Game.StartRound();
        // Traced: perfect 100 x combo 1 = 100. Then 100 x 2 + 200 quick bonus = 400, for 500. Then
        // normal 50 x 3 = 150, for 650.
        Goal();                                  // perfect, combo 1: 100
        Until(() => Data._CurrentScore == 100);
        Assert.Equal(5, Data._iAwardedCoins);
        Goal(aim: 0f);                           // perfect, combo 2, quick: 200 + 200
        Until(() => Data._CurrentScore == 500);
        // aim 4 waits past the 3.6 s bar, so no quick bonus is paid. The rim contact clears the
        // perfect flag.
        Goal(aim: 4f, dx: -0.22f);               // off the rim, combo 3: 3 x 50
        Assert.False(Mode._bIsPerfectGoal);
        Until(() => Data._CurrentScore == 650);
        Assert.Equal(13, Data._iAwardedCoins);
    }

    [Fact]
    public void EveryThirdComboGivesABonusAndAFreeShotEveryFifthABallAndAMissEndsTheCombo()
    {
        Game.Start();
        Game.StartRound();
        // One ball is left, so the added ball shows as a rise from 1 to 2.
        Data._BallsRemaining = 1;
        for (int i = 0; i < 3; i++) Goal();
        // The bonus popup appears after the third goal in a row.
        Until(() => Open(Gui._PopupScreenManager, "Bonus_Popup"));
        Assert.Equal(1, Data._BonusText);
        Goal();                                  // the free shot after a bonus is no fired ball
        // Only three goals were counted, so the fourth goal, the free shot, counts neither as
        // fired nor as made.
        Assert.Equal(3, Data._BallsFiredText);
        Assert.Equal(3, Data._GoalsMadeText);
        Goal();
        EngineLoop.Run(2f);
        Assert.Equal(2, Data._BallsRemaining);   // also with a single ball left
        Goal();
        // The sixth goal in a row gives the second bonus.
        Assert.Equal(2, Data._BonusText);
        Miss();                                  // missing the free shot ends the combo but costs no ball
        Assert.Equal(0, Data._iComboRef);
        Assert.Equal(2, Data._BallsRemaining);
        // The second miss is an ordinary shot again and costs a ball: 2 becomes 1.
        Miss();
        Assert.Equal(1, Data._BallsRemaining);
    }

    [Fact]
    public void ATimeAttackGoalAddsFiveSecondsOrThreeOffTheRimAndTheFifthComboTenMore()
    {
        Game.Start();
        Game.StartRound("TimeAttack");
        // Expected additions per goal: 5, 3 for the rim shot, 5, 5, then 15 as the combo reaches
        // 5. The rim shot does not break the combo.
        foreach (float dx in new[] { 0f, -0.22f, 0f, 0f, 0f })
        {
            Until(() => BBGameManager.sInstance._eGameState == eGameState.GamePlay);
            Throw(GoalSpot + new Vector3(dx, 0.6f, 0f), Vector3.down * 2f);
            float added = 0f;   // the time comes at once, in the frame the score starts counting
            // The time left counts down, so only the frame that adds time shows a rise. The
            // largest one-frame rise is kept.
            for (int i = 0; i < 150; i++)
            {
                float left = Mode._fRefTime;
                EngineLoop.Step();
                added = Mathf.Max(added, Mode._fRefTime - left);
            }
            float expected = (dx == 0 ? 5f : 3f) + (Data._iComboRef == 5 ? 10f : 0f);
            // The slack absorbs the countdown of the frame in which the time is added.
            Assert.InRange(added, expected - 0.05f, expected + 0.05f);
        }
    }

    [Fact]
    public void BallFourKeepsTheComboThroughOneMiss()
    {
        Game.Start();
        PlayerPrefs.SetInt("BallNumb", 4);
        PlayerPrefs.SetInt("Ball4", 1);
        PlayerPrefs.SetInt("BallUse4", 10);
        Game.StartRound();
        Goal();
        Goal();
        Miss();
        // Ball 4 keeps combo 2 through the miss, but the miss still costs a ball: 5 becomes 4.
        Assert.Equal(2, Data._iComboRef);
        Assert.Equal(4, Data._BallsRemaining);
        Miss();
        Assert.Equal(0, Data._iComboRef);
        Goal();                                  // a new combo keeps through one miss again
        Goal();
        Miss();
        Assert.Equal(2, Data._iComboRef);
    }

    // ---- coins ----

    [Theory]
    [InlineData(eEXTERNAL_Build_Type.Free, "Coins")]
    [InlineData(eEXTERNAL_Build_Type.Custom, "NoCoinPopup")]
    public void ReviveDoublesItsPriceAndWithTooFewCoinsSendsToTheStore(eEXTERNAL_Build_Type build, string screen)
    {
        Game.Start(build: build, coins: 250);
        Game.StartRound();
        // Two balls and two misses reach the Revive offer.
        Data._BallsRemaining = 2;
        Miss();
        Miss();
        Assert.Contains("100 Coins", Game.Run("wait 1", "show"));
        Game.Run("tap Buy", "wait 2");
        // The first revive costs 100: 250 becomes 150, and play resumes with 2 balls.
        Assert.Equal(150, Data._TotalCoins);
        Assert.Equal(2, Data._BallsRemaining);
        Miss();
        Miss();
        // The price has doubled to 200, more than the 150 held. The buy takes nothing and opens
        // the store screen.
        Assert.Contains("200 Coins", Game.Run("wait 1", "show"));
        Game.Run("tap Buy", "wait 0.5");
        Assert.Equal(150, Data._TotalCoins);
        // A Free build opens Coins on the sub manager, and a Custom build opens NoCoinPopup on the
        // popup manager.
        Assert.True(Open(screen == "Coins" ? Gui._SubScreenManager : Gui._PopupScreenManager, screen));
    }

    [Theory]
    [InlineData(eEXTERNAL_Build_Type.Free, "Balls", "Coins")]
    [InlineData(eEXTERNAL_Build_Type.Custom, "Player", "NoCoinPopup")]
    public void BuyingWithTooFewCoinsSendsToTheStoreAndBuysNothing(eEXTERNAL_Build_Type build, string shop, string screen)
    {
        Game.Start(build: build, coins: 99);
        Game.Run("wait 1", "tap Store", "wait 1", "tap " + shop, "wait 1");
        // The price of item 1 is raised to 120 after the store has opened, above the 99 coins
        // held.
        if (shop == "Balls") UnityEngine.Object.FindObjectOfType<BallSelection>()._BallInfo[1]._RequiredCoins = 120;
        else UnityEngine.Object.FindObjectOfType<PlayerSelection>()._PlayerInfo[1]._RequiredCoins = 120;
        // The slider is moved so that item 1 is the one shown.
        Assert.Contains("120 Coins", Game.Run("slide Scrollbar 0.25", "show"));   // the item's own price
        Game.Run("tap Buy", "wait 0.5");
        Assert.Equal(99, Data._TotalCoins);
        Assert.Equal(0, PlayerPrefs.GetInt(shop == "Balls" ? "Ball1" : "Player1"));
        Assert.True(Open(screen == "Coins" ? Gui._SubScreenManager : Gui._PopupScreenManager, screen));
    }

    // ---- timers ----

    [Theory]
    [InlineData(3600, true)]
    [InlineData(259200, false)]   // three days away or more: the full hour again
    public void HourlyCoinsAreCollectedOnceAndComeBackAfterAnHourAway(int secondsAway, bool claimable)
    {
        Game.Start();
        Game.Run("wait 1");
        Assert.Equal(" Claim ", MainMenuScript.instance._TeClaimText.text);
        Game.Run("tap Claim", "wait 1", "tap CollectCoins", "wait 1");
        // The hourly collection pays 20 coins.
        Assert.Equal(20, Data._TotalCoins);
        Assert.Contains("'CollectCoins' is disabled", Game.Run("tap CollectCoins"));
        EngineLoop.LoadScene("SideControl");    // the game closed, then opened again
        // The saved time is moved back as if the game had been closed for secondsAway.
        Back("TimeBefore", secondsAway);
        Game.Run("wait 1");
        Assert.Equal(claimable ? " Claim " : " Free Coins ", MainMenuScript.instance._TeClaimText.text);
    }

    static void Back(string key, double seconds)
    {
        // The key must already hold a tick count, or long.Parse throws. One second is 10,000,000
        // ticks, so 3600 s moves the saved time back 36,000,000,000 ticks.
        PlayerPrefs.SetString(key, "" + (long.Parse(PlayerPrefs.GetString(key)) - (long)(seconds * TimeSpan.TicksPerSecond)));
    }

    [Fact]
    public void DailyRewardsPayOnceADayRisingDayByDayAndStartOverAfterTheCycle()
    {
        Game.Start();
        Game.Run("wait 1", "tap DailyRewards", "wait 1");
        int coins = 0;
        for (int day = 1; day <= 5; day++)
        {
            Assert.Contains("Daily Rewards - Day " + day, Game.Run("show"));
            Game.Run("tap CollectCoins", "wait 1");
            // Day n pays 50 x n, so the running totals are 50, 150, 300, 500 and 750.
            Assert.Equal(coins += 50 * day, Data._TotalCoins);
            Assert.Contains("'CollectCoins' is not interactable", Game.Run("tap CollectCoins"));
            // Moving the saved time back a day makes the next day's gift due.
            Back("TimeStored", 86400);
            Game.Run("wait 0.1");
        }
        Assert.Contains("Daily Rewards - Day 1", Game.Run("show"));     // the cycle starts over
        // After the fifth day the completed count is back at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Dayscompleted"));
    }

    [Theory]
    [InlineData(5, 5)]   // the cycle's five gifts collected, opened the next day
    [InlineData(2, 7)]   // day 2 collected, then six days away
    public void ACycleThatEndedWhileTheGameWasClosedOpensOnDayOne(int collected, int daysSinceStart)
    {
        Game.Start();
        PlayerPrefs.SetInt("Dayscompleted", collected);
        PlayerPrefs.SetInt("DailyBonusActivate", 1);
        // The cycle is saved as started daysSinceStart days and one second ago.
        PlayerPrefs.SetString("TimeStored", "" + DateTime.Now.AddDays(-daysSinceStart).AddSeconds(-1).Ticks);
        EngineLoop.LoadScene("SideControl");    // the game opened again on that saved data
        // (?s) lets . cross line breaks, so the day and the button list may sit on different lines
        // of the output.
        Assert.Matches("(?s)Day 1.*buttons: Close CollectCoins WatchVideo", Game.Run("wait 1", "tap DailyRewards", "wait 1", "show"));
        Game.Run("tap CollectCoins", "wait 2");
        // 50 coins is the day 1 gift.
        Assert.Equal(50, Data._TotalCoins);
    }

    // ---- levels ----

    [Fact]
    public void LevelSetsPlayAllButOneLevelThenHandOverFirstEasyMediumHardThenMediumAndHard()
    {
        Game.Start();
        Game.StartRound();
        List<string> trace = new List<string>();   // the set loaded and its levels left before each goal
        for (int i = 0; i < 13; i++)
        {
            // Each entry is the loaded set's name, with its clone suffix removed, followed by its
            // levels left.
            trace.Add(LevelHandler._instance._GoLevelLoaded.name.Replace("Levels(Clone)", "") + LevelEditor.sinstance._Levels.Count);
            Goal(aim: 0f);
        }
        // Each set hands over when one level is left: First at 2, Easy from 4, Medium and Hard
        // from 5. After Hard, Medium returns.
        Assert.Equal("First2 Easy4 Easy3 Easy2 Medium5 Medium4 Medium3 Medium2 Hard5 Hard4 Hard3 Hard2 Medium5", string.Join(" ", trace));
    }

    [Fact]
    public void ANewShootingSpotIsNeverTheCurrentOneUntilOneIsLeft()
    {
        Game.Start();
        BBLevelManager spots = LevelHandler._instance.GetComponent<BBLevelManager>();
        // A copy is kept because the list shrinks below.
        List<Vector3> all = new List<Vector3>(spots.mListV3ControllerPos);
        // Each read of GetPlayerNewPos picks a new spot, so reading it advances the current one.
        Vector3 current = spots.GetPlayerNewPos;
        HashSet<Vector3> seen = new HashSet<Vector3>();
        for (int i = 0; i < 30; i++)
        {
            Vector3 next = spots.GetPlayerNewPos;
            Assert.NotEqual(current, next);
            seen.Add(current = next);
        }
        // Over 30 reads, every spot appeared at least once.
        Assert.Equal(all.Count, seen.Count);
        // Each level end removes the current spot, down to one spot.
        while (spots.mListV3ControllerPos.Count > 1) { spots.RemoveCurrentPosAfterLevel(); Assert.DoesNotContain(current, spots.mListV3ControllerPos); current = spots.GetPlayerNewPos; }
        // With one spot left, the same spot is returned again.
        Assert.Equal(current, spots.GetPlayerNewPos);
        seen.Clear();
        for (int i = 0; i < 30; i++)   // after a level its spot is gone: any spot left may come next
        {
            // The list and the current spot are reset each pass, so each pass removes all[0]
            // afresh.
            spots.mListV3ControllerPos = new List<Vector3>(all);
            spots._V3CurrentPos = all[0];
            spots.RemoveCurrentPosAfterLevel();
            seen.Add(spots.GetPlayerNewPos);
        }
        // Every spot except the removed all[0] came up.
        Assert.Equal(all.Count - 1, seen.Count);
    }

    // ---- screen manager ----

    [Fact]
    public void AScreenIsOpenOnceAndAFadingExitLoadsTheNextOnlyOnceGone()
    {
        Game.Start();
        Game.Run("wait 1");
        ScreenManager main = Gui._MainScreenManager, sub = Gui._SubScreenManager;
        main.LoadGUIItemManager("MainMenu_Android");
        // Loading a screen that is already open leaves one copy in the list.
        Assert.Single(main.GetCurrentManagers, s => s.name == "MainMenu_Android");
        CanvasGroup fade = main.GetGUIItemManagerWithName("MainMenu_Android").GetComponent<CanvasGroup>();
        Game.Run("tap Store");
        List<float> alphas = new List<float>();
        // While the menu fades, the shop must not be open yet. The alpha is recorded each frame.
        while (Open(main, "MainMenu_Android"))
        {
            Assert.False(Open(sub, "ShopPage"));
            alphas.Add((float)Math.Round(fade.alpha, 2));
            EngineLoop.Step();
        }
        // The alpha falls by 0.2 a frame, and the menu is removed when it would reach 0.
        Assert.Equal(new[] { 0.8f, 0.6f, 0.4f, 0.2f }, alphas);
        Until(() => Open(sub, "ShopPage"));
        // With no such screen open, a fading removal loads the next screen at once.
        ((GuiItemsManagerExtended)sub.GetGUIItemManagerWithName("ShopPage")).RemoveGUIItemManager("NoSuchScreen", "CreditsPage", Gui._PopupScreenManager);
        Assert.True(Open(Gui._PopupScreenManager, "CreditsPage"));
    }

    [Fact]
    public void AMoverWithoutLoopGoesToItsLastPointAtItsCurveSpeedAndStops()
    {
        Game.Start();
        Game.Run("wait 1");
        MoveAroundUI move = UnityEngine.Object.FindObjectOfType<MoveAroundUI>();
        // Moving the parent checks that the mover works in local space.
        move.transform.parent.position = new Vector3(100f, 0f, 0f);   // its screen away from the origin
        move._Loop = false;
        // The speed rises from 0.5 to 20 along each leg.
        move._SpeedCurve = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 20f));   // faster along each leg
        move.Animate();
        Vector3 last = move._TargetPoints[1].transform.localPosition;
        EngineLoop.Run(0.3f);
        // After 0.3 s the mover is exactly on its last point. It is still there 2 s later, because
        // with _Loop off it stops.
        Assert.Equal(last, move.transform.localPosition);
        EngineLoop.Run(2f);
        Assert.Equal(last, move.transform.localPosition);
    }
}
