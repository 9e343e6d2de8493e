/*
 * Button item that plays an assigned particle effect while selected and stops it on deselect.
 * Awake marks the item as a button, forwards clicks to the shared items manager and caches the
 * Image used by SetColor and GetColor.
 */
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.EventSystems;


[ExecuteInEditMode]
public class GUIItemButtonCustom3 : GUIItem, IDeselectHandler, ISelectHandler 
{ 
    public  ParticleSystem  _Effect;
    Image       mImage;
	Button      mButton;
   
    void Awake () { 
        meGUIItemType   = eGUI_ITEM_TYPE.Button;
	    mButton         = GetComponent< Button >();
	    if( mButton != null ) {
		mButton.onClick.AddListener( ButtonClickCallBack );
        }

        mImage = GetComponent< Image >();
        // A missing effect is only logged; the select handlers skip it while it is null.
        if( _Effect == null ) Debug.Log("No ParticleSystem Assigned");
    }
    public void ButtonClickCallBack() {
            // Hands this item to its manager as the selected one.
            _GuiItemsManager.OnSelectedEvent( this );
    }

	 public override void SetEnable( bool pEnable ) {
        // mButton is set only when Awake found a Button on the object.
        mButton.interactable   = pEnable;
	}

    public override void SetColor( Color pValue ) {
        // Fetched here as well in case this runs before Awake has cached the Image.
        if( mImage == null ) {
            mImage = GetComponent< Image >();
        }
        mImage.color = pValue;
    }

    public override Color GetColor( ) {
        if( mImage == null ) {
            mImage = GetComponent< Image >();
        }
        return mImage.color;
    }
    public void OnSelect(BaseEventData eventData)
    {
        if( _Effect != null ) {
            _Effect.Play();
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if( _Effect != null ) {
            _Effect.Stop();
        }
    }

}
