/*
 * Holds one ball's coin price, description text and usage count as serialized inspector data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class BallBuyInfo{
	
	public int _RequiredCoins;
	public string _BallDetails;
	public int _UsageDetails;
	
}
