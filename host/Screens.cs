// The screen prefabs of the SideControl scene, as the engine would load them from the project's
// prefab files. Each screen is a RectTransform object with a CanvasGroup, its script, and one
// Button + Image + GUIItemButtonCustom1 child per name in its OnSelectedEvent switch; the texts,
// images and effects that its fields name are built and pointed at here. Loader.Fill completes the
// remaining fields afterwards. Art is blank; positions stay at the origin (a coin flight between
// two texts then ends at once).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the screen lists of the three ScreenManagers. Every builder starts from S, which makes
/// the screen object under sRoot with its buttons; it then adds texts, images and animations
/// through T, I, Ui, Pulse, Still and Anim, and looks earlier objects up by name with B and F.
/// </summary>
public static class Screens
{
    /// <summary>
    /// Parent of every screen S creates; Build sets it first, so the builders work only during a
    /// Build call.
    /// </summary>
    static Transform sRoot;

    // The screen scripts set their static instance in their constructors; building a prefab must
    // not leave it pointing at the prefab (only loaded copies are screens), so each is put back.
    static readonly Dictionary<FieldInfo, object> sSingletons = new Dictionary<FieldInfo, object>();

    /// <summary>
    /// The builders run in the order of the array literals, which is also the order of each
    /// manager's list.
    /// </summary>
    public static void Build(ScreenManager main, ScreenManager sub, ScreenManager popup, Transform prefabRoot)
    {
        sRoot = prefabRoot;
        main._GUIItmManagerPrefabs = new[] { MainMenu(), TapToPlayScreen(), Gameplay(), Gameover(), Loading() };
        // Both Settings entries use the same script and buttons, differing only in the object's
        // name.
        sub._GUIItmManagerPrefabs = new[] { CurrentSelection(), ShopPage(), PlayerShop(), BallShop(), CoinsStore(),
            FreeCoins(), Pause(), Settings("SettingsCanvasAndroid"), Settings("SettingsCanvasAndroidAlphasoo") };
        // Popups without a builder of their own are ScoreParticleManager screens from Popup, or a
        // one-line Note.
        popup._GUIItmManagerPrefabs = new[] { Credits(), Daily(), ReviveScreen(), Note<NoCoinPopup>("NoCoinPopup", "Not enough coins"),
            Popup("ScoreParticle", null), Popup("GoalMiss", "Missed"), Popup("TimeOut", "Time Up"), Popup("Bonus_Popup", "Bonus") };
        // Runs after every screen exists, putting each recorded static field back to what it held
        // before its first screen was built.
        foreach (KeyValuePair<FieldInfo, object> kv in sSingletons) kv.Key.SetValue(null, kv.Value);
        // Emptied so that a later Build records the values current at that time.
        sSingletons.Clear();
    }

    // ---- screens of the Main manager ----

    static GameObject MainMenu()
    {
        // B can only find buttons named in this list, so every name looked up below must appear
        // here.
        MainMenuScript s = S<MainMenuScript>("MainMenu_Android", "Arcade", "TimeAttack", "Coin", "Store", "Settings", "Claim",
            "LeaderBoard", "MoreGames", "Achievements", "Credits", "RemoveAds", "DailyRewards", "BackToMenu");
        s._TeCoins = T(s, "TotalCoins");
        s._ClaimButton = B(s, "Claim");
        // ClaimLabel is a child of the Claim button, not of the screen.
        s._TeClaimText = T(s._ClaimButton, "ClaimLabel");
        s._BtAddCoins = B(s, "Coin");
        s._GoRemoveAds = B(s, "RemoveAds").gameObject;
        // The label sits under the RemoveAds button's object, so it goes inactive whenever that
        // object does.
        s._TeRemoveAds = T(s._GoRemoveAds.transform, "RemoveAdsLabel", "Remove Ads");
        s._GoMoreGames = B(s, "MoreGames").gameObject;
        s._GoAchiveBtn = B(s, "Achievements").gameObject;
        s._GoLeaderBtn = B(s, "LeaderBoard").gameObject;
        s._BackToMenuBtn = B(s, "BackToMenu").gameObject;
        // true makes these pulses start by themselves and loop, unlike the score pulses in
        // Gameplay.
        s._AWCArcade = Pulse(B(s, "Arcade"), true);
        s._AWCTime = Pulse(B(s, "TimeAttack"), true);
        s._AWCShop = Pulse(B(s, "Store"), true);
        s._AWCCredits = Pulse(B(s, "Credits"), true);
        s._AWCFreeCoins = Pulse(s._ClaimButton, true);   // ClaimButtonState switches it on and off

        // A decoration gliding to and fro over the menu.
        MoveAroundUI move = I(s, "Decoration").gameObject.AddComponent<MoveAroundUI>();
        // Two target points at x -1 and 1, height 1.5, made as children of the screen so they move
        // with it.
        move._TargetPoints = new[] { Ui(s.transform, "DecorationLeft", -1f, 1.5f), Ui(s.transform, "DecorationRight", 1f, 1.5f) };
        // The curve is 1 at both time 0 and time 1.
        move._SpeedCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
        move._Loop = true;
        return s.gameObject;
    }

    static GameObject TapToPlayScreen()
    {
        TapToPlay s = S<TapToPlay>("TapToPlay", "Tap To Play");
        // The button name contains spaces; a command reaches it as tap Tap To Play.
        Button tap = B(s, "Tap To Play");
        s._TeTaptoPlay = T(tap, "TapLabel", "Tap to play");
        // Fadeinfadeout sits on the label's own object.
        s._TeTaptoPlay.gameObject.AddComponent<Fadeinfadeout>();
        // A persistent listener, the kind stored with a saved scene, so the click sound is part of
        // the button's onClick next to any listeners scripts add at run time.
        UnityEventTools.AddPersistentListener(tap.onClick, tap.gameObject.AddComponent<ButtonSound>().ButtonClickSound);
        s._animaitonwithCurve = Still(s, "TapAnimation");
        return s.gameObject;
    }

    static GameObject Gameplay()
    {
        // Pause is the only button; everything else here is a text, an image or an animation.
        GamePlayScript s = S<GamePlayScript>("Gameplay", "Pause");
        s._GoPauseButton = B(s, "Pause").gameObject;
        s._TeGamePlaytext = T(s, "ModeLabel");          // "Balls Left " or "Time Left "
        s._TeBallsRemains = T(s, "BallsOrTimeLeft");
        s._TeScore = T(s, "Score");
        s._TeCombos = T(s, "Combos");
        s._TeBasket = T(s, "Goals");
        s._TeCoins = T(s, "Coins");
        s._TeGoalParticleText = T(s, "GoalText");
        s._TeScoreOncombos = T(s, "GoalScore");
        // Not self-started: each of these pulses runs only when Animate is called on it.
        s._AWCScore = Pulse(s._TeScore, false);
        s._AWCBalls = Pulse(s._TeBallsRemains, false);
        s._AWCCombos = Pulse(s._TeCombos, false);
        s._AWCCoins = Pulse(s._TeCoins, false);
        s._ImgFillBarBG = I(s, "QuickShotBarBG");
        s._ImgFillBarImage = I(s, "QuickShotBar");
        // The quick-shot bar starts empty.
        s._ImgFillBarImage.fillAmount = 0f;
        // The four cancel marks are Images, so Off disables the component and leaves the object
        // active.
        s._ImgCancelLeft = Off(I(s, "CancelLeft"));
        s._ImgCancelRight = Off(I(s, "CancelRight"));
        s._ImgCancelTop = Off(I(s, "CancelTop"));
        s._ImgCancelDown = Off(I(s, "CancelDown"));
        // Cancel gets a pulse that waits for Animate, and its object starts inactive.
        Image cancel = I(s, "Cancel");
        Pulse(cancel, false);
        s._GoCancelIMG = cancel.gameObject;
        cancel.gameObject.SetActive(false);
        // Still gives these animation holders flat curves and no self start.
        s._imParticles = Still(s, "Particles");
        s._GoTimeOutPopup = Still(s, "TimeOutAnimation");
        s._AcGoalMissed = Still(s, "GoalMissedAnimation");
        s._AcGlow = Still(s, "Glow");
        s._NormalText = new List<string> { "Good Shot!", "Nice!", "Great!" };
        s._PerfectText = new List<string> { "Perfect!", "Swish!", "Awesome!" };
        return s.gameObject;
    }

    static GameObject Gameover()
    {
        GameoverScript s = S<GameoverScript>("Gameover", "Coin", "Retry", "MainMenu", "Share", "LeaderBoard", "Info");
        s._AWCMainMenu = Pulse(B(s, "MainMenu"), true);
        s._AWCRetry = Pulse(B(s, "Retry"), true);
        s._AWCShare = Pulse(B(s, "Share"), true);
        s._AwcLeaderBoard = Pulse(B(s, "LeaderBoard"), true);
        // B looks the button up again by name each time, so these lines and the Loader.Set lines
        // below all refer to the same Share and LeaderBoard buttons.
        s._ImgShare = B(s, "Share").image;
        s._ImgLeaderboard = B(s, "LeaderBoard").image;
        // Set by name through Loader, which reaches non-public fields by reflection.
        Loader.Set(s, "_ShareButton", B(s, "Share").gameObject);
        Loader.Set(s, "_BtnLeaderBoard", B(s, "LeaderBoard").gameObject);

        s._TeGamoOverTitle = T(s, "Title");
        s._TeScore = T(s, "Score");
        s._HighScoreText = T(s, "BestScoreLabel", "Best Score");   // "New High Score" on a new best
        s._AWCHighScore = Pulse(s._HighScoreText, true);
        s._TeBestScore = T(s, "BestScore");
        s._TeTotalBalls = T(s, "BallsFired");
        s._TeWastedBalls = T(s, "BallsWasted");
        s._TeBasket = T(s, "Goals");
        s._TeCombos = T(s, "Combos");
        s._TeCoinsGained = T(s, "CoinsGained");
        s._TeCoins = T(s, "TotalCoins");
        // A pulse on the total that waits for Animate; it is not kept in a field.
        Pulse(s._TeCoins, false);
        s._TeMoveScoreBonus1 = T(s, "MovingCoins");

        // The bonus bar: score / 12000, with four coin tiers past 1000, 4000, 7000 and 10000 points.
        s._BonusScoreSlider = Ui(s.transform, "BonusBar").AddComponent<Slider>();
        s._GoBarParticle = Ui(s.transform, "BarParticle");
        s._GoBarStarParticle = Ui(s.transform, "BarStarParticle");
        s._GoHighScoreParticle = Ui(s.transform, "HighScoreParticle");
        // The high-score particle starts inactive.
        s._GoHighScoreParticle.SetActive(false);
        // Parallel arrays: entry i is a tier's score threshold and its coin reward.
        string[] tier = { "1000", "4000", "7000", "10000" }, coins = { "+20", "+40", "+80", "+200" };
        Text[] threshold = new Text[4], bonus = new Text[4];
        AnimationWithCurves_UI[] pulse = new AnimationWithCurves_UI[4];
        for (int i = 0; i < 4; i++)
        {
            // For i = 0 this builds Tier1Score reading 1000 and Tier1Coins reading +20, the latter
            // carrying a disabled pulse.
            threshold[i] = T(s, "Tier" + (i + 1) + "Score", tier[i]);
            bonus[i] = T(s, "Tier" + (i + 1) + "Coins", coins[i]);
            pulse[i] = Pulse(bonus[i], false);
            pulse[i].enabled = false;    // switched on when the bar stops in its tier
        }
        // Threshold texts go to _TeCoins1-4, reward texts to _TeScoreBonus2-5, and the pulses to
        // the fields named for their coin amounts.
        s._TeCoins1 = threshold[0]; s._TeCoins2 = threshold[1]; s._TeCoins3 = threshold[2]; s._TeCoins4 = threshold[3];
        s._TeScoreBonus2 = bonus[0]; s._TeScoreBonus3 = bonus[1]; s._TeScoreBonus4 = bonus[2]; s._TeScoreBonus5 = bonus[3];
        s._AwUI20Coins = pulse[0]; s._AwUI40Coins = pulse[1]; s._AwUI80Coins = pulse[2]; s._AwUI200Coins = pulse[3];

        // Info opens the details panel; its own button closes it.
        s._GoGameDetails = Ui(s.transform, "GameDetails");
        // The title and the closing button are built while the panel is active; the panel is
        // deactivated only afterwards.
        T(s._GoGameDetails.transform, "DetailsTitle", "Game Details");
        // Details_Button is parented to the panel, but it is linked to the Gameover script like
        // the other buttons.
        Btn(s, "Details_Button", s._GoGameDetails.transform);
        s._GoGameDetails.SetActive(false);
        return s.gameObject;
    }

    /// <summary>
    /// The loading screen is only its fixed Loading... line.
    /// </summary>
    static GameObject Loading() { return Note<LoadingCanvasScript>("LoadingCanvas", "Loading..."); }

    // ---- screens of the Sub manager ----

    static GameObject CurrentSelection()
    {
        // Just the four buttons; the script's other fields are left to Loader.Fill.
        return S<CurrentSelectionScript>("CurrentSelection", "Player_Change", "Ball_Change", "Next", "Back").gameObject;
    }

    static GameObject ShopPage()
    {
        Shop s = S<Shop>("ShopPage", "Back", "Player", "Balls", "Coins");
        // Self-started, looping pulses on three coin images.
        s._GACoin1 = Pulse(I(s, "Coin1"), true);
        s._GACoin2 = Pulse(I(s, "Coin2"), true);
        s._GACoin3 = Pulse(I(s, "Coin3"), true);
        // Each navigation button gets the three-state entry animation from Anim, at the origin
        // where it stands.
        Loader.Set(s, "BallAnim", Anim(B(s, "Balls")));
        Loader.Set(s, "PlayerAnim", Anim(B(s, "Player")));
        Loader.Set(s, "StoreAnim", Anim(B(s, "Coins")));
        return s.gameObject;
    }

    static GameObject PlayerShop()
    {
        // ShopCommon must run before the F lookups below, because it builds the texts, icons and
        // labels they fetch; F throws ArgumentException for a missing name.
        PlayerSelection s = S<PlayerSelection>("PlayerShop", ShopButtons);
        ShopCommon(s);
        // F searches depth first from the screen, so this is the TotalCoins text ShopCommon put
        // directly under it.
        s._TeCoins = F<Text>(s, "TotalCoins");
        s._TePlayerDetails = F<Text>(s, "Details");
        s._TeCost = F<Text>(s, "Uses");
        s._TeBuyTextChange = F<Text>(s, "BuyLabel");
        // Repeated lookups of Watch and UnlockAll return the same buttons each time.
        s._BBuyButton = B(s, "Buy");
        s._BuWatchVideo = B(s, "Watch");
        s._BuUnlockAll = B(s, "UnlockAll");
        // The Image Btn created and assigned to the button.
        s._Watch = B(s, "Watch").image;
        s._VideoSymbl = F<Image>(s, "VideoIcon");
        s._WatchText = F<Text>(s, "WatchLabel");
        s._ImgUnlock = B(s, "UnlockAll").image;
        s._TeUnlock = F<Text>(s, "UnlockLabel");
        s._CostText = F<Text>(s, "UnlockCost");
        s._OrText = F<Text>(s, "Or");
        Loader.Set(s, "_GOWatchVideoBtn", B(s, "Watch").gameObject);
        Loader.Set(s, "_GOUnlockAllBtn", B(s, "UnlockAll").gameObject);
        Loader.Set(s, "_ORBtn", s._OrText.gameObject);
        // The Button itself, not its object, unlike the two fields above.
        Loader.Set(s, "_AddCoinBtn", B(s, "Coin"));

        // The perks follow PlayerHandler.SetPlayer: path dots hidden 2, 1, 0, 1 (+ a ball or 10 s).
        string[] details = { "Short aiming path", "Longer aiming path", "Full aiming path",
            "Longer aiming path, +1 ball or +10 s", "Coming soon" };
        // The count follows the list: five entries.
        s._iNumberOfPlayers = details.Length;
        s._PlayerInfo = new List<PlayerBuyInfo>();
        s._PlayerAnimation = new List<Animation>();
        for (int i = 0; i < details.Length; i++)
        {
            // The first player is free with no uses; each later one costs Price (100) and grants
            // Uses (10).
            s._PlayerInfo.Add(new PlayerBuyInfo { _RequiredCoins = i == 0 ? 0 : Price, _UsageDetails = i == 0 ? 0 : Uses, _PlayerDetails = details[i] });
            Animation a = Ui(s.transform, "ShopPlayer" + i).AddComponent<Animation>();
            // Two empty clips are registered under the names Tap and Idle.
            a.AddClip(new AnimationClip(), "Tap");
            a.AddClip(new AnimationClip(), "Idle");
            s._PlayerAnimation.Add(a);
        }
        return s.gameObject;
    }

    static GameObject BallShop()
    {
        // Same layout and order as PlayerShop, with the ball fields: ShopCommon first, then the
        // lookups.
        BallSelection s = S<BallSelection>("BallsSelection", ShopButtons);
        ShopCommon(s);
        s._TeCoins = F<Text>(s, "TotalCoins");
        s._TeBallDetails = F<Text>(s, "Details");
        s._TeBallValue = F<Text>(s, "Uses");
        s._TeBuyTextChange = F<Text>(s, "BuyLabel");
        s._BBuyButton = B(s, "Buy");
        s._BuWatchVideo = B(s, "Watch");
        s._BuUnlockall = B(s, "UnlockAll");
        s._ImgWatch = B(s, "Watch").image;
        s._ImgWatchSymb = F<Image>(s, "VideoIcon");
        s._TeWatch = F<Text>(s, "WatchLabel");
        s._ImgUnlock = B(s, "UnlockAll").image;
        s._TeUnlockAll = F<Text>(s, "UnlockLabel");
        s._CostText = F<Text>(s, "UnlockCost");
        s._TeOr = F<Text>(s, "Or");
        Loader.Set(s, "_GOWatchVideoBtn", B(s, "Watch").gameObject);
        Loader.Set(s, "_GOUnlockAllBtn", B(s, "UnlockAll").gameObject);
        Loader.Set(s, "_ORBtn", s._TeOr.gameObject);
        Loader.Set(s, "_AddCoinBtn", B(s, "Coin"));

        // The perks follow GameModeHandler.BasedOnBallSelection.
        string[] details = { "Standard ball", "+20% score", "+2 s a goal in Time Attack",
            "Longer quick-shot time", "A miss keeps your combo once" };
        s._iNumberOfBalls = details.Length;
        s._BallInfo = new List<BallBuyInfo>();
        s._GoShadow = new List<GameObject>();
        s._BallsRotation = new List<BallsRotationScript>();
        for (int i = 0; i < details.Length; i++)
        {
            // Prices and uses follow the same rule as the player list.
            s._BallInfo.Add(new BallBuyInfo { _RequiredCoins = i == 0 ? 0 : Price, _UsageDetails = i == 0 ? 0 : Uses, _BallDetails = details[i] });
            GameObject ball = Ui(s.transform, "ShopBall" + i);
            // Each ball shows through a MeshRenderer with a new material of its own, with
            // _RimWidth set to 1.
            MeshRenderer look = ball.AddComponent<MeshRenderer>();
            look.sharedMaterial = new Material();
            look.sharedMaterial.SetFloat("_RimWidth", 1f);
            // The spin gets its renderer and speed 60 but starts disabled.
            BallsRotationScript spin = ball.AddComponent<BallsRotationScript>();
            spin._ReBalls = look;
            spin._fSpeedOfRotaiton = 60f;
            spin.enabled = false;    // AlreadyBuy turns on the shown ball's spin and shadow
            s._BallsRotation.Add(spin);
            // One shadow image per ball, matched to the ball lists by index.
            s._GoShadow.Add(I(s, "BallShadow" + i).gameObject);
        }
        return s.gameObject;
    }

    static GameObject CoinsStore()
    {
        // The screen object is named Coins, and its pack buttons Coins1 to Coins3.
        CoinsShopCanvas s = S<CoinsShopCanvas>("Coins", "Back", "Coins1", "Coins2", "Coins3");
        s._TeCoins = T(s, "TotalCoins");
        Pulse(s._TeCoins, false);
        // MovingCoins is a Text, so Off deactivates its object instead of disabling the component.
        s._TextBuy = Off(T(s, "MovingCoins"));
        Button[] packs = { B(s, "Coins1"), B(s, "Coins2"), B(s, "Coins3") };
        string[] amount = { "5000", "16500", "30000" };
        s._InAppCostTexts = new Text[3];
        // Each label goes inside its pack button: 5000 Coins, 16500 Coins and 30000 Coins.
        for (int i = 0; i < 3; i++) s._InAppCostTexts[i] = T(packs[i], "PackLabel", amount[i] + " Coins");
        s._GACoin1 = Pulse(packs[0], true);
        s._GACoin2 = Pulse(packs[1], true);
        s._GACoin3 = Pulse(packs[2], true);
        // Rt casts the transform, which works because every object made by Ui has a RectTransform.
        s._CoinsRT1 = Rt(packs[0]);
        s._CoinsRT2 = Rt(packs[1]);
        s._CoinsRT3 = Rt(packs[2]);
        // All three pack buttons as one array.
        Loader.Set(s, "_ShopButtons", packs);
        return s.gameObject;
    }

    static GameObject FreeCoins()
    {
        // The object's name contains a space.
        FreeCoinsScript s = S<FreeCoinsScript>("Free Coins", "CollectCoins", "Watch", "Close");
        s._BClaimButton = B(s, "CollectCoins");
        s._TeTimer = T(s._BClaimButton, "Timer");     // the claim label and the countdown
        // The same rect is stored again below as _RTrCoinText.
        s._Timer = s._TeTimer.rectTransform;
        s._TeTotalCoins = T(s, "TotalCoins");
        s._TeTotalCoins.gameObject.AddComponent<Animator>();   // GUIHandler.PlayScaleAnimation's pulse
        // The total-coins text carries both the Animator and a pulse that waits for Animate.
        s._CoinsText = Pulse(s._TeTotalCoins, false);
        s._TextBuy = Off(T(s, "MovingCoins"));
        Button watch = B(s, "Watch");
        s._SelWatchVideo = watch;
        s._wideo = Rt(watch);
        Loader.Set(s, "_GowatchBtn", watch.gameObject);
        Loader.Set(s, "_GoVideoImage", I(watch, "VideoIcon").gameObject);
        // The watch label reads +100.
        Loader.Set(s, "VideoConisText", T(watch, "WatchLabel", "+100"));
        Loader.Set(s, "_RTrCoinText", s._TeTimer.rectTransform);
        Loader.Set(s, "_RTrCoinBg", I(s, "CoinBg").rectTransform);
        // The claim button's rect; _BClaimButton above holds the same button.
        Loader.Set(s, "_RTrCoinBtn", Rt(s._BClaimButton));
        return s.gameObject;
    }

    static GameObject Pause()
    {
        // Three buttons and five stat texts, and nothing else.
        GamePause s = S<GamePause>("Pause", "Continue", "Restart", "Mainmenu");
        s._TeTotalBalls = T(s, "BallsFired");
        s._TeWastedBalls = T(s, "BallsWasted");
        s._TeBasket = T(s, "Goals");
        s._TeCombos = T(s, "Combos");
        s._Tebonus = T(s, "Bonus");
        return s.gameObject;
    }

    static GameObject Settings(string name)
    {
        // Built twice by Build, under two names.
        SettingsScript s = S<SettingsScript>(name, "Shadow", "GooglePlay", "Back", "OptOutOn", "OptOutOff", "PrivacyPolicy");
        s._SFXSlider = Ui(s.transform, "SFX").AddComponent<Slider>();       // `slide SFX 0.5`
        s._MusicSlider = Ui(s.transform, "Music").AddComponent<Slider>();   // `slide Music 0.5`
        Button shadow = B(s, "Shadow");
        s._ImgLeft = I(shadow, "ShadowOn");      // stored 0: strength 0.5
        s._ImgRight = I(shadow, "ShadowOff");    // stored 1: strength 0
        Button google = B(s, "GooglePlay");
        s._ImgGooglePlay = google.image;
        s._TeSign = T(google, "SignLabel");      // "Sign - In" / "Sign - Out"
        // Both the GooglePlay button's object and its label's object are set by name through
        // Loader.
        Loader.Set(s, "_GoGgleBtn", google.gameObject);
        Loader.Set(s, "GgleText", s._TeSign.gameObject);
        s._OptOutOn = B(s, "OptOutOn").gameObject;
        s._OptOutoff = B(s, "OptOutOff").gameObject;
        // Rows that Start hides whatever the build (the Shadow button is not among them).
        s.ShadowText = Ui(s.transform, "ShadowText");
        s.ShadowObjects = Ui(s.transform, "ShadowObjects");
        s.GoogleText = Ui(s.transform, "GoogleText");
        s.GoogleObjects = Ui(s.transform, "GoogleObjects");
        return s.gameObject;
    }

    // ---- screens of the Popup manager ----

    static GameObject Credits()
    {
        // The credits page has only Back and a title.
        CreditsPage s = S<CreditsPage>("CreditsPage", "Back");
        T(s, "Title", "Credits");
        return s.gameObject;
    }

    static GameObject Daily()
    {
        // Three buttons; the day images come from the loop below.
        DailyRewardsScript s = S<DailyRewardsScript>("DailyRewards", "Close", "CollectCoins", "WatchVideo");
        s._CoinsAwrded = new List<int>();
        s._RewardsButtons = new List<Image>();
        for (int day = 1; day <= 5; day++)     // DailyRewards_G._iNumberOfDays
        {
            // Day d awards 50 × d coins: 50, 100, 150, 200 and 250 over the five days.
            s._CoinsAwrded.Add(50 * day);
            // Day1 to Day5 images, in the same order as the amounts.
            s._RewardsButtons.Add(I(s, "Day" + day));
        }
        Button collect = B(s, "CollectCoins"), watch = B(s, "WatchVideo");
        s._TeTitle = T(s, "Title");
        // Each Amount text sits inside its own button; F would return only the first of the two,
        // so both are created and kept directly.
        s._TeDailyBonusNormal = T(collect, "Amount");
        s._TeDailyBonusWatch = T(watch, "Amount");
        s._TeTotalCoins = T(s, "TotalCoins");
        Pulse(s._TeTotalCoins, false);
        // The moving-coin text starts inactive.
        s._TextToMove = Off(T(s, "MovingCoins"));
        s._BNormalBonus = collect;
        s._BWatchBonu = watch;
        s._SelClose = B(s, "Close");
        // _RTrNormalBonus and _RTrCollectCoin below both get the collect button's rect.
        s._RTrNormalBonus = Rt(collect);
        s._RTrWatchBonus = Rt(watch);
        Loader.Set(s, "_GoWatchVBtn", watch.gameObject);
        Loader.Set(s, "_ORText", T(s, "Or", "or"));
        Loader.Set(s, "_RTrCollectCoin", Rt(collect));
        return s.gameObject;
    }

    static GameObject ReviveScreen()
    {
        // Revive has four buttons; Buy and Watch also hold the price and video parts.
        Revive s = S<Revive>("Revive", "Buy", "Watch", "Close", "Coin");
        Button buy = B(s, "Buy"), watch = B(s, "Watch");
        // Left: the offer for coins; right: the offer for a video (tinted once the video is used).
        s._TeArcadeLeftText = T(s, "ArcadeCoinOffer", "+2 Balls");
        s._TeArcadeRightText = T(s, "ArcadeVideoOffer", "+2 Balls");
        s._TeTimeLeftText = T(s, "TimeCoinOffer", "+10 Seconds");
        s._TeTimeRightText = T(s, "TimeVideoOffer", "+10 Seconds");
        // Entry animations on the two video offers and the watch button, taken at their current
        // positions at the origin.
        Anim(s._TeArcadeRightText);
        Anim(s._TeTimeRightText);
        Anim(watch);
        s._TeCoins = T(s, "TotalCoins");
        s._TeBuyCoins = T(buy, "Price");
        s._BuWatchVideo = watch;
        s._WatchVideoImg = I(watch, "VideoIcon");
        s._TeWatchVideo = T(watch, "WatchLabel", "Watch");
        // Mid grey at full alpha.
        s.mColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        Loader.Set(s, "_RTrCoinBg", I(s, "CoinBg").rectTransform);
        // The coin-offer texts' rects: the arcade one here, the Time Attack one next.
        Loader.Set(s, "_RTrCoinText", s._TeArcadeLeftText.rectTransform);
        Loader.Set(s, "_RTrCoinTimeModeText", s._TeTimeLeftText.rectTransform);
        Loader.Set(s, "_RtrCoinButton", Rt(buy));
        Loader.Set(s, "_AddCoinsBtn", B(s, "Coin"));
        Loader.Set(s, "_GoVideoBg", I(s, "VideoBg").gameObject);
        Loader.Set(s, "_GoVideoBtn", watch.gameObject);
        Loader.Set(s, "_GovideoText", s._TeArcadeRightText.gameObject);
        Loader.Set(s, "_GoVideoTimeModeText", s._TeTimeRightText.gameObject);
        return s.gameObject;
    }

    // ScoreParticle, GoalMiss, TimeOut and Bonus_Popup share one script, which hands its texts to
    // GUIHandler; GameModeHandler.ShowScore reads state 2 of their GUIAnimators.
    static readonly string[] PopupTexts = { "_ParticleText", "_ScoreText", "_CombosText", "_CoinsText",
        "_BallsAddedText", "_TeBallsAdded", "_TeQuickShotBonusText", "_TeQuickShotBonusValue",
        "_TeMiddleText", "_TeMiddleValue", "_TeMiddleBallValue" };

    /// <summary>
    /// Builds one of the four score popups; each of them gets the same eleven texts.
    /// </summary>
    static GameObject Popup(string name, string title)
    {
        ScoreParticleManager s = S<ScoreParticleManager>(name);
        // ScoreParticle passes null and gets no Title text.
        if (title != null) T(s, "Title", title);
        for (int i = 0; i < PopupTexts.Length; i++)
        {
            // Child names drop the field's leading underscore: _ScoreText becomes ScoreText.
            Text t = T(s, PopupTexts[i].Substring(1));
            // Stacked downwards 0.2 apart, so the last of the eleven sits at y = -2. The position
            // is set before Anim, which takes it as every state's resting position.
            t.transform.localPosition = new Vector3(0f, -0.2f * i, 0f);
            Anim(t);
            // The field of the same name gets the text.
            Loader.Set(s, PopupTexts[i], t);
        }
        return s.gameObject;
    }

    // A screen with no buttons and one fixed line.
    static GameObject Note<TScript>(string name, string text) where TScript : GUIItemsManager
    {
        // No buttons are passed, so the screen has only its script, its CanvasGroup and the
        // message.
        TScript s = S<TScript>(name);
        T(s, "Message", text);
        return s.gameObject;
    }

    // ---- the shops' common parts ----

    const int Price = 100;   // the Buy labels say "100 Coins"
    /// <summary>
    /// Uses granted by each paid item in both shops.
    /// </summary>
    const int Uses = 10;
    /// <summary>
    /// Buttons of both shops, made by S in this order before ShopCommon adds children to Buy, Watch
    /// and UnlockAll.
    /// </summary>
    static readonly string[] ShopButtons = { "Buy", "Watch", "Back", "Coin", "UnlockAll", "Restore" };

    /// <summary>
    /// Builds the parts the two shop screens share, under fixed names that PlayerShop and BallShop
    /// then fetch with F, so it must run before those lookups.
    /// </summary>
    static void ShopCommon(GUIItemsManager s)
    {
        T(s, "TotalCoins");
        T(s, "Details");
        T(s, "Uses");                 // "Get 10 Use", "N Use Remaining", "FREE", ...
        T(s, "Or", "or");
        // BuyLabel lives inside the Buy button, and VideoIcon, WatchLabel, UnlockLabel and
        // UnlockCost inside theirs.
        T(B(s, "Buy"), "BuyLabel");   // "100 Coins", "Select", "Selected"
        I(B(s, "Watch"), "VideoIcon");
        T(B(s, "Watch"), "WatchLabel", "Watch");
        T(B(s, "UnlockAll"), "UnlockLabel", "Unlock All");
        T(B(s, "UnlockAll"), "UnlockCost");
        // The shop's scroll bar: one slot per item; CustomScroll selects the item at the nearest slot.
        Transform bar = Ui(s.transform, "Scrollbar").AddComponent<CustomScroll>().transform;
        // Five slots, one per entry of each shop's five-item list; each slot stores the total and
        // its own index.
        for (int i = 0; i < 5; i++)
        {
            CustomScrollItem item = Ui(bar, "Item" + i).AddComponent<CustomScrollItem>();
            item._NumItems = 5;
            item._ItemsIndex = i;
        }
    }

    // ---- helpers ----

    // A screen: RectTransform, CanvasGroup, its script, one button per name.
    static TScript S<TScript>(string name, params string[] buttons) where TScript : GUIItemsManager
    {
        // Each static field of the script's own type is recorded before AddComponent runs the
        // script's constructor. ContainsKey keeps the first value, so a second screen of the same
        // script does not record the first screen.
        foreach (FieldInfo f in typeof(TScript).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (f.FieldType == typeof(TScript) && !sSingletons.ContainsKey(f)) sSingletons[f] = f.GetValue(null);
        // Screens sit directly under sRoot, at its origin.
        GameObject go = Ui(sRoot, name);
        go.AddComponent<CanvasGroup>();
        TScript s = go.AddComponent<TScript>();
        // Buttons become direct children of the screen, in the order given.
        foreach (string b in buttons) Btn(s, b, s.transform);
        return s;
    }

    // A selectable item of screen s, named as its case in s.OnSelectedEvent.
    static Button Btn(GUIItemsManager s, string name, Transform parent)
    {
        // Image first, then Button, whose image is pointed at it explicitly.
        GameObject go = Ui(parent, name);
        Image image = go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        b.image = image;
        // Links the button to screen s, which for Details_Button is not its parent.
        go.AddComponent<GUIItemButtonCustom1>()._GuiItemsManager = s;
        return b;
    }

    static GameObject Ui(Transform parent, string name, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // worldPositionStays false keeps the local values, so the position below is in the
        // parent's space; x and y default to 0.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static Text T(Component parent, string name, string text = "") { return T(parent.transform, name, text); }
    /// <summary>
    /// The text defaults to empty, so a label the scripts fill at run time is blank until then.
    /// </summary>
    static Text T(Transform parent, string name, string text = "")
    {
        Text t = Ui(parent, name).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image I(Component parent, string name) { return Ui(parent.transform, name).AddComponent<Image>(); }

    /// <summary>
    /// Buttons are found by object name anywhere below s, not only among its direct children.
    /// </summary>
    static Button B(Component s, string name) { return F<Button>(s, name); }

    /// <summary>
    /// The cast holds for objects made by Ui, which always carry a RectTransform.
    /// </summary>
    static RectTransform Rt(Component c) { return (RectTransform)c.transform; }

    // The component TC on the object named name under s.
    static TC F<TC>(Component s, string name) where TC : Component
    {
        // Only a missing name throws; an object of that name without a TC gives null.
        Transform t = Find(s.transform, name);
        if (t == null) throw new ArgumentException(s.name + " has no " + name);
        return t.GetComponent<TC>();
    }

    /// <summary>
    /// Depth first, children in order: a child is compared, then its whole subtree is searched,
    /// before the next sibling. A name nested inside an earlier button is found before a same-named
    /// object further down the screen.
    /// </summary>
    static Transform Find(Transform t, string name)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.name == name) return c;
            c = Find(c, name);
            if (c != null) return c;
        }
        return null;
    }

    // Hidden until a script shows it, as the scripts do: an Image disabled, a moving text inactive.
    static TG Off<TG>(TG g) where TG : Graphic
    {
        // An Image is hidden by disabling the component; any other Graphic, such as a Text, by
        // deactivating its object.
        if (g is Image) g.enabled = false;
        else g.gameObject.SetActive(false);
        return g;
    }

    // A small scale pulse; selfStart: from Start (on a loop), else when a script calls Animate.
    static AnimationWithCurves_UI Pulse(Component c, bool selfStart)
    {
        AnimationWithCurves_UI a = c.gameObject.AddComponent<AnimationWithCurves_UI>();
        a._ModifyProperty = eProperty_UI.Scale;
        a._SelfStart = selfStart;
        // The curve rises from 0 to 0.15 at time 0.3 and falls back to 0 at 0.6. One curve object
        // serves X and Y, so both axes move together, and Z gets an empty curve.
        AnimationCurve k = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 0.15f), new Keyframe(0.6f, 0f));
        // Only self-started pulses loop past 0.6; the others keep the default wrap mode.
        if (selfStart) k.postWrapMode = WrapMode.Loop;
        a._Xcurve = k;
        a._Ycurve = k;
        a._Zcurve = new AnimationCurve();
        return a;
    }

    // An AnimationWithCurves that no script plays: no self start, flat curves.
    static AnimationWithCurves Still(Component parent, string name)
    {
        // A new child named as given, with empty curves.
        AnimationWithCurves a = Ui(parent.transform, name).AddComponent<AnimationWithCurves>();
        a._SelfStart = false;
        a._Xcurve = new AnimationCurve();
        a._Ycurve = new AnimationCurve();
        a._Zcurve = new AnimationCurve();
        return a;
    }

    // Entry states: grow from nothing, overshoot, rest where the object stands.
    static GUIAnimator Anim(Component c)
    {
        GUIAnimator a = c.gameObject.AddComponent<GUIAnimator>();
        Vector3 p = c.transform.localPosition;
        // Scale 0, then 1.1, then 1, all at the object's local position when Anim is called, so
        // anything that moves the object must do so first.
        a._GUIAnimationState = new[] { State(p, 0f), State(p, 1.1f), State(p, 1f) };
        return a;
    }

    static GUIAnimationState State(Vector3 position, float scale)
    {
        // White colour and uniform scale: scale 1.1 gives (1.1, 1.1, 1.1).
        return new GUIAnimationState { _Position = position, _Scale = Vector3.one * scale, _Color = Color.white };
    }
}

