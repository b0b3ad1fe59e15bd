/*
 * Applies one color to the sibling UIButton's default, hover, pressed and disabled colors and to
 * the sibling UISprite, so the button looks the same in every state.
 */
using UnityEngine;

public class LHUIButtonColorSet : MonoBehaviour
{
    UIButton ButtonForColor;
    UISprite SpriteForColor;
    
    private void Awake()
    {
        ButtonForColor = GetComponent<UIButton>();
        SpriteForColor = GetComponent<UISprite>();
    }
    public void SetColors(Color color)
    {
        ButtonForColor.defaultColor = color;
        ButtonForColor.hover  = color;
        ButtonForColor.pressed  = color;
        ButtonForColor.disabledColor = color;

        SpriteForColor.color = color;
    }
}
