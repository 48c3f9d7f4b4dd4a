/*
 * Settings screen that shows a bottom banner ad on start and returns to HomeScreenButton on item
 * or hardware back. It also handles the sound and effects toggles.
 */
using UnityEngine;

public class SettingsScreenGUIItemsManager : GUIItemsManager
{
	
	void Start()
	{
		Init();
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads,string.Empty);
		
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		// Presses are ignored until the manager is settled.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			
			if(item.name ==  "BackButton" )
			{
				_screenManager.LoadScreen("HomeScreenButton");
			}
			else if(item.name == "Sound_0")
			{
			 	// Each toggle sets SoundManager, then stores the pressed button's name (for
			 	// example "Sound_0", not the number) under SoundValue or SfxValue, then plays a
			 	// click.
			 	SoundManager.instance.setSoundToggle(0);
				DataSaveDevice.instance.saveDataInDevice("SoundValue", item.name);
				SoundManager.instance.ButonClickEvent();
				
			}
			else if(item.name == "Sound_1")
			{
			 	SoundManager.instance.setSoundToggle(1);
				DataSaveDevice.instance.saveDataInDevice("SoundValue", item.name);
				SoundManager.instance.ButonClickEvent();
				
			}
			else if(item.name == "Sfx_0")
			{
			 	SoundManager.instance.setSfxToggle(0);
				DataSaveDevice.instance.saveDataInDevice("SfxValue", item.name);
				SoundManager.instance.ButonClickEvent();
				
			}
			else if(item.name == "Sfx_1")
			{
			 	SoundManager.instance.setSfxToggle(1);
				DataSaveDevice.instance.saveDataInDevice("SfxValue", item.name);
				SoundManager.instance.ButonClickEvent();
				
			}
		}
	}
	
	public override void OnBackButton()
	{
		_screenManager.LoadScreen("HomeScreenButton");
	
	}
}
