/*
 * Scales one item of a scroll list by how near the scroll value is to that item's own slot. Start
 * builds a curve, once, that is 1 everywhere but rises to 1.5 at the centre of the item's slot.
 * OnScrollValue multiplies the starting scale by that curve at the given value.
 */
using UnityEngine;

public class CustomScrollItem : MonoBehaviour {
	
	
    public int    _NumItems;
    public int    _ItemsIndex;
    public AnimationCurve _Curve;
    bool          mbActive      = false;
    Vector3       mStartScale   = new Vector3(1f,1f,1f);
    Vector2       mRange        = new Vector3(0f,1f);
    void Start () { 
	
        if( !mbActive )
        {
            _Curve = new AnimationCurve();

            mbActive = true;
            // Example: 5 items give a step of 0.25; index 2 gets the range 0.375 to 0.625, with
            // the peak at 0.5.
            float tdiff = 1f/(_NumItems-1);
            float tStartPos = (_ItemsIndex * tdiff) - (tdiff/2f);
            mRange.x =  tStartPos;
            mRange.y =  tStartPos + tdiff;
            mStartScale        = transform.localScale;
            _Curve.AddKey(-1f,1f);
            _Curve.AddKey(mRange.x,1f);
            _Curve.AddKey(mRange.y,1f);
            _Curve.AddKey((mRange.x + mRange.y)/2f,1.5f);
            _Curve.AddKey(2f,1f);
            // Rebuilding the keys from time and value alone sets every tangent to zero, so the
            // curve eases flat at each key.
            Keyframe[] keys=new Keyframe[_Curve.keys.Length];
            for (int i=0; i<keys.Length; i++){
                keys[i]=new Keyframe(_Curve.keys[i].time,_Curve.keys[i].value);
            }
            _Curve.keys=keys;
        }
	}

    /// <summary>
    /// Ignored until Start has built the curve.
    /// </summary>
    public void OnScrollValue( float tValue ) {
        if( mbActive  )
            transform.localScale = mStartScale * _Curve.Evaluate(tValue);
    }
}
