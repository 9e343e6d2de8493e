/*
 * Drives one transform property from three AnimationCurves over time. Start can capture the
 * starting position, rotation and scale, then calls Animate if self-starting. Animate restarts the
 * coroutine chosen by _ModifyProperty. Each frame that coroutine advances a time value scaled by
 * the global multiplier, evaluates the X, Y and Z curves at that time and writes the result.
 * Position and scale are offsets from the captured values, while rotation is set absolutely.
 * StopAnimating and OnDisable stop the coroutine and reset the time.
 */
using UnityEngine;
using System.Collections;

public enum eProperty { Position, Rotation, Scale }

public class AnimationWithCurves : ActionScript {

    /// <summary>
    /// Read by both Animate and StopAnimating to pick a coroutine by name, so a stop only reaches
    /// the running coroutine if this value has not changed since it started.
    /// </summary>
    public eProperty _ModifyProperty;
    public bool      _SelfStart            = true;
    /// <summary>
    /// When false the initial vectors stay zero, so position and scale curves give absolute values
    /// rather than offsets.
    /// </summary>
    public bool      _ConsiderInialValues  = true;

    /// <summary>
    /// Evaluated with elapsed, time-scaled seconds as the time axis; all three curves must be
    /// assigned before any coroutine runs.
    /// </summary>
    public AnimationCurve _Xcurve;
    public AnimationCurve _Ycurve;
    public AnimationCurve _Zcurve;

    protected Transform   mT_Transform;
    protected Vector3     mTargetVector   = new Vector3(0f,0f,0f);
    protected Vector3     mTargetRot      = new Vector3(0f,0f,0f);
   
    protected Vector3     mInitialPos     = new Vector3(0f,0f,0f);
    protected Vector3     mInitialRot     = new Vector3(0f,0f,0f);
    protected Vector3     mInitialScale   = new Vector3(0f,0f,0f);

    /// <summary>
    /// Elapsed animation time, reset to zero on Animate, at coroutine start and on stop.
    /// </summary>
    protected float       mfValue;
    void Start () 
    {
        mT_Transform = transform;
        // Captured only here, not in Animate, so every later Animate still offsets from the state
        // at Start.
        if( _ConsiderInialValues )
        {
         mInitialPos      = transform.position; 
         mInitialRot      = transform.eulerAngles;
         mInitialScale    = transform.localScale; 
        }  
        if( _SelfStart )
        {
            Animate();		
        }
	}

    public override void Animate() {
      
        mfValue = 0f;
        switch(_ModifyProperty)
        {
            case eProperty.Position:
            {
           
                // Stopping by name before starting keeps repeated Animate calls from leaving two
                // coroutines writing the same property.
                StopCoroutine("StartAnimation_Position");
                StartCoroutine("StartAnimation_Position");
                break;
            }
            case eProperty.Rotation:
            {
                StopCoroutine("StartAnimation_Rotation");
                StartCoroutine("StartAnimation_Rotation");
                break;
            }
            case eProperty.Scale:
            {
                StopCoroutine("StartAnimation_Scale");
                StartCoroutine("StartAnimation_Scale");
                break;
            }
        }
    }

    public override void StopAnimating() {
        switch(_ModifyProperty)
        {
    
               case eProperty.Position:
            {
                StopCoroutine("StartAnimation_Position");
              
                break;
            }
            case eProperty.Rotation:
            {
                StopCoroutine("StartAnimation_Rotation");
               
                break;
            }
            case eProperty.Scale:
            {
                StopCoroutine("StartAnimation_Scale");
                 
                break;
            }
        }
        mfValue = 0f;
    }
  

    IEnumerator StartAnimation_Scale()   { 
        mfValue = 0f;
        while(true)
        {
            // The yield comes before the first step, so the first write happens next frame with
            // time already one delta in, e.g. about 0.016 at 60 fps and time scale 1.
            yield return null;
                mfValue     += Time.deltaTime   * AnimationStateController._TimeScale;
                mTargetVector.x = _Xcurve.Evaluate(mfValue); 
                mTargetVector.y = _Ycurve.Evaluate(mfValue);
                mTargetVector.z = _Zcurve.Evaluate( mfValue);
                // Example: initial scale (1,1,1) with every curve giving 0.5 at this time yields
                // scale (1.5,1.5,1.5).
                mT_Transform.localScale = mInitialScale + mTargetVector;
        }
    }

    IEnumerator StartAnimation_Position()   { 
        mfValue = 0f;
        while(true)
        {
            yield return null;
                mfValue     += Time.deltaTime   * AnimationStateController._TimeScale;

                mTargetVector.x = _Xcurve.Evaluate(mfValue); 
                mTargetVector.y = _Ycurve.Evaluate(mfValue);
                mTargetVector.z = _Zcurve.Evaluate( mfValue);
                mT_Transform.position = mInitialPos + mTargetVector;
        }
    }

    IEnumerator StartAnimation_Rotation()   { 
        mfValue = 0f;
        while(true)
        {
            yield return null;
                mfValue     += Time.deltaTime   * AnimationStateController._TimeScale;
                mTargetVector.x = _Xcurve.Evaluate(mfValue); 
                mTargetVector.y = _Ycurve.Evaluate(mfValue);
                mTargetVector.z = _Zcurve.Evaluate( mfValue);
                // Rotation ignores mInitialRot, so the curves must hold absolute Euler angles.
                mT_Transform.eulerAngles = mTargetVector;
			
        }
    }

    /// <summary>
    /// Stops the coroutine and resets the time; nothing here restarts it when the component is
    /// enabled again.
    /// </summary>
    void OnDisable() {
        StopAnimating();
    }
}
