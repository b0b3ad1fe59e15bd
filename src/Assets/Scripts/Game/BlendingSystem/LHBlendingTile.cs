/*
 * Holds one grid cell's state: its mixed colour, its block and reflector flags, and the last
 * colour to arrive from each of four directions. SetColor switches the cell to a per-colour clone
 * of OriginalMaterial, cached in a static array shared by all tiles, and hides the renderer for
 * White.
 */
using UnityEngine;
using System;

[Serializable]
public class LHBlendingInfo
{
    public eUnitColor Color;
    public eUnitDirection Direction;
    public eUnitType UnitType;
}

public class LHBlendingTile : MonoBehaviour
{
    public Material OriginalMaterial;

    /// <summary>
    /// Indexed by the colour enum's integer value, so every colour value must be below 16.
    /// </summary>
    static public Material[] MaterialByColor = new Material[16];

    private Renderer RendererForObject;

    public LHPoint2D PosInGrid;

    [SerializeField]
    private eUnitColor Color;
    public bool IsBlocked;
    public bool IsColorizeAndBlock;
    public eUnitDirection ReflectDir;
    [SerializeField]
    public LHBlendingInfo[] EffectedColors = new LHBlendingInfo[4];

    public eUnitColor _Color
    {
        get
        {
            return this.Color;
        }
    }

    void Awake()
    {
        this.RendererForObject = GetComponent<Renderer>();
    }

    /// <summary>
    /// Clears the cell and re-tags its four direction slots in the order GetColor_ByDirection reads
    /// them.
    /// </summary>
    public void ResetColorInfo()
    {
        this.Color = eUnitColor.None;
        this.IsBlocked = false;
        this.IsColorizeAndBlock = false;
        this.ReflectDir = eUnitDirection.None;
        this.SetColor(Color);

        EffectedColors[0].Direction = eUnitDirection.Top;
        EffectedColors[1].Direction = eUnitDirection.Left;
        EffectedColors[2].Direction = eUnitDirection.Right;
        EffectedColors[3].Direction = eUnitDirection.Bottom;
        for (int i = 0; i < this.EffectedColors.Length; ++i)
        {
            EffectedColors[i].Color = eUnitColor.None;
        }
    }

    public void SetColor(eUnitColor color)
    {
        this.Color = color;
        if (this.RendererForObject != null)
        {
            this.RendererForObject.material = this.GetMaterial(color);
        }

        if (color == eUnitColor.White)
        {
            this.RendererForObject.enabled = false;
        }
        else
        {
            this.RendererForObject.enabled = true;
        }
    }

    Material GetMaterial(eUnitColor color)
    {
        // Each colour's material is created on its first use and then reused by every later tile.
        if (MaterialByColor[(int)color] == null)
        {
            var material = Instantiate(OriginalMaterial);
            material.SetColor("_Color", LHUnitMaterialManager_Texture.ConvertEnumToColor(color));
            MaterialByColor[(int)color] = material;
        }
        return MaterialByColor[(int)color];
    }

    public void SetColorAndDirection(eUnitColor color ,eUnitDirection direction)
    {
        for (int i = 0; i < EffectedColors.Length; ++i)
        {
            // Overwrites each slot tagged with this direction; the colour is not mixed.
            if (this.EffectedColors[i].Direction == direction)
            {
                this.EffectedColors[i].Color = color;
            }
        }
    }
}
