/*
 * Spins a shop ball about the (1,1,1) axis and pulses its material's "_RimWidth" float between 0.3
 * and the value read in Start. mfadeValue starts at 0, so on the first frame FadeOut fails its 0.3
 * check and flips mIsFadeOut. FadeIn then grows the width back to the start value, and the two
 * alternate from then on. OnDisable writes the start width back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallsRotationScript : MonoBehaviour {

	public bool _bXDirection;
	public bool _bYDirection;
	public bool _bZDirection;
	public float _fSpeedOfRotaiton;
	public AnimationCurve _mAnimaitonCurve;
	public Renderer _ReBalls;

	Transform mTransform;
	Vector3 mRotationAxis = new Vector3(1,1,1);
	Material mMaterial;

	float mshaderwidth;
	public float _Speed = 0.6f;
	float mfadeValue;
	bool mIsFadeOut;

	void Start ()
	{
		mTransform = gameObject.transform;
		mMaterial = _ReBalls.material;
		mshaderwidth = mMaterial.GetFloat("_RimWidth");
	}
	void OnDisable() 
	{
		enabled = false;
		mMaterial.SetFloat("_RimWidth", mshaderwidth);
	}

	//To Update the Rotation
	void Update ()
	{
		SetRotating ();
	}

	void SetRotating() 
	{
		mTransform.Rotate( mRotationAxis, Time.deltaTime * _fSpeedOfRotaiton );

		if (mIsFadeOut)
			FadeIn ();
		else
			FadeOut ();
	}
		
	void FadeIn (){

		if (mfadeValue < mshaderwidth && mIsFadeOut)
		{
			mfadeValue += Time.deltaTime * _Speed;
			mMaterial.SetFloat ("_RimWidth", mfadeValue);
		} 
		else
			mIsFadeOut = false;
	}

	void FadeOut ()
	{
		if (mfadeValue > 0.3f && !mIsFadeOut) 
		{
			mfadeValue -= Time.deltaTime * _Speed;
			mMaterial.SetFloat ("_RimWidth", mfadeValue);
		} 
		else
			mIsFadeOut = true;
	}
}
