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


	}
	
	/// <summary>
	/// PaddleBuyButtonN maps to index N-1, so buttons 1–6 give indices 0–5.
	/// </summary>
	public override void OnSelectedEvent(GUIItem item)
	{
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

	private void getbuttonClick(int i)
	{
	}
		
}
