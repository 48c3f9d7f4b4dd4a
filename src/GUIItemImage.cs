using UnityEngine;

/// <summary>
/// An image item drawn with a GUITexture.
/// </summary>
public class GUIItemImage : GUIItem
{
}
