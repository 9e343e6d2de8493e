/*
 * Serializable per-player shop entry: coin price, description text, and uses granted on unlock.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBuyInfo {
	public int _RequiredCoins;
	public string _PlayerDetails;
	public int _UsageDetails;
}
