using UnityEngine;

/// <summary>
/// Hosts the challenge list inside a separate sub screen manager and leads back home or on to the
/// shop.
/// </summary>
public class ChallengeScreenGUIItemManager : GUIItemsManager
{
	 public GameObject _SubscreenManagerPrefab;
		ScreenManager subScreenManager = null; 
		bool createdSubScreen = false;
	public GameObject SubScreenPrefab;
	public ScreenManager _subScreenManager;
	
	public GameObject tempObj;
	#region Init
	/** Mapping the items to the  GUIItems   **/
	// Use this for initialization
	void Start () {
		Init();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
	}
	
	#endregion
	#region EventInteface
	/** Derived class  will detect event send by items , decide what to do and send the event back to its supper class where actual event handling takes place. **/
	public override void OnSelectedEvent(GUIItem item)
	{
	if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
	{
		Debug.Log("----- In Derived class event handle : " + item.name);
		//Home
		if(item.name == "BackButton" && subScreenManager.mcurGUIItemsManager.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			_screenManager.LoadScreen("HomeScreenButton");
			subScreenManager.closeScreenManager();
		}
		else if(item.name == "ChangePaddleButton" && subScreenManager.mcurGUIItemsManager.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			subScreenManager.closeScreenManager();
			_screenManager.userdata = "ChallengeScreen";
			_screenManager.LoadScreen("ShopScreen");
		}
		}
		
	}
	
	public override void OnEntryAnimationCompleted()
	{
		// The flag stops a second sub screen being built if the entry animation completes again.
		if (!createdSubScreen)
		{
			createSubScreen();
		}
	}
	
	private void createSubScreen()
	{
		// The flag is set before the prefab check, so a missing prefab is never retried.
		createdSubScreen = true;
		if (_SubscreenManagerPrefab != null)
		{
			GameObject obj = Instantiate(_SubscreenManagerPrefab) as GameObject;
			
			 subScreenManager = obj.GetComponent<ScreenManager>();
				// The sub screen opens the challenge list as its default screen.
				subScreenManager.defaultScreen = "ChallengeListScreen";
			
		}
	}
	
	public override void OnBackButton()
	{
		_screenManager.LoadScreen("HomeScreenButton");
		subScreenManager.closeScreenManager();
	}
	
	#endregion
}
