/*
 * Shows the server's and the receiver's scores, then hands control back to the main manager group,
 * asks for the next ball and destroys the popup.
 */
using UnityEngine;

public class ScorePopUpGamePlayGUIItemsManager : GUIItemsManager
{
	public GUIItemText scoreServer;
	public GUIItemText scoreReciver;
	private GUIItemsManager _manager;
	public float _fDelayTime;

	bool mbpause;
	float startTime;

	// Use this for initialization
	void Start () {
		Init();
		scoreServer.guiText.text=ScoreManager.instance.getServereScore().ToString();
		scoreReciver.guiText.text=ScoreManager.instance.getRecivereScore().ToString();
		// Exit is requested already in Start, right after the texts are filled; entry completion
		// sets the same callback and state again.
		onExitCompleteCallBack = managerExitCallBack;
		State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}

	public override void OnEntryAnimationCompleted()
	{
		onExitCompleteCallBack = managerExitCallBack;
		State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	void managerExitCallBack() {
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new string[] {"mainManager"});
		ScoreManager.instance.ballgenerationHandler();
		GameObject.Destroy(this.gameObject);	
		
	}
}
