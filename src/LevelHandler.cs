/*
 * Loads one level prefab at a time and destroys the previous one. LoadLevels steps a hardness
 * index through 1, 2, 3 and 4 and then alternates 3 and 4; 1 maps to the first level plus the
 * tutorial page, and 2 to 4 map to the easy, medium and hard lists. The first LoadLevels call also
 * asks LevelEditor for the next level.
 */
using UnityEngine;
using System.Collections.Generic;

public enum _eLevelHardness { Easy, Medium, Hard }

public class LevelHandler : MonoBehaviour {

	public static LevelHandler _instance;

	public GameObject _GoFirstLevels;

	public List<GameObject> _GoEasyLevels = new List<GameObject>();
	public List<GameObject> _GoMediumLevels = new List<GameObject>();
	public List<GameObject> _GoHardLevels = new List<GameObject>();

	public _eLevelHardness _enumLevelHardness;
	public GameObject _GoLevelLoaded;
	public bool _bInitialLoaded = true;
	

	private int currentLodedLevel;
	private int miHardnessLoading = 1;

	
	LevelHandler()
	{
		_instance = this;
	}
	
	public void InstantiateLevel(List<GameObject> pList)
	{
		// One counter is shared by all three lists and wraps to 0 once it reaches the given list's
		// count, so each load continues from where the last list left off.
		if (currentLodedLevel >= pList.Count)
			currentLodedLevel = 0;
		
		if (_GoLevelLoaded != null)
		{
			Destroy (_GoLevelLoaded);
		}
		_GoLevelLoaded = Instantiate(pList[currentLodedLevel]);
		currentLodedLevel++;
	}
	
	public void LoadBasedOnHardness(int pindex)
	{
		switch (pindex)
		{
		case 1:				
			LoadFirst ();
			break;
			
		case 2:
			LoadEasy ();
			break;
			
		case 3:
			LoadMedium ();
			break;
			
		case 4:
			LoadHard ();
			break;
			
		}
	}
	
	
	void LoadFirst()
	{
		if (_GoLevelLoaded != null)
		{
			Destroy (_GoLevelLoaded);
		}
		
		_GoLevelLoaded = Instantiate (_GoFirstLevels);
		Instantiate (BBGameManager.sInstance._TutorialPage);
	}
	
	void LoadEasy()
	{
		_enumLevelHardness = _eLevelHardness.Easy;
		InstantiateLevel(_GoEasyLevels);
	}
	
	void LoadMedium()
	{
		_enumLevelHardness = _eLevelHardness.Medium;
		InstantiateLevel(_GoMediumLevels);
	}
	
	void LoadHard()
	{
		_enumLevelHardness = _eLevelHardness.Hard;
		InstantiateLevel(_GoHardLevels);
	}
	
	public void LoadLevels()
	{
		if(_GoLevelLoaded != null)
		{
			Destroy (_GoLevelLoaded);
		}
		// After the first four loads the index wraps to 3, so medium and hard alternate.
		if(miHardnessLoading > 4)
		{
			miHardnessLoading = 3;
		}
		LoadBasedOnHardness (miHardnessLoading);
		miHardnessLoading++;
		if (_bInitialLoaded)
		{
			LevelEditor.sinstance.LoadNextLevel(++LevelEditor.sinstance._iCurrentLevel);
			_bInitialLoaded = false;
		}
	}
	
	public void ResetLevels()
	{
		currentLodedLevel = 0;
		if(_GoLevelLoaded != null)
		{
			Destroy (_GoLevelLoaded);
		}
	}
}
