using UnityEngine;

/// <summary>
/// A button drawn with a GUITexture; a tab button shows _texSelectedState while active.
/// </summary>
public class GUIItemButton : GUIItem
{
    public Texture2D _texNormalState;
    public Texture2D _texSelectedState;
    public Texture2D _texHoverState;
}
