/*
 * Shows score or coin values in GUIText objects: scoreUpdation picks a layout by flag, with
 * challenge text taking set counts and points from ScoreManager and shop text taking the coin
 * total.
 */
using UnityEngine;

public class TextManager : MonoBehaviour {
	
	//GameObject array for the text 
	public GameObject[] text;
	public bool ischallengeText = false;
	public bool isShopScreenText = false;
	public bool isShopPlayerScreenText = false;
	public bool isprofunOvertext = false;
	public static TextManager instance;
	
	
	void Start () {
		instance = this;
	}
	
	public void scoreUpdation()
	{
		if(ischallengeText)
		{
			// The challenge layout needs at least four entries, filled as player sets, player
			// points, AI sets and AI points.
			text[0].guiText.text = ScoreManager.instance.getPlayerSetCount().ToString();
			text[1].guiText.text = ScoreManager.instance.GetPlayerScore().ToString();
			text[2].guiText.text = ScoreManager.instance.getAiSetCount().ToString();
			text[3].guiText.text = ScoreManager.instance.GetAIScore().ToString();
		}
		else if(isShopScreenText)
		{
			text[0].guiText.text = PlayerScript.instance.TotalCoin.ToString();
		}
	}
}
