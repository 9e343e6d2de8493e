/// <summary>
/// Object collection for reference object for programming.
/// contain cloth collider ,user transform ,main basket pole and controller.
/// </summary>
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// ExecuteInEditMode makes Awake run in the editor too, so edit-mode scripts such as LevelEditor
/// can reach these references outside play mode.
/// </summary>
[ExecuteInEditMode]
public class ObjectCollection : MonoBehaviour
{
    /// <summary>
    /// Assigned in both the constructor and Awake; it holds the last instance that ran either one.
    /// </summary>
    public static ObjectCollection instance;
    /// <summary>
    /// ObstacleHandler copies this transform's local rotation onto each obstacle in Start.
    /// </summary>
    public Transform _TrController;
    /// <summary>
    /// Its position and rotation are what LevelEditor saves and restores as a level's CamInfo.
    /// </summary>
    public Transform _TrUserCamera;

   
    public Transform _TrMainBasketPole;
	public GameObject _GoClothCollider ;
    public GameObject _GoMovingCam;
	public GameObject _GoMainCam;
	public BBSideControlHandler _ScrSideControllHandler ;
	public List<PlayerMaterials> _ListPlayerMaterial = new List<PlayerMaterials>();
    
    public GameObject _GoLevelEditor;
    public GameObject _GoGoalObject;

	public Camera _UICamera;

	public GameObject _GoEnviCamera ;

    public GameObject _GoPlayer;

    public List<Texture> _BallTextures = new List<Texture>();

    public Material _MaBasketBall ;


	public Material _MaRendBall;

	public Material _MaBallFadeOut;

    public Camera _PlayerSuccessCamera;
    public Animation _PLayerSuccessAnimation;


	public PlayerSelection _PlayerSelectionScript;
	public BallSelection _BallSelectionScript;
  
	void Awake()
	{
		instance = this;
	}

    public ObjectCollection()
    {
        instance = this;
    }
}

[System.Serializable]
public class PlayerMaterials
{

    public Material _Player ;	
    public Material _hairBoots ;    
}
