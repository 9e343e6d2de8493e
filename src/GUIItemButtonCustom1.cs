/*
 * Button item that shows a drop shadow while selected. Awake marks the item as a button, forwards
 * clicks to the shared items manager, caches the Image and makes sure a Shadow exists. Select and
 * deselect events enable and disable that shadow, and SetColor and GetColor act on the Image.
 */
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.EventSystems;


[RequireComponent(typeof(Shadow))]
[ExecuteInEditMode]
public class GUIItemButtonCustom1 : GUIItem, IDeselectHandler, ISelectHandler 
{ 
    Image       mImage;
	Button      mButton;
	Shadow     mShadow;
    public Color    _EffectColor = new Color(0f,0f,0f,0.5f);
    public Vector2  _EffectDistance = new Vector2(1f,-1f);

    void Awake () { 
        meGUIItemType   = eGUI_ITEM_TYPE.Button;
	    mButton         = GetComponent< Button >();
	    if( mButton != null ) {
		mButton.onClick.AddListener( ButtonClickCallBack );
        }

        mImage = GetComponent< Image >();
        mShadow = GetComponent<Shadow>();
        // RequireComponent normally adds the Shadow already, and then the configured color and
        // distance are not applied; they are set only when this code has to add one.
        if ( mShadow == null )
        {
            this.gameObject.AddComponent<Shadow>();
            mShadow = GetComponent<Shadow>();
            mShadow.effectColor = _EffectColor;
            mShadow.effectDistance = _EffectDistance;
        }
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
        mShadow.enabled = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        mShadow.enabled = false;
    }
}
