/*
 * Set-result screen that shows the winner's picture and plays the win or loss sound on start.
 * After the entry animation, only the ScorePopManager group is active. A tap when the game isn't
 * paused, or the back button, starts the exit. After the exit animation, it triggers ball
 * generation, resets the set-completion and previous-score state, and restores the mainManager
 * group. The exit callback destroys the object.
 */
using UnityEngine;

public class SetScreenGUIItemsManager : GUIItemsManager
{
	public GUIItemImage winnerImage;
	private GUIItemsManager _manager;
	 private ScreenManager subScreenManager;


	void Start()
	{
		Init();

		// If the scorer is neither Player nor AI, the image and the sound are left unchanged.
		if(ScoreManager.instance.eScorerContestant == ScoreManager.eScorer.Player )
		{
			winnerImage.guiTexture.texture = PlayerScript.instance.GetPlayerImage();
			SoundManager.instance.SetWinEvent();
		}
		else if(ScoreManager.instance.eScorerContestant == ScoreManager.eScorer.AI)
		{
			winnerImage.guiTexture.texture = AIController.instance.AIphoto;
			SoundManager.instance.SetLostEvent();
		}

	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "TapButton" && GameManager.instance.gameStateType != GameManager.gameState.Pause)
			{
				// This fetches the first SetScreenGUIItemsManager on the same object and starts
				// its exit with the destroy callback attached.
				_manager = GetComponent<SetScreenGUIItemsManager>();
				_manager.onExitCompleteCallBack = managerExitCallBack;
				_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;	
			}
		}
	}

	private void managerExitCallBack()
	{
		Destroy(gameObject);		
	}

	public override void OnExitAnimationCompleted()
	{
		ScoreManager.instance.ballgenerationHandler();
		ScoreManager.instance.reseteScoreSetCompleted();
		GameAreaGUIItemManager.instance.resetPreviousScoreUpdation();
		string[] restoreGroup = new string[] {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(restoreGroup);
	}
	public override void OnEntryAnimationCompleted()
	{
	  string[] restoreGroup = new string[] {"ScorePopManager"};
	  SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(restoreGroup);
	  
	}

	public override void OnBackButton()
	{
		_manager = GetComponent<SetScreenGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;	
	}
}
