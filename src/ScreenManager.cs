/*
 * Keeps a list of open screen managers, each created from a prefab looked up by name. Loading a
 * name that is not yet open instantiates the prefab under this object, initialises it with the
 * event system and camera, and records it. Removal destroys the manager and drops it from the
 * list. The three-argument removal first lets the current screen run its exit. Once its callback
 * fires, it removes that screen and loads the next. If the current screen is not open, it loads
 * the next one at once. Lookups compare GameObject names.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ScreenManager : MonoBehaviour {

    public EventSystem            _EventSystem;             //Assign the Main Event System
    public Camera                 _Camera;
    public CanvasGroup            _LoadedScreenCanvasGroup;
    public GameObject[]           _GUIItmManagerPrefabs = new GameObject[0];
    /// <summary>
    /// Loaded in Start when not empty.
    /// </summary>
    public string                 _DefaultScreen= string.Empty;
    public List<GUIItemsManager>  mCurGUIItemsManagers = new List<GUIItemsManager>();

    void Start () {
	    if( _DefaultScreen!= string.Empty )
             LoadGUIItemManager( _DefaultScreen  );
	}
  
    public void LoadGUIItemManager( string pName ) {
        // Loading a name that is already open does nothing, and so does a name with no matching
        // prefab.
        if( GetGUIItemManagerWithName( pName ) == null )  {
            GameObject tPrefab = GetGUIItemManagerPrefab( pName );
            if( tPrefab != null ) {
                GameObject tItemsManager      = Instantiate(tPrefab);
                // Renaming drops the "(Clone)" suffix that Instantiate adds, so lookups by prefab
                // name find this copy.
                tItemsManager.name            = tPrefab.name;
                tItemsManager.transform.SetParent( this.transform );
                GUIItemsManager tScript       = tItemsManager.GetComponent< GUIItemsManager >();
                // Init runs before the _ScreenManager back-reference below is set.
                tScript.Init( _EventSystem , _Camera );
                mCurGUIItemsManagers.Add( tScript );
                tScript._ScreenManager  = this;
            }
        }
    }

    public void CloseGUIItemManager( string tManagerName ) {

        GUIItemsManager tToFind = GetGUIItemManagerWithName(tManagerName);
            // Drops the manager from the list only; its GameObject is not destroyed.
            if( tToFind != null )
        foreach( GUIItemsManager tCur in mCurGUIItemsManagers ) {
           
            if( tCur == tToFind ) {
                mCurGUIItemsManagers.Remove(tCur);
               
                break;
            }
        }
    }

   

    public GUIItemsManager GetGUIItemManagerWithName( string pName) {
        GUIItemsManager tToReturn = null;
        foreach( GUIItemsManager tCur in mCurGUIItemsManagers ) {
            // The scan does not stop at a match, so with duplicate names the last one wins.
            if( tCur.name == pName ) {
                tToReturn= tCur; 
            }
        }
        return tToReturn;
    }

    GameObject GetGUIItemManagerPrefab( string pName ) {
        GameObject tToReturn = null;
        for( int i = 0; i < _GUIItmManagerPrefabs.Length; i++ ) {
            // The first prefab with a matching name wins.
            if( _GUIItmManagerPrefabs[i].name == pName) {
                tToReturn = _GUIItmManagerPrefabs[i];
                break;
            }
        }
        return tToReturn;
    }

    public virtual void BeforeRemoveGuiItemManager() {
        
    }

    public void RemoveGUIItemManager( string pName) {
       
        // The hook runs even when no manager of that name is open.
        BeforeRemoveGuiItemManager();
        GUIItemsManager toDestroy = null;
        foreach( GUIItemsManager tCur in mCurGUIItemsManagers ) {
            if( tCur.name == pName ) {
                toDestroy   = tCur;
            }
        }

        if( toDestroy != null ) {
            mCurGUIItemsManagers.Remove(toDestroy);
            Destroy(toDestroy.gameObject);
        }
    }

    public void RemoveGUIItemManager(  string CurrentScreen , string NextScreen, ScreenManager mScreenmanager ) {
        GuiItemsManagerExtended toDestroy = null;
        // Casting in the foreach requires every listed manager to be a GuiItemsManagerExtended.
        foreach( GuiItemsManagerExtended tCur in mCurGUIItemsManagers ) {
            if( tCur.name == CurrentScreen ) {
                toDestroy = tCur;
            }
        }
        if( toDestroy != null ) {
            // Removal and the next load wait until BeginExit invokes this callback.
            toDestroy.BeginExit( ()=>cOnExitCallBack(toDestroy, NextScreen,  mScreenmanager)  );
            
        }else{
            COnCallBack(NextScreen, mScreenmanager);
        }
    }

    void cOnExitCallBack(GUIItemsManager tManager,  string NextScreen, ScreenManager curScreenManager  ) {
        // Goes through the manager's own back-reference, which LoadGUIItemManager sets to the
        // ScreenManager that loaded it.
        tManager._ScreenManager.RemoveGUIItemManager(tManager.name);
        // A null next screen only closes the current one.
        if( NextScreen != null) curScreenManager.LoadGUIItemManager(NextScreen);
    }

    void COnCallBack(string NextScreen, ScreenManager curScreenManager) {
        curScreenManager.LoadGUIItemManager(NextScreen);
    }
   
    public void AnimationCompleteCallBack()
    {
       
    }

    public void CloseScreenManager() {

        // Destroys every open manager and empties the list without calling
        // BeforeRemoveGuiItemManager.
        foreach( GUIItemsManager tN in mCurGUIItemsManagers ) {
            Destroy(tN.gameObject);
        }
        mCurGUIItemsManagers.Clear();
  }

    public void SetEnable(bool pEnable) {
        foreach (GUIItemsManager  tManager in mCurGUIItemsManagers ) {
            tManager.SetEnable ( pEnable );
        }
    }

    public List<GUIItemsManager> GetCurrentManagers {
        get {
            // Returns the live list, not a copy, so a caller's changes alter this manager's state.
            return mCurGUIItemsManagers;
        }
    }
}
