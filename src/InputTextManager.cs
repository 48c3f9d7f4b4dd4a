/*
 * Draws one text field, sized as fractions of the screen, and filters its text on every GUI pass.
 * A font is picked from the screen height at start.
 */
using UnityEngine;

using System.Text;

public class InputTextManager : MonoBehaviour
{
	
	public GUISkin myskin;
	public string textFieldValue = string.Empty;
	
	public bool numberOnly;
	public bool stringOnly;
	public bool numberorStringOnly;
	public StringBuilder textFieldTemp;
	
	public Rect Pos;
	public int maxLetter;

	
	public static InputTextManager instance;
	
	public Font ipadFont;
	public Font ipodFont;
	public Font ipad3Font;
	
	public void Start()
	{
		// A height of exactly 320 leaves the skin's fonts unchanged, and so do heights from 1001
		// to 1200. Every height not matched by a range, such as 400 or 1536, falls to the final
		// else and gets ipad3Font, including for labels.
		if (Screen.height == 320){}
		else if(Screen.height >= 480 && Screen.height <= 600)
		{
			myskin.font = ipodFont;
			myskin.textField.font = ipodFont;
		}
		else if(Screen.height > 600 && Screen.height <= 720)
		{
			myskin.font = ipodFont;
			myskin.textField.font = ipodFont;
		}
		else if(Screen.height > 720 && Screen.height <= 1000)
		{
			myskin.font = ipadFont;
			myskin.textField.font = ipadFont;
		}
		else if(Screen.height > 1000 && Screen.height <= 1200)
		{}
		else 
		{
			myskin.font = ipad3Font;
			myskin.textField.font = ipad3Font;
			myskin.label.font = ipad3Font;
		}
		
		// The static instance is set only after the font choice, at the end of Start.
		instance = this;
	}
	
	public void OnGUI()
	{
		GUI.skin = myskin;
		// Filtered again on every OnGUI call. A character is kept once if any set flag lets it
		// pass; with no flag set every character is kept.
		textFieldTemp = new StringBuilder();
		foreach(char ch  in textFieldValue)
		{
			if((numberOnly && char.IsDigit(ch)) || (stringOnly && char.IsLetter(ch))
				|| (numberorStringOnly && char.IsLetterOrDigit(ch)) || !(numberOnly || stringOnly || numberorStringOnly))
					textFieldTemp.Append(ch);
		}
		// Pos holds screen fractions; for example, Pos.x 0.1 on a 1024-pixel-wide screen gives
		// 102.4 pixels. maxLetter caps the length the field accepts, and the returned text is
		// filtered again on the next pass.
		textFieldValue = GUI.TextField(
				new Rect(Pos.x * Screen.width, Pos.y * Screen.height,Pos.width*Screen.width, Pos.height*Screen.height), 
				textFieldTemp.ToString(),maxLetter);
	}
}
