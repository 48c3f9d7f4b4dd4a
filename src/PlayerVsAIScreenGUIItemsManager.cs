/*
 * Shows the player's and the AI's pictures, then half a second after the entry animation ends
 * loads the screen whose name the screen manager holds in userdata, such as the game screen stored
 * there by restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerVsAIScreenGUIItemsManager : GUIItemsManager
{
	public GameObject aiPic;
	public GameObject playerPic;
	public GUIItemImage PlayerImage;
	public GUIItemImage AiImage;


	// Use this for initialization
	void Start () {
		Init();
		PlayerImage.GetComponent<GUITexture>().texture=PlayerScript.instance.GetPlayerImage();
		AiImage.GetComponent<GUITexture>().texture=AIController.instance.AIphoto;
	}

	public override void OnEntryAnimationCompleted()
	{
		StartCoroutine(PlayerVsAIfunction(0.5f));
	}

	IEnumerator PlayerVsAIfunction(float yieldtime)
	{
		yield return new WaitForSeconds(yieldtime);
		_screenManager.LoadScreen(_screenManager.userdata);
	}

}
