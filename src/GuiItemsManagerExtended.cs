/*
 * Removes a named GUI item manager from a screen manager, then loads the next screen by name. With
 * the basic animation flag and a match, the panel's canvas group fades out step by step before
 * removal; without the flag, the panel's own BeginExit callback does the removal. After removal,
 * two chained delays run before the next screen loads: 0.1 s then 0.03 s when AdIndexToShow is 1,
 * and zero otherwise. The pending transition lives in fields, so a new transition started before
 * one finishes overwrites them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorlaDex.CAction;

public class GuiItemsManagerExtended : GUIItemsManager
{
	private GuiItemsManagerExtended tManager;
	private CActionSet mFirstDelaySet, mSecondDelaySet;
	private int adIndexToShowDelay;
	private string NextScreenToDelay = string.Empty;
	private ScreenManager curScreenManagerDelay;
	private int indexToAdDelay = 1;

	public GuiItemsManagerExtended ()
	{
	}

	public void RemoveGUIItemManager (string CurrentScreen, string NextScreen, ScreenManager mScreenmanager, int AdIndexToShow = 0, bool mAnimationBasic = true, int IndexToAd = 0)
	{
  		tManager = null;
		// If several managers share the name, the last match wins. If none matches, tManager stays
		// null and the next screen loads at once.
		foreach (GuiItemsManagerExtended itManager in mScreenmanager.GetCurrentManagers) {
			if (itManager.name == CurrentScreen) {
				tManager = itManager;
			}
		}
  		if (mAnimationBasic && tManager != null) {
			CreateCustomExit (tManager, NextScreen, mScreenmanager, AdIndexToShow, IndexToAd);
		} else {
			if (tManager != null) {
				// Copied to a local so the callback removes this manager even if tManager changes
				// before it fires.
				GuiItemsManagerExtended tExiting = tManager;
				tManager.BeginExit (() => {
					cOnExitCallBack (tExiting, NextScreen, mScreenmanager, AdIndexToShow, IndexToAd);
				});
			} else {
				COnCallBack (NextScreen, mScreenmanager);
			}
		}

	}

	/// <summary>
	/// Works like the overload above, but finds the current panel in mCurrentScreenManager while
	/// loading the next screen into mScreenmanager.
	/// </summary>
	public void RemoveGUIItemManager (string CurrentScreen, string NextScreen, ScreenManager mScreenmanager,
	                                  ScreenManager mCurrentScreenManager, int AdIndexToShow = 0, bool mAnimationBasic = true, int IndexToAd = 0)
	{
		
		tManager = null;
		foreach (GuiItemsManagerExtended itManager in mCurrentScreenManager.GetCurrentManagers) {
			if (itManager.name == CurrentScreen) {
				tManager = itManager;
			}
		}
		if (mAnimationBasic && tManager != null) {
			CreateCustomExit (tManager, NextScreen, mScreenmanager, AdIndexToShow, IndexToAd);
		} else {
			if (tManager != null) {
				GuiItemsManagerExtended tExiting = tManager;
				tManager.BeginExit (() => {
					cOnExitCallBack (tExiting, NextScreen, mScreenmanager, AdIndexToShow, IndexToAd);
				});
			} else {
				COnCallBack (NextScreen, mScreenmanager);
			}
		}
		
	}

	private void cOnExitCallBack (GUIItemsManager ptManager, string pNextScreen, ScreenManager pcurScreenManager,
	                              int pAdIndexToShow, int pIndexToAd)
	{
		// Uses the screen passed in, as a later removal may have moved the tManager field.
		ptManager._ScreenManager.RemoveGUIItemManager (ptManager.name);
		adIndexToShowDelay = pAdIndexToShow;
		indexToAdDelay = pIndexToAd;
		NextScreenToDelay = pNextScreen;
		curScreenManagerDelay = pcurScreenManager;
   		CDelayTime tdelaytime;
		// AdIndexToShow 1 adds 0.1 s before the next step; any other value runs it with zero
		// delay.
		if (adIndexToShowDelay == 1) {
			tdelaytime = CDelayTime.Delay (0.1f);
		} else {
			tdelaytime = CDelayTime.Delay (0);
		}
		// A null next screen ends the transition after removal.
		if (pNextScreen != null) {
			mFirstDelaySet = CActionSet.CreateAndRunWithMainAction (tdelaytime, ExecuteAfterDelay, eActionUpdateMode.Update_FPSIndependant);
		}
	}

	private void ExecuteAfterDelay ()
	{
		CDelayTime tdelaytime;
		// Second delay: 0.03 s for AdIndexToShow 1, else zero, so the total wait is 0.13 s.
		if (adIndexToShowDelay == 1) {
			tdelaytime = CDelayTime.Delay (0.03f);
		} else {
			tdelaytime = CDelayTime.Delay (0);
		}

		mSecondDelaySet = CActionSet.CreateAndRunWithMainAction (tdelaytime, ExecuteSecondDelay, eActionUpdateMode.Update_FPSIndependant);
	}

	private void ExecuteSecondDelay ()
	{
		if (NextScreenToDelay != null) {
			curScreenManagerDelay.LoadGUIItemManager (NextScreenToDelay);
		}
	}

	void COnCallBack (string NextScreen, ScreenManager curScreenManager)
	{
		curScreenManager.LoadGUIItemManager (NextScreen);
	}

	CanvasGroup mFadeCanvasGroup;
	GUIItemsManager mFadeManager;
	string mFadeNextScreen;
	ScreenManager mFadeScreenManager;
	int mFadeAdIndexToShow, mFadeIndexToAd;

	void CreateCustomExit (GUIItemsManager tManager, string NextScreen, ScreenManager curScreenManager, int AdIndexToShow, int IndexToAd)
	{
		// The panel needs a CanvasGroup for the fade.
		mFadeCanvasGroup = tManager.GetComponent<CanvasGroup> ();
		mFadeManager = tManager;
		mFadeNextScreen = NextScreen;
		mFadeScreenManager = curScreenManager;
		mFadeAdIndexToShow = AdIndexToShow;
		mFadeIndexToAd = IndexToAd;
		StartCoroutine ("makeTransparent");
	}

	IEnumerator makeTransparent ()
	{
		// Each step waits for the end of a frame and drops alpha by 0.2, so a fully opaque panel
		// fades out in five frames.
		yield return new WaitForEndOfFrame ();
		mFadeCanvasGroup.alpha = mFadeCanvasGroup.alpha - 0.2f;
		// The step restarts itself by name until alpha is at most 0.05, then removes the panel and
		// loads the next screen.
		if (mFadeCanvasGroup.alpha > 0.05f) {
			StartCoroutine ("makeTransparent");
		} else {
			cOnExitCallBack (mFadeManager,
			                 mFadeNextScreen,
			                 mFadeScreenManager,
			                 mFadeAdIndexToShow, mFadeIndexToAd);
		}
	}
}
