/*
 * Shared time multiplier read each frame by the curve animations; 1 keeps normal speed.
 */
using UnityEngine;

public enum eAnimationState { }

public static class AnimationStateController {
    public static eAnimationState _eState;
    public static float _TimeScale = 1f;
}
