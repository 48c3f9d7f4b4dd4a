/*
 * Stadium shop scroll view that only initialises scrolling on start; its selection and delegate
 * handlers do nothing.
 */
using UnityEngine;

public class shopStadiumScrollGUIItemsManager : ScrollAndPaging 
{
	public GameObject SubScreenPrefab;	
	public ScreenManager _subScreenManager;
	public GameObject tempObj;
	
	public GUIText _stadium2txt;
	public GameObject BuyButtonStadium2,SelecteButtonStadium2;
	public GameObject selectedButtonStadium2;
	
	void Start()
	{
		InitScroll();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
	}
	
	public void delegateFunction(GUIItem item)
	{
	}
	
}
