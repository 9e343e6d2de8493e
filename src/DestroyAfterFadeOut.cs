/*
 * Fades a ball out and then destroys it: Start swaps in the transparent material, carrying over
 * the current texture, and LateUpdate lowers alpha by _fSpeedToFadeOut each frame, destroying the
 * object once alpha falls below 0.1, or at once after _CanDestroyImmediate is set.
 */
using UnityEngine;

public class DestroyAfterFadeOut : MonoBehaviour 
{

	public Material _BallTransparentMaterial;
	public Renderer _BallRender;
	public float _fSpeedToFadeOut = 0.01f;
	Material mBallMaterialInstance;
	Color mBallColor = new Color(1,1,1,1);
	bool mIsFading;
	Texture mGameobjectTexture;
	bool mbCanDestroyImmediate;
	// Use this for initialization
	void Start () 
	{
		mGameobjectTexture = _BallRender.material.mainTexture;
		_BallTransparentMaterial.mainTexture = mGameobjectTexture;
		_BallRender.material = _BallTransparentMaterial;
		mBallMaterialInstance = _BallRender.material;
		mIsFading = true;
	}
	void LateUpdate()
	{
		if(mIsFading == false)
			return;

		// The fade is counted in frames, not time: at 0.01 per frame it takes about 91 frames.
		mBallColor.a = Mathf.MoveTowards(mBallColor.a,0,_fSpeedToFadeOut);
		mBallMaterialInstance.color = mBallColor;
		
		if(mBallColor.a < 0.1f)
		{
			GameObject.Destroy(this.gameObject);
		}
		if(mbCanDestroyImmediate)
		{
			GameObject.Destroy(this.gameObject);
		}
	}
	
	public bool _CanDestroyImmediate 
	{
		get 
		{
			return mbCanDestroyImmediate;
		}
		set 
		{
			mbCanDestroyImmediate = value;
		}
	}
}
