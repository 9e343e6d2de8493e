/*
 * Runs the coin store screen: a pack button sends a consumable purchase for id "1", "2" or "3" and
 * remembers that button's RectTransform. On success InAppCallBack calls the matching ForCoins
 * method, which starts GUIHandler's text-move animation from that button to the coin counter, and
 * then logs an analytics event. While the store is open it keeps main menu input disabled. OnBack
 * turns that input back on after returning to the screen named in _StrPrevScreenname.
 * InappDataCallBack fills the price labels from PlayerPrefs strings keyed by the product ids set
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsShopCanvas : GuiItemsManagerExtended {

	public Text _TeCoins, _TextBuy;

	[SerializeField] string[] mCost;
	public AnimationWithCurves_UI _GACoin1, _GACoin2, _GACoin3;
	public RectTransform _CoinsRT1, _CoinsRT2, _CoinsRT3;
	GUIHandler mGUIHandler;
	public Text[] _InAppCostTexts;
	/// <summary>
	/// Read in order by InappDataCallBack, so _InAppCostTexts must not be longer than this array.
	/// </summary>
	string[] ids;
	[SerializeField] Button[] _ShopButtons;

	AnimationWithCurves_UI mAnimationwithcurve;
	RectTransform mSelectedObjRect;
	void OnEnableUIInteractions(){

		SetEnable(true);
	}
	void OnDisableUIInteractions(){

		SetEnable(false);
	}

	void Awake ()
	{
		ids = new string[] { "com.dumadugames.bbshmac5000coins", "com.dumadugames.bbshmac16500coins", "com.dumadugames.bbshmac30000coins"};
	}

	// Use this for initialization
	void Start () {

		BeginEntry ( null );
		mGUIHandler = GUIHandler._sinstance;

		if (MainMenuScript.instance != null) {

			// Main menu input stays off until OnBack turns it back on.
			MainMenuScript.instance.OnDisableUIInteractions ();
		}
		mGUIHandler.AddTextToList(_TeCoins );
		mAnimationwithcurve  = _TeCoins.gameObject.GetComponent<AnimationWithCurves_UI> ();
	}

	void InappDataCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log ("Received Call Back" + reqType + "..." + receivedStatus);
		EnableButtons();

		switch (reqType)
		{
			case eEXTERNAL_REQ_TYPE.GetInAppData:
			
			// A failed price query closes the store through OnBack.
			if(receivedStatus == "true"){
				for (int i = 0; i < _InAppCostTexts.Length; i++) {
					_InAppCostTexts [i].text = PlayerPrefs.GetString(ids [i]);
				}
			}else
			{
					OnBack();

			}
			break;
				
		}
	}

	void DisableButtons (){
		SetEnable ( false );
	}

	void EnableButtons (){
		SetEnable ( true );
	}

	//Back Button Plugin
	public override void OnBackButtonPressed ()
	{
		if(_IsButtonInteractable)
			OnBack ();
	}

	/// <summary>
	/// Stops all three pack animations; it runs before leaving and before each purchase request.
	/// </summary>
	void StopUIAnimation(){
		_GACoin1.StopAnimating ();
		_GACoin2.StopAnimating ();
		_GACoin3.StopAnimating ();
	}
	void OnBack ()
	{
		StopUIAnimation ();
		// _iScreenState picks the manager to return through: 1 is main, 2 is sub (set by
		// BallSelection), and anything else uses the popup manager.
		if (GUIHandler._sinstance._iScreenState == 1 )
			LoadScreens ( "Coins", mGUIHandler._StrPrevScreenname, mGUIHandler._MainScreenManager );
		else if(GUIHandler._sinstance._iScreenState == 2)
			LoadScreens ( "Coins", mGUIHandler._StrPrevScreenname, mGUIHandler._SubScreenManager, 0, false );
		else
			LoadScreens ( "Coins", mGUIHandler._StrPrevScreenname, mGUIHandler._PopupScreenManager );

		if (MainMenuScript.instance != null)
			MainMenuScript.instance.OnEnableUIInteractions ();
	}

	//On Button Pressed
	public override void OnSelectedEvent ( GUIItem pItem )
	{
		if ( mbAnimating )
			return;

		SoundHandler.instance.PlayOneShotClip (ePlayClip.ButtonClick);

		switch ( pItem.name)
		{
		
			case "Back":
				// Back is gated on _IsButtonInteractable here as well as on the device back key.
				if(_IsButtonInteractable)
					OnBack ();
			break;

	// Each pack answers to two button names, for example "Coins2" or "2".
	case "Coins1":
			case "1":
				
				StopUIAnimation ();
				// Stored so the callback knows where the flying text starts; a second press before
				// the reply arrives replaces it.
				mSelectedObjRect  = _CoinsRT1;
				
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.InAppConsumable, "1", InAppCallBack);
				break;
			case "Coins2":
			case "2":
				
				StopUIAnimation ();
				mSelectedObjRect  = _CoinsRT2;
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.InAppConsumable, "2", InAppCallBack);

				break;
			case "Coins3":
			case "3":
				StopUIAnimation ();
				mSelectedObjRect  = _CoinsRT3;
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.InAppConsumable, "3", InAppCallBack);
				break;
		}
	}



	void ForCoins1 (RectTransform pRectTransform)
	{
		_TextBuy.gameObject.SetActive(true);
		_TextBuy.text = " ";
		_TextBuy.rectTransform.position = pRectTransform.position;
		// Passes the total plus the pack size and the current total, so 1200 coins gives 6200 and
		// 1200; the label is set to the amount only after this call.
		GUIHandler._sinstance.TextMoveing (_TextBuy.rectTransform, _TeCoins.rectTransform, 12.0f, DataHandler._instance._TotalCoins + 5000, DataHandler._instance._TotalCoins, mAnimationwithcurve, 4);
		_TextBuy.text = "5000 ";
		EnableButtons ();
	}
	void ForCoins2 (RectTransform pRectTransform)
	{
		_TextBuy.gameObject.SetActive(true);
		_TextBuy.text = " ";
		_TextBuy.rectTransform.position = pRectTransform.position;
		GUIHandler._sinstance.TextMoveing (_TextBuy.rectTransform, _TeCoins.rectTransform, 12.0f, DataHandler._instance._TotalCoins + 16500, DataHandler._instance._TotalCoins, mAnimationwithcurve, 4);
		_TextBuy.text = "16500 ";
		EnableButtons ();
	}
	void ForCoins3 (RectTransform pRectTransform)
	{
		_TextBuy.gameObject.SetActive(true);
		_TextBuy.text = " ";
		_TextBuy.rectTransform.position = pRectTransform.position;
		GUIHandler._sinstance.TextMoveing (_TextBuy.rectTransform, _TeCoins.rectTransform, 12.0f, DataHandler._instance._TotalCoins + 30000, DataHandler._instance._TotalCoins, mAnimationwithcurve, 4);
		_TextBuy.text = "30000 ";
		EnableButtons ();
	}

	void LoadScreens(string mRemovingScreen,string mLoadingScreen,ScreenManager mScreenmanager,int pvalue = 0,bool mbool = true)
	{
		RemoveGUIItemManager (mRemovingScreen,mLoadingScreen,mScreenmanager,_ScreenManager, pvalue, mbool );
	}

	void InAppCallBack (eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		// Buttons are re-enabled for every reply, whether it succeeds or fails.
		EnableButtons();
		switch (reqType)
		{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
			if(receivedStatus == "true")
				{
				switch (requestedId)
				{
				
				case "1":
					ForCoins1(mSelectedObjRect);
										
					break;
				case "2":
					ForCoins2(mSelectedObjRect);
                                        
					break;
				case "3":
					ForCoins3(mSelectedObjRect);
					
					break;
				}
				// The id is appended to the event name, giving for example
				// "InAppPurchase_Consumable_Type2"; the event is sent only for successful replies.
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "InAppPurchase_Consumable_Type"+requestedId, null);
			}else
				{
				EnableButtons();
				}
			
			break;
		}
		
		
	}
}
