/*
 * Handles the in-game pause menu: Start shows the bottom banner, entry completion activates
 * background full-screen ads, and each button chosen while Settled leads to another screen.
 * Leaving by any route other than the resume button shows a full-screen ad on exit.
 */
using UnityEngine;

public class PauseScreenGamePlayGUIItemManager : GUIItemsManager {

	bool mbResume;

	// Use this for initialization
	void Start () {
		Init();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if (item.name == "MenuButtonGame") {
				GameManager.instance.gameModeState (GameManager.gameState.GiveUp);
				_screenManager.LoadScreen("HomeScreenButton");
			} else if (item.name == "ResumeButtonGame") {
				// Marks a resume so the exit animation skips the full-screen ad; isADSRemoved 1
				// selects GameAreaScreen and 0 selects GameAreaScreenAids.
				mbResume = true;
				string _screenName = null;
				if (DataSaveDevice.instance.getIntDataFromDevice ("isADSRemoved") == 1){
					_screenName = "GameAreaScreen";
				}else if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0){
					_screenName = "GameAreaScreenAids";
				}
				_screenManager.LoadScreen(_screenName);
				GameManager.instance.gameStateType = GameManager.gameState.Resume;
			} else if (item.name == "RestartButtonGame") {
				string _screenName = null;
				if (DataSaveDevice.instance.getIntDataFromDevice ("isADSRemoved") == 1){
					_screenName = "GameAreaScreen";
				}else if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0){
					_screenName = "GameAreaScreenAids";
				}
				// The chosen game screen is stored in userdata for the versus screen, which loads
				// the screen named there after its own entry animation.
				_screenManager.userdata = _screenName;
				_screenManager.LoadScreen("PlayerVsAIScreen");
				GameManager.instance.gameModeState (GameManager.gameState.Reamatch);
			} else if (item.name == "ChangePaddleButton") {
				// This screen's name is recorded in userdata before the shop is loaded.
				_screenManager.userdata = "PauseScreenGamePlay";
				_screenManager.LoadScreen("ShopScreen");
			}
		}

	}
	public override void OnBackButton(){
		// The same game screen as the resume button picks.
		_screenManager.LoadScreen(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1 ? "GameAreaScreen" : "GameAreaScreenAids");
		// Unlike the resume button, mbResume stays false here, so the exit still shows the
		// full-screen ad.
		GameManager.instance.gameStateType = GameManager.gameState.Resume;
	}

	public override void OnEntryAnimationCompleted(){
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
	}

	public override void OnExitAnimationCompleted(){
		if(!mbResume)
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2", null);
	}
}
