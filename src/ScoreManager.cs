using UnityEngine;
using System;

/// <summary>
/// Keeps point, advantage, game and match counts for both sides. Point scores run 0, 15, 30, 40,
/// and an advantage is kept as a separate 0/1 flag per side.
/// </summary>
public class ScoreManager : MonoBehaviour {

	//Variable declaration 
	int miPlayerscore = 0; 
	int miAIscore = 0;
	int miAIadvantage = 0; 
	int miPlayeradvantage = 0;
	int mitotalMatch = 0;
	int miAISetWinCount = 0;
	int miPlayerSetWinCount = 0;
	int miPlayerMatchWinCount = 0;
	int miAiMatchWinCount = 0;
	
	/// <summary>
	/// Scores ordered by who serves, refreshed on every 15 or 10 step for the score pop-up.
	/// </summary>
	int miServereScore = 0;
	int miRecieverscore = 0;
	/// <summary>
	/// Working slots: the scorer's and opponent's values are copied here so one rule set serves
	/// both sides, then copied back.
	/// </summary>
	int mieScoreAchiever = 0;
	int mieScoreLooser = 0;
	int miAdvantageAchiever = 0;
	int miAdvantageLooser = 0;
	int miSetAchiever = 0;
	int miSetLooser = 0;
	bool mbScoreCalled = false;
	
	//Screen Manager variable
	public ScreenManager PopUpScreenManager;
	
	//Enum Variable 
	public enum eScore				//Enum for score type
	{
		score15,
		score10,
		scoreDeuce,
		scoreAdvantage,
		scoreGame
	}
	public enum eScorer 			//Enum to find who scores
	{
		Player,
		AI
	}
	private enum eSetWinner			//Enum for Set Winner
	{
		Player,
		AI
	}
	private enum eMatchWinner		//Enum for Match Winner
	{
		Player,
		AI
	}
	
	public enum ePopUp 				//Enum for PopUp
	{
		FaultPopUp,
		eScoreePopUp,
		AdvantageePopUp,
		DeuceePopUp,
		SetePopUp,
		MatchePopUp
	}
	public enum eGameWinner			//Enum for game winnner
	{
		Player,
		AI
	}
	//Enum Variable 
	public eScore eScoreType = eScore.score15;
	public eGameWinner eGameWinnerContestant = eGameWinner.Player;
	eSetWinner eSetWinnerContestant = eSetWinner.Player;
	eMatchWinner eMatchWinnerContestant = eMatchWinner.Player;
	public ePopUp ePopUpType = ePopUp.FaultPopUp;
	public eScorer eScorerContestant = eScorer.Player;

	//Script variable
	public ChallengerStatus mScrChallengerStatus;
	public GameManager _sGameManager;
	public BallGenerator _sBallGenerator;

	//Final Score Struc
	struct scoreVariable {
		int playerScore;
		string PlayerName;
		bool mbSet;
	}
	
	public static ScoreManager instance;
	void Awake()
	{
		instance = this;
		EventManager.GiveUp += reseteScoreValueGiveUp;		//Event for GiveUp
		EventManager.Rematch += reseteScoreValueRematch;	//Event for Rematch
	}

	// The events are static, so a destroyed manager must leave them.
	void OnDestroy()
	{
		EventManager.GiveUp -= reseteScoreValueGiveUp;
		EventManager.Rematch -= reseteScoreValueRematch;
	}
	
	public int getServereScore()				//Returns the server score
	{
		return miServereScore;
	}

	public int getRecivereScore()
	{
		return miRecieverscore;
	}
	
	public int getPlayerSetCount()
	{
		return miPlayerSetWinCount;
	}
	
	public int getAiSetCount()
	{
		return miAISetWinCount;
	}
	
	public int GetPlayerScore()
	{
		return miPlayerscore;
	}
	
	public int GetAIScore()
	{
		return miAIscore;
	}
	
	/// <summary>
	/// Number of games in the match. Winning Ceil(value / 2) of them wins, e.g. 3 needs 2 and 5
	/// needs 3.
	/// </summary>
	public int settingTotalMatchValue{		//Used to get Total match value
		get{
			return mitotalMatch;
		}
		set{
			mitotalMatch = value;
		}
	}
	
	public bool ScorecalledBoolean
	{
		get
		{
			return mbScoreCalled;
		}
		set
		{
			mbScoreCalled = value;
		}
	}
	/// This method is called when scorer scores a point.
	/// It would give you the score PopUp, Based on score value
	public void scoreCalculation(eScorer currenteScorer)
	{
		ScorecalledBoolean = true;
		eScorerContestant = currenteScorer;
		
		//Assigning the data to local variable
		if(eScorerContestant == eScorer.Player)
		{
			mieScoreAchiever = miPlayerscore;
			mieScoreLooser = miAIscore;
			miAdvantageAchiever = miPlayeradvantage;
			miAdvantageLooser = miAIadvantage;
			miSetAchiever = miPlayerSetWinCount;
			miSetLooser = miAISetWinCount;
		}
		else if(eScorerContestant == eScorer.AI)
		{
			mieScoreAchiever = miAIscore;
			mieScoreLooser = miPlayerscore;
			miAdvantageAchiever = miAIadvantage;
			miAdvantageLooser = miPlayeradvantage;
			miSetAchiever = miAISetWinCount;
			miSetLooser = miPlayerSetWinCount;
		}
		
		// Below 30 a point adds 15, so the steps are 0 to 15 to 30.
		if(mieScoreAchiever < 30)
		{
			eScoreType = eScore.score15;		
		}
		else if(mieScoreAchiever == 30 && mieScoreAchiever < 40)				//Calculates Score point 30 to 40.
		{
			eScoreType = eScore.score10;	
		}
		else if(mieScoreAchiever == 40 && miAdvantageAchiever == 0 && mieScoreLooser == 40 && miAdvantageLooser == 0)	//Calculates Score point 40 to Advantage
		{
			eScoreType = eScore.scoreAdvantage;		
		}
		else if(miAdvantageAchiever == 1 && mieScoreLooser <= 40)					//Calculate Game Point
		{
			eScoreType = eScore.scoreGame;		
		}
		else if(mieScoreAchiever == 40 && miAdvantageLooser == 1)					//Calculates Score point 40 to Advantage reset.
		{
			eScoreType = eScore.scoreDeuce;		
		}
		else if(mieScoreAchiever >= 40 && mieScoreLooser < 40)						//Calculate Game Point
		{
			eScoreType = eScore.scoreGame;	
		}
		
		switch(eScoreType)
		{
		case eScore.score15:
			mieScoreAchiever = mieScoreAchiever+15;
			break;	
		case eScore.score10:
			mieScoreAchiever = mieScoreAchiever+10;
			break;
		case eScore.scoreAdvantage:
			miAdvantageAchiever = miAdvantageAchiever+1;
			break;
		case eScore.scoreDeuce:
			miAdvantageLooser = miAdvantageLooser-1;
			break;
		// A won game adds to the set count of the scorer.
		case eScore.scoreGame:
			miSetAchiever++;
			break;
		}
		
		//Assigning the data to Global variable
		if(eScorerContestant == eScorer.Player)
		{
			miPlayerscore = mieScoreAchiever;
			miAIscore = mieScoreLooser;
			miPlayeradvantage = miAdvantageAchiever;
			miAIadvantage = miAdvantageLooser;
			miPlayerSetWinCount = miSetAchiever;
			miAISetWinCount = miSetLooser;
			eGameWinnerContestant = eGameWinner.Player;
		}
		else if(eScorerContestant == eScorer.AI)
		{
			miAIscore = mieScoreAchiever;
			miPlayerscore = mieScoreLooser;
			miAIadvantage = miAdvantageAchiever;
			miPlayeradvantage = miAdvantageLooser;
			miAISetWinCount = miSetAchiever;
			miPlayerSetWinCount = miSetLooser;
			eGameWinnerContestant = eGameWinner.AI;	
		}
		
		//Finds if score is DEUCE and updates
		if(miAIscore == 40 && miPlayeradvantage == 0 && miPlayerscore == 40 && miAIadvantage == 0)
		{
			eScoreType = eScore.scoreDeuce;		
		}
		
		getSoundAndePopUpIndex();		//Gets the sound index and pop up index
	}
	
	/// Used to Get the Sound index for pop up and POP UP Index
	void getSoundAndePopUpIndex()
	{
		// The text is refreshed first so it shows the values just stored.
		TextManager.instance.scoreUpdation();
		if(eScoreType == eScore.score15 || eScoreType == eScore.score10)		
		{
			// An even serveChange means the player serves, so the server's score comes first.
			if(_sBallGenerator.serveChange%2 == 0)//Player
			{
				miServereScore = miPlayerscore;
				miRecieverscore = miAIscore;
			}
			else if(_sBallGenerator.serveChange%2 != 0)
			{
				miServereScore = miAIscore;
				miRecieverscore = miPlayerscore;
			}
			
			generatePopUp(ePopUp.eScoreePopUp);
		}
		else if(eScoreType == eScore.scoreAdvantage)
		{
			generatePopUp(ePopUp.AdvantageePopUp);
		}
		else if(eScoreType == eScore.scoreDeuce)
		{
			generatePopUp(ePopUp.DeuceePopUp);
		}	
		else if(eScoreType == eScore.scoreGame)
		{
			calculateSetGameMatchCondition();
		}
	}
	
	/// Used to calculate the set and Game in the Match.
	void calculateSetGameMatchCondition()
	{	
		// Each won game flips serveChange parity, handing the serve to the other side.
		BallGenerator.instance.serveChange = BallGenerator.instance.serveChange+1;
			
		switch(eGameWinnerContestant)
		{
			case eGameWinner.Player:
				eSetWinnerContestant = eSetWinner.Player;
			miPlayerMatchWinCount++;
			// If the total is 0 the ceiling is 0. A count that was just incremented never equals
			// it, so only set pop-ups appear.
			if(Mathf.Ceil(settingTotalMatchValue/2f) == miPlayerMatchWinCount)
			{
				eMatchWinnerContestant = eMatchWinner.Player;
				matchWinnerEvent();
			}
			else{
				generatePopUp(ePopUp.SetePopUp);
			}
				break;
			case eGameWinner.AI:
				eSetWinnerContestant = eSetWinner.AI;
			miAiMatchWinCount++;
			if(Mathf.Ceil(settingTotalMatchValue/2f) == miAiMatchWinCount)
			{
				eMatchWinnerContestant = eMatchWinner.AI;
				matchWinnerEvent();
			}
			else{
				generatePopUp(ePopUp.SetePopUp);
			}
				break;
		}
	}
	
	/// Used to call the match winner script
	/// It would call the win or lose screen agter updating shared data(stamina and trained moves)
	void matchWinnerEvent()
	{
		DisableMainScreenInput();
		RemoveCamMoveScript();
		
		switch(eMatchWinnerContestant)
		{
			case eMatchWinner.Player:
				mScrChallengerStatus.setChallengerStatus();
				PopUpScreenManager.LoadScreen("WinScreen");
				break;
			case eMatchWinner.AI:
				PopUpScreenManager.LoadScreen("LoseScreen");
				break;
		}
		
		// The state is cleared after the result screen is requested.
		_sGameManager.gameStateType = GameManager.gameState.None;
	}
	
	/// Used to generate the PopUp Screen 
	public void generatePopUp(ePopUp currentePopUp)
	{
		//Disable Main Screen Input
		DisableMainScreenInput();
		RemoveCamMoveScript();
		
		//generate pop up
		ePopUpType = currentePopUp;
		
		switch(ePopUpType)
		{
		case ePopUp.FaultPopUp:
			GameManager.instance.Screenloader("FaultScreenPopUp");
			break;
		case ePopUp.eScoreePopUp:
			GameManager.instance.Screenloader("scoreprefabScreenPopUp");
			AIController.instance.calculateRemainingPointStamina();
			break;
		case ePopUp.AdvantageePopUp:
			GameManager.instance.Screenloader("AdvantagePopUp");
			AIController.instance.calculateRemainingPointStamina();
			break;
		case ePopUp.DeuceePopUp:
			GameManager.instance.Screenloader("DeucePopUp");
			AIController.instance.calculateRemainingPointStamina();
			break;
			
		case ePopUp.SetePopUp:
			// Points and advantages are zeroed before the set pop-up, so the next game starts at
			// 0-0.
			reseteScoreSetCompleted();			//Update ScoreBoard
			GameManager.instance.Screenloader("SetWinnerPopUp");
			AIController.instance.CalculateRemainingStaminaSet();
			break;
		case ePopUp.MatchePopUp:
			// This one goes through PopUpScreenManager rather than GameManager.
			PopUpScreenManager.LoadScreen("MatchpointPopUp");
			break;
		}
	}
	
	/// Used to handle Set and ball generation after each set and fault.
	/// It would Reset the Score and Ball placement to the required position.
	/// It helps in switching the serve place after set completion and ball generatioon after each fault.
	public void ballgenerationHandler()
	{
		// The flag is cleared before the next ball, so a new point can be scored.
		ScorecalledBoolean = false;
		trainingBallScript.instance.BallGenerationCalling();
	}
	
	/// Used to completely Reset the Score after match completion
	public void reseteScoreValueMatchCompleted()
	{
		// Game counts are kept only per match. Match win counts and the total are left untouched.
		reseteScoreSetCompleted();
		miPlayerSetWinCount = 0;
		miAISetWinCount = 0;
	}
	
	/// Used to Reset the score after Give up
	public void reseteScoreValueGiveUp()
	{
		reseteScoreValueRematch();
		// Giving up also clears the total game count, unlike a rematch.
		settingTotalMatchValue = 0;
	}
	
	/// Used to Reset the score after Rematch
	public void reseteScoreValueRematch()
	{
		reseteScoreSetCompleted();
		miPlayerSetWinCount = 0;
		miAISetWinCount = 0;
		miPlayerMatchWinCount = 0;
		miAiMatchWinCount = 0;
	}
	
	/// Used to Reset the score after each Set completion
	public void reseteScoreSetCompleted()
	{
		ScorecalledBoolean = false;
		miPlayerscore = 0;
		miAIscore = 0;
		miPlayeradvantage = 0;
		miAIadvantage = 0;
		eScoreType = eScore.score15;
	}
	
	/// Disables the Touch input gathering script
	void DisableMainScreenInput()
	{
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new string[]{"ScorePopManager"});
	}
	
	/// Disables the Camera Move script
	void RemoveCamMoveScript()
	{
		// The instance is called only when the main camera carries MoveCamera.
		if(Camera.main.GetComponent<MoveCamera>() != null)
		{
			MoveCamera.instance.RemoveCameraScript();
		}
	}
}
