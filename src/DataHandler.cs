/*
 * Holds gameplay tuning values, live score counters and persisted player data behind one
 * singleton. The result and HUD properties keep values in private fields and call the matching
 * GUIHandler update on every set, so assigning one refreshes its text. The PlayerPrefs-backed
 * properties read and write storage on each access. It also tracks renderers of spawned player
 * parts and balls, prunes destroyed ones, and repaints them with the material or texture chosen by
 * PlayerNumber and BallNumber. The purchase and best-score methods write prefs and send events
 * through ExternalInterfaceHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DataHandler : MonoBehaviour
{

    /// <summary>
    /// Assigned in both the constructor and Awake.
    /// </summary>
    public static DataHandler _instance = null;

    /// <summary>
    /// Persisted under DailyBonusActivate; reads 0 until something sets it.
    /// </summary>
    public int _IsCompleteADay
    {        //Daily bonus
        get { return PlayerPrefs.GetInt("DailyBonusActivate"); }
        set { PlayerPrefs.SetInt("DailyBonusActivate", value); }
    }

    //Common Text
    public int _iBallsOfferd = 5;
    public int _iCoinsAwardForPerfect = 5;
    public int _iCoinsAwardForNormal = 3;
    public int _iScoreForEachGoal = 100;
    public int _iGoalForFumbleShot = 50;
    public float _fTimeOffers = 60.0f;

    //Fill Bar
    public float _fFillBarReduceTime = 0.6f;
    /// <summary>
    /// Together with _fFillBarReduceTime above: FillProgressAmountTo divides the current fill by
    /// that time to get its drain speed.
    /// </summary>
    public float _fFillBarActualValue = 0.6f;

    public int _iTotalBalls = 0; //remaining balls

    public int _iAwardedCoins = 0;

    //Lights
    public List<Light> _GoDirectionalLight;

    public Vector3 _V3TouchPosi;

    //Result Score Text
    public int _BallsFiredText { get { return miBallsFired; } set { miBallsFired = value; GUIHandler._sinstance.UpdateFiredText(); } }
    /// <summary>
    /// Like _BallsFiredText above, each setter stores the value and then calls its GUIHandler text
    /// update, so GUIHandler._sinstance must exist before any assignment.
    /// </summary>
    public int _GoalsMadeText { get { return miGoalsMade; } set { miGoalsMade = value; GUIHandler._sinstance.UpdateGoalsText(); } }
    public int _WastageText { get { return miWastage; } set { miWastage = value; GUIHandler._sinstance.UpdateWastageText(); } }
    public int _TotalCombosText { get { return miTotalCombos; } set { miTotalCombos = value; GUIHandler._sinstance.UpdateCombosText(); } }
    public int _BonusText { get { return miBonus; } set { miBonus = value; GUIHandler._sinstance.UpdateBonusText(); } }
    public float _Timeremains { get { return mfTimeRemains; } set { mfTimeRemains = value; GUIHandler._sinstance.UpdateTimeRemainsText(); } }
    public int _BallsRemaining { get { return miBallsRemaining; } set { miBallsRemaining = value; GUIHandler._sinstance.UpdateBallsRemainingText(); } }
    public float _CurrentScore { get { return mfCurrentScore; } set { mfCurrentScore = value; GUIHandler._sinstance.UpdateCurrentScoreText(); } }
    public int _CurrentCombos { get { return miCurrentCombos; } set { miCurrentCombos = value; GUIHandler._sinstance.UpdateCurrentCombosText(); } }
    public int _iReviveCoins = 100;
    public int _iMacRevive = 100;

    /// <summary>
    /// Persisted under Coins, and unlike the best scores a set also refreshes the coin text. Adding
    /// is a read-modify-write: _TotalCoins += 5 reads 120 and stores 125.
    /// </summary>
    public int _TotalCoins { get { return PlayerPrefs.GetInt("Coins"); } set { PlayerPrefs.SetInt("Coins", value); GUIHandler._sinstance.UpdateCoinsText(); } }
    public int _BestScoreTimeAttack { get { return PlayerPrefs.GetInt("BestScoreTimeAttack"); } set { PlayerPrefs.SetInt("BestScoreTimeAttack", value); } }
    public int _BestScoreArcade { get { return PlayerPrefs.GetInt("BestScoreArcade"); } set { PlayerPrefs.SetInt("BestScoreArcade", value); } }
    /// <summary>
    /// PlayerNumber indexes ObjectCollection's player material list and BallNumber indexes
    /// _BallTextures; the Update methods below assume both are in range.
    /// </summary>
    public int PlayerNumber { get { return PlayerPrefs.GetInt("PlayerNumb"); } set { PlayerPrefs.SetInt("PlayerNumb", value); } }
    public int BallNumber { get { return PlayerPrefs.GetInt("BallNumb"); } set { PlayerPrefs.SetInt("BallNumb", value); } }
    /// <summary>
    /// BBGameManager treats any nonzero value as shadows off and zero as strength 0.5.
    /// </summary>
    public int SetShadow { get { return PlayerPrefs.GetInt("Shadows"); } set { PlayerPrefs.SetInt("Shadows", value); } }
    public int _UnlockAllBalls { get { return PlayerPrefs.GetInt("UnlockAllBalls"); } set { PlayerPrefs.SetInt("UnlockAllBalls", value); } }
    public int _UnlockAllPlayers { get { return PlayerPrefs.GetInt("UnlockAllPlayers"); } set { PlayerPrefs.SetInt("UnlockAllPlayers", value); } }

    public int _LoadingReviveScreen = 0;

    //Combo Count
    public int _iComboRef = 0;         //combo

    // For PlayerScript
    public int _iPlayercount = 5;
    /// <summary>
    /// Loop bounds for the unlock methods: indices 1 to count - 1 are unlocked, so a count of 5
    /// covers 1..4 and index 0 is left as is.
    /// </summary>
    public int _iBallsCount = 5;

    //Get Coins
    public int _iCoinsCollected = 0;     //To check how many coins we get
    /// <summary>
    /// Renderers of spawned player parts; entries can turn null once their objects are destroyed,
    /// and each Add method prunes those first.
    /// </summary>
    private List<GameObject> mPlayerBody = new List<GameObject>();      //To Sink ball color
    private List<GameObject> mPlayerHair = new List<GameObject>();
    private List<GameObject> mPlayerLeftBoot = new List<GameObject>();
    private List<GameObject> mPlayerRightBoot = new List<GameObject>();
    private List<Transform> mPlayerBall = new List<Transform>();

    public static int _iCallRateUs = 0;
    public static int _iCallToGoogleSignin;

    /// <summary>
    /// Backing fields for the UI-linked properties; they start at 0 and are not persisted.
    /// </summary>
    int miBallsFired, miGoalsMade, miWastage, miTotalCombos, miBonus;
    float mfTimeRemains;
    int miBallsRemaining;
    float mfCurrentScore;
    int miCurrentCombos;

    public int _iBasketGoals = 0;

    void Awake()
    {
        _instance = this;
    }

    DataHandler()
    {
        _instance = this;
    }

    public void DisplayArcadeBestScore(float pvalue, Text pBestScore, Text pTextMain)
    {
        // Only a strictly higher value replaces the stored best, truncated to int: 1234.7 against
        // 1000 stores 1234 and shows New High Score. The stored best is then sent with prefix 1_
        // whether or not it changed.
        if (pvalue > _BestScoreArcade)
        {
            _BestScoreArcade = (int)pvalue;
            pTextMain.text = "New High Score";
        }
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, "1_" + _BestScoreArcade, null);
        pBestScore.text = "" + _BestScoreArcade;
    }
    public void DisplayTimeAttackBestScore(float pvalue, Text pBestScore, Text pTextMain)
    {
        // Same as the arcade version, using the TimeAttack best and prefix 2_.
        if (pvalue > _BestScoreTimeAttack)
        {
            _BestScoreTimeAttack = (int)pvalue;
            pTextMain.text = "New High Score";
        }
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, "2_" + _BestScoreTimeAttack, null);
        pBestScore.text = "" + _BestScoreTimeAttack;
    }

    /// <summary>
    /// Reused buffer for building the unlock keys.
    /// </summary>
    string mUnlockKey;

    public void InAppUnlockBalls()
    {
        _UnlockAllBalls = 1;
        // Builds keys Ball1 up to Ball(_iBallsCount - 1) and sets each that reads 0 to 1; Ball0 is
        // not touched.
        for (int i = 1; i < _iBallsCount; i++)
        {
            mUnlockKey = "Ball";
            mUnlockKey += (i);

            if (PlayerPrefs.GetInt(mUnlockKey) == 0)
            {
                PlayerPrefs.SetInt(mUnlockKey, 1);
            }
        }
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InAppPurchase_NonConsumable_OnUnlockAllBalls", null);
    }
    public void InAppUnlockPlayers()
    {
        _UnlockAllPlayers = 1;
        mUnlockKey = null;
        for (int i = 1; i < _iPlayercount; i++)
        {
            mUnlockKey = "Player";

            mUnlockKey += (i);

            if (PlayerPrefs.GetInt(mUnlockKey) == 0)
            {
                PlayerPrefs.SetInt(mUnlockKey, 1);
            }
        }
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InAppPurchase_NonConsumable_OnUnlockAllPlayers", null);
    }
    #region UpdatePlayers

    /// <summary>
    /// Prunes destroyed entries, adds the new part and repaints the whole list, so every live body
    /// gets the current player's _Player material.
    /// </summary>
    public void AddBody(GameObject pBody)
    {
        RemoveBody();
        mPlayerBody.Add(pBody);
        UpdateBody();
    }

    public void UpdateBody()
    {
        UpdateMaterial(mPlayerBody, ObjectCollection.instance._ListPlayerMaterial[PlayerNumber]._Player);
    }

    void RemoveBody()
    {
        RemoveNullObjects(mPlayerBody);
    }

    public void AddHair(GameObject pHair)
    {
        RemoveHair();
        mPlayerHair.Add(pHair);
        UpdateHair();
    }

    /// <summary>
    /// Hair and both boots share the current player's _hairBoots material.
    /// </summary>
    public void UpdateHair()
    {
        UpdateMaterial(mPlayerHair, ObjectCollection.instance._ListPlayerMaterial[PlayerNumber]._hairBoots);
    }

    void RemoveHair()
    {
        RemoveNullObjects(mPlayerHair);
    }

    public void AddLeftBoot(GameObject pLeftBoot)
    {
        RemoveLeftBoot();
        mPlayerLeftBoot.Add(pLeftBoot);
        UpdateLeftBoot();
    }

    public void UpdateLeftBoot()
    {
        UpdateMaterial(mPlayerLeftBoot, ObjectCollection.instance._ListPlayerMaterial[PlayerNumber]._hairBoots);
    }

    void RemoveLeftBoot()
    {
        RemoveNullObjects(mPlayerLeftBoot);
    }

    public void AddRightBoot(GameObject pRightBoot)
    {
        RemoveRightBoot();
        mPlayerRightBoot.Add(pRightBoot);
        UpdateRightBoot();
    }

    public void UpdateRightBoot()
    {
        UpdateMaterial(mPlayerRightBoot, ObjectCollection.instance._ListPlayerMaterial[PlayerNumber]._hairBoots);
    }

    void RemoveRightBoot()
    {
        RemoveNullObjects(mPlayerRightBoot);
    }
    #endregion

    #region UpdateBalls

    /// <summary>
    /// Same prune, add and repaint pattern as the player parts, using the current ball texture.
    /// </summary>
    public void AddBalls(Transform pBall)
    {
        RemoveFiredBalls();
        mPlayerBall.Add(pBall);
        UpdateBalls();
    }

    public void UpdateBalls()
    {
        UpdateBall(mPlayerBall, ObjectCollection.instance._BallTextures[_instance.BallNumber]);
    }

    void RemoveFiredBalls()
    {
        RemoveBalls(mPlayerBall);
    }

    /// <summary>
    /// Repaints all four part lists from the current PlayerNumber.
    /// </summary>
    public void UpdatePlayerTexture()
    {
        UpdateBody();
        UpdateHair();
        UpdateLeftBoot();
        UpdateRightBoot();
    }

    #endregion

    #region UpdatingMethods

    void UpdateMaterial(List<GameObject> mList, Material pUpdatedMaterial)
    {
        foreach (GameObject mObj in mList)
        {
            if (mObj != null)
            {
                // Null entries are skipped here and removed only on the next Add.
                mObj.GetComponent<Renderer>().material = pUpdatedMaterial;
            }
        }
    }

    void UpdateBall(List<Transform> mList, Texture pNewTexture)
    {
        foreach (Transform mObj in mList)
        {
            if (mObj != null)
            {
                mObj.GetComponent<Renderer>().material.mainTexture = pNewTexture;
            }
        }
    }

    void RemoveBalls(List<Transform> pList)
    {
        // Walks backwards so a removal does not shift unvisited indices; Unity's == null is also
        // true for destroyed objects, so those are dropped too.
        for (int i = pList.Count - 1; i >= 0; i--)
        {
            if (pList[i] == null)
            {
                pList.Remove(pList[i]);
            }
        }
    }

    void RemoveNullObjects(List<GameObject> pList)
    {
        // Same backwards pruning as RemoveBalls, for GameObject lists.
        for (int i = pList.Count - 1; i >= 0; i--)
        {
            if (pList[i] == null)
            {
                pList.Remove(pList[i]);
            }
        }
    }
    #endregion
}
