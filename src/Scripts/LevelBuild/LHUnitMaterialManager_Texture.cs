/*
 * Hands out one material per unit colour: it is cloned from OriginalMaterial on the first request,
 * tinted through _Color, then cached by the colour's number. Instance is assigned in Awake, so
 * callers reach GetMaterial through it only after the component has woken.
 */
using UnityEngine;

public class LHUnitMaterialManager_Texture : MonoBehaviour
{
	public static LHUnitMaterialManager_Texture Instance;

	public Material OriginalMaterial;

	Material[] MaterialByColor = new Material[16];

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// White and None fall to the default, opaque white; Transparent is white with zero alpha.
	/// </summary>
	public static Color ConvertEnumToColor(eUnitColor color)
	{
		switch (color)
		{
			case eUnitColor.Red:			return new Color(1.0f, 0.0f, 0.0f);
			case eUnitColor.Green:			return new Color(0.0f, 1.0f, 0.0f);
			case eUnitColor.Blue:			return new Color(0.0f, 0.0f, 1.0f);
			case eUnitColor.Yellow:			return new Color(1.0f, 1.0f, 0.0f);
			case eUnitColor.Purple:			return new Color(0.5f, 0.0f, 1.0f);
			case eUnitColor.Orange:			return new Color(1.0f, 0.5f, 0.0f);
			case eUnitColor.Emerald:		return new Color(0.0f, 0.8f, 0.6f);
			case eUnitColor.Lime:			return new Color(0.6f, 1.0f, 0.0f);
			case eUnitColor.Magenta:		return new Color(1.0f, 0.0f, 1.0f);
			case eUnitColor.Marine:			return new Color(0.0f, 0.5f, 1.0f);
			case eUnitColor.Gray:			return new Color(0.5f, 0.5f, 0.5f);
			case eUnitColor.Black:			return new Color(0.0f, 0.0f, 0.0f);
			case eUnitColor.Transparent:	return new Color(1.0f, 1.0f, 1.0f, 0.0f);
			default:						return new Color(1.0f, 1.0f, 1.0f);
		}
	}

	public Material GetMaterial(eUnitColor color)
	{
		// The 16 cache slots cover eUnitColor's 15 numbers, None (0) to Transparent (14).
		if (MaterialByColor[(int)color] == null)
		{
			Material material = Instantiate(OriginalMaterial);
			material.SetColor("_Color", ConvertEnumToColor(color));
			MaterialByColor[(int)color] = material;
		}
		return MaterialByColor[(int)color];
	}
}
