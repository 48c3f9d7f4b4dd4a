/*
 * Screen that starts exiting as soon as its entry animation ends. When the exit completes, it
 * reactivates only the mainManager group, triggers ball generation and destroys its own object.
 */
using UnityEngine;

public class DeuceScreenGUIItemsManager : GUIItemsManager 
{
	private GUIItemsManager _manager;
	public float _fDelayTime;	
	
	void Start()
	{
		Init();
	}

	public override void OnEntryAnimationCompleted()
	{
		onExitCompleteCallBack = managerExitCallBack;
		State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	private void managerExitCallBack()
	{
		string[] restoreGroup = new string[] {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(restoreGroup);
		ScoreManager.instance.ballgenerationHandler();
		Destroy(gameObject);
	}
}
