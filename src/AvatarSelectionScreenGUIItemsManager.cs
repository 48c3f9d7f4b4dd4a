using UnityEngine;

/// <summary>
/// Avatar choice: the button "AvatarN" sets PlayerScript's avatar N (1-based); back leads home.
/// </summary>
public class AvatarSelectionScreenGUIItemsManager : GUIItemsManager
{
	void Start()
	{
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "BackButton")
			{
				_screenManager.LoadScreen("HomeScreenButton");
			}
			else if(item.name.StartsWith("Avatar"))
			{
				PlayerScript.instance.setPlayerImage(int.Parse(item.name.Substring("Avatar".Length)) - 1);
				SoundManager.instance.ButonClickEvent();
			}
		}
	}

	public override void OnBackButton()
	{
		_screenManager.LoadScreen("HomeScreenButton");
	}
}
