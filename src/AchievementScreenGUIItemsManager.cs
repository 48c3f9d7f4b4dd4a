/*
 * Achievement screen manager that only runs the base initialisation on start.
 */
using UnityEngine;

public class AchievementScreenGUIItemsManager : GUIItemsManager
{
	void Start()
	{
		Init();
	}
}
