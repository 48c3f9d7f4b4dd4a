using UnityEngine;

/// <summary>
/// A text item drawn with a GUIText.
/// </summary>
public class GUIItemText : GUIItem
{
}
