/*
 * Pulses the attached GUITexture by stepping its alpha toward maxAlpha, then back toward minAlpha,
 * flipping direction at each bound.
 */
using UnityEngine;

public class texturePingPong : MonoBehaviour {
	
	//Variable decalaration
	public float changeSpeed;
	public float minAlpha;
	public float maxAlpha;

	private float targetAlpha;

	void Start () {
		targetAlpha = maxAlpha;								//Set the value
	}

	void Update () {										//Changess teh alpha value of guitexture
		// changeSpeed is a per-frame step not scaled by time, so a step of 0.02 across a 0 to 1
		// range takes 50 frames each way.
		if (Mathf.Approximately(guiTexture.color.a, minAlpha))
		{
			targetAlpha = maxAlpha;
		}
		else if (Mathf.Approximately(guiTexture.color.a, maxAlpha))
		{
			targetAlpha = minAlpha;
		}
		
		guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b,
			Mathf.MoveTowards(guiTexture.color.a, targetAlpha, changeSpeed));
	}
}
