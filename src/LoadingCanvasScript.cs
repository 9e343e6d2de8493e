/// <summary>
/// Shows the loading screen through GUIHandler, using Invoke, one second after Start.
/// </summary>
public class LoadingCanvasScript : GUIItemsManager
{
	///////////////
	//For testing//
	void Start()
	{
		LoadLevel(); 
	}

	private void LoadLevel()
	{
		Invoke("OnEntryComplete", 1f);
	}

	private void OnEntryComplete()
	{
		GUIHandler._sinstance.DisplayLoadingScreen();
	}
}
