/*
 * Stores levels as a list of Level records and moves them between that list and the live scene. In
 * edit mode, inspector checkboxes act as one-shot buttons: each Update clears the flag it handles,
 * then copies player, camera, basket or obstacle state into the Level at _iCurrentLevel, clears
 * parts of that Level, or steps the index. LoadNextLevel goes the other way: it copies a stored
 * Level onto the scene's player and basket, replaces every obstacle with a fresh prefab copy,
 * places the camera, and then calls the game managers to start play.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LevelEditor : MonoBehaviour
{	
	/// <summary>
	/// Assigned in the constructor, so it refers to whichever instance was constructed most
	/// recently.
	/// </summary>
	public static LevelEditor sinstance = null;
	LevelEditor()
	{
		sinstance = this ;
	}
	//----------------Editor Only------------------
    [SerializeField]
    public int _iCurrentLevel;
    public bool _bLoadCurrentLevel;

    public bool _bNextLevel;
    public bool _bPrevLevel;

    public bool _bSavePlayerInfo;

    public bool _bSaveBasketInfo;
    public bool _bClearBasketInfo;

    public bool _bSaveObstacleInfo;
    public bool _bClearObstacleInfo;

    public bool _bSaveLevel;
    public bool _bClearLevel;

    //--------------------------------------------

    public List<Level> _Levels;

    public GameObject _GoObstaclePrefab;

    int miRandomValue;

	public bool _bisLevelEditMode;

	void Start()
	{
        _iCurrentLevel = 1;
	}

    // Update is called once per frame
    void Update()
    {
        // Loading returns at once, so any other flags set in the same frame wait for the next
        // Update.
        if (_bLoadCurrentLevel)
        {
            _bLoadCurrentLevel = false;

            LoadNextLevel(_iCurrentLevel);

            return;
        }
        else if (_bNextLevel)
        {
            _bNextLevel = false;
            // The index is not bounds-checked here; a value outside the list throws later, when a
            // save or clear uses it.
            _iCurrentLevel++;
        }
        else if (_bPrevLevel)
        {
            _bPrevLevel = false;
            _iCurrentLevel--;
        }

        if (_bSavePlayerInfo || _bSaveLevel)
        {
            _bSavePlayerInfo = false;

            // Takes the first PlayerHandler found and stores a field copy of its info, so later
            // scene edits leave the saved level unchanged.
            PlayerHandler _player = FindObjectOfType(typeof(PlayerHandler)) as PlayerHandler;

            GetLevelWithIndex(_iCurrentLevel)._PlayerInfo = new PlayerInfo(_player._PlayerInfo);
        }
        if (_bSaveLevel)
        {
            CamInfo _NewCamInfo = new CamInfo();

            if (_NewCamInfo != null)
            {
                _NewCamInfo._Postion = ObjectCollection.instance._TrUserCamera.position;
                _NewCamInfo._Rotation = ObjectCollection.instance._TrUserCamera.rotation;
                GetLevelWithIndex(_iCurrentLevel)._liCamInfo = _NewCamInfo;
            }

        }

        if (_bSaveBasketInfo || _bSaveLevel)
        {
            _bSaveBasketInfo = false;
            BasketHandler _basket = FindObjectOfType(typeof(BasketHandler)) as BasketHandler;

            GetLevelWithIndex(_iCurrentLevel)._BasketInfo = new BasketInfo(_basket._BasketInfo);
        }

        if (_bSaveObstacleInfo || _bSaveLevel)
        {
            _bSaveObstacleInfo = false;

            // Obstacles are replaced, not merged: the stored list is emptied and then refilled
            // with one copy per ObstacleHandler, in the order FindObjectsOfType returns them.
            GetLevelWithIndex(_iCurrentLevel)._liObstacleInfo.Clear();

            ObstacleHandler[] _obstacleHandlers = FindObjectsOfType(typeof(ObstacleHandler)) as ObstacleHandler[];
            int i = HelperValue.INCREMENT_VALUE_ZERO;
            foreach (ObstacleHandler _ob in _obstacleHandlers)
            {
                ObstacleInfo _NewObstacleInfo = new ObstacleInfo(_obstacleHandlers[i]._ObstacleInfo);

                GetLevelWithIndex(_iCurrentLevel)._liObstacleInfo.Add(_NewObstacleInfo);
                i++;
            }
        }
        // The combined save flag is reset only here, after the player, camera, basket and obstacle
        // saves have all used it.
        _bSaveLevel = false;

        // The clear options exclude each other within a frame; a basket-only or obstacle-only flag
        // set together with a full clear stays set and runs on the next Update.
        if (_bClearLevel)
        {
            _bClearLevel = false;

            GetLevelWithIndex(_iCurrentLevel)._PlayerInfo = new PlayerInfo(null);

            GetLevelWithIndex(_iCurrentLevel)._BasketInfo = new BasketInfo(null);

            GetLevelWithIndex(_iCurrentLevel)._liObstacleInfo.Clear();
            

        }
        else if (_bClearBasketInfo)
        {
            _bClearBasketInfo = false;
            GetLevelWithIndex(_iCurrentLevel)._BasketInfo = new BasketInfo(null);
        }
        else if (_bClearObstacleInfo)
        {
            _bClearObstacleInfo = false;
            GetLevelWithIndex(_iCurrentLevel)._liObstacleInfo.Clear();
        }
    }

    public void RandomLevelNumber(int pnumber)
    {
        // Random.Range with int arguments excludes the upper bound, so with 5 levels this picks 1
        // to 4, never 0.
        _iCurrentLevel = Random.Range(1, _Levels.Count);
    }

    /// <summary>
    /// Has no range check; pindex must lie within 0 to Count - 1 or the list indexer throws.
    /// </summary>
    Level GetLevelWithIndex(int pindex = HelperValue.ARRAY_KEY_ZERO)
    {
        return _Levels[pindex];
    }

    /// <summary>
    /// Wraps the index back to zero once it reaches the list length.
    /// </summary>
    public void RestartLevel()
    {
        if (_iCurrentLevel >= _Levels.Count)
        {
            _iCurrentLevel = HelperValue.ARRAY_KEY_ZERO;
        }
    }
	int miPrevLevel;

    int mLevelNumber;

    public bool LoadNextLevel(int pLevelNo = 1)
    {
        if(!_bisLevelEditMode)
        {
            // Outside edit mode, each call first removes the level drawn last time (index 0 on the
            // first call), then draws a new index from what remains. The list therefore shrinks by
            // one per load: with 3 levels, the first call removes index 0 and then picks 0 or 1
            // from the remaining 2.
            _Levels.Remove(_Levels[miPrevLevel]);

            miRandomValue = Random.Range(HelperValue.ARRAY_KEY_ZERO, _Levels.Count);

            miPrevLevel = miRandomValue;

            pLevelNo = miRandomValue;            
        }
        // Returns true without loading anything when the index is past the end; a return of false
        // means a level was loaded.
        if (pLevelNo >= _Levels.Count)
        {
            return true;
        }
        
        BBGameManager.sInstance.PolerotaionsWhileLoadingLevel();
        BBSideControlHandler.sinstance.ResetDots();

        BasketHandler _basket = FindObjectOfType(typeof(BasketHandler)) as BasketHandler;

        if (_basket != null)
        {
            _basket._BasketInfo = new BasketInfo(GetLevelWithIndex(pLevelNo)._BasketInfo);
           
        }

        PlayerHandler _player = FindObjectOfType(typeof(PlayerHandler)) as PlayerHandler;

        _player._PlayerInfo = new PlayerInfo(GetLevelWithIndex(pLevelNo)._PlayerInfo);

        _player.UpdatePlayerInfo();

        ObstacleHandler[] _obstacleHandlers = FindObjectsOfType(typeof(ObstacleHandler)) as ObstacleHandler[];
        foreach (ObstacleHandler _ol in _obstacleHandlers)
        {
            // Destroy is deferred and meant for play mode, so the editor path uses
            // DestroyImmediate instead.
            if (Application.isPlaying)
                Destroy(_ol.gameObject);
            else
                DestroyImmediate(_ol.gameObject);
        }

        foreach (ObstacleInfo _ol in GetLevelWithIndex(pLevelNo)._liObstacleInfo)
        {
            GameObject _go = Instantiate(_GoObstaclePrefab);

            // Renaming drops the "(Clone)" suffix Unity adds, so spawned obstacles carry the
            // prefab's name.
            _go.name = _GoObstaclePrefab.name;

            _go.GetComponent<ObstacleHandler>()._ObstacleInfo = new ObstacleInfo(_ol);
        }

		ObjectCollection.instance._TrUserCamera.position = GetLevelWithIndex(pLevelNo)._liCamInfo._Postion;
        ObjectCollection.instance._TrUserCamera.rotation = GetLevelWithIndex(pLevelNo)._liCamInfo._Rotation;

		if (!_bisLevelEditMode)
        {
            // In play, LevelHandler.LoadLevels runs once the load counter exceeds
            // LEVEL_EDITOR_LEVEL_FIVE or when no more than INCREMENT_VALUE_ONE level remains in
            // the list.
            if (mLevelNumber > HelperValue.LEVEL_EDITOR_LEVEL_FIVE || _Levels.Count <= HelperValue.INCREMENT_VALUE_ONE)
            {
                LevelHandler._instance.LoadLevels();
            }
        }

        BBGameManager.sInstance.OnStartGame();
        GamePlayScript._sInstance.SetQuickBar(true);
        GameModeHandler._instance.SetQuickShotBarValue(GamePlayScript._sInstance._ImgFillBarImage, 1);
        GameModeHandler._instance.FillBarAccleration(GamePlayScript._sInstance._ImgFillBarImage, 1f, 10f);
        // Counts successful loads; the early return above does not increment it.
        mLevelNumber++;
        return false;
    }
}
