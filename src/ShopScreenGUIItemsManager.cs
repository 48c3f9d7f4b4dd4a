/*
 * Main shop screen with a player tab and a stadium tab. Each tab loads its option screen into a
 * sub screen manager that is created once, after the entry animation. The more-coins button spawns
 * a separate sub screen whose delegate routes coin-pack buttons to in-app purchase calls, and
 * routes its back button to restoring the groups. The shop back button returns to the screen
 * recorded in the screen manager's userdata and may reopen a pending pop-up.
 */
using UnityEngine;

public class ShopScreenGUIItemsManager : GUIItemsManager
{
	public GameObject _SubscreenManagerPrefab;
	private ScreenManager subScreenManager;
	private bool createdSubScreen;
	private GameObject bg;
	public GameObject[] objectPrefabArray;
	public GameObject SubScreenPrefab;
	public ScreenManager _subScreenManager;
	public GameObject tempObj;
	public GameObject moreCoinButton;

	void Start()
	{
		Init();
		setAsTabButton("ShopPlayerButton");
		setAsTabButton("ShopStadiumButton");
		// Tab 0 is the player tab and tab 1 the stadium tab; the player tab is highlighted first.
		setTabButtonActive(0, true);
		setTabButtonActive(1, false);
		// The coin text shows the current total from the start, not only after a purchase.
		GetComponent<TextManager>().scoreUpdation();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,string.Empty);
	}

	public void delegateFunction(GUIItem item)
	{
		if(item.name == "BuyButton2000Coin")
		{
			GameManager.instance.InAppCalling(1);
		}
		else if(item.name == "BuyButton5000Coin")
		{
			GameManager.instance.InAppCalling(2);
		}
		else if(item.name == "BuyButton12000Coin")
		{
			GameManager.instance.InAppCalling(3);
		}
		else if(item.name == "BuyButton25000Coin")
		{
			GameManager.instance.InAppCalling(4);
		}
		else if(item.name == "BuyButton60000Coin")
		{
			// The 60000 pack passes 6 and the 75000 pack passes 5; the other packs pass 1 to 4 in
			// price order.
			GameManager.instance.InAppCalling(6);
		}
		else if(item.name == "BuyButton75000Coin")
		{
			GameManager.instance.InAppCalling(5);
		}
		else if(item.name == "BackButtonBuyCoin")
		{
			// Closing the coin screen restores the mainManager and subscreen1 groups, closes that
			// sub screen and clears its delegate.
			string[] restoreGroup = new string[] {"mainManager", "subscreen1"};
			SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(restoreGroup);
			_subScreenManager.closeScreenManager();
			_subScreenManager.subScreenDelegate = null;
		}
		// The coin text is refreshed after any delegate item, including back.
		TextManager.instance.scoreUpdation();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "ShopPlayerButton")
			{
				// This relies on subScreenManager, which createSubScreen only sets after the entry
				// animation.
				subScreenManager.LoadScreen("ShopPlayerOptionScreen");
				setTabButtonActive(0, true);
				setTabButtonActive(1, false);
			}
			else if(item.name == "ShopStadiumButton")
			{
				subScreenManager.LoadScreen("ShopStadiumOptionsScreen");
				setTabButtonActive(0, false);
				setTabButtonActive(1, true);
			}
			else if(item.name == "shopmoreCoin")
			{
				// The scroll camera is found by its clone name and hidden while the coin screen is
				// shown.
				GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
				GameManager.instance.scrollCam.SetActive(false);
				string screenName = "BuyMoreCoinsScreen";
				tempObj = Instantiate(SubScreenPrefab) as GameObject;
				_subScreenManager = tempObj.GetComponent<ScreenManager>();
				// The delegate receives the coin screen's item presses, and defaultScreen names
				// the screen that sub manager should show.
				_subScreenManager.subScreenDelegate = delegateFunction;
				_subScreenManager.defaultScreen = screenName;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "BuyMoreCoins");
			}
			else if(item.name == "ShopBackButton" && subScreenManager.mcurGUIItemsManager.meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager.userdata != string.Empty)
			{
				_screenManager.LoadScreen(_screenManager.userdata);
				_screenManager.userdata = string.Empty;
				subScreenManager.closeScreenManager();
				if(GameManager.instance._sCallingPopUpScreen != string.Empty)
				{
					GameManager.instance.loadScreenPopUpScreenManager();
					Debug.Log(GameManager.instance._sCallingPopUpScreen);
				}
			}
		}
	}

	public override void OnEntryAnimationCompleted()
	{
		if(!createdSubScreen)
		{
			createSubScreen();
		}
	}

	private void createSubScreen()
	{
		// The flag is set before the prefab check, so creation is attempted only once even when no
		// prefab is assigned.
		createdSubScreen = true;
		if(_SubscreenManagerPrefab != null)
		{
			GameObject subScreenObject = Instantiate(_SubscreenManagerPrefab) as GameObject;
			subScreenManager = subScreenObject.GetComponent<ScreenManager>();
		}
	}
}
