/*
 * Places the player on an arc around the goal and tracks player and ball selections and their
 * remaining uses in PlayerPrefs. Awake and UpdatePlayerInfo share one placement: the goal's right
 * vector is rotated 30 degrees per position step, scaled by the clamped arc radius and added to
 * the goal position, and the player faces the goal while keeping its own height. Use counts live
 * under keys built from a prefix plus the selected index. Unless everything is unlocked, a
 * non-default selection whose count is 0 is locked and reset to index 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerHandler : MonoBehaviour {   

	/// <summary>
	/// Set both in the constructor and in Awake, so other scripts reach this component without a
	/// lookup.
	/// </summary>
	public static PlayerHandler _sinstance = null;

	[Range(1,5)]
	public int _iMinArcRadius = 1;
	[Range(8,11)]
	public int _iMaxArcRadius = 9;

	public Transform _TrGoal = null;
	public PlayerInfo _PlayerInfo;
	/// <summary>
	/// Prefix only; the usage methods rebuild it with the selection index appended, for example
	/// "Use2", before the use count is read or written.
	/// </summary>
	public string _StrPlayerUse = "Use";
	public string _StrBallUse = "BallUse";
	[SerializeField]
	private bool mbUpdatePlayerPos = false;

	private Transform mTrMyTransform = null;
	private string mPlayerKey = null;
	private string mBallKey = null;
	private Vector3 mV3ArcPosition;
	private PlayerHandler()
	{
		_sinstance = this;
	}

	#region PLAYER Getters&Setters
	
	public int _SelectedPlayerNumber
	{
		get{ return PlayerPrefs.GetInt( "PlayerNumber" );}
		set{ PlayerPrefs.SetInt( "PlayerNumber",value ); }
	}
	#endregion
	void Awake( )
	{
		_sinstance = this;
		mTrMyTransform = transform;
		// A radius of 12 with the default limits of 1 to 9 becomes 9, so the player never leaves
		// the allowed band.
		_PlayerInfo._iArcRadius = Mathf.Clamp( _PlayerInfo._iArcRadius,_iMinArcRadius,_iMaxArcRadius );
		// Position 1 gives 0 degrees, directly along the goal's right; position 4 gives 90
		// degrees.
		Vector3 tpos = _TrGoal.position + ( Quaternion.Euler( 0,30 * ( _PlayerInfo._iPosNumber - 1 ),0 ) * _TrGoal.right * _PlayerInfo._iArcRadius );
		// The facing is set before the height is copied, so it follows the full goal-to-point
		// vector, height difference included.
		mTrMyTransform.forward = _TrGoal.position - tpos;
		tpos.y = mTrMyTransform.position.y;
		mTrMyTransform.position = tpos;
	}
	public void SetPlayer( int pvalue ) 
	{
		BasedOnPlayerSelection( pvalue );
	}

	private void BasedOnPlayerSelection( int pvalue )
	{
		// Selections 0, 1 and 2 show 2, 1 and 0 path spheres. Selection 3 shows 1 and also adds a
		// ball in state 1 or 10 seconds of time in state 2. Any other value does nothing.
		switch( pvalue )
		{
		case 0:
			BBSideControlHandler.sinstance.ShowSpheresInPath(2);
			break;
		case 1: 
			BBSideControlHandler.sinstance.ShowSpheresInPath(1);
			
			break;
		case 2: 
			BBSideControlHandler.sinstance.ShowSpheresInPath(0);
			break;
		case 3: 
			BBSideControlHandler.sinstance.ShowSpheresInPath(1);
			if( BBGameManager._siGameState == 1)
			{
				GameModeHandler._instance.AddBalls( 1 );
			}
			else if( BBGameManager._siGameState == 2 )
			{
				GameModeHandler._instance.AddTime( 10 );
			}
			break;
		}
	}

	public int _iPlayerUse
	{
		get { return PlayerPrefs.GetInt( _StrPlayerUse );}
		set { PlayerPrefs.SetInt( _StrPlayerUse,value ); }
	}

	public void SetUsage( int pnumber , int pUsage )
	{
		// The key is reset before the index is appended, so repeated calls do not keep extending
		// it.
		_StrPlayerUse = "Use";
		_StrPlayerUse += ( _SelectedPlayerNumber );
		_iPlayerUse = pUsage;
		SetPlayer( DataHandler._instance.PlayerNumber );
	}

	public void PlayerUsage( )
	{
		_StrPlayerUse = "Use";
		_StrPlayerUse += ( DataHandler._instance.PlayerNumber );
		// Only when nothing is globally unlocked does an exhausted player get locked and the
		// selection fall back to index 0. Index 0 is never locked.
		if( DataHandler._instance._UnlockAllPlayers == 0  )
		{
			if( _iPlayerUse == 0 )
			{	
				if( DataHandler._instance.PlayerNumber != 0 )
				{
				mPlayerKey = "Player"+DataHandler._instance.PlayerNumber;
				PlayerPrefs.SetInt( mPlayerKey,0 );
				DataHandler._instance.PlayerNumber = 0;
				_SelectedPlayerNumber = 0;
				}
			}
		}
		// The side-control update runs in every case, with the player number that may have just
		// been reset.
		SetPlayer( DataHandler._instance.PlayerNumber );
	}
	public int _iBallUse
	{
		get { return PlayerPrefs.GetInt( _StrBallUse );}
		set { PlayerPrefs.SetInt( _StrBallUse,value ); }
	}
	
	public void SetBallUsage( int pnumber , int pUsage )
	{
		_StrBallUse = "BallUse";
		_StrBallUse += ( DataHandler._instance.BallNumber );
		_iBallUse = pUsage;
	}
	
	public void BallUsage( )
	{
		_StrBallUse = "BallUse";
		_StrBallUse += ( DataHandler._instance.BallNumber );
		// Mirrors PlayerUsage for balls. The texture is then refreshed, so a reset ball shows
		// texture 0.
		if( DataHandler._instance._UnlockAllBalls == 0 )
		{
			if( _iBallUse == 0 )
			{	
				if( DataHandler._instance.BallNumber != 0 )
				{
					mBallKey = "Ball"+DataHandler._instance.BallNumber;
					PlayerPrefs.SetInt( mBallKey,0 );
					DataHandler._instance.BallNumber = 0;
				}
			}
		}
		SetBallMaterial( );
	}
	
	public void UpdatePlayerInfo( )
	{
		_PlayerInfo._iArcRadius = Mathf.Clamp( _PlayerInfo._iArcRadius,_iMinArcRadius,_iMaxArcRadius );
		mV3ArcPosition = _TrGoal.position + ( Quaternion.Euler( 0,30 * ( _PlayerInfo._iPosNumber - 1 ),0 ) * _TrGoal.right * _PlayerInfo._iArcRadius );
		if( mTrMyTransform == null )
		{
			// Falls back to the static instance's transform when Awake has not cached one.
			mTrMyTransform = _sinstance.transform;
		} 
		mTrMyTransform.forward = _TrGoal.position - mV3ArcPosition;
		mV3ArcPosition.y = mTrMyTransform.position.y;
		mTrMyTransform.position = mV3ArcPosition;
	}

	void Update( ) 
	{	
		// Placement waits while the game is paused, and the flag stays set until it succeeds.
		if( mbUpdatePlayerPos == true && !GameModeHandler._instance.IsInPause )
		{
			UpdatePlayerInfo();
			mbUpdatePlayerPos = false;
		}
	}

	public void StartSuccessSadAnimation( bool pbool , ePlayerState pePlayerState , eGameState pGameState )
	{
		BBGameManager.sInstance._eGameState = pGameState;
		ObjectCollection.instance._PlayerSuccessCamera.gameObject.SetActive( pbool );
		BBSideControlHandler.sinstance._AnimPlayer.gameObject.SetActive( !pbool );
		BBSideControlHandler.sinstance.SetPlayerState( pePlayerState );
	}

	public void SetBallMaterial( )
	{
		// The ball number indexes the texture array directly, so it must be below that array's
		// length.
		ObjectCollection.instance._MaBasketBall.mainTexture = ObjectCollection.instance._BallTextures[ DataHandler._instance.BallNumber ];
		ObjectCollection.instance._MaRendBall.mainTexture = ObjectCollection.instance._BallTextures[ DataHandler._instance.BallNumber ];
	}
}
