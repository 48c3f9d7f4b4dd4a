/*
 * Runs the in-game HUD screen. On start it registers itself as the shared instance, fills the set
 * and score labels from ScoreManager, shows the player and AI portraits, switches sound to
 * gameplay and hides banner and full-screen ads. Once the entry animation finishes, doFunction
 * starts play according to GameManager's state and then asks TextManager to refresh the scores.
 * The pause button and the back button both open the pause screen and set the Pause state.
 */
using UnityEngine;

public class GameAreaGUIItemManager : GUIItemsManager {

	public GUIText playerSet;
	public GUIText aiSet;
	
	public GUIText playerScore;
	public GUIText aiScore;
	
	public GUIItemImage PlayerImage;		
	public GUIItemImage AiImage;		
	
	GameObject ai;

	/// <summary>
	/// Assigned in Start, after Init has run.
	/// </summary>
	public static GameAreaGUIItemManager instance;
	
	void Start(){
		
		Init();
		instance=this;

		ai = AIManager.instance.ai;
		
		playerSet.guiText.text=ScoreManager.instance.getPlayerSetCount().ToString();
		playerScore.guiText.text=ScoreManager.instance.GetPlayerScore().ToString();
		
		aiSet.guiText.text=ScoreManager.instance.getAiSetCount().ToString();
		aiScore.guiText.text=ScoreManager.instance.GetAIScore().ToString();
		
		PlayerImage.GetComponent<GUITexture>().texture=PlayerScript.instance.GetPlayerImage();
		AiImage.GetComponent<GUITexture>().texture=AIController.instance.AIphoto;

        SoundManager.instance.SoundStatefunction(SoundManager.soundstateInGame.gameplay);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);                                
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_FullScreen_Ads, string.Empty,null);
	}
	
	
	public override void OnSelectedEvent(GUIItem item){
		
		// Clicks are ignored until the manager has settled, so presses during entry or exit
		// animations do nothing.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled){
			if(item.name == "PauseButtonGame"){
				
				_screenManager.LoadScreen("PauseScreenGamePlay");
				GameManager.instance.gameModeState(GameManager.gameState.Pause);
				
				
			}
		}
	}


	public override void  OnEntryAnimationCompleted(){
		
		doFunction();

	}

	void doFunction()
	{
		int random;
		
		// Looked up on this same GameObject by type name.
		TextManager textmng=(TextManager)this.gameObject.GetComponent("TextManager");
		
		switch(GameManager.instance.gameStateType)
		{
		case GameManager.gameState.None:
				
				// Integer Random.Range excludes the upper bound, so random is 0 or 1; a
				// serveChange of 4 becomes 4 or 5 before the ball is generated.
				random=Random.Range(0,2);
				BallGenerator.instance.serveChange+=random;
			
			
				BallGenerator.instance.BallGeneration();
				
				textmng.ischallengeText=true;
			
				break;
				
		case GameManager.gameState.Pause:
				break;
			
		// A rematch starts the same way as a fresh game.
		case GameManager.gameState.Reamatch:
				
				random=Random.Range(0,2);
				BallGenerator.instance.serveChange+=random;

				
				BallGenerator.instance.BallGeneration();
				
				textmng.ischallengeText=true;
			
				break;
			
		case GameManager.gameState.Resume:
			
				// Reapplies the Resume state through gameModeState instead of generating a new
				// ball.
				GameManager.instance.gameModeState(GameManager.gameState.Resume);

				textmng.ischallengeText=true;
						
				break;
				
		case GameManager.gameState.GiveUp:
				break;
		default:	
				break;
				
		}
		
		// Runs after every case, including Pause, GiveUp and any unlisted state.
		TextManager.instance.scoreUpdation();
	}
	
	
	
	public override void OnExitAnimationCompleted(){
		
		
	}
	
	public override void OnBackButton(){
		_screenManager.LoadScreen("PauseScreenGamePlay");
		GameManager.instance.gameModeState(GameManager.gameState.Pause);
	}


	/// <summary>
	/// Rewrites only the two score labels; the set counts keep the values written in Start.
	/// </summary>
	public void resetPreviousScoreUpdation()
	{
		playerScore.guiText.text=ScoreManager.instance.GetPlayerScore().ToString();
		aiScore.guiText.text=ScoreManager.instance.GetAIScore().ToString();
	}
}
