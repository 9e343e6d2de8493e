/*
 * Button item that shows the Image on its first child while selected and hides it on deselect.
 * Awake marks the item as a button, forwards clicks to the shared items manager, caches its own
 * Image for SetColor and GetColor, and caches the child's Image.
 */
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.EventSystems;


[ExecuteInEditMode]
public class GUIItemButtonCustom4 : GUIItem, IDeselectHandler, ISelectHandler 
{ 
    Image       mImage;
    Button      mButton;
    Image       mChildImage;

    void Awake () { 
        meGUIItemType   = eGUI_ITEM_TYPE.Button;
        mButton         = GetComponent< Button >();
        if( mButton != null ) {
        mButton.onClick.AddListener( ButtonClickCallBack );
        }

        mImage = GetComponent< Image >();
        // Requires at least one child; the log covers only a first child without an Image.
        if(transform.GetChild(0).GetComponent<Image>()!=null )
        {
            mChildImage = transform.GetChild(0).GetComponent<Image>();
        }else
        Debug.Log("Either No Child Attached or First Child didnt have a Image Component");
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
        // Without a child Image, select and deselect change nothing.
        if(mChildImage!=null)
        mChildImage.enabled = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        if(mChildImage!=null)
        mChildImage.enabled = false;
    }

}
