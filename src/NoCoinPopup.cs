/// <summary>
/// Removes its own popup from the popup screen manager 1.2 seconds after Start.
/// </summary>
public class NoCoinPopup : GuiItemsManagerExtended
{
	void Start()
	{
		Invoke("DistroyIt",1.2f);
	}

	void DistroyIt ()
	{
		RemoveGUIItemManager("NoCoinPopup","null", GUIHandler._sinstance._PopupScreenManager,0,true,0);
	}
}
