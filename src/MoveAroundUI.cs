/*
 * Moves this object through the local positions of a list of target objects, one after another.
 * Start copies those positions and, if self-starting, calls Animate, which snaps to the first
 * target and restarts the movement coroutine. Each frame the coroutine steps toward the current
 * target at a speed read from _SpeedCurve. On arrival MoveToNextTarget picks the next index for
 * ping-pong, loop or one-way mode and sets how fast the curve's time advances on the new leg.
 */
using UnityEngine;
using System.Collections;

public class MoveAroundUI : ActionScript {

    public GameObject[] _TargetPoints;
    public AnimationCurve _SpeedCurve = new AnimationCurve();
    public bool      _LookAtTarget;
    public bool      _SelfStart = true;
    public bool      _Loop;
    public bool      _PingPong;
  
    /// <summary>
    /// Copied once in Start, so later moves of the target objects are not followed.
    /// </summary>
    private Vector3[] mV3_TargetPostions;
    private int mICount;
    private Transform mTOwnTransform;
    private int mIDir = 1;
    private float mfValue;
    private float mfSpeed;
    /// <summary>
    /// Set in MoveToNextTarget; because Animate snaps onto the first target, the coroutine's first
    /// frame calls MoveToNextTarget before any movement uses this.
    /// </summary>
    private float mfMultiplier = 0f;

	void Start () {
        mTOwnTransform = gameObject.transform;
        mV3_TargetPostions = new Vector3[ _TargetPoints.Length];
        for( int i = 0; i < _TargetPoints.Length; i++ ) {
            mV3_TargetPostions[i] = _TargetPoints[i].transform.localPosition;
        }
        if( _SelfStart ) {
            Animate();
        }
	}
	

    public override void Animate() {
       mICount = 0;
        // Needs at least one target. Sitting exactly on target 0 makes the first frame count it as
        // reached and head for the next one.
        mTOwnTransform.localPosition =  mV3_TargetPostions[ mICount ];
        StopCoroutine("StartAnimation_Movment");
        StartCoroutine("StartAnimation_Movment");
    }

    public override void StopAnimating() {
       StopCoroutine("StartAnimation_Movment");
    }

    IEnumerator StartAnimation_Movment() {
         while(true) {
             if( mTOwnTransform.localPosition!= mV3_TargetPostions[ mICount ] ) {
                // Curve time grows by 1/leg length per frame, not by elapsed time; e.g. a 200-unit
                // leg reaches curve time 1 after 200 frames.
                mfValue += mfMultiplier;
                mfSpeed = _SpeedCurve.Evaluate(mfValue);
                 // MoveTowards never overshoots, so the exact equality test above is eventually
                 // met.
                 mTOwnTransform.localPosition = Vector3.MoveTowards( mTOwnTransform.localPosition, mV3_TargetPostions[ mICount ], Time.deltaTime * mfSpeed );
            }else {
                MoveToNextTarget();
            }
            yield return null;
         }
     }

    void MoveToNextTarget() {
        mICount+= mIDir;
        mfValue = 0f;
        if( _PingPong ) {
            // With 3 targets: 0 to 1 to 2, then index 3 clamps to 2, which is already reached, so
            // the next frame steps back to 1 and then 0, where the direction flips again.
            if( mICount >=  _TargetPoints.Length ) { //Gone Last Way
                mIDir = -1;
                mICount = _TargetPoints.Length - 1;
                OnOneCycleComplete();
            }else if( mICount <= 0 ) {// Come back to Start
                mIDir = 1;
                mICount = 0;
                OnOneCycleComplete();
            }
        }else  if( _Loop ) {
            if( mICount >=  _TargetPoints.Length ) {
                mICount = 0;
                OnOneCycleComplete();
            }
        }else {
            // Without loop or ping-pong, the coroutine stops after reaching the last point.
            if( mICount >=  _TargetPoints.Length ) {
                mICount = _TargetPoints.Length - 1;
                OnOneCycleComplete();
                // Stopping by name from inside the coroutine still lets the rest of this method
                // run; the coroutine ends at its next yield.
                StopAnimating(); 
            }
        }
        
        if( _LookAtTarget ) {
            Vector3 dir = mV3_TargetPostions[ mICount ] - mTOwnTransform.localPosition;
            // Turns the object so its X axis points from the current position toward the new
            // target.
            transform.right = dir;
        }
        // Local positions, as the targets are. A zero length (a target equal to the position) is
        // never used: the next frame moves straight on to the following target.
        mfMultiplier = 1f/Vector3.Distance(mV3_TargetPostions[ mICount ] ,mTOwnTransform.localPosition ) ;
    }
    /// <summary>
    /// Called at each cycle end in every mode; it does nothing here.
    /// </summary>
    void OnOneCycleComplete() {
    }
}
