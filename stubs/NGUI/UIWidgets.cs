// Stand-in for NGUI: widgets (UIRect anchors, UISprite, UILabel) as plain data holders.
using UnityEngine;

/// <summary>
/// UIRect is abstract in NGUI but concrete here. Its anchor points carry only the absolute offset,
/// without NGUI's target or relative value.
/// </summary>
public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}
