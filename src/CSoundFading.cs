/*
 * Cross-fades one AudioSource to a new clip and then destroys its own GameObject. FadeToClip
 * starts the fade. Update lowers the volume factor from 1 to 0.1, swaps and plays the new clip,
 * raises the factor back to 1, and then restores the captured base volume.
 */
using UnityEngine;

using GameBase;
using GameBase.Sound;

public class CSoundFading : MonoBehaviour
{
    AudioSource mAudioSource = null;
    AudioClip mNextClip;


    bool mbIsFadingOut = false;
    bool mbIsFadingIn = false;

    float mfBasicVolume = 1f;
    float mfVolumeAdjustingFactor = 1f;
    float mfMinVolumeFactor = 0.1f;
    float mfMaxVolumeFactor = 1f;

    public void FadeToClip(AudioSource audioSource, AudioClip nextClip)
    {
        mAudioSource = audioSource;
        mNextClip = nextClip;
        // The current volume becomes the base, so the fade scales whatever level the source
        // already had.
        mfBasicVolume = mAudioSource.volume;
        mbIsFadingOut = true;
    }

    void Update()
    {
        if (mbIsFadingOut)
        {
            // The factor moves 2 units per second. Going from 1 to 0.1 is 0.9 units, so about 0.45
            // s, and fading back in takes the same time again.
            mfVolumeAdjustingFactor = Mathf.MoveTowards(mfVolumeAdjustingFactor, mfMinVolumeFactor, Time.deltaTime * 2f);
            mAudioSource.volume = mfBasicVolume * mfVolumeAdjustingFactor;
            if (Mathf.Approximately(mfVolumeAdjustingFactor, mfMinVolumeFactor))
            {
                mAudioSource.clip = mNextClip;
                mAudioSource.Play();
                mbIsFadingOut = false;
                mbIsFadingIn = true;
            }
        }
        else if (mbIsFadingIn)
        {
            mfVolumeAdjustingFactor = Mathf.MoveTowards(mfVolumeAdjustingFactor, mfMaxVolumeFactor, Time.deltaTime * 2f);
            mAudioSource.volume = mfBasicVolume * mfVolumeAdjustingFactor;
            if (Mathf.Approximately(mfVolumeAdjustingFactor, mfMaxVolumeFactor))
            {
                // Setting the captured base exactly removes any rounding left over from the scaled
                // fade.
                mAudioSource.volume = mfBasicVolume;
                Destroy(gameObject);
            }
        }
    }
}
