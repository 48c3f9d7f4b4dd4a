/*
 * Builds the challenge list screen and starts a chosen challenge. On Start it sets up scrolling,
 * then walks ChallengerStatus.instance.challengerData. Entries that are defeated or firstTimeWin
 * get their unlocked widgets shown; invincible entries get their lock image shown. Button presses
 * are handled only while the manager state is Settled. A button named "ChallengeNbutton" maps to
 * the 1-based number N, and startChallengeGame reads entry N-1 of the same data array.
 */
using UnityEngine;

public class ChallengeListScreenGUIItemsManager : ScrollAndPaging
{
	[System.Serializable]
			public class UnlockedChallengerComponent
			{
				public GameObject _gsetText;
				public GameObject _gdifficultyObjBG;
				public GameObject _gChallengerImage;
				public GameObject[] _gdifficultyObj;			
			}
	/// <summary>
	/// Both arrays are indexed with the same i as challengerData, so each needs at least as many
	/// entries as challengerData or Start throws an index-out-of-range error.
	/// </summary>
	public UnlockedChallengerComponent[] UnlockedChallenger;
	
			[System.Serializable]
			public class LockedChallengerComponenet
			{
				public GameObject _gLockedImageObj;
			}
	public LockedChallengerComponenet[] LockedChallenger;
	
	#region Init
	// Use this for initialization
	void Start()
	{
		
		InitScroll();
		
		
		// Any status other than defeated, firstTimeWin or invincible leaves both the unlocked and
		// the locked widgets as they were.
		for(int i = 0; i< ChallengerStatus.instance.challengerData.Length;i++)
		{
			if(ChallengerStatus.instance.challengerData[i].challengerstat == ChallengerStatus.challengerStatusData.challengerStat.defeated || ChallengerStatus.instance.challengerData[i].challengerstat == ChallengerStatus.challengerStatusData.challengerStat.firstTimeWin)	
			{
				UnlockedChallenger[i]._gChallengerImage.SetActive(true);
				UnlockedChallenger[i]._gdifficultyObjBG.SetActive(true);
				UnlockedChallenger[i]._gsetText.SetActive(true);
				// The set text must carry a GUIText component; it shows the entry's _iSetValue.
				UnlockedChallenger[i]._gsetText.GetComponent<GUIText>().text = ChallengerStatus.instance.challengerData[i]._iSetValue.ToString();
				for(int j =0; j< UnlockedChallenger[i]._gdifficultyObj.Length; j++)
				{
					UnlockedChallenger[i]._gdifficultyObj[j].SetActive(true);
				}
			}
			
			
			else if(ChallengerStatus.instance.challengerData[i].challengerstat == ChallengerStatus.challengerStatusData.challengerStat.invincible)
			{
				LockedChallenger[i]._gLockedImageObj.SetActive(true);
			}
			
			
		}
		
	}
	#endregion
	
	#region EventInteface
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			
			Debug.Log("----- In Derived class event handle : " + item.name);
	
			// For example "Challenge3button" calls startChallengeGame(3), which reads
			// challengerData[2]; any other name does nothing.
			if(item.name == "Challenge1button")
			startChallengeGame(1);
			else if(item.name == "Challenge2button")
			startChallengeGame(2);
			else if(item.name == "Challenge3button")
			startChallengeGame(3);
			else if(item.name == "Challenge4button")
			startChallengeGame(4);
			else if(item.name == "Challenge5button")
			startChallengeGame(5);
			else if(item.name == "Challenge6button")
			startChallengeGame(6);
			else if(item.name == "Challenge7button")
			startChallengeGame(7);
			else if(item.name == "Challenge8button")
			startChallengeGame(8);
			else if(item.name == "Challenge9button")
			startChallengeGame(9);
			else if(item.name == "Challenge10button")
			startChallengeGame(10);
			
			}
		
	}
	#endregion
	
	#region BUttonRelated

	/// <summary>
	/// i is 1-based, so entry i-1 is read; a locked (invincible) entry is ignored.
	/// </summary>
	private void startChallengeGame(int i)
	{
		// Any status except invincible can be played, which matches the unlocked display set up
		// in Start.
		if(ChallengerStatus.instance.challengerData[i-1].challengerstat != ChallengerStatus.challengerStatusData.challengerStat.invincible)	
		{
			string _challengerName = ChallengerStatus.instance.challengerData[i - 1].AIName;
			int _isetValue = ChallengerStatus.instance.challengerData[i - 1]._iSetValue;
			// The game mode gets its AI name, set value and challenge number before this screen
			// manager is closed and the next screen loads.
			GameManager.instance.challengeMode(	_challengerName ,_isetValue,i);
			_screenManager.closeScreenManager();
			string reactToActive = null ;
			// If the saved flag is neither 1 nor 0, reactToActive stays null and null is passed on
			// as the second screen name.
			if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
	        {
				reactToActive = "GameAreaScreen";
			}
			else if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0)
			{
				reactToActive = "GameAreaScreenAids";
			}
			GameManager.instance.loadScreenMainScreenManager("PlayerVsAIScreen",reactToActive);
		}
	}
	#endregion

}
