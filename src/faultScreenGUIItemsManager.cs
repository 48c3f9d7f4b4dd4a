/*
 * Starts leaving as soon as the fault notice has finished entering; once the exit ends, the
 * callback restores the main manager group, asks ScoreManager for the next ball and destroys the
 * notice.
 */
using UnityEngine;

public class faultScreenGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;
	public float _fDelayTime;

	bool mbpause;
	float startTime;


	// Use this for initialization
	void Start () {
		Init();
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
