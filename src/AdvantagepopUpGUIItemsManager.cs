/*
 * Shows the picture of whoever won the advantage and then leaves at once: entry completion starts
 * the exit, whose callback restores the main manager group, asks for the next ball and destroys
 * the popup.
 */
using UnityEngine;

public class AdvantagepopUpGUIItemsManager : GUIItemsManager
{
	private GUIItemsManager _manager;
	public GUIItemImage AdvantageAchieverImage;


	// Use this for initialization
	void Start () {
		Init();
		// If the scorer is neither Player nor AI, the image keeps whatever texture it already had.
		if(ScoreManager.instance.eScorerContestant==ScoreManager.eScorer.Player){
			AdvantageAchieverImage.guiTexture.texture = PlayerScript.instance.GetPlayerImage();
		}
		else if(ScoreManager.instance.eScorerContestant==ScoreManager.eScorer.AI){
			AdvantageAchieverImage.guiTexture.texture = AIController.instance.AIphoto;
		}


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
