/*
 * Moves units across a tile grid stored as a flat list, in which a step up or down jumps 93
 * indices and a step left or right moves one. MPCurrentTile matches each live unit to the tile at
 * its exact position and records its previous position. expMPfindpath then eases each moving unit
 * toward the first tile of its Path, calls Find_PATH to plan a route when none exists, and turns
 * the unit to face its motion. Find_PATH runs a breadth-first search using the tiles' Checked and
 * parent fields, with the shared check list as its frontier, and walks the parent links back into
 * unit.Path. Targetfault stops a unit once its target lies within range and advances its patrol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Neon
{
class Pathfinding
{
    /// <summary>
    /// Filled by the constructor with indices stepping by one row (93) and by one; field
    /// initializers run before the constructor body, so D already holds 93 there.
    /// </summary>
    List<int> Placement_Points = new List<int>();

    private BoundingBox unitBox = new BoundingBox();//unit
    private BoundingBox targetBox = new BoundingBox();//target 
    /// <summary>
    /// Counts how many blocked targets Find_PATH redirects during one expMPfindpath call; it is
    /// reset at the start of each call.
    /// </summary>
    int limit;

    float X;
    float Y;
    int CurrentTile;//tile closest to unit
    bool Target_Found;

    int PREV_NUM;//number of tiles checked in this pass
    List<int> Ftiles = new List<int>();
    /// <summary>
    /// Frontier of the breadth-first search: new tiles are appended behind the current pass, and
    /// processed ones are removed from the front.
    /// </summary>
    List<SimpleSprite> check = new List<SimpleSprite>();

    public Pathfinding(int tilenum)
    {
        for (int i = 0; i < tilenum; i+=D) { Placement_Points.Add(i); }
        for (int i = 0; i < -tilenum; i-=D) { Placement_Points.Add(i); }
        for (int i = 0; i < tilenum; i++) { Placement_Points.Add(i); }
        for (int i = 0; i < -tilenum; i--) { Placement_Points.Add(i); }
    }
    /// <summary>
    /// Index offsets to the four neighbours, so the grid is 93 tiles wide: tile 200 has 107 above,
    /// 293 below and 201 to its right.
    /// </summary>
    int U = -93;
    int D = 93;
    int R = 1;
    int L = -1;
    Vector2 cd;
    float rd;
    float ld;
    float dd;
    float ud;
    /// <summary>
    /// Once Tile_Move_Progress reaches this value, a unit stops easing and tries to snap onto its
    /// next path tile.
    /// </summary>
    float Progress_Max = 0.1f;
    bool next;
    bool r;
    bool l;
    bool u;
    bool d;
    /// <summary>
    /// Call this before expMPfindpath. It frees each live unit's old tile and stores the unit's
    /// position in History, which the rotation step later compares against.
    /// </summary>
    public void MPCurrentTile(List<Sprite> units, List<SimpleSprite> tiles,int tilenum)
    {
        foreach (Sprite t1 in units)
        {
            if (t1.alive == true)
            {
                tiles[t1.tile].blocked = false;//remove old blocked tile
                t1.History = t1.Pos;//update last position
            }
        }
        foreach (Sprite t1 in units)
        {
            if (t1.alive == true)
            {
                for (int i = 0; i < tilenum; i++)
                {
                    // Uses exact Vector2 equality, so only a unit sitting exactly on a tile's
                    // position gets a new index; one between tiles keeps its previous tile.
                    if (t1.Pos == tiles[i].Pos)
                    {
                        t1.tile = i;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// A unit whose TargetTile differs from its tile is treated as moving; a unit already at its
    /// target that has a patrol route advances its patrol index instead.
    /// </summary>
    public void expMPfindpath(List<SimpleSprite> tiles, int Tilenum, List<Sprite> P, SimpleSprite GrassTex, SimpleSprite SnowTex, SimpleSprite DesertTex, SimpleSprite RoadTex)
    {
        limit = 0;

        foreach (Sprite p in P)
        {
            if (p.alive)
            {
                if (p.TargetTile != p.tile)//moving 
                {
                    if (p.Path.Count != 0 && p.Path.Count > 0)
                    {
                        // Easing and snapping alternate. Progress rises by Tile_Move_Speed each
                        // frame, and the unit moves that fraction of the remaining distance: at
                        // speed 0.04 it covers 4%, 8%, then 12% of what is left. Once progress
                        // reaches 0.1, the next frame resets it and tries to snap.
                        if (p.Tile_Move_Progress >= Progress_Max)
                        {
                            p.Tile_Move_Progress = 0;//reset max

                            // If the unit is still 9 or more units away on either axis, progress
                            // restarts from zero and easing resumes on the next frame.
                            if (tiles[p.Path[0]].Pos.X - p.Pos.X < 9 && tiles[p.Path[0]].Pos.X - p.Pos.X > -9 && tiles[p.Path[0]].Pos.Y - p.Pos.Y < 9 && tiles[p.Path[0]].Pos.Y - p.Pos.Y > -9)
                            {
                                // Snapping copies the tile's position and index and drops the tile
                                // from Path, so Path[0] becomes the next tile to reach.
                                p.Pos = tiles[p.Path[0]].Pos;
                                p.tile = tiles[p.Path[0]].tile;
                                p.Path.Remove(p.Path[0]);
                            }
                        }
                        else
                        {
                            p.Tile_Move_Progress += p.Tile_Move_Speed;

                            //LERP
                            p.Pos.X = p.Pos.X + (tiles[p.Path[0]].Pos.X - p.Pos.X) * p.Tile_Move_Progress;
                            p.Pos.Y = p.Pos.Y + (tiles[p.Path[0]].Pos.Y - p.Pos.Y) * p.Tile_Move_Progress;
                        }
                    }

                    // Runs every frame for a moving unit, but it only searches when Path is empty;
                    // otherwise it just checks the target.
                    Find_PATH(tiles, Tilenum, p);
                    if (p.tile != p.TargetTile)
                    {//rotate only while moving

                        // Direction comes from the change since History, which MPCurrentTile sets.
                        // Angles run clockwise from up, and screen Y grows downward, so X>0 and
                        // Y>0 (right and down) gives 135 degrees. With no change, the rotation is
                        // left as it was.
                        X = p.Pos.X - p.History.X;
                        Y = p.Pos.Y - p.History.Y;

                        //re-evaluate rotation
                        if (X > 0 && Y > 0)
                        {
                            p.rotation = MathHelper.ToRadians(135);//RD
                        }
                        else if (X < 0 && Y < 0)
                        {
                            p.rotation = MathHelper.ToRadians(315);//LU
                        }
                        else if (X > 0 && Y < 0)
                        {
                            p.rotation = MathHelper.ToRadians(45);//RU
                        }
                        else if (X < 0 && Y > 0)
                        {
                            p.rotation = MathHelper.ToRadians(225);//LD
                        }
                        else if (X == 0 && Y > 0)
                        {
                            p.rotation = MathHelper.ToRadians(180);//D
                        }
                        else if (X == 0 && Y < 0)
                        {
                            p.rotation = MathHelper.ToRadians(0);//U
                        }
                        else if (X > 0 && Y == 0)
                        {
                            p.rotation = MathHelper.ToRadians(90);//R
                        }
                        else if (X < 0 && Y == 0)
                        {
                            p.rotation = MathHelper.ToRadians(270);//L
                        }


                    }
                }
                else if (p.PatrolPath.Count > 0)//patrol check   
                {
                    // Steps to the next patrol point and wraps to 0 after the last: with three
                    // points the index goes 0, 1, 2, 0.
                    if (p.Patrol_index_num + 1 < p.PatrolPath.Count)
                    {
                        p.Patrol_index_num++;
                    }
                    else
                    {
                        p.Patrol_index_num = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Checks the target and, if the unit has no Path, fills it with tile indices running from
    /// beside the unit up to a tile beside the target.
    /// </summary>
    public void Find_PATH(List<SimpleSprite> tiles, int Tilenum, Sprite unit)
    {
        // Arrival clears any leftover path, but the target checks below still run.
        if (unit.tile == unit.TargetTile)
        {
            unit.Path.RemoveRange(0, unit.Path.Count);//success 
        }
        if (unit.TargetTile >= 0 && unit.TargetTile < Tilenum)
        {//target is on map 
            // A blocked target is replaced by a nearby free tile, and the method returns, so the
            // route search happens on a later call with the new target.
            if (tiles[unit.TargetTile].blocked)
            {//find substitute
                limit++;
                // Each step i tries, in order, i tiles right, i tiles left, i rows up and i rows
                // down, keeping candidates within X 30 to 770 and Y 24 to 590. Step 0 tests the
                // blocked target itself, so real candidates start at step 1.
                for (int i = 0; i < 100; i++)
                {
                    // On the last step the target is reset to the unit's own tile, so that step
                    // scans around the unit instead.
                    if (i == 99) { unit.TargetTile = unit.tile; }

                    if (unit.TargetTile + i < Tilenum && tiles[unit.TargetTile + i].blocked == false && tiles[unit.TargetTile + i].Pos.X < 770)
                    {
                        unit.TargetTile = unit.TargetTile + i; break;
                    }
                    if (unit.TargetTile - i >= 0 && tiles[unit.TargetTile - i].blocked == false && tiles[unit.TargetTile - i].Pos.X > 30)
                    {
                        unit.TargetTile = unit.TargetTile - i; break;
                    }
                    if (unit.TargetTile - (i * D) >= 0 && tiles[unit.TargetTile - (i * D)].Pos.Y > 24 && tiles[unit.TargetTile - (i * D)].blocked == false)
                    {
                        unit.TargetTile = unit.TargetTile - (i * D); break;
                    }
                    if (unit.TargetTile + (i * D) < Tilenum && tiles[unit.TargetTile + (i * D)].Pos.Y < 590 && tiles[unit.TargetTile + (i * D)].blocked == false)
                    {
                        unit.TargetTile = unit.TargetTile + (i * D); break;
                    }

                }
                // If nothing free was found, the unit simply targets the tile it stands on.
                if (tiles[unit.TargetTile].blocked)
                {
                    unit.TargetTile = unit.tile;
                }

                return;//restart                
            }
        }
        else
        {
            // An index outside the list makes the unit stay where it is.
            unit.TargetTile = unit.tile;
            return;
        }
        //FIND PATH

        if (unit.tile != unit.TargetTile && unit.Path.Count == 0)
        {
            CurrentTile = unit.tile;
            Target_Found = false;
            // Resets every Checked flag and parent link, so marks left by another unit's search
            // don't carry over.
            foreach (SimpleSprite t in tiles)
            {
                t.Checked = false;
                t.parent = -1;
            }
            // The start tile's four neighbours seed the frontier with the start as their parent;
            // left and right seeds must also lie between X 30 and 770. Blocked neighbours are
            // marked checked but not queued.
            if (CurrentTile + U < Tilenum && CurrentTile + U > 0)
            {
                if (tiles[CurrentTile + U].blocked == false)
                {
                    check.Add(tiles[CurrentTile + U]);
                    tiles[CurrentTile + U].parent = CurrentTile;
                }
                tiles[CurrentTile + U].Checked = true;
            }
            if (CurrentTile + D < Tilenum && CurrentTile + D > 0)
            {
                if (tiles[CurrentTile + D].blocked == false)
                {
                    check.Add(tiles[CurrentTile + D]);
                    tiles[CurrentTile + D].parent = CurrentTile;
                }
                tiles[CurrentTile + D].Checked = true;
            }
            if (CurrentTile + R < Tilenum && CurrentTile + R > 0)
            {
                if (tiles[CurrentTile + R].blocked == false && tiles[CurrentTile + R].Pos.X > 30 && tiles[CurrentTile + R].Pos.X < 770)
                {
                    check.Add(tiles[CurrentTile + R]);
                    tiles[CurrentTile + R].parent = CurrentTile;
                }
                tiles[CurrentTile + R].Checked = true;
            }
            if (CurrentTile + L < Tilenum && CurrentTile + L > 0)
            {
                if (tiles[CurrentTile + L].blocked == false && tiles[CurrentTile + L].Pos.X > 30 && tiles[CurrentTile + L].Pos.X < 770)
                {
                    check.Add(tiles[CurrentTile + L]);
                    tiles[CurrentTile + L].parent = CurrentTile;
                }
                tiles[CurrentTile + L].Checked = true;
                
            }

            // Each pass expands only the PREV_NUM entries present when it began. Neighbours found
            // during the pass are appended and examined on the next pass, which visits tiles in
            // order of step count.
            while (Target_Found == false)
            {
                PREV_NUM = check.Count();

                for (int j = 0; j < PREV_NUM; j++)
                {
                    if (check[j].tile + U < Tilenum && check[j].tile + U > 0)//valid tile nums
                    {
                        // An index neighbour counts as adjacent only if its position lies within 8
                        // units on the axis of the step; this keeps moves to real grid neighbours,
                        // for example stopping a one-index step that wraps onto another row.
                        if (unit.TargetTile == tiles[check[j].tile + U].tile && (tiles[check[j].tile + U].Pos.Y - tiles[check[j].tile].Pos.Y >= -8 && tiles[check[j].tile + U].Pos.Y - tiles[check[j].tile].Pos.Y <= 8))
                        {
                            // The target gets no parent. The current pass still finishes, and the
                            // loop stops afterwards.
                            Target_Found = true;
                        }
                        else
                        {
                            if (tiles[check[j].tile + U].blocked == false && tiles[check[j].tile + U].Checked == false && (tiles[check[j].tile + U].Pos.Y - tiles[check[j].tile].Pos.Y >= -8 && tiles[check[j].tile + U].Pos.Y - tiles[check[j].tile].Pos.Y <= 8))
                            {
                                check.Add(tiles[check[j].tile + U]);
                                tiles[check[j].tile + U].parent = check[j].tile;
                            }
                            tiles[check[j].tile + U].Checked = true;
                        }
                    }
                    if (check[j].tile + D < Tilenum && check[j].tile + D > 0)
                    {
                        if (unit.TargetTile == tiles[check[j].tile + D].tile && (tiles[check[j].tile + D].Pos.Y - tiles[check[j].tile].Pos.Y <= 8 && tiles[check[j].tile + D].Pos.Y - tiles[check[j].tile].Pos.Y >= -8))
                        {
                            Target_Found = true;
                        }
                        else
                        {
                            if (tiles[check[j].tile + D].blocked == false && tiles[check[j].tile + D].Checked == false && (tiles[check[j].tile + D].Pos.Y - tiles[check[j].tile].Pos.Y <= 8 && tiles[check[j].tile + D].Pos.Y - tiles[check[j].tile].Pos.Y >= -8))
                            {
                                check.Add(tiles[check[j].tile + D]);
                                tiles[check[j].tile + D].parent = check[j].tile;
                            }
                            tiles[check[j].tile + D].Checked = true;
                        }
                    }
                    if (check[j].tile + R < Tilenum && check[j].tile + R > 0)
                    {
                        if (unit.TargetTile == tiles[check[j].tile + R].tile && (tiles[check[j].tile + R].Pos.X - tiles[check[j].tile].Pos.X <= 8 && tiles[check[j].tile + R].Pos.X - tiles[check[j].tile].Pos.X >= -8))
                        {
                            Target_Found = true;
                        }
                        else
                        {
                            if (tiles[check[j].tile + R].blocked == false && tiles[check[j].tile + R].Checked == false && (tiles[check[j].tile + R].Pos.X - tiles[check[j].tile].Pos.X <= 8 && tiles[check[j].tile + R].Pos.X - tiles[check[j].tile].Pos.X >= -8))
                            {
                                check.Add(tiles[check[j].tile + R]);
                                tiles[check[j].tile + R].parent = check[j].tile;
                            }
                            tiles[check[j].tile + R].Checked = true;
                        }
                    }
                    if (check[j].tile + L < Tilenum && check[j].tile + L > 0)
                    {
                        if (unit.TargetTile == tiles[check[j].tile + L].tile && (tiles[check[j].tile + L].Pos.X - tiles[check[j].tile].Pos.X >= -8 && tiles[check[j].tile + L].Pos.X - tiles[check[j].tile].Pos.X <= 8))
                        {
                            Target_Found = true;
                        }
                        else
                        {
                            if (tiles[check[j].tile + L].blocked == false && tiles[check[j].tile + L].Checked == false && (tiles[check[j].tile + L].Pos.X - tiles[check[j].tile].Pos.X >= -8 && tiles[check[j].tile + L].Pos.X - tiles[check[j].tile].Pos.X <= 8))
                            {
                                check.Add(tiles[check[j].tile + L]);
                                tiles[check[j].tile + L].parent = check[j].tile;
                            }
                            tiles[check[j].tile + L].Checked = true;
                        }
                    }
                }
                // The list is empty only when the pass started with no frontier, so the target is
                // unreachable and is reset to the unit's own tile.
                if (check.Count() == 0)
                {
                    unit.TargetTile = unit.tile;
                    break;
                }
                // Drops the entries just expanded, leaving only the new frontier.
                check.RemoveRange(0, PREV_NUM);
            }
            
            

            //Retrace
            int temp = unit.TargetTile;

            {
                // The target has no parent, so the walk back starts from the first of its up,
                // down, left and right neighbours that the search reached; 0 doubles as "none
                // found".
                int neighbor=0;
                if (temp + U < Tilenum && temp + U > 0 && neighbor == 0) { if (tiles[temp + U].parent != -1) { neighbor = tiles[temp + U].tile; } }
                if (temp + D < Tilenum && temp + D > 0 && neighbor == 0) { if (tiles[temp + D].parent != -1) { neighbor = tiles[temp + D].tile; } }
                if (temp + L < Tilenum && temp + L > 0 && neighbor == 0) { if (tiles[temp + L].parent != -1) { neighbor = tiles[temp + L].tile; } }
                if (temp + R < Tilenum && temp + R > 0 && neighbor == 0) { if (tiles[temp + R].parent != -1) { neighbor = tiles[temp + R].tile; } }

                if (neighbor != 0)
                {
                    unit.Path.Add(neighbor);

                    bool Done = false;
                    float cd = 0;
                    float ld = 0;
                    while (!Done)
                    {
                        // Parent links are followed until a tile whose parent is the start;
                        // reversing then puts the step beside the unit first. On an open row, with
                        // start 200 and target 203, Path builds as [202, 201] and ends as [201,
                        // 202].
                        if (tiles[unit.Path[unit.Path.Count - 1]].parent == CurrentTile)
                        {
                            unit.Path.Reverse();
                            Done = true;
                        }
                        else
                        {
                            cd = tiles[tiles[unit.Path[unit.Path.Count - 1]].parent].Pos.X - tiles[unit.Path[unit.Path.Count - 1]].Pos.X;
                            ld = tiles[tiles[unit.Path[unit.Path.Count - 1]].parent].Pos.Y - tiles[unit.Path[unit.Path.Count - 1]].Pos.Y;
                            // A parent is added only when both its coordinates are within 8 units
                            // of the current last tile.
                            if (cd >= -8 && cd <= 8 && ld >= -8 && ld <= 8)
                            {
                                unit.Path.Add(tiles[unit.Path[unit.Path.Count - 1]].parent);
                            }
                        }
                    }
                }
                // Clears the search marks again after the walk back.
                foreach (SimpleSprite T in tiles)
                {
                    T.Checked = false;
                    T.parent = -1;
                }                
            }
        }
        // Empties the frontier, including anything left when the target was found, so each call
        // starts with an empty list.
        check.RemoveRange(0, check.Count);
    }
    
    
    /// <summary>
    /// Stops a unit when its target tile lies within range units of its position on both axes,
    /// edges included. With range 20, a unit at (100,100) stops for a target at (115,90) but not
    /// for one at (125,100). It then clears the path and moves to the next patrol point, wrapping
    /// to the first.
    /// </summary>
    public void Targetfault(List<SimpleSprite> Tiles, int Tilenum, Sprite p, int range)
    {
        if (p.alive)
        {
            unitBox.Min.X = p.Pos.X - range;
            unitBox.Min.Y = p.Pos.Y - range;

            unitBox.Max.X = p.Pos.X + range;
            unitBox.Max.Y = p.Pos.Y + range;

            targetBox.Min.X = Tiles[p.TargetTile].Pos.X;
            targetBox.Min.Y = Tiles[p.TargetTile].Pos.Y;

            targetBox.Max.X = Tiles[p.TargetTile].Pos.X;
            targetBox.Max.Y = Tiles[p.TargetTile].Pos.Y;

            if (unitBox.Intersects(targetBox))
            {
                p.TargetTile = p.tile;
                p.Path.RemoveRange(0, p.Path.Count);
                if (p.PatrolPath.Count > 0)
                {
                    if (p.Patrol_index_num + 1 < p.PatrolPath.Count)
                    {
                        p.Patrol_index_num++;

                    }
                    else
                    {
                        p.Patrol_index_num = 0;
                    }
                }
            }
        }

    }
}
}
