/*
 * Draggable slider knob driven by the mouse. A press that hits this object's GUITexture starts a
 * drag, and releasing any mouse button ends it. While the drag lasts, the knob's x follows the
 * mouse, clamped between the left and right marker textures. slidervalue is the knob's distance
 * from the left marker divided by the full track length. The static instance refers to the most
 * recently awakened slider.
 */
using UnityEngine;

public class HorozontalSlider : MonoBehaviour
{
	
	bool toucActive;
	public GUITexture rightTexture;
	public GUITexture leftTexture;
	
	Vector3 pos;
	
	public static HorozontalSlider instance;

	public float slidervalue;
	float slideLenth;
	float currentSlideLenth;
	public float xcmpTransformPos;

	void Awake()
	{
		instance = this;
	}
	void Start ()
	{
		pos = transform.position;
	    // The track length is measured once, here. For example, markers at x 0.2 and 0.8 with the
	    // knob at 0.5 (same y and z) give 0.3 / 0.6 = 0.5.
	    slideLenth = (rightTexture.transform.position - leftTexture.transform.position).magnitude;
		currentSlideLenth = (transform.position -leftTexture.transform.position).magnitude;
		slidervalue =currentSlideLenth / slideLenth;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(Input.GetMouseButtonDown(0))
		if(guiTexture.HitTest(Input.mousePosition, Camera.main))		
		{		
			toucActive =true;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			toucActive = false;
		}
		if(toucActive && Input.GetMouseButton(0))
		{
			// The knob is only moved while its stored x still lies between the markers.
			if(pos.x >= leftTexture.transform.position.x)
			{
				if(pos.x <= rightTexture.transform.position.x)
				{
					// Dividing by the screen width turns pixels into the 0 to 1 viewport range
					// that GUITexture positions use. The value is then clamped to the markers.
					pos.x = Input.mousePosition.x / Screen.width;
					
					if(pos.x >= rightTexture.transform.position.x)
					{
						pos.x = rightTexture.transform.position.x;
					}
					
					if(pos.x <= leftTexture.transform.position.x)
					{
						pos.x = leftTexture.transform.position.x;
					}
					
					transform.position = pos;
					
					xcmpTransformPos = transform.position.x;
				
					// This keeps the exit animation's end position in step with the dragged
					// position, so exiting leaves the knob where the user put it.
					transform.GetComponent<MenuItemExitAnim>()._EndPos = pos;
				
					currentSlideLenth = (transform.position -leftTexture.transform.position).magnitude;
					slidervalue =currentSlideLenth / slideLenth;
				
				}
			}
		}
		
	}
}
