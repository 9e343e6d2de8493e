/*
 * Animates a UI Image's fillAmount toward a target at a set speed, only while the game is in
 * GamePlay and not paused. CFillProgressAmountTo sets the image, start value, target and speed. On
 * arriving, Update either starts a drain to zero or, at zero, hides the quick bar and destroys its
 * own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillProgressAmountTo : MonoBehaviour
{
    public Image mProgressImage = null;

    private float mTargetValue = 0f;
    private float mCurrentValue = 0f;
    private float mSpeed = 0f;

    public void CFillProgressAmountTo(Image pImage, float pTargetValue, float pSpeed)
    {
        mProgressImage = pImage;
        mCurrentValue = pImage.fillAmount;
        mTargetValue = pTargetValue;
        mSpeed = pSpeed;
    }

    void Update()
    {
        if (BBGameManager.sInstance._eGameState == eGameState.GamePlay && !GameModeHandler._instance.IsInPause)
        {
            if (mProgressImage != null)
            {
                mCurrentValue = Mathf.MoveTowards(mCurrentValue, mTargetValue, mSpeed * Time.deltaTime);
                mProgressImage.fillAmount = mCurrentValue;

                if (Mathf.Approximately(mCurrentValue, mTargetValue))
                {
                    mProgressImage.fillAmount = mTargetValue;
                    if (mProgressImage.fillAmount != 0)
                    {
                        // The drain speed is fill / _fFillBarReduceTime, so any fill empties in
                        // that time: 0.3 with 0.6 s gives 0.5 per second.
                        CFillProgressAmountTo(mProgressImage, 0f, mProgressImage.fillAmount / DataHandler._instance._fFillBarReduceTime);
                    }
                    else
                    {
                        GamePlayScript._sInstance.SetQuickBar(false);
                        Destroy(this.gameObject);
                    }

                }
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }
}
