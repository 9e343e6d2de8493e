/*
 * Base component for animations: Animate, StopAnimating and the per-property hooks do nothing
 * here, and every one but AnimateScale is virtual for subclasses to override.
 */
using UnityEngine;
public class ActionScript : MonoBehaviour {
	
    void Start () {
        
	}
	
	void Update () {
	     
	}

    public virtual void Animate()
    {

    }
    public virtual void StopAnimating()
    {

    }

    public void AnimateScale()
    {
    }

    public virtual void AnimatePosition()
    {

    }

    public virtual void AnimateRotation()
    {

    }

    public virtual void AnimateColor()
    {

    }

    public virtual void AnimateFillValue()
    {

    }

    public virtual void AnimateAlpha()
    {

    }
}
