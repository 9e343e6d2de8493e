/*
 * Moves or swings a basket on each play-mode frame using the settings in its BasketInfo, after an
 * optional start delay. In edit mode as well as play mode, ticking bUpdateValues captures the
 * current position as the default position that all motion is offset from. A dynamic basket either
 * slides along a world axis by _fDifference times the curve value sampled at Time.time * _fSpeed,
 * or yaws up to 30 degrees either way. A static basket stays put. LevelEditor copies BasketInfo
 * into and out of this component when it saves and loads levels.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BasketHandler : MonoBehaviour
{
    public BasketInfo _BasketInfo;
    public bool bUpdateValues;
    private Transform mtMyTransform;

    private float mdelay;

    void Awake()
    {
        mtMyTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (bUpdateValues)
        {
            // Only the position is captured here; the rotation cases read _fDefaultRot, which this
            // step leaves unchanged.
            _BasketInfo._fDefaultPos = mtMyTransform.position;
            bUpdateValues = false;
        }

        if (!Application.isPlaying)
        {
            return;
        }

        // The delay drops by a fixed 0.05 per frame, not per second, so at 60 frames per second a
        // delay of 3 lasts 60 frames, about one second. After that the motion samples Time.time,
        // so it does not start from the curve's beginning.
        if (_BasketInfo._fDelay > HelperValue.FLOAT_VALUE_ZERO)
        {
            _BasketInfo._fDelay -= 0.05f;
        }
        else
        {
            switch (_BasketInfo._eObjectType)
            {
                case geObjectType.Static:
                    break;

                case geObjectType.Dynamic:
                    switch (_BasketInfo._eObjectMovementType)
                    {
                        case geObjectMovementType.Horizontal:
                            mtMyTransform.position = _BasketInfo._fDefaultPos + Vector3.right * _BasketInfo._fDifference * _BasketInfo._Curve.Evaluate(Time.time * _BasketInfo._fSpeed);
                            break;

                        case geObjectMovementType.Vertical:
                            mtMyTransform.position = _BasketInfo._fDefaultPos + Vector3.up * _BasketInfo._fDifference * _BasketInfo._Curve.Evaluate(Time.time * _BasketInfo._fSpeed);
                            break;

                        case geObjectMovementType.Forward:
                            mtMyTransform.position = _BasketInfo._fDefaultPos + Vector3.forward * _BasketInfo._fDifference * _BasketInfo._Curve.Evaluate(Time.time * _BasketInfo._fSpeed);
                            break;

                        case geObjectMovementType.LeftRotation:
                            // Only yaw follows the curve; X and Z come from _fDefaultRot, and the
                            // stored Y is not used. A curve value of 0.5 gives a yaw of 15
                            // degrees, or -15 for the right rotation.
                            mtMyTransform.rotation = Quaternion.Euler(_BasketInfo._fDefaultRot.x, 30f * _BasketInfo._Curve.Evaluate(Time.time * _BasketInfo._fSpeed), _BasketInfo._fDefaultRot.z);
                            break;

                        case geObjectMovementType.RightRotaiton:
                            mtMyTransform.rotation = Quaternion.Euler(_BasketInfo._fDefaultRot.x, -30f * _BasketInfo._Curve.Evaluate(Time.time * _BasketInfo._fSpeed), _BasketInfo._fDefaultRot.z);
                            break;
                    }
                    break;
            }
        }
    }
}
