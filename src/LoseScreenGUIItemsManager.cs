/*
 * Runs the lose popup. Start activates the ScorePopManager group, plays the game-lost sound and
 * shows a top banner. Once the entry animation ends it turns on background ads and calls
 * GameManager.CallRateApp. Menu or Restart sends the player onward, then the popup starts its own
 * exit and is destroyed when the exit completes. OnExitAnimationCompleted hands control back to
 * the mainManager group and requests a full-screen ad.
 */
using UnityEngine;

public class LoseScreenGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;
	void Start()
	{
		
		Init();
        string[] strGroupName = new string[] { "ScorePopManager" };
        // Switches the active screen-manager group while the popup is up; OnExitAnimationCompleted
        // switches it back.
        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(strGroupName);

		SoundManager.instance.GameLostEvent();

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads,string.Empty);
	}
	
	
	public override void OnSelectedEvent(GUIItem item){
		
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled){
			Debug.Log("----- In Derived class event handle : "+item.name);
				
			if(item.name == "MenuButtonGame"){
				GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
				GameManager.instance.loadScreenMainScreenManager("HomeScreenButton",string.Empty);	

			}
			else if(item.name == "RestartButtonGame")
			{
                string strScreenName = null;

                // The saved flag picks the game screen: 1 gives GameAreaScreen, 0 gives
                // GameAreaScreenAids.
                if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
                    strScreenName = "GameAreaScreen";
                else if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0)
                    strScreenName = "GameAreaScreenAids";

				GameManager.instance.loadScreenMainScreenManager("PlayerVsAIScreen",strScreenName);
				GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
				
			}

			// Reached after any settled click, even one matching neither name, so every button
			// starts the exit.
			_manager= this.GetComponent<LoseScreenGUIItemsManager>();
			// The callback is set before the state changes to Exiting, so it is in place when the
			// exit completes and destroys this object.
			_manager.onExitCompleteCallBack = new actionComplete(managerExitCallBack);
			_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		}
	}

	void managerExitCallBack()
	{
		Destroy(gameObject);
	}
	
	public override void OnExitAnimationCompleted(){
		string[] strGroupName = new string[] { "mainManager" };
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(strGroupName);

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3");				               
	}
	
	public override void OnEntryAnimationCompleted(){

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

		GameManager.instance.CallRateApp();
		
	}
	
	
	/// <summary>
	/// Same as the menu button: give up, go home, then exit and self-destroy.
	/// </summary>
	public override void OnBackButton()
	{
		GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
		GameManager.instance.loadScreenMainScreenManager("HomeScreenButton",string.Empty);		
		_manager= this.GetComponent<LoseScreenGUIItemsManager>();
		_manager.onExitCompleteCallBack = new actionComplete(managerExitCallBack);
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	
}
