using UnityEngine;

public enum eGUI_ITEM_TYPE { Button }

/// <summary>
/// Base of a screen's selectable item; its screen sets _GuiItemsManager in Init.
/// </summary>
public class GUIItem : MonoBehaviour {

    protected eGUI_ITEM_TYPE  meGUIItemType;
    public GUIItemsManager    _GuiItemsManager;

    public virtual void SetEnable( bool pEnable ) {
    }

    public virtual void SetColor( Color pValue ) {
    }

    public virtual Color GetColor( ) {
        return Color.white;
    }
}
