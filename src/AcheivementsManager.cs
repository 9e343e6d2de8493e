/*
 * Tracks achievement progress and unlocks achievements, keeping every counter and unlock flag in
 * PlayerPrefs so they persist between sessions. Gameplay code writes progress through the int
 * properties, and then calls AcheivementUnlocking with an achievement number from 1 to 10. That
 * method compares the stored progress with the public target fields. A flag "AcheivementN" set to
 * 1 marks an achievement as unlocked. Progress setters for goals, perfect goals and combos read
 * the stored value first and stop writing once the target is passed or the achievement is
 * unlocked.
 */
using UnityEngine;

using GameBase;
using GameBase.Sound;

public class AcheivementsManager : MonoBehaviour 
{
	/// <summary>
	/// Set from the constructor, so it refers to the most recently constructed AcheivementsManager;
	/// other code reaches the manager through this field.
	/// </summary>
	public static AcheivementsManager instance;
	
	AcheivementsManager()
	{
		instance = this;
	}
	
	public int _iBalls;
	public int _iPlayers;
	/// <summary>
	/// Targets for the progress properties. These public fields can be changed in the Inspector,
	/// and both the setter guards and AcheivementUnlocking read them, so one edit moves both.
	/// </summary>
	public int _iGoalsTask1 = 25;
	public int _iGoalsTask2 = 250;
	public int _iCombosTask1 = 10;
	public int _iCombosTask2 = 25;
	public int _iPerfectGoal = 300;

	public int _iquickshotCombos = 15;

	public int _iScoreArcade = 5000;
	public int _iScoreTimeMode = 5000;

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts at 0. The setter
	/// checks the stored value, not the new one. With a stored 25 and a write of 26, the test 25
	/// &gt; 25 fails and 26 is saved; the next write is then skipped because 26 &gt; 25, which
	/// leaves exactly the value case 1 needs.
	/// </summary>
	public int _i25GoalsTask
	{
		set
		{
			if(_i25GoalsTask > _iGoalsTask1)
			{
				return;
			}
			PlayerPrefs.SetInt("25GoalsTask",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("25GoalsTask");
		}	
	}

	/// <summary>
	/// Unlike the goal counters, the score setters have no guard, so every write replaces the
	/// stored score, even with a lower one.
	/// </summary>
	public int _iScore5000Arcade
	{
		set
		{
			
			PlayerPrefs.SetInt("Score5000Arcade",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("Score5000Arcade");
		}	
	}

	public int _iScore5000TimeMode
	{
		set
		{
			
			PlayerPrefs.SetInt("Score5000TimeMode",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("Score5000TimeMode");
		}	
	}

	public int _i250GoalsTask
	{
		set
		{
			if(_i250GoalsTask > _iGoalsTask2)
			{
				return;
			}
			PlayerPrefs.SetInt("250GoalsTask",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("250GoalsTask");
		}	
	}

	/// <summary>
	/// Writes are accepted only while the stored count is below _iPerfectGoal. From 299, writing
	/// 300 saves it, and every later write is ignored.
	/// </summary>
	public int _iPerfectGoals
	{
		set
		{
			if(PlayerPrefs.GetInt("_iPerfectGoals") < _iPerfectGoal)
			PlayerPrefs.SetInt("_iPerfectGoals",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("_iPerfectGoals");
		}	
	}

	/// <summary>
	/// Writes stop once the stored count reaches _iCombosTask1 or once "Acheivement6" is set. Case
	/// 6 therefore tests &gt;= rather than &gt;.
	/// </summary>
	public int _i10CombosTask
	{
		set
		{
			if(_i10CombosTask < _iCombosTask1 &&  PlayerPrefs.GetInt("Acheivement6") == 0 )
			PlayerPrefs.SetInt("10CombosTask",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("10CombosTask");
		}	
	}
	
	public int _i25CombosTask
	{
		set
		{
			if(_i25CombosTask < _iCombosTask2 &&  PlayerPrefs.GetInt("Acheivement9") == 0 )
			PlayerPrefs.SetInt("25CombosTask",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("25CombosTask");
		}	
	}

	public int _iContineous15QuickShot
	{
		set
		{
			PlayerPrefs.SetInt("Contineous15QuickShot",value);
		}
		
		get
		{
			return PlayerPrefs.GetInt("Contineous15QuickShot");
		}	
	}

	/// <summary>
	/// For each number, if progress meets the target and the flag is still 0, it stores the flag
	/// and sends the achievement id as a string. If the flag is already 1, it sends the id again on
	/// every call. Numbers outside 1 to 10 do nothing.
	/// </summary>
	public void AcheivementUnlocking(int pValue)
	{
		switch(pValue)
		{
		case 1:
		if(_i25GoalsTask >_iGoalsTask1 && PlayerPrefs.GetInt("Acheivement1") == 0)
		{
			PlayerPrefs.SetInt("Acheivement1",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"1");
		}
		else if(PlayerPrefs.GetInt("Acheivement1") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"1");
		}
	    break;

		case 2:
		// The test is strict: a stored score of 5000 with _iScoreArcade at 5000 does not unlock,
		// but 5001 does.
		if(_iScore5000Arcade > _iScoreArcade && PlayerPrefs.GetInt("Acheivement2") == 0)
		{
			PlayerPrefs.SetInt("Acheivement2",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"2");
		}
		else if(PlayerPrefs.GetInt("Acheivement2") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"2");
		}
		break;

		case 3:
		if(_iScore5000TimeMode > _iScoreTimeMode && PlayerPrefs.GetInt("Acheivement3") == 0)
		{
			PlayerPrefs.SetInt("Acheivement3",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"3");
		}
		else if(PlayerPrefs.GetInt("Acheivement3") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"3");
		}
		break;

		case 4:
		if(_i250GoalsTask >_iGoalsTask2 && PlayerPrefs.GetInt("Acheivement4") == 0)
		{
			PlayerPrefs.SetInt("Acheivement4",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"4");
		}
		else if(PlayerPrefs.GetInt("Acheivement4") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"4");
		}
		break;
	
		case 5:
		// At or past the target: the setter stops writing once the count reaches _iPerfectGoal.
		if(_iPerfectGoals >= _iPerfectGoal && PlayerPrefs.GetInt("Acheivement5") == 0)
		{
			PlayerPrefs.SetInt("Acheivement5",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"5");
		}
		else if(PlayerPrefs.GetInt("Acheivement5") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"5");
		}
		break;

		case 6:
		if(_i10CombosTask >=_iCombosTask1 && PlayerPrefs.GetInt("Acheivement6") == 0)
		{
			PlayerPrefs.SetInt("Acheivement6",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"6");
		}
		else if(PlayerPrefs.GetInt("Acheivement6") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"6");
		}
		break;
		
		case 7:
		// Requires all five keys "Ball0" to "Ball4" to equal 1; any missing key reads as 0 and
		// blocks the unlock.
		if(PlayerPrefs.GetInt("Acheivement7") == 0
		&& PlayerPrefs.GetInt("Ball0") == 1
		&& PlayerPrefs.GetInt("Ball1") == 1
		&& PlayerPrefs.GetInt("Ball2") == 1
		&& PlayerPrefs.GetInt("Ball3") == 1
		&& PlayerPrefs.GetInt("Ball4") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"7");
			PlayerPrefs.SetInt("Acheivement7",1);
		}
		else if(PlayerPrefs.GetInt("Acheivement7") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"7");
		}
		break;

		case 8:
		if(PlayerPrefs.GetInt("Acheivement8") == 0
		&& PlayerPrefs.GetInt("Player0") == 1
		&& PlayerPrefs.GetInt("Player1") == 1
		&& PlayerPrefs.GetInt("Player2") == 1
		&& PlayerPrefs.GetInt("Player3") == 1)
		{
			PlayerPrefs.SetInt("Acheivement8",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"8");
		}
		else if(PlayerPrefs.GetInt("Acheivement8") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"8");
		}
		break;
		
		case 9:
		if(PlayerPrefs.GetInt("Acheivement9") == 0 
		&& _i25CombosTask >=_iCombosTask2)
		{
			PlayerPrefs.SetInt("Acheivement9",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"9");
		}
		else if(PlayerPrefs.GetInt("Acheivement9") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"9");
		}
		break;

		case 10:
		if(PlayerPrefs.GetInt("Acheivement10") == 0 && _iContineous15QuickShot >= _iquickshotCombos)
		{
			PlayerPrefs.SetInt("Acheivement10",1);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"10");
		}
		else if(PlayerPrefs.GetInt("Acheivement10") == 1)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement,"10");
		}
		break;
		}
	}
}
