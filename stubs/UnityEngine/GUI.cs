// Stand-in for the Unity engine: screen-space GUI elements and the immediate-mode text field.
using System;

namespace UnityEngine
{
    // Placed in viewport space: transform.position x, y in 0..1 of the screen, plus pixel offsets.
    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition, Camera camera = null) =>
            enabled && gameObject != null && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);

        // The element's rectangle in screen pixels (origin at the bottom left).
        public virtual Rect GetScreenRect() => new Rect(Anchor.x, Anchor.y, 0, 0);

        protected Vector2 Anchor
        {
            get { Vector3 p = transform.position; return new Vector2(p.x * Screen.width, p.y * Screen.height); }
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public int fontSize = 16;
        public Vector2 pixelOffset;
        Material _material = new Material();

        public Material material { get => _material; set => _material = value; }
        public Color color { get => _material.color; set => _material.color = value; }

        // A box of 0.6 * fontSize per character and 1.2 * fontSize per line, from its lower left.
        public override Rect GetScreenRect()
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            float size = fontSize > 0 ? fontSize : 16;
            Vector2 a = Anchor + pixelOffset;
            return new Rect(a.x, a.y, size * 0.6f * longest, size * 1.2f * lines.Length);
        }

        internal override void AfterClone(Component original)
        {
            Material m = ((GUIText)original)._material;
            _material = m == null ? null : new Material(m);
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        public override Rect GetScreenRect()
        {
            Vector2 a = Anchor;
            return new Rect(a.x + pixelInset.x, a.y + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    [Serializable]
    public class GUIStyle
    {
        public Font font;
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; }

        // Typed text of this frame is appended; '\b' removes the last character.
        public static string TextField(Rect position, string text, int maxLength)
        {
            var s = new System.Text.StringBuilder(text ?? "");
            foreach (char c in Input.inputString)
            {
                if (c == '\b') { if (s.Length > 0) s.Length--; }
                else if (c != '\n' && c != '\r') s.Append(c);
            }
            return maxLength >= 0 && s.Length > maxLength ? s.ToString(0, maxLength) : s.ToString();
        }
    }
}
