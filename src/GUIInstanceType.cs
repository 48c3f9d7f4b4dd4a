/*
 * Entry and exit states of a GUI items manager, and the kinds of GUI item.
 */
using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE
{
    Enter = 0,
	Settled,
	Exiting,
	ExitComplete
}

public enum eGUI_ITEM_TYPE
{
    Image = 0,
	Text,
	Button
}
