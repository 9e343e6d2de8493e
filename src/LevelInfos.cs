/*
 * Defines the serializable records a level is saved as: player settings, one basket, a list of
 * obstacles and a camera pose, plus the enums that choose whether and how a basket or obstacle
 * moves. The basket, obstacle and player classes each have a copy constructor that copies every
 * field from another instance, or leaves every field at its default when given null. LevelEditor
 * uses the null form to clear a level's entry. Value fields are duplicated, but _Curve is an
 * AnimationCurve reference, so a copy and its source share one curve object.
 */
using UnityEngine;
using System.Collections.Generic;

public enum geObjectType { Static, Dynamic }
/// <summary>
/// A basket set to Firing does not move, because BasketHandler has no case for that value.
/// </summary>
public enum geObjectMovementType { Horizontal, Vertical, Forward, LeftRotation, RightRotaiton, Firing }

[System.Serializable]
public class Level
{
    public PlayerInfo _PlayerInfo;
    public BasketInfo _BasketInfo;
    public List<ObstacleInfo> _liObstacleInfo;
    public CamInfo _liCamInfo;
}

[System.Serializable]
public class CamInfo
{
    public Vector3 _Postion;
    public Quaternion _Rotation;
}

[System.Serializable]
public class BasketInfo
{
    public geObjectType _eObjectType;
    public geObjectMovementType _eObjectMovementType;
    /// <summary>
    /// Base position that the movement offsets are added to; it is set from the transform through
    /// the handler's update toggle.
    /// </summary>
    public Vector3 _fDefaultPos;
    public Vector3 _fDefaultRot;
    public float _fSpeed;
    /// <summary>
    /// Scales the movement: offset = _fDifference times the curve value, so 2 with a curve value of
    /// 0.5 gives 1 unit.
    /// </summary>
    public float _fDifference; 
    public float _fDelay;
    public AnimationCurve _Curve;

    public BasketInfo(BasketInfo pBasketinfo = null)
    {
        if (pBasketinfo != null)
        {
            _eObjectType = pBasketinfo._eObjectType;
            _eObjectMovementType = pBasketinfo._eObjectMovementType;
            _fDefaultPos = pBasketinfo._fDefaultPos;
            _fDefaultRot = pBasketinfo._fDefaultRot;
            _fSpeed = pBasketinfo._fSpeed;
            _fDelay = pBasketinfo._fDelay;
            _fDifference = pBasketinfo._fDifference;
            _Curve = pBasketinfo._Curve;
        }
    }
}

[System.Serializable]
public class ObstacleInfo
{
    public geObjectType _eObjectType;
    public geObjectMovementType _eObjectMovementType;
    public Vector3 _fDefaultPos;
    public Vector3 _fDefaultRot;
    public float _fSpeed;
    public float _fDifference;
    public AnimationCurve _Curve;
    public bool _BoIsFiringObstacle;
    /// <summary>
    /// Decremented once per shot, and ObstacleHandler keeps firing while it is zero or more, so a
    /// value of 2 fires three balls.
    /// </summary>
    public int _IFiringBallsCount;
    public float _FlVelocityToFireObject;
    public float _FlTimeDelayToFire;
    public float _FlProjectionAngle;

    public ObstacleInfo(ObstacleInfo pObstacleInfo = null)
    {
        if (pObstacleInfo != null)
        {
            _eObjectType = pObstacleInfo._eObjectType;
            _eObjectMovementType = pObstacleInfo._eObjectMovementType;
            _fDefaultPos = pObstacleInfo._fDefaultPos;
            _fDefaultRot = pObstacleInfo._fDefaultRot;
            _fSpeed = pObstacleInfo._fSpeed;
            _BoIsFiringObstacle = pObstacleInfo._BoIsFiringObstacle;
            _FlVelocityToFireObject = pObstacleInfo._FlVelocityToFireObject;
            _FlTimeDelayToFire = pObstacleInfo._FlTimeDelayToFire;
            _FlProjectionAngle = pObstacleInfo._FlProjectionAngle;
            _fDifference = pObstacleInfo._fDifference;
            _Curve = pObstacleInfo._Curve;
            _IFiringBallsCount = pObstacleInfo._IFiringBallsCount;
        }
    }
}

[System.Serializable]
public class PlayerInfo
{
    public int _iArcRadius;

    public int _iPosNumber;

    public PlayerInfo(PlayerInfo pPlayerinfo = null)
    {
        if (pPlayerinfo != null)
        {
            _iArcRadius = pPlayerinfo._iArcRadius;
            _iPosNumber = pPlayerinfo._iPosNumber;
        }
    }
}
