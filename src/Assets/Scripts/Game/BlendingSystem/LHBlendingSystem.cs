/*
 * Keeps a grid of tiles that records where units block, stop or turn colour, and mixes the colours
 * that units spread into it. Initialize_BlendTiles builds the grid once. Reset then clears every
 * tile before a new pass. Painting and ray walks read the flags that SetBlockedInfo writes, so
 * block info for all units has to be set before SetBlendingInfo runs for any unit. Colour reaches
 * a tile through SetColorToBlendSystem, which mixes the new colour into the tile's current one
 * with BlendingColor and also records the incoming colour by direction. GetColor and
 * GetColor_ByDirection read these results back.
 */
using UnityEngine;

public class LHBlendingSystem : MonoBehaviour
{
    /// <summary>
    /// Indexed [x, y]: the first dimension is the column (x) and the second is the row (y), and
    /// every access below passes pos.x first.
    /// </summary>
    private LHBlendingTile[,] BlendingTiles;
    public GameObject Anchor_BlendingTile;
    
    /// <summary>
    /// Creates one tile per cell from the BlendingTile prefab, parented to Anchor_BlendingTile.
    /// Cell (col, row) sits at local position (col + tileOffset, 0, row + tileOffset), so grid y
    /// maps to local z. If the prefab fails to load, that cell stays null.
    /// </summary>
    public void Initialize_BlendTiles(int GridSizeX, int GridSizeY,float tileOffset)
    {
        BlendingTiles = new LHBlendingTile[GridSizeX, GridSizeY];
        for (int row = 0; row < BlendingTiles.GetLength(1); row++)
        {
            for (int col = 0; col < BlendingTiles.GetLength(0); col++)
            {
                GameObject obj = Instantiate(Resources.Load("PreFab/Tiles/BlendingTile")) as GameObject;
                if (obj)
                {
                    LHBlendingTile tile = obj.GetComponent<LHBlendingTile>();
                    tile.PosInGrid.x = col;
                    tile.PosInGrid.y = row;
                    tile.transform.parent = Anchor_BlendingTile.transform;
                    tile.transform.localPosition = new Vector3(col + tileOffset, 0, row + tileOffset);
                    // Only the colour is set here; the four direction slots get their Top, Left,
                    // Right and Bottom tags from ResetColorInfo, which Reset calls.
                    tile.SetColor(eUnitColor.None);
                    BlendingTiles[col, row] = tile;
                }
            }
        }
    }

    /// <summary>
    /// Clears the colour, block flags, reflector direction and per-direction colours on every tile,
    /// so the next round of SetBlockedInfo and SetBlendingInfo starts from an empty board.
    /// Initialize_BlendTiles must have run first.
    /// </summary>
    public void Reset()
    {
        for (int row = 0; row < BlendingTiles.GetLength(1); row++)
        {
            for (int col = 0; col < BlendingTiles.GetLength(0); col++)
            {
                BlendingTiles[col, row].ResetColorInfo();
            }
        }
    }

    /// <summary>
    /// Writes the flags that painting and ray walks read. IsBlocked tiles take no colour and stop a
    /// ray before them. IsColorizeAndBlock tiles take colour but stop a ray on them. ReflectDir
    /// turns a ray. Except for GrowSpread, pos is indexed directly, so it must lie inside the grid.
    /// </summary>
    public void SetBlockedInfo(LHPoint2D pos, LHUnit unit)
    {
        switch (unit.UnitInfo.UnitType)
        {
            case eUnitType.None:
            case eUnitType.Disabled:
                BlendingTiles[pos.x, pos.y].PosInGrid = pos;
                BlendingTiles[pos.x, pos.y].IsBlocked = false;
                BlendingTiles[pos.x, pos.y].IsColorizeAndBlock = false;
                BlendingTiles[pos.x, pos.y].ReflectDir = eUnitDirection.None;
                break;

            // A colourable unit is painted like an empty tile, but it ends any ray that reaches
            // it.
            case eUnitType.Colorable:
                BlendingTiles[pos.x, pos.y].PosInGrid = pos; 
                BlendingTiles[pos.x, pos.y].IsBlocked = false;
                BlendingTiles[pos.x, pos.y].IsColorizeAndBlock = true;
                BlendingTiles[pos.x, pos.y].ReflectDir = eUnitDirection.None;
                break;

            // Colour-emitting units are fully blocked, so other units' spreads and rays never
            // recolour them or pass through them; SetBlendingInfo sets their own tile's colour
            // directly.
            case eUnitType.ColorSpread:
            case eUnitType.ColorRay:
            case eUnitType.ColorChange:
            case eUnitType.MultipleColorSpread:
                BlendingTiles[pos.x, pos.y].PosInGrid = pos;
                BlendingTiles[pos.x, pos.y].IsBlocked = true;
                BlendingTiles[pos.x, pos.y].IsColorizeAndBlock = true;
                BlendingTiles[pos.x, pos.y].ReflectDir = eUnitDirection.None;
                break;

            // The unit's own direction becomes the mirror orientation that
            // SetColorToBlendSystem_Ray reads.
            case eUnitType.Reflector:
                BlendingTiles[pos.x, pos.y].PosInGrid = pos;
                BlendingTiles[pos.x, pos.y].IsBlocked = false;
                BlendingTiles[pos.x, pos.y].IsColorizeAndBlock = false;
                BlendingTiles[pos.x, pos.y].ReflectDir = unit.UnitInfo.UnitDirection;
                break;

            case eUnitType.GrowSpread:
                LHGrowSpread cast_GrowSpread = (LHGrowSpread)unit;
                this.SetBlockInfoToBlendingSystem(pos, true, true, eUnitDirection.None);

                // The direction value is reused as a length. With an integer value of 3, GrowCount
                // is 2 and the loop runs for i = 0, 1, 2, which blocks a strip of five cells
                // centred on pos. Cells that fall outside the grid are skipped by the range check
                // in SetBlockInfoToBlendingSystem.
                int GrowCount = (int)unit.UnitInfo.UnitDirection - 1;
                {
                    // Vertical growth lays the strip along x (columns); the other orientation lays
                    // it along y.
                    if (cast_GrowSpread.GrowDirection == LHGrowSpread.eGrowDirection.Vertical)
                    {
                        for (int i = 0; i < GrowCount + 1; ++i)
                        {
                            this.SetBlockInfoToBlendingSystem(new LHPoint2D(pos.x + i, pos.y), true, true, eUnitDirection.None);
                            this.SetBlockInfoToBlendingSystem(new LHPoint2D(pos.x - i, pos.y), true, true, eUnitDirection.None);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < GrowCount + 1; ++i)
                        {
                            this.SetBlockInfoToBlendingSystem(new LHPoint2D(pos.x, pos.y + i), true, true, eUnitDirection.None);
                            this.SetBlockInfoToBlendingSystem(new LHPoint2D(pos.x, pos.y - i), true, true, eUnitDirection.None);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Range-checked setter for all four block fields. Positions outside the grid are ignored,
    /// which lets a GrowSpread strip hang over the edge.
    /// </summary>
    public void SetBlockInfoToBlendingSystem(LHPoint2D pos, bool isBlocked, bool isColorizeAndBlock, eUnitDirection reflectDir)
    {
        if (!RangeCheck(pos))
            return;

        BlendingTiles[pos.x, pos.y].PosInGrid = pos;
        BlendingTiles[pos.x, pos.y].IsBlocked = isBlocked;
        BlendingTiles[pos.x, pos.y].IsColorizeAndBlock = isColorizeAndBlock;
        BlendingTiles[pos.x, pos.y].ReflectDir = reflectDir;
    }


    /// <summary>
    /// Spreads one unit's colour into the grid according to its type. Tiles are mixed rather than
    /// overwritten, so the final colours depend on every unit that reaches them. Call this only
    /// after SetBlockedInfo has run for all units.
    /// </summary>
    public void SetBlendingInfo(LHPoint2D pos, LHUnit unit)
    {


        switch (unit.UnitInfo.UnitType)
        {
            case eUnitType.None:
            case eUnitType.Disabled:
            case eUnitType.Colorable:
            case eUnitType.Reflector:
                break;

            // Paints the four orthogonal neighbours, each tagged with the direction the colour
            // travels. It then sets the unit's own tile directly, because SetColorToBlendSystem
            // would skip that blocked tile.
            case eUnitType.ColorSpread:
                this.SetColorToBlendSystem(new LHPoint2D(pos.x - 1, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Left);
                this.SetColorToBlendSystem(new LHPoint2D(pos.x + 1, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Right);
                this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y - 1), unit.UnitInfo.UnitColor, eUnitDirection.Bottom);
                this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y + 1), unit.UnitInfo.UnitColor, eUnitDirection.Top);
                this.BlendingTiles[pos.x, pos.y].SetColor(unit.UnitInfo.UnitColor);
                break;

            // Same spread as ColorSpread.
            case eUnitType.ColorChange:
                this.SetColorToBlendSystem(new LHPoint2D(pos.x - 1, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Left);
                this.SetColorToBlendSystem(new LHPoint2D(pos.x + 1, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Right);
                this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y - 1), unit.UnitInfo.UnitColor, eUnitDirection.Bottom);
                this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y + 1), unit.UnitInfo.UnitColor, eUnitDirection.Top);
                this.BlendingTiles[pos.x, pos.y].SetColor(unit.UnitInfo.UnitColor);
                break;

            case eUnitType.ColorRay:
                LHUnitColorRay cast_ColorRay = (LHUnitColorRay)unit;
                {
                    // Clears the unit's recorded ray paths before walking them again, so no points
                    // from an earlier pass remain.
                    cast_ColorRay.ResetRays();
                    cast_ColorRay.SetColorToRays();
                    for (int ray_index = 0; ray_index < unit.UnitInfo.RayDirs.Length; ray_index++)
                    {
                        // Each ray starts on the unit's tile at depth 0; ray_index selects which
                        // entry of unit.Rays collects that ray's path points.
                        this.SetColorToBlendSystem_Ray(pos, unit.UnitInfo.RayDirs[ray_index], unit.UnitInfo.UnitColor, cast_ColorRay, ray_index, 0);
                    }
                    this.BlendingTiles[pos.x, pos.y].SetColor(unit.UnitInfo.UnitColor);
                }
                break;

            // Works like ColorRay, except that ray i carries MultipleColors[i], so MultipleColors
            // needs at least as many entries as RayDirs. The unit's own tile still gets UnitColor.
            case eUnitType.MultipleColorSpread:
                LHUnitColorRay cast_MultipleColor = (LHUnitColorRay)unit;
                {
                    cast_MultipleColor.ResetRays();
                    for (int ray_index = 0; ray_index < unit.UnitInfo.RayDirs.Length; ray_index++)
                    {
                        cast_MultipleColor.SetColorToRays(ray_index, unit.UnitInfo.MultipleColors[ray_index]);
                        this.SetColorToBlendSystem_Ray(pos, unit.UnitInfo.RayDirs[ray_index], unit.UnitInfo.MultipleColors[ray_index], cast_MultipleColor, ray_index, 0);
                    }
                    this.BlendingTiles[pos.x, pos.y].SetColor(unit.UnitInfo.UnitColor);
                }
                break;

            case eUnitType.GrowSpread:
                LHGrowSpread cast_GrowSpread = (LHGrowSpread)unit;
                // This is the full direction value, not the value minus one as in SetBlockedInfo.
                // With a value of 3 in the vertical case, the blocked strip covers x-2..x+2. The
                // calls below paint the rows just above and below that strip for x-2..x+2, plus
                // the two end cells at x-3 and x+3, which rings the strip.
                int GrowCount = (int)unit.UnitInfo.UnitDirection;
                {
                    if (cast_GrowSpread.GrowDirection == LHGrowSpread.eGrowDirection.Vertical)
                    {

                        this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y - 1), unit.UnitInfo.UnitColor, eUnitDirection.Bottom);
                        this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y + 1), unit.UnitInfo.UnitColor, eUnitDirection.Top);

                        // Offset 0 is covered by the two calls above, so this loop handles offsets
                        // 1 to GrowCount-1 on each side.
                        for (int i = 1; i < GrowCount; ++i)
                        {
                            this.SetColorToBlendSystem(new LHPoint2D(pos.x - i, pos.y - 1), unit.UnitInfo.UnitColor, eUnitDirection.Bottom);
                            this.SetColorToBlendSystem(new LHPoint2D(pos.x - i, pos.y + 1), unit.UnitInfo.UnitColor, eUnitDirection.Top);

                            this.SetColorToBlendSystem(new LHPoint2D(pos.x + i, pos.y - 1), unit.UnitInfo.UnitColor, eUnitDirection.Bottom);
                            this.SetColorToBlendSystem(new LHPoint2D(pos.x + i, pos.y + 1), unit.UnitInfo.UnitColor, eUnitDirection.Top);
                        }

                        // End cells one step past the strip, each tagged with the direction the
                        // colour leaves it.
                        this.SetColorToBlendSystem(new LHPoint2D(pos.x + GrowCount, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Right);
                        this.SetColorToBlendSystem(new LHPoint2D(pos.x - GrowCount, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Left);
                    }
                    else
                    {
                        // The horizontal case swaps the axes: side cells are tagged Left and
                        // Right, and the end cells at y ± GrowCount are tagged Bottom and Top.
                        this.SetColorToBlendSystem(new LHPoint2D(pos.x - 1, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Left);
                        this.SetColorToBlendSystem(new LHPoint2D(pos.x + 1, pos.y), unit.UnitInfo.UnitColor, eUnitDirection.Right);

                        for (int i = 1; i < GrowCount; ++i)
                        {
                            this.SetColorToBlendSystem(new LHPoint2D(pos.x - 1, pos.y - i), unit.UnitInfo.UnitColor, eUnitDirection.Left);
                            this.SetColorToBlendSystem(new LHPoint2D(pos.x + 1, pos.y - i), unit.UnitInfo.UnitColor, eUnitDirection.Right);

                            this.SetColorToBlendSystem(new LHPoint2D(pos.x - 1, pos.y + i), unit.UnitInfo.UnitColor, eUnitDirection.Left);
                            this.SetColorToBlendSystem(new LHPoint2D(pos.x + 1, pos.y + i), unit.UnitInfo.UnitColor, eUnitDirection.Right);
                        }

                        this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y - GrowCount), unit.UnitInfo.UnitColor, eUnitDirection.Bottom);
                        this.SetColorToBlendSystem(new LHPoint2D(pos.x, pos.y + GrowCount), unit.UnitInfo.UnitColor, eUnitDirection.Top);

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Paints one cell, skipping it if it is outside the grid or blocked. The tile's shown colour
    /// becomes the mix of its current colour and the new one, while the direction slot records the
    /// unmixed incoming colour. For example, a Red tile hit by Green moving Right shows Yellow and
    /// stores Green in its Right slot.
    /// </summary>
    private void SetColorToBlendSystem(LHPoint2D pos, eUnitColor color, eUnitDirection direction)
    {
        if (!CanPaintColor(pos))
            return;
        
        BlendingTiles[pos.x, pos.y].SetColor(this.BlendingColor(BlendingTiles[pos.x, pos.y]._Color, color));
        BlendingTiles[pos.x, pos.y].SetColorAndDirection(color, direction);
    }

    /// <summary>
    /// Walks a straight ray from pos in the given direction, painting each tile it passes. It
    /// records the path on unit.Rays[rayIndex]: the start, each turn point and the stop. On a
    /// reflector tile it recurses from that tile in the turned direction, so a bounced ray forms
    /// one chain of calls.
    /// </summary>
    private void SetColorToBlendSystem_Ray(LHPoint2D pos, eUnitDirection direction ,eUnitColor color, LHUnitColorRay unit, int rayIndex, int depth)
    {
        // Caps the chain. Calls at depths 0 through 9 run, so a ray has at most ten straight
        // segments, which also ends endless bouncing between reflectors.
        if(10 <= depth)
            return;

        ++depth;

        if (direction == eUnitDirection.Left || direction == eUnitDirection.Top ||
            direction == eUnitDirection.Right || direction == eUnitDirection.Bottom)
        {
            // Records the segment start; for a reflected segment this is the reflector tile. The
            // starting tile itself is never painted by the walk.
            unit.Rays[rayIndex].AddPosInGrid(pos);
        }
        

        if (direction == eUnitDirection.Top)
        {
            for (int row = pos.y + 1; row < BlendingTiles.GetLength(1); ++row)
            {
                // A blocked tile ends the ray before it and is not painted, but it is still
                // recorded as the ray's endpoint.
                if (BlendingTiles[pos.x, row].IsBlocked)
                {
                    unit.Rays[rayIndex].AddPosInGrid(pos.x, row);
                    break;
                }

                // Painting happens before the stop and reflect checks, so colourable tiles and
                // reflector tiles both take the ray's colour.
                SetColorToBlendSystem(new LHPoint2D(pos.x, row), color, direction);

                if (BlendingTiles[pos.x, row].IsColorizeAndBlock)
                {
                    unit.Rays[rayIndex].AddPosInGrid(pos.x, row);
                    break;
                }

                // All four walks share one mirror mapping. ReflectDir Left pairs Top with Left and
                // Right with Bottom; ReflectDir Right pairs Top with Right and Left with Bottom. A
                // ray moving Top into a Left reflector therefore continues Left.
                if (BlendingTiles[pos.x, row].ReflectDir == eUnitDirection.Left)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(pos.x, row), eUnitDirection.Left, color, unit, rayIndex, depth);
                    break;
                }
                else if (BlendingTiles[pos.x, row].ReflectDir == eUnitDirection.Right)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(pos.x, row), eUnitDirection.Right, color, unit, rayIndex, depth);
                    break;
                }

                // If the ray reaches the grid edge without stopping, the last cell is recorded as
                // its endpoint.
                if (row == BlendingTiles.GetLength(1)-1)
                {
                    unit.Rays[rayIndex].AddPosInGrid(pos.x, row);
                }
            }
        }

        else if (direction == eUnitDirection.Left)
        {
            // The Left walk runs from pos.x - 1 down to column 0; a Left reflector turns it Top
            // and a Right reflector turns it Bottom.
            for (int col = pos.x-1 ; col >= 0; --col)
            {
                if (BlendingTiles[col, pos.y].IsBlocked)
                {
                    unit.Rays[rayIndex].AddPosInGrid(col, pos.y);
                    break;
                }

                SetColorToBlendSystem(new LHPoint2D(col, pos.y), color, direction);

                if (BlendingTiles[col, pos.y].IsColorizeAndBlock)
                {
                    unit.Rays[rayIndex].AddPosInGrid(col, pos.y);
                    break;
                }

                if (BlendingTiles[col, pos.y].ReflectDir == eUnitDirection.Left)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(col, pos.y), eUnitDirection.Top, color, unit, rayIndex, depth);
                    break;
                }
                else if (BlendingTiles[col, pos.y].ReflectDir == eUnitDirection.Right)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(col, pos.y), eUnitDirection.Bottom, color, unit, rayIndex, depth);
                    break;
                }

                if (col == 0)
                {
                    unit.Rays[rayIndex].AddPosInGrid(col, pos.y);
                }
            }
        }
        else if (direction == eUnitDirection.Right)
        {
            // In the Right walk, a Left reflector turns the ray Bottom and a Right reflector turns
            // it Top.
            for (int col = pos.x+1; col < BlendingTiles.GetLength(0); ++col)
            {
                if (BlendingTiles[col, pos.y].IsBlocked)
                {
                    unit.Rays[rayIndex].AddPosInGrid(col, pos.y);
                    break;
                }

                SetColorToBlendSystem(new LHPoint2D(col, pos.y), color, direction);

                if (BlendingTiles[col, pos.y].IsColorizeAndBlock)
                {
                    unit.Rays[rayIndex].AddPosInGrid(col, pos.y);
                    break;
                }

                if (BlendingTiles[col, pos.y].ReflectDir == eUnitDirection.Left)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(col, pos.y), eUnitDirection.Bottom, color, unit, rayIndex, depth);
                    break;
                }
                else if (BlendingTiles[col, pos.y].ReflectDir == eUnitDirection.Right)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(col, pos.y), eUnitDirection.Top, color, unit, rayIndex, depth);
                    break;
                }

                if (col == BlendingTiles.GetLength(0)-1)
                {
                    unit.Rays[rayIndex].AddPosInGrid(col, pos.y);
                }
            }
        }
        else if (direction == eUnitDirection.Bottom)
        {
            // In the Bottom walk, a Left reflector turns the ray Right and a Right reflector turns
            // it Left.
            for (int row = pos.y-1; row >= 0; --row)
            {
                if (BlendingTiles[pos.x, row].IsBlocked)
                {
                    unit.Rays[rayIndex].AddPosInGrid(pos.x, row);
                    break;
                }

                SetColorToBlendSystem(new LHPoint2D(pos.x, row), color, direction);

                if (BlendingTiles[pos.x, row].IsColorizeAndBlock)
                {
                    unit.Rays[rayIndex].AddPosInGrid(pos.x, row);
                    break;
                }

                if (BlendingTiles[pos.x, row].ReflectDir == eUnitDirection.Left)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(pos.x, row), eUnitDirection.Right, color, unit, rayIndex, depth);
                    break;
                }
                else if (BlendingTiles[pos.x, row].ReflectDir == eUnitDirection.Right)
                {
                    SetColorToBlendSystem_Ray(new LHPoint2D(pos.x, row), eUnitDirection.Left, color, unit, rayIndex, depth);
                    break;
                }

                if (row == 0)
                {
                    unit.Rays[rayIndex].AddPosInGrid(pos.x, row);
                }
            }
        }
    }

    /// <summary>
    /// A cell takes colour only if it is inside the grid and not blocked; IsColorizeAndBlock tiles
    /// still pass this check.
    /// </summary>
    private bool CanPaintColor(LHPoint2D pos)
    {
        if (!RangeCheck(pos))
            return false;
        
        if (BlendingTiles[pos.x, pos.y].IsBlocked)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks bounds against the current grid sizes: GetLength(0) is the x extent and GetLength(1)
    /// the y extent.
    /// </summary>
    private bool RangeCheck(LHPoint2D pos)
    {
        if (pos.x < 0 || BlendingTiles.GetLength(0) <= pos.x ||
            pos.y < 0 || BlendingTiles.GetLength(1) <= pos.y)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Mixes blendColor into targetColor. An uncoloured target takes the new colour, and equal
    /// colours stay as they are. The table is symmetric over Red, Green, Blue, Yellow and Purple:
    /// Red with Blue gives Purple, and Yellow with Purple gives Red. Any pair outside the table,
    /// such as an Orange tile receiving Red, keeps targetColor.
    /// </summary>
    eUnitColor BlendingColor(eUnitColor targetColor, eUnitColor blendColor)
    {
        if (targetColor == eUnitColor.None)
        {
            return blendColor;
        }
        else if (targetColor == blendColor)
        {
            return blendColor;
        }

        switch (targetColor)
        {
            case eUnitColor.Red:
                if (blendColor == eUnitColor.Green)
                {
                    return eUnitColor.Yellow;
                }
                else if (blendColor == eUnitColor.Blue)
                {
                    return eUnitColor.Purple;
                }
                else if (blendColor == eUnitColor.Yellow)
                {
                    return eUnitColor.Orange;
                }
                else if (blendColor == eUnitColor.Purple)
                {
                    return eUnitColor.Magenta;
                }
                break;

            case eUnitColor.Green:
                if (blendColor == eUnitColor.Red)
                {
                    return eUnitColor.Yellow;
                }
                else if (blendColor == eUnitColor.Blue)
                {
                    return eUnitColor.Emerald;
                }
                else if (blendColor == eUnitColor.Yellow)
                {
                    return eUnitColor.Lime;
                }
                else if (blendColor == eUnitColor.Purple)
                {
                    return eUnitColor.Blue;
                }
                break;

            case eUnitColor.Blue:
                if(blendColor == eUnitColor.Red)
                {
                    return eUnitColor.Purple;
                }
                else if (blendColor == eUnitColor.Green)
                {
                    return eUnitColor.Emerald;
                }
                else if (blendColor == eUnitColor.Yellow)
                {
                    return eUnitColor.Green;
                }
                else if (blendColor == eUnitColor.Purple)
                {
                    return eUnitColor.Marine;
                }
                break;

            case eUnitColor.Yellow:
                if (blendColor == eUnitColor.Red)
                {
                    return eUnitColor.Orange;
                }
                else if (blendColor == eUnitColor.Green)
                {
                    return eUnitColor.Lime;
                }
                else if (blendColor == eUnitColor.Blue)
                {
                    return eUnitColor.Green;
                }
                else if (blendColor == eUnitColor.Purple)
                {
                    return eUnitColor.Red;
                }
                break;

            case eUnitColor.Purple:
                if (blendColor == eUnitColor.Red)
                {
                    return eUnitColor.Magenta;
                }
                else if (blendColor == eUnitColor.Green)
                {
                    return eUnitColor.Blue;
                }
                else if (blendColor == eUnitColor.Blue)
                {
                    return eUnitColor.Marine;
                }
                else if (blendColor == eUnitColor.Yellow)
                {
                    return eUnitColor.Red;
                }
                break;
        }

        return targetColor;
    }

    /// <summary>
    /// Returns the shown (mixed) colour of a cell, or None for positions outside the grid.
    /// </summary>
    public eUnitColor GetColor(LHPoint2D pos)
    {
        if (!RangeCheck(pos))
            return eUnitColor.None;
        
        return BlendingTiles[pos.x, pos.y]._Color;
    }

    /// <summary>
    /// Returns the unmixed colour that last arrived at a cell moving in the given direction. Slots
    /// 0 to 3 hold Top, Left, Right and Bottom, the order in which ResetColorInfo tags them. Any
    /// other direction, or a position outside the grid, gives None.
    /// </summary>
    public eUnitColor GetColor_ByDirection(LHPoint2D pos, eUnitDirection direction)
    {
        if (!RangeCheck(pos))
            return eUnitColor.None;

        switch (direction)
        {
            case eUnitDirection.Top:
                return BlendingTiles[pos.x, pos.y].EffectedColors[0].Color;
            case eUnitDirection.Left:
                return BlendingTiles[pos.x, pos.y].EffectedColors[1].Color;
            case eUnitDirection.Right:
                return BlendingTiles[pos.x, pos.y].EffectedColors[2].Color;
            case eUnitDirection.Bottom:
                return BlendingTiles[pos.x, pos.y].EffectedColors[3].Color;
            default:
                return eUnitColor.None;
        }
    }
}
