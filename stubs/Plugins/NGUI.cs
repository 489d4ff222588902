// Stand-in for NGUI, the UI toolkit the game's screens are made with. Not NGUI: data-only
// widgets holding what the scripts set and read (size, colour, text, sprite, texture, anchor).
// Nothing is drawn; a widget's centre is its position.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int width = 100, height = 100;
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public Vector3 worldCenter { get { return transform.position; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 relativeOffset;
}
