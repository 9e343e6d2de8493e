/*
 * Animates a UI element's transform or Image from AnimationCurves, driven by flags polled in
 * Update rather than by a coroutine. Start caches the transform, RectTransform and any Image and,
 * if self-starting, calls Animate at once or after a delay. Animate caches these again and can
 * capture the starting position, rotation, scale, color, fill and alpha. It then resets the time
 * and raises the animating flag. While that flag is up, Update advances the time by the global
 * multiplier and writes the property chosen by _ModifyProperty. StopAnimating lowers the flag
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public enum eProperty_UI { Position, Rotation, Scale, color, Alpha, FillAmount }
public enum ePlayingStates { Play }

public class AnimationWithCurves_UI : ActionScript {

    public eProperty_UI _ModifyProperty;
    public ePlayingStates   _eplaystate;
    [SerializeField] private bool _IsIntialDelayRequired;
    /// <summary>
    /// Delay in whole seconds before the self-start, handed to WaitForSeconds as a float.
    /// </summary>
    [SerializeField] private int _DelayValue;

    public bool      _SelfStart            = true;
    public bool      _ConsiderInialValues  = true;

    public AnimationCurve _Xcurve;
    public AnimationCurve _Ycurve;
    public AnimationCurve _Zcurve;

    protected Transform       mT_Transform;
    protected RectTransform   mRT_RectTransform;

    protected Vector3         mTargetVector         = Vector3.zero;
    protected Color           mTargetColor          = new Color(1f,1f,1f,1f);
   
    protected Vector3         mInitialPos           = Vector3.zero;
    protected Vector3         mInitialRot           = Vector3.zero;
    protected Vector3         mInitialScale         = Vector3.zero;
    protected Color           mInitialColor         = new Color(1f,1f,1f,1f);

    protected float           mfValue;
    protected float           mInitialFillValue;
    protected float           mInitialAlpha;

    private Image             mImage;
    /// <summary>
    /// Update writes a property only while this is true.
    /// </summary>
    private bool              mbIsAnimating;
    private bool              mbISAnimationStop;

    void Start () 
    {
        _eplaystate = ePlayingStates.Play;
        mT_Transform = transform;
        // Needed by the Position case, which writes anchoredPosition3D.
        mRT_RectTransform = mT_Transform.GetComponent<RectTransform>();
        // The Alpha, color and FillAmount cases write to this Image, so they need one on the same
        // object.
        if( mT_Transform.GetComponent<Image>() != null )
            {
                mImage = mT_Transform.GetComponent<Image>();
               
            }
        if(_SelfStart)
        {
            // The delayed path defers Animate, so starting values are captured after the delay,
            // not at Start.
            if(_IsIntialDelayRequired)
                StartCoroutine(StartAnimationAfterSomeTime(_DelayValue));
            else
                Animate();		
        }
	}

    private  IEnumerator StartAnimationAfterSomeTime(float mtime)
    {
        
        yield return new WaitForSeconds(mtime);
        Animate();
    }

    void Update()
    {
        // Idle frames hold the time at zero and clear _SelfStart; Start has already read
        // _SelfStart, so clearing it only affects later reads.
        if( !mbIsAnimating )
        {
            mfValue = 0f;
            _SelfStart = false;
            return ;
        }else
        {
            if( mbIsAnimating ) { 
                // Set by StopAnimating and cleared by the next Animate.
                if( mbISAnimationStop )
                    return;
                   // Time advances before evaluation, so the first written value is at one frame's
                   // delta, not at zero.
                   mfValue     += Time.deltaTime   * AnimationStateController._TimeScale;
                
   
                        switch( _ModifyProperty)
                        {
                            case eProperty_UI.Scale:
                            {
                                mTargetVector.x = _Xcurve.Evaluate(mfValue); 
                                mTargetVector.y = _Ycurve.Evaluate(mfValue);
                                mTargetVector.z = _Zcurve.Evaluate( mfValue);
                                mT_Transform.localScale = mInitialScale + mTargetVector;
                                break;
                            }

                            case eProperty_UI.Position: 
                            {
                                mTargetVector.x = _Xcurve.Evaluate(mfValue); 
                                mTargetVector.y = _Ycurve.Evaluate(mfValue);
                                mTargetVector.z = _Zcurve.Evaluate( mfValue);
                                // Works in anchored UI space, so offsets are relative to the
                                // anchors, not to the world position.
                                mRT_RectTransform.anchoredPosition3D = mInitialPos + mTargetVector;
                                break;
                            }

                            case eProperty_UI.Rotation: 
                            {
                                mTargetVector.x = _Xcurve.Evaluate(mfValue); 
                                mTargetVector.y = _Ycurve.Evaluate(mfValue);
                                mTargetVector.z = _Zcurve.Evaluate( mfValue);
                                // Rotation ignores mInitialRot, so the curves give absolute Euler
                                // angles.
                                mT_Transform.eulerAngles = mTargetVector;
                                break;
                            }

                            case eProperty_UI.Alpha: 
                           {
                               // Reads the current color every frame and replaces only its alpha
                               // with the X curve; the Y and Z curves play no part here.
                               mTargetColor = mImage.color;
                               mTargetColor.a = _Xcurve.Evaluate( mfValue );
                               mImage.color = mTargetColor;
                               break;
                           }

                            case eProperty_UI.color: 
                            {
                                // RGB comes from the three curves as absolute values and alpha
                                // from the captured color; with _ConsiderInialValues false that
                                // alpha stays at the default 1.
                                mTargetColor.r = _Xcurve.Evaluate( mfValue );
                                mTargetColor.g = _Ycurve.Evaluate( mfValue );
                                mTargetColor.b = _Zcurve.Evaluate( mfValue );
                                mTargetColor.a = mInitialColor.a;
                                mImage.color = mTargetColor;
                                break;
                            }

                            case eProperty_UI.FillAmount: 
                            {
                                // Example: captured fill 0.2 plus a curve value of 0.3 gives 0.5;
                                // Image clamps fillAmount to the 0 to 1 range.
                                mImage.fillAmount = mInitialFillValue + _Xcurve.Evaluate(mfValue); 
                                  break;
                            }
                        }
            }
        }
    }

    public override void Animate() {
        // Components are looked up again so Animate also works when called before Start.
        mT_Transform = transform;
        mRT_RectTransform = mT_Transform.GetComponent<RectTransform>();
        if( mT_Transform.GetComponent<Image>() != null )
            {
                mImage = mT_Transform.GetComponent<Image>();
               
            }
      
        // Captured on every Animate, so a restart offsets from wherever the previous run left the
        // element.
        if( _ConsiderInialValues )
        {
            mInitialPos      = mRT_RectTransform.anchoredPosition3D; 
            mInitialRot      = transform.eulerAngles;
            mInitialScale    = transform.localScale;

            
            if( mImage != null) {

                mInitialColor = mImage.color;
                mInitialFillValue = mImage.fillAmount;
                mInitialAlpha = mImage.color.a;
            }
        }  
        mfValue = 0f;
        mbIsAnimating = true;
        mbISAnimationStop = false;
    }

    /// <summary>
    /// Update stops writing once both flags are set, which leaves the property at its last animated
    /// value.
    /// </summary>
    public override void StopAnimating() {
       
        mbIsAnimating       = false;
        mbISAnimationStop   = true;
        mfValue = 0f;
    }

    void OnDisable() {
        StopAnimating();
    }
}
