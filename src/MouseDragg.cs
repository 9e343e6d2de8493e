/*
 * Keeps one swipe particle under the mouse. A press spawns a new copy of _SwipeParticle, replacing
 * any earlier copy, and while the button is held the copy follows the pointer. Screen positions
 * become world points 10 units along a ray from _CameraToRenderParticle.
 */
using UnityEngine;

public class MouseDragg : MonoBehaviour
{
    private Vector3 mV3MousePosition = new Vector3(HelperValue.FLOAT_VALUE_ZERO, HelperValue.FLOAT_VALUE_ZERO, HelperValue.FLOAT_VALUE_ZERO);
    private Ray mTouchCastingRay = new Ray();
    private Vector3 mV3TouchPositionInWorld = new Vector3(HelperValue.FLOAT_VALUE_ZERO, HelperValue.FLOAT_VALUE_ZERO, HelperValue.FLOAT_VALUE_ZERO);
    public Camera _CameraToRenderParticle;
    public GameObject _SwipeParticle;
    private GameObject mSwipeObjRef;
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mV3MousePosition = Input.mousePosition;
            mTouchCastingRay = _CameraToRenderParticle.ScreenPointToRay(mV3MousePosition);
            // The fixed 10-unit distance means the particle moves at a set depth from the camera,
            // whatever lies in the scene.
            mV3TouchPositionInWorld = mTouchCastingRay.GetPoint(10f);

            if (mSwipeObjRef != null)
            {
                Destroy(mSwipeObjRef);
            }

            mSwipeObjRef = Instantiate(_SwipeParticle);
            mSwipeObjRef.transform.position = mV3TouchPositionInWorld;
        }
        else if (Input.GetMouseButton(0))
        {
            mV3MousePosition = Input.mousePosition;
            mTouchCastingRay = _CameraToRenderParticle.ScreenPointToRay(mV3MousePosition);
            mV3TouchPositionInWorld = mTouchCastingRay.GetPoint(10f);
            // Unity reports a destroyed object as null, so a copy removed elsewhere is skipped
            // rather than moved.
            if (mSwipeObjRef != null)
            {
				mSwipeObjRef.transform.position = mV3TouchPositionInWorld;
            }
        }
    }
}
