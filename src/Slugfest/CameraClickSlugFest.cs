/*
 * Runs a repeating grow-and-reset cycle on scale. An object waits _fTimeForActive seconds, grows
 * by _fspeed on every axis each frame for _fTimeForDeactive seconds, then snaps to zero scale and
 * starts over. CameraClickSlugFest applies this cycle to its own transform; CameraParticlesParent
 * applies it to each entry of a serializable array, each entry with its own timer and settings.
 */
using UnityEngine;

namespace Slugfest
{
    public class CameraClickSlugFest : MonoBehaviour
    {
        public float _fspeed = 1f;
        public float _fTimeForActive = 10f;
        public float _fTimeForDeactive = 2f;
        private float mf_Time;
        private Transform mTrtransform;
        void Start()
        {
            mf_Time = Time.time;
            mTrtransform = this.gameObject.transform;
        }
        void Update()
        {
            if (Time.time - mf_Time > _fTimeForActive)
            {
                // Growth is per frame, not per second, so the final size depends on frame rate: at
                // 60 frames per second with _fspeed 1 and a 2-second window, scale rises by about
                // 120.
                mTrtransform.localScale = new Vector3(mTrtransform.localScale.x + _fspeed, mTrtransform.localScale.y + _fspeed, mTrtransform.localScale.z + _fspeed);
                if (Time.time - mf_Time > _fTimeForActive + _fTimeForDeactive)
                {
                    // Restarting the timer here keeps the object at zero scale for the whole next
                    // wait phase.
                    mTrtransform.localScale = Vector3.zero;
                    mf_Time = Time.time;
                }
            }
        }
    }

    [System.Serializable]
    public class ParticleChildSlugFest
    {
        public Transform _TrParticleObject;
        [HideInInspector]
        public float _fTime;
        public float _fspeed = 1f;
        public float _fTimeForActive = 10f;
        public float _fTimeForDeactive = 2f;
    }

    public class CameraParticlesParent : MonoBehaviour
    {
        public ParticleChildSlugFest[] _ParticleChild;
        [SerializeField]
        private Vector3[] mValueSet;
        void Start()
        {
            for (int i = 0; i < _ParticleChild.Length; i++)
            {
                // Every child starts its cycle at the same moment, but each then follows its own
                // active and deactive times.
                _ParticleChild[i]._fTime = Time.time;
            }         
        }
        void Update()
        {
            for (int i = 0; i < _ParticleChild.Length; i++)
            {
                if (Time.time - _ParticleChild[i]._fTime > _ParticleChild[i]._fTimeForActive)
                {
                    mValueSet[i].Set(_ParticleChild[i]._TrParticleObject.localScale.x + _ParticleChild[i]._fspeed, _ParticleChild[i]._TrParticleObject.localScale.y + _ParticleChild[i]._fspeed, _ParticleChild[i]._TrParticleObject.localScale.z + _ParticleChild[i]._fspeed);
                    _ParticleChild[i]._TrParticleObject.localScale = mValueSet[i];
                    if (Time.time - _ParticleChild[i]._fTime > _ParticleChild[i]._fTimeForActive + _ParticleChild[i]._fTimeForDeactive)
                    {
                        _ParticleChild[i]._TrParticleObject.localScale = Vector3.zero;
                        _ParticleChild[i]._fTime = Time.time;
                    }
                }                
            }
        }
    }
}
