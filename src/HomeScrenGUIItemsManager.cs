/*
 * Runs the home screen. Start enables background full-screen ads, shows a bottom banner, applies
 * the player's avatar to the avatar button and switches sound to GUI mode. Awake schedules Custom
 * to show or hide the store, achievement and more-games buttons by build type. Settled clicks are
 * routed by item name either to other screens or to external requests, and several of them clear
 * GameManager's calling-popup name first. Finishing the entry animation resets the game state to
 * None, and the back button asks the external layer to quit.
 */
using UnityEngine;

public class HomeScrenGUIItemsManager : GUIItemsManager
{
	public GUIItemButton playerAvtar;

    public GameObject UnlockAllChallenge;
    public GameObject RemoveAdsButton;
    public GameObject Achivement;
    public GameObject MoreGames;
    public GameObject Achievementtext;

    void Awake()
    { 
        // Custom runs 0.15 seconds later through Invoke, which finds the method by its name
        // string, so renaming Custom gives no compile error.
        Invoke("Custom", 0.15f); 
    }

	void Start()
	{
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,string.Empty);

        Init();
        playerAvtar.GetComponent<GUITexture>().texture = PlayerScript.instance.GetPlayerImage();
		// The explicit cast throws an exception if the player image is not a Texture2D.
		Texture2D image=(Texture2D)PlayerScript.instance.GetPlayerImage();
		// One image for the normal, selected and hover states keeps the avatar unchanged while
		// hovered or pressed.
		playerAvtar._texNormalState=image;
		playerAvtar._texSelectedState=image;
		playerAvtar._texHoverState=image;

        SoundManager.instance.SoundStatefunction(SoundManager.soundstateInGame.gui);

	}

    void Custom()
    {
        switch (ExternalInterfaceHandler.Instance.BuildType)
        { 
            // In free builds, Remove Ads hides only when the saved isADSRemoved flag is 1, and
            // Unlock All hides when ChallengerStatus asks for it or IsAllChallengeUnlocked is 1;
            // otherwise both keep their scene state.
            case eEXTERNAL_Build_Type.Free:

                if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
                {
                    RemoveAdsButton.SetActive(false);
                }

                if (ChallengerStatus.instance.DisableUnlockAllChallengeButton() || DataSaveDevice.instance.getIntDataFromDevice("IsAllChallengeUnlocked") == 1)
                {
                    DeactivateUnlockAllChallengeButton();
                }
                Achivement.SetActive(true);
                MoreGames.SetActive(true);
                Achievementtext.SetActive(true);
                break;

            // Premium builds never show Remove Ads but always show Unlock All.
            case eEXTERNAL_Build_Type.Premium:
                RemoveAdsButton.SetActive(false);
                UnlockAllChallenge.SetActive(true);
                Achivement.SetActive(true);
                MoreGames.SetActive(true);
                Achievementtext.SetActive(true);
                break;

            // Custom builds hide all five objects; a build type matching no case leaves every
            // button as the scene set it.
            case eEXTERNAL_Build_Type.Custom:
                RemoveAdsButton.SetActive(false);
                UnlockAllChallenge.SetActive(false);
                Achivement.SetActive(false);
                MoreGames.SetActive(false);
                Achievementtext.SetActive(false);
                break;
        }

    }

	
	public override void OnSelectedEvent(GUIItem item){
		
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			Debug.Log("----- In Derived class event handle : "+item.name);
			
			// Buttons are matched by their GameObject names, so renaming an item in the scene
			// silently disconnects it.
			if(item.name == "Tournament"){
                _screenManager.LoadScreen("TournamentListScreen");
			}
			else if(item.name == "Play"){	           
                _screenManager.LoadScreen("ChallengeScreen");                
                GameManager.instance._sCallingPopUpScreen = string.Empty;
			}
			else if(item.name == "Shop"){
				
				// userdata is set before LoadScreen, so it is already in place when the shop
				// screen loads.
				_screenManager.userdata = "HomeScreenButton";
                GameManager.instance._sCallingPopUpScreen = string.Empty;                
				_screenManager.LoadScreen("ShopScreen");
				
			}
			else if(item.name == "AvtarButton")
			{
				_screenManager.LoadScreen("AvatarSelectionScreen");
                GameManager.instance._sCallingPopUpScreen = string.Empty;		
			}
			else if(item.name == "Setting"){
                _screenManager.LoadScreen("SettingScreen");
                GameManager.instance._sCallingPopUpScreen = string.Empty;		
			}
            else if (item.name == "RemoveAdsButton")
            {
                // Sends a non-consumable purchase request with id "1"; the result goes to
                // GameManager.ItemPurchase.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", new ExternalInterfaceHandler.ReceivedCallBack(GameManager.instance.ItemPurchase));
            }
            else if (item.name == "Achievement")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement, string.Empty);
            }
            else if (item.name == "UnlockAllChallengeButton")
            {
                // Same purchase path as Remove Ads, but with id "2".
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", new ExternalInterfaceHandler.ReceivedCallBack(GameManager.instance.ItemPurchase));
            }
            else if (item.name == "MoreGamesButton")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MoreGames, string.Empty);
            }
		}
	}
	
	public override void OnExitAnimationCompleted(){		
	}
	
	public override void OnEntryAnimationCompleted(){		
		// Coming back home sets the state to None, which the game screen's doFunction treats as a
		// fresh game.
		GameManager.instance.setGameState(GameManager.gameState.None);
	}

    /// <summary>
    /// Also called from Custom in free builds.
    /// </summary>
    public void DeactivateUnlockAllChallengeButton()
    {
        UnlockAllChallenge.SetActive(false); 
    }

    public override void OnBackButton()
    {
        // Back on the home screen requests an application quit instead of navigating.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty);
    }

}
