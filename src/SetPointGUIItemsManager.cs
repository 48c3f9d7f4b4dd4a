/*
 * Set-point notice that waits _fDelayTime seconds after its entry animation ends, then exits. When
 * the exit completes, it reactivates only the mainManager group, triggers ball generation and
 * destroys itself. The wait only advances in Update, so the EventManager pause disables the
 * component and freezes the timer. The handlers are unsubscribed in OnDestroy.
 */
using UnityEngine;

public class SetPointGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;
	public float _fDelayTime;
	
	bool mbpause;
	float startTime;
	
	void Start()
	{
		Init();
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
		}
		
	}
	
	public override void OnEntryAnimationCompleted()
	{
		startTime = 0.0f;
		mbpause = true;
	}
	
	void Update()
	{
		if(mbpause)
		{
			startTime += Time.deltaTime;
			if(startTime >= _fDelayTime)
			{
				// Clearing the flag before closing ensures the exit is requested only once.
				mbpause = false;
				closeScreen();
			}
		}
		
	}
	
	void Pause()
	{
		enabled = false;
		
	}
	
	void Resume()
	{
		enabled = true;
		
	}
	void closeScreen()
	{
		onExitCompleteCallBack = managerExitCallBack;
		State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	
	void managerExitCallBack()
	{
		string[] restoreGroup = new string[] {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(restoreGroup);
		ScoreManager.instance.ballgenerationHandler();
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		EventManager.Pause -= Pause;
		EventManager.Resume 	-= Resume;
	}
}
