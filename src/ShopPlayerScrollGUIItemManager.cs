/*
 * Scrolling paddle shop whose six buy buttons map by name to racket indices 0 to 5. Each press
 * buys, selects or does nothing, depending on that racket's status and the coin total. After every
 * press, statuses are saved and the button labels, prices and coin text are refreshed.
 */
using UnityEngine;

public class ShopPlayerScrollGUIItemManager : ScrollAndPaging 
{
	public GameObject SubScreenPrefab;	
	public ScreenManager _subScreenManager;
	public GameObject tempObj;
	public GUIItemText[] BuyButtonText;
	public GUIItemText[] requiredCoinText;
	void Start()
	{
		InitScroll();
		updatePaddleTexts();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		// Presses are ignored until the manager is settled; any other item name does nothing.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "PaddleBuyButton1")
			{
				getbuttonClick(0);                        
			}
			else if(item.name == "PaddleBuyButton2")
			{
				getbuttonClick(1);                        
			}
			else if(item.name == "PaddleBuyButton3")
			{
				getbuttonClick(2);                        
			}
			else if(item.name == "PaddleBuyButton4")
			{
				getbuttonClick(3);                        
			}
			else if(item.name == "PaddleBuyButton5")
			{
				getbuttonClick(4);                        
			}
			else if(item.name == "PaddleBuyButton6")
			{
				getbuttonClick(5);                        
			}
		}
	}
	
	public void delegateFunction(GUIItem item)
	{
	}

	/// <summary>
	/// A locked paddle is bought when the coins cover its price; a purchased one becomes the active
	/// paddle and sets the player's speed and power.
	/// </summary>
	private void getbuttonClick(int i)
	{
		PlayerScript player = PlayerScript.instance;
		PlayerScript.PlayerRacket racket = player.PlayerRacketProperties[i];
		// A locked racket the player can't afford matches neither branch, and so does one that is
		// already active. Either way, only the save and refresh below run.
		if(racket.eStatusType == PlayerScript.PlayerRacket.eStatus.locked && player.TotalCoin >= racket.CostPrice)
		{
			player.CoinValueCalulation(racket.CostPrice, PlayerScript.eMatematicalOperation.Substraction);
			racket.eStatusType = PlayerScript.PlayerRacket.eStatus.purchased;
		}
		else if(racket.eStatusType == PlayerScript.PlayerRacket.eStatus.purchased)
		{
			// Any racket currently active is demoted to purchased, so after this loop the chosen
			// racket is the only active one.
			foreach(PlayerScript.PlayerRacket other in player.PlayerRacketProperties)
			{
				if(other.eStatusType == PlayerScript.PlayerRacket.eStatus.active)
					other.eStatusType = PlayerScript.PlayerRacket.eStatus.purchased;
			}
			racket.eStatusType = PlayerScript.PlayerRacket.eStatus.active;
			player.SpeedFactor = racket.Speed;
			player.PowerFactor = racket.Power;
		}
		player.SavePaddleStatus();
		updatePaddleTexts();
		TextManager.instance.scoreUpdation();
	}

	private void updatePaddleTexts()
	{
		// The racket status's integer value indexes this array: 0 shows Buy, 1 Select and 2
		// Selected.
		string[] stateText = {"Buy", "Select", "Selected"};
		// The loop length comes from BuyButtonText, so requiredCoinText and the racket list must
		// be at least as long.
		for(int i = 0; i < BuyButtonText.Length; i++)
		{
			PlayerScript.PlayerRacket racket = PlayerScript.instance.PlayerRacketProperties[i];
			BuyButtonText[i].guiText.text = stateText[(int)racket.eStatusType];
			requiredCoinText[i].guiText.text = racket.CostPrice.ToString();
		}
	}
		
}
