using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// One screen: owns the GUIItems under it, plays its GUIAnimators on entry and exit and turns the
/// back key into OnBackButtonPressed.
/// </summary>
public class GUIItemsManager : MonoBehaviour {

    // Per step: a popup's exit must end within the 0.3 s the game leaves it (TimeOut closes after
    // 1 s, Gameplay goes 1.3 s after TimeOut opens).
    const float                 STATE_TIME = 0.1f;

    public ScreenManager        _ScreenManager;
    public bool                 _IsButtonInteractable;
    protected bool              mbAnimating;
    GUIItem[]                   mItems = new GUIItem[0];

    public void Init( EventSystem pEventSystem, Camera pCamera ) {
        foreach( GUIItem tItem in GetComponentsInChildren< GUIItem >( true ) ) {
            tItem._GuiItemsManager = this;
        }
        // The items awake now are the ones SetEnable reaches, also after they are hidden.
        mItems = GetComponentsInChildren< GUIItem >();
        _IsButtonInteractable = true;
    }

    public void SetEnable( bool pEnable ) {
        _IsButtonInteractable = pEnable;
        foreach( GUIItem tItem in mItems ) {
            tItem.SetEnable( pEnable );
        }
    }

    public void BeginEntry( Action pCallBack = null ) {
        StartCoroutine( PlayAnimators( true, pCallBack ) );
    }

    public void BeginExit( Action pCallBack ) {
        StartCoroutine( PlayAnimators( false, pCallBack ) );
    }

    IEnumerator PlayAnimators( bool pEntry, Action pCallBack ) {
        mbAnimating = true;
        GUIAnimator[] tAnimators = GetComponentsInChildren< GUIAnimator >( true );
        int tSteps = 0;
        foreach( GUIAnimator tAnimator in tAnimators ) {
            tSteps = Mathf.Max( tSteps, tAnimator._GUIAnimationState.Length - 1 );
        }
        Pose( tAnimators, pEntry, 0, 0f );
        yield return null;
        for( int tStep = 0; tStep < tSteps; tStep++ ) {
            for( float tTime = Time.deltaTime; tTime < STATE_TIME; tTime += Time.deltaTime ) {
                Pose( tAnimators, pEntry, tStep, tTime / STATE_TIME );
                yield return null;
            }
            Pose( tAnimators, pEntry, tStep, 1f );
        }
        mbAnimating = false;
        if( pCallBack != null ) {
            pCallBack();
        }
    }

    // Entry goes from the first state to the last, exit from the last to the first; an animator
    // with fewer states holds its end state.
    void Pose( GUIAnimator[] pAnimators, bool pEntry, int pStep, float pT ) {
        foreach( GUIAnimator tAnimator in pAnimators ) {
            if( tAnimator == null || tAnimator._GUIAnimationState.Length == 0 ) continue;
            int tLast = tAnimator._GUIAnimationState.Length - 1;
            int tFrom = Mathf.Min( pStep, tLast );
            int tTo = Mathf.Min( pStep + 1, tLast );
            if( !pEntry ) {
                tFrom = tLast - tFrom;
                tTo = tLast - tTo;
            }
            tAnimator.Apply( tAnimator._GUIAnimationState[tFrom], tAnimator._GUIAnimationState[tTo], pT );
        }
    }

    public virtual void OnSelectedEvent( GUIItem pItem ) {
    }

    public virtual void OnBackButtonPressed() {
    }

    void Update() {
        if( Input.GetKeyDown( KeyCode.Escape ) ) {
            OnBackButtonPressed();
        }
    }
}
