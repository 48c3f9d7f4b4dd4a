/*
 * Runs the win screen: on start it activates the score popup screen group, plays the win sound and
 * requests a bottom banner ad. A button press, accepted only once the screen has settled, either
 * gives up to the home screen or starts a rematch. It then sets the exit callback and switches to
 * Exiting. When the exit animation ends the main group is reactivated and a full-screen ad is
 * requested, and the callback destroys this object.
 */
using UnityEngine;

public class WinScreenGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;

	// Use this for initialization

	void Start () 
	{
		Init();
		
		string[] activeScreenGroups = {"ScorePopManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup (activeScreenGroups);
		// add game win audio event
		SoundManager.instance.GameWinEvent();
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty,null);
		
	}
	public override void OnSelectedEvent (GUIItem item)
	{				
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			Debug.Log("----- In Derived class event handle : " + item.name);
			if(item.name == "MenuButtonGame")
			{
				GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
				GameManager.instance.loadScreenMainScreenManager("HomeScreenButton", string.Empty);
			}
			else if(item.name == "RestartButtonGame")
			{			
				string screenAds = null;
				// The saved flag picks which game screen variant to load; a value other than 0 or
				// 1 leaves screenAds null.
				if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
				{
					screenAds = "GameAreaScreen";
				}
				else if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0)
				{
					screenAds = "GameAreaScreenAids";
				}
				GameManager.instance.loadScreenMainScreenManager("PlayerVsAIScreen", screenAds);
				GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
			}			
			
			// Any settled selection, recognised or not, starts the exit, and the callback destroys
			// the object once the exit completes.
			_manager = GetComponent<WinScreenGUIItemsManager>();					
			_manager.onExitCompleteCallBack = new actionComplete(managerExitCallBack);
			_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		}
			
	}
	
	public override void OnExitAnimationCompleted ()
	{
		string[] activeScreenGroups = {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup (activeScreenGroups);
		
		ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3",null);
		
	}
	
	private void managerExitCallBack()
	{
		Destroy(this.gameObject);
	}
	
	public override void OnEntryAnimationCompleted ()
	{
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		GameManager.instance.CallRateApp();
	}
	
	/// <summary>
	/// Back acts like the menu button but skips the Settled check.
	/// </summary>
	public override void OnBackButton ()
	{
		GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
		GameManager.instance.loadScreenMainScreenManager("HomeScreenButton", string.Empty);
		
		_manager = GetComponent<WinScreenGUIItemsManager>();					
		_manager.onExitCompleteCallBack = new actionComplete(managerExitCallBack);
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}

}
