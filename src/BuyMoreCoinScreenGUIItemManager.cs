/*
 * Runs the buy-coins subscreen: Start makes subscreen2 the active manager group, hides the
 * remove-ads text once ads are removed and hides the banner, and selections and the back button
 * are passed on to the screen manager's subScreenDelegate.
 */
using UnityEngine;

public class BuyMoreCoinScreenGUIItemManager : GUIItemsManager {

	public  GameObject removeadsText;
	public GUIItemButton _closeButton;
	public static BuyMoreCoinScreenGUIItemManager instance;

	// Use this for initialization
	void Start () {
		Init();
		// activate subScreenManager
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new string[]{"subscreen2"});

		if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
			removeadsText.SetActive(false);

		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		// The static instance refers to this screen only after Start has run.
		instance = this;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if (_screenManager.subScreenDelegate != null) {
				_screenManager.subScreenDelegate(item);
			}
		}
	}

	public override void OnExitAnimationCompleted(){
		// The cached camera is looked up by its clone name only when the reference is missing.
		if(GameManager.instance.scrollCam == null){
			GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
		}
		GameManager.instance.scrollCam.SetActive(true);
	}

	public override void OnBackButton(){
		// Back acts like pressing the close button, without the Settled check that selections
		// have.
		if (_screenManager.subScreenDelegate != null) {
			_screenManager.subScreenDelegate(_closeButton);
		}
	}
	 
	public void  disableRemoveAdsText()
	{
		removeadsText.SetActive(false);
	}   
}
