/*
 * Holds the serve-change notice for _fDelayTime seconds after its entry animation and then moves
 * the manager into its exiting state.
 */
using UnityEngine;
using System.Collections;

public class ServeChangeGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;
	public float _fDelayTime;

	// Use this for initialization
	void Start () {
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			

		}
		
	}
	public override void OnEntryAnimationCompleted()
	{ 
		StartCoroutine (closeScreen());
	}
	IEnumerator closeScreen()
	{
		yield return new WaitForSeconds(_fDelayTime);
		// GetComponent returns this same component, so the callback and state are set on this
		// manager.
		_manager=this.GetComponent<ServeChangeGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	void managerExitCallBack() {
		
	}
}
