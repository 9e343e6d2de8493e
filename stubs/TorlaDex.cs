// Stand-in for the TorlaDex delayed-action library (TorlaDex.CAction): CActionSet runs one
// CDelayTime on a hidden runner object, counting down with Time.deltaTime, then calls back once.
// TorlaDex.CEvent, GameBase and GameBase.Sound are only named in using lines; each holds an
// internal placeholder because a namespace with no type does not reach another assembly.
using System;
using UnityEngine;

namespace TorlaDex.CAction
{
    public enum eActionUpdateMode { Update_FPSIndependant }

    public class CDelayTime
    {
        public float mSeconds;

        public static CDelayTime Delay(float seconds)
        {
            CDelayTime tDelay = new CDelayTime();
            tDelay.mSeconds = seconds;
            return tDelay;
        }
    }

    public class CActionSet : MonoBehaviour
    {
        float mTimeLeft;
        Action mOnDone;

        public static CActionSet CreateAndRunWithMainAction(CDelayTime delay, Action onDone, eActionUpdateMode mode)
        {
            GameObject tRunner = new GameObject("CActionSet");
            tRunner.hideFlags = HideFlags.HideInHierarchy;
            CActionSet tSet = tRunner.AddComponent<CActionSet>();
            tSet.mTimeLeft = delay.mSeconds;
            tSet.mOnDone = onDone;
            return tSet;
        }

        void Update()
        {
            mTimeLeft -= Time.deltaTime;
            if (mTimeLeft > 0f || mOnDone == null) return;
            Action tOnDone = mOnDone;
            mOnDone = null;
            Destroy(gameObject);
            tOnDone();
        }
    }
}

namespace TorlaDex.CEvent { internal static class NamespaceAnchor { } }
namespace GameBase { internal static class NamespaceAnchor { } }
namespace GameBase.Sound { internal static class NamespaceAnchor { } }
