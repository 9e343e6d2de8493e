/*
 * Drives one obstacle from its ObstacleInfo. Edit-time toggles store or restore its default pose,
 * and in play mode a dynamic obstacle slides along its own axes by a curve, spins around its
 * default position, or fires balls on a timer. LevelEditor saves this info and spawns obstacle
 * prefabs with copies of it, so the default position also serves as the saved placement. A
 * collision with an object named "FlickedObject" restarts the block particle and plays the block
 * sound.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ObstacleHandler : MonoBehaviour
{
    public ObstacleInfo _ObstacleInfo;

    public GameObject _GoBlockParticle;
    public bool _bUpdateDefaultValues;
    public bool _bUpdateObstacleWithValue;

    //temp V3 for vector calculation
    private Vector3 mV3temp;
    //temp v3 for vector calculation .
    private Vector3 mV3vect;
    //world forward direction of platform
    private Vector3 mV3FlickFwdDir;
    private Vector3 mV3Mul;

    private Quaternion mQPlayerRotation;
    private float mftime;
    private Transform mTrMyTransform;

    void Awake()
    {
        mTrMyTransform = transform;

        // Countdown to the next shot; it starts at the full delay, so the first ball waits out the
        // delay just like later ones.
        mftime = _ObstacleInfo._FlTimeDelayToFire;

        mV3FlickFwdDir = mTrMyTransform.forward;
    }

    // Use this for initialization
    void Start()
    {
        // Overwrites any rotation the obstacle had with the controller's local rotation; since the
        // sliding cases move along the obstacle's own right, up and forward, this sets their
        // directions.
        gameObject.transform.localRotation = ObjectCollection.instance._TrController.localRotation;
        mV3Mul = Vector3.up * 1f + Vector3.right;
        mV3vect =  Quaternion.AngleAxis(0f, mV3Mul) * mV3FlickFwdDir.normalized;
        mV3vect.y += mV3vect.x / 2f;

        mV3FlickFwdDir = mV3FlickFwdDir.normalized;

    }

    // Update is called once per frame
    void Update()
    {
        if (_bUpdateDefaultValues)
        {
            _bUpdateDefaultValues = false;

            // Captures the current pose so that later motion and saves use it as the base.
            _ObstacleInfo._fDefaultPos = mTrMyTransform.position;

            _ObstacleInfo._fDefaultRot = mTrMyTransform.rotation.eulerAngles;
        }

        if (_bUpdateObstacleWithValue)
        {
            _bUpdateObstacleWithValue = false;

            // Only the position is restored; the rotation stays as it is.
            mTrMyTransform.position = _ObstacleInfo._fDefaultPos;
        }

        if (!Application.isPlaying)
        {
            return;
        }

        switch (_ObstacleInfo._eObjectType)
        {
            case geObjectType.Static:
                break;

            case geObjectType.Dynamic:
                switch (_ObstacleInfo._eObjectMovementType)
                {
                    case geObjectMovementType.Horizontal:

                        // Unlike the basket, this moves along the obstacle's own axes, so a
                        // rotated obstacle slides along its rotated right. With _fDifference 2 and
                        // a curve value of -0.5, it sits 1 unit to its own left of the default
                        // position.
                        mTrMyTransform.position = _ObstacleInfo._fDefaultPos + mTrMyTransform.right * _ObstacleInfo._fDifference * _ObstacleInfo._Curve.Evaluate(Time.time * _ObstacleInfo._fSpeed);
                        break;

                    case geObjectMovementType.Vertical:
                        mTrMyTransform.position = _ObstacleInfo._fDefaultPos + mTrMyTransform.up * _ObstacleInfo._fDifference * _ObstacleInfo._Curve.Evaluate(Time.time * _ObstacleInfo._fSpeed);
                        break;

                    case geObjectMovementType.Forward:
                        mTrMyTransform.position = _ObstacleInfo._fDefaultPos + mTrMyTransform.forward * _ObstacleInfo._fDifference * _ObstacleInfo._Curve.Evaluate(Time.time * _ObstacleInfo._fSpeed);
                        break;

                    case geObjectMovementType.LeftRotation:
                        // Turns 30 degrees per second about world X through its default
                        // position. RightRotaiton uses the opposite axis.
                        mTrMyTransform.RotateAround(_ObstacleInfo._fDefaultPos, Vector3.right, 30f * Time.deltaTime);
                        break;

                    case geObjectMovementType.RightRotaiton:
                        mTrMyTransform.RotateAround(_ObstacleInfo._fDefaultPos, Vector3.left, 30f * Time.deltaTime);
                        break;

                    case geObjectMovementType.Firing:
                        if (_ObstacleInfo._BoIsFiringObstacle)
                        {
                            // The test allows a count of zero, so even 0 fires one ball before the
                            // count goes negative and the component disables itself.
                            if (_ObstacleInfo._IFiringBallsCount >= 0)
                            {
                                if (mftime <= HelperValue.FLOAT_VALUE_ZERO)
                                {
                                    _ObstacleInfo._IFiringBallsCount--;

                                    // The timer resets on the frame that fires and that frame
                                    // subtracts nothing, so shots come _FlTimeDelayToFire seconds
                                    // apart plus about one frame.
                                    mftime = _ObstacleInfo._FlTimeDelayToFire;

                                    GameObject _GoBall = Instantiate(BBGameManager.sInstance._GoBallFiring, mTrMyTransform.position, Quaternion.identity);

                                    _GoBall.GetComponent<Rigidbody>().useGravity = true;
                                    _GoBall.GetComponent<Rigidbody>().isKinematic = false;
                                    // The ball leaves along the obstacle's forward direction at
                                    // _FlVelocityToFireObject and then falls under gravity.
                                    _GoBall.GetComponent<Rigidbody>().velocity = mTrMyTransform.forward * _ObstacleInfo._FlVelocityToFireObject;
                                }
                                else
                                {
                                    mftime -= Time.deltaTime;
                                }
                            }
                            else
                            {
                                // Disabling stops Update entirely, including the edit-time toggles
                                // above.
                                this.enabled = false;
                            }
                        }
                        break;
                }
                break;
        }

    }

    void OnCollisionEnter(Collision pCollisionObject)
    {
        // The match uses the exact name string, so the colliding object must be named exactly
        // "FlickedObject".
        if (pCollisionObject.transform.name == "FlickedObject")
        {
            // Switching the particle off and then on restarts it even if it was already active.
            _GoBlockParticle.SetActive(false);
            SoundHandler.instance.PlayOneShotClip(ePlayClip.HandBlock);
            _GoBlockParticle.SetActive(true);
        }
    }
}
