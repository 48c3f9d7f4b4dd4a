/*
 * Pulses a GUIText's alpha between minAlpha and maxAlpha, moving at most changeSpeed each frame.
 * The direction flips only when alpha is approximately equal to one of the bounds.
 */
using UnityEngine;

public class MyPingPongValue : MonoBehaviour
{
	
	public float changeSpeed;
	public float minAlpha;
	public float maxAlpha;
	
	float targetAlpha;
	
	void Start ()
	{
		targetAlpha = maxAlpha;
		
		// Color.red starts the alpha at 1, before the pulse begins.
		guiText.material.color = Color.red;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Mathf.Approximately(guiText.material.color.a, minAlpha))
			targetAlpha = maxAlpha;
		else if(Mathf.Approximately(guiText.material.color.a, maxAlpha))
			targetAlpha = minAlpha;
		
		// The step is per frame, not scaled by frame time.
		guiText.material.color = 
			new Color(guiText.material.color.r, guiText.material.color.g, guiText.material.color.b, 
				 		Mathf.MoveTowards(guiText.material.color.a, targetAlpha, changeSpeed));
	}
}
