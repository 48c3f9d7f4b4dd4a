/*
 * Holds the match-point popup for _fDelayTime seconds after its entry animation, then exits to the
 * main manager group, asks for the next ball and destroys itself. Pause and resume events switch
 * the component off and on, which stops Update and so freezes the timer.
 */
using UnityEngine;

public class MatchPointGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;
	public float _fDelayTime;

	bool mbpause;
	float startTime;

	// Use this for initialization
	void Start () {
		Init();
		EventManager.Pause += Pause;      
		EventManager.Resume += Resume;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (this.meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			
		}
		
	}
	public override void OnEntryAnimationCompleted()
	{ startTime = 0;
		mbpause = true;
	}

	void Update() {
		if(mbpause){
			startTime += Time.deltaTime;
			if (startTime >= _fDelayTime) {
				// Cleared before closing so the exit starts only once; with _fDelayTime 2 at 60
				// frames per second it fires after about 120 frames.
				mbpause=false;
				closeScreen();
			}
		}
	}

	void Pause() { 
		this.enabled = false; 
	}  
	void Resume() { 
		this.enabled = true; 
	} 
	void closeScreen()
	{
		onExitCompleteCallBack = managerExitCallBack;
		State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	void managerExitCallBack() {
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new string[] {"mainManager"});
		ScoreManager.instance.ballgenerationHandler();
		GameObject.Destroy(this.gameObject);	
		
	}
	
	void OnDestroy(){
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
	}
}
