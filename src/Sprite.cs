/*
 * Represents one unit slot in a pooled list: its position, tile, path, combat stats and the source
 * rectangles for its body and gun frames. reset_unit returns a slot to an empty, dead state, and
 * produceMPunit in Player fills it in. Update then advances the per-kind animations on each call
 * while the unit is alive. Vulnerability is off after a spawn and turns on after a fixed number of
 * updates. The gun animation runs once per shot and then holds on its first frame with reload set,
 * which Update does not clear.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Neon
{
    public class Sprite
    {
        //Player params
        public bool alive = false;
        public Vector2 Pos;
        /// <summary>
        /// The 8 by 8 default only lasts until reset_unit, which zeroes it. Tanks and artillery get
        /// their body frame from the animation in Update.
        /// </summary>
        public Rectangle Rect = new Rectangle(0, 0, 8, 8);
        public int group = -1;
        /// <summary>
        /// Path and PatrolPath hold tile indexes; reset_unit clears these lists in place instead of
        /// replacing them.
        /// </summary>
        public List<int> Path = new List<int>();
        public Vector2 History = new Vector2();
        public List<int> PatrolPath = new List<int>();
        /// <summary>
        /// Read by Update on each call, so it must stay below PatrolPath.Count whenever that list
        /// is not empty.
        /// </summary>
        public int Patrol_index_num = 0;
        public int tile = 0;
        public int type = 1;
        public bool selected = false;
        public int firingspeed = 2;
        public int cooldown = 0;
        public int health = 10;
        public int range = 40;
        public int faction = -1;
        public int TargetTile = 0;
        public int task = 0;
        public int Anim = 0;
        public float rotation = 0;
        public int GunAnim = 0;
        public Rectangle GunRect = new Rectangle(0, 0, 16, 16);
        public Vector2 GunPos = new Vector2(0, 0);
        public bool firing = false;
        public float Gunrotation = 0;
        public bool reload = false;
        public float Tile_Move_Speed = 0.7f;
        public float Tile_Move_Progress = 0.0f;
        /// <summary>
        /// Counts alive updates until it passes vunerabiltymax. reset_unit replaces the initial max
        /// of 10 with 150, so a spawned unit turns vulnerable on its 151st update and a never-reset
        /// Sprite on its 11th.
        /// </summary>
        private int vunerabilty = 0;
        private int vunerabiltymax = 10;
        public bool vunerable = false;
         
        /// <summary>
        /// Only the position is set; every other field takes its initializer, so the slot starts
        /// dead until spawned.
        /// </summary>
        public Sprite(Vector2 a)
        {
            Pos = a;
        }
        /// <summary>
        /// Puts the slot back into a dead, empty state off-screen at (-100, -100). It differs from
        /// a new Sprite in a few places: type 0 instead of 1, zero-size Rect and GunRect, and
        /// vunerabiltymax 150. The caller must set type and any rectangles it needs, because type 0
        /// matches no animation case in Update.
        /// </summary>
        public void reset_unit()
        {
             alive = false;
            reload = false;
             group = -1;
             Pos.X = -100;
             Pos.Y = -100;
              Rect.X = 0;
              Rect.Y = 0;
              Rect.Width = 0;
              Rect.Height = 0;
              Path.Clear();
              History.X = 0;
              History.Y = 0;
              PatrolPath.Clear();
              Patrol_index_num = 0;
              tile = 0;
              type = 0;
              selected = false;
              firingspeed = 2;
              cooldown = 0;
              health = 10;
              range = 40;
              faction = -1;
              TargetTile = 0;
              task = 0;
              Anim = 0;
              rotation = 0;
              GunAnim = 0;
              GunRect.X = 0;
              GunRect.Y = 0;
              GunRect.Width = 0;
              GunRect.Height = 0;
              GunPos.X = 0;
              GunPos.Y = 0;
              firing = false;
              Gunrotation = 0;
              Tile_Move_Speed = 0.7f;
              Tile_Move_Progress = 0.0f;
              vunerabilty = 0;
              vunerabiltymax = 150;
              vunerable= false;
        }
        /// <summary>
        /// Does nothing for dead slots. For live ones it advances the vulnerability counter, steps
        /// Anim and the gun frames for the unit's type, and copies the current patrol point into
        /// TargetTile. Each animation uses a chain of separate ifs, so the highest threshold passed
        /// decides the frame.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (alive)
            {
                if (vunerable == false)
                {
                    vunerabilty++;
                    if (vunerabilty > vunerabiltymax)
                    {
                        vunerable = true;
                    }
                }
                // Each type wraps Anim back to 0 once it passes its own limit: 24 for infantry,
                // heavy infantry and tanks, and 6 for artillery.
                Anim++;
                switch (type)
                {
                    //Inf
                    case 1:
                    if (Anim > 24)
                        Anim = 0;
                    // While firing and not reloading, GunAnim steps once per update. Values 2 to 5
                    // show frames at X 40 to 160, and reaching 6 returns to frame 0 and sets
                    // reload, which stops the count. Frames are 40 by 40 with one row per faction;
                    // faction 1, for example, starts at Y 41.
                    if (firing)
                    {
                        if (reload == false)
                            GunAnim++;
                        if (GunAnim > 1)
                        {
                            GunRect.X = 40;
                            GunRect.Y = 1 + faction * 40;
                            GunRect.Width = 40;
                            GunRect.Height = 40;
                        }
                        if (GunAnim > 2)
                        {
                            GunRect.X = 80;
                            GunRect.Y = 1 + faction * 40;
                            GunRect.Width = 40;
                            GunRect.Height = 40;
                        }
                        if (GunAnim > 3)
                        {
                            GunRect.X = 120;
                            GunRect.Y = 1 + faction * 40;
                            GunRect.Width = 40;
                            GunRect.Height = 40;
                        }
                        if (GunAnim > 4)
                        {
                            GunRect.X = 160;
                            GunRect.Y = 1 + faction * 40;
                            GunRect.Width = 40;
                            GunRect.Height = 40;
                        }
                        if (GunAnim > 5)
                        {
                            GunAnim = 0;
                            GunRect.X = 0;
                            GunRect.Y = 1+faction * 40;
                            GunRect.Width = 40;
                            GunRect.Height = 40;
                            reload = true;
                        }
                    }
                    else
                    {
                        // When not firing, the gun drops back to frame 0 and GunAnim restarts, but
                        // reload keeps its value.
                        GunAnim = 0;
                        GunRect.X = 0;
                        GunRect.Y = 1 + faction * 40;
                        GunRect.Width = 40;
                        GunRect.Height = 40;
                    }
                    break;
                    //HInf
                    case 2:
                    if (Anim > 24)
                        Anim = 0;
                    // Heavy infantry repeats the infantry sequence with 40 by 44 frames and a row
                    // stride of 44; faction 2, for example, sits at Y 89.
                    if (firing)
                    {
                        if (reload == false)
                            GunAnim++;
                        if (GunAnim > 1)
                        {
                            GunRect.X = 40;
                            GunRect.Y = 1 + faction * 44;
                            GunRect.Width = 40;
                            GunRect.Height = 44;
                        }
                        if (GunAnim > 2)
                        {
                            GunRect.X = 80;
                            GunRect.Y = 1 + faction * 44;
                            GunRect.Width = 40;
                            GunRect.Height = 44;
                        }
                        if (GunAnim > 3)
                        {
                            GunRect.X = 120;
                            GunRect.Y = 1 + faction * 44;
                            GunRect.Width = 40;
                            GunRect.Height = 44;
                        }
                        if (GunAnim > 4)
                        {
                            GunRect.X = 160;
                            GunRect.Y = 1 + faction * 44;
                            GunRect.Width = 40;
                            GunRect.Height = 44;
                        }
                        if (GunAnim > 5)
                        {
                            reload = true;
                            GunAnim = 0;
                            GunRect.X = 0;
                            GunRect.Y = 1 + faction * 44;
                            GunRect.Width = 40;
                            GunRect.Height = 44;
                        }
                    }
                    else
                    {
                        GunAnim = 0;
                        // When idle, faction 3 uses a row one pixel lower than its firing frames:
                        // Y 134 instead of 133.
                        if (faction == 3)
                        {
                            GunRect.X = 0;
                            GunRect.Y = 2 + faction * 44;
                            GunRect.Width = 40;
                            GunRect.Height = 44;
                        }
                        else
                        {
                            GunRect.X = 0;
                            GunRect.Y = 1 + faction * 44;
                            GunRect.Width = 40;
                            GunRect.Height = 44;
                        }
                    }
                    break;
                    //Tank
                    case 3:
                    // Body frames change only at the Anim thresholds. Frame 0 is set only when
                    // Anim is exactly 1, on the first update after a wrap or a reset.
                    if (Anim == 1)
                    {

                        Rect.X = 0;
                        Rect.Y = 1+faction * 32;
                        Rect.Width = 32;
                        Rect.Height = 32;
                    }
                    if (Anim > 4)
                    {
                        Rect.X = 32;
                        Rect.Y = 1+faction * 32;
                        Rect.Width = 32;
                        Rect.Height = 32;
                    }
                    if (Anim > 8)
                    {
                        Rect.X = 64;
                        Rect.Y = 1+faction * 32;
                        Rect.Width = 32;
                        Rect.Height = 32;
                    }
                    if (Anim > 16)
                    {
                        Rect.X = 96;
                        Rect.Y = 1+faction * 32;
                        Rect.Width = 32;
                        Rect.Height = 32;
                    }
                    if (Anim > 24)
                        Anim = 0;
                    // The tank gun changes frame every two steps. GunAnim 3 to 4 shows X 32, 5 to
                    // 6 shows X 64, 7 to 8 shows X 96 and 9 to 12 shows X 128; 13 resets to frame
                    // 0 and sets reload.
                    if (firing)
                    {
                        if (reload == false)
                            GunAnim++;
                        if (GunAnim > 2)
                        {
                            GunRect.X = 32;
                            GunRect.Y = 1+faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 4)
                        {
                            GunRect.X = 64;
                            GunRect.Y = 1+faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 6)
                        {
                            GunRect.X = 96;
                            GunRect.Y = 1+faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 8)
                        {
                            GunRect.X = 128;
                            GunRect.Y = 1+faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 10)
                        {
                            GunRect.X = 128;
                            GunRect.Y = 1+faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 12)
                        {
                            GunAnim = 0;
                            GunRect.X = 0;
                            GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                            reload = true;
                        }
                    }
                    else
                    {

                        GunAnim = 0;
                        GunRect.X = 0;
                        GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32; 
                    }
                    break;
                    //Artillery
                    case 4:
                    // The artillery body uses 32 by 10 frames with a row stride of 10. Anim 1 and
                    // 2 show X 0, 3 and 4 show X 32, and 5 to 7 show X 64; 7 wraps Anim to 0, so
                    // the next update sets frame 0 again.
                    if (Anim == 1)
                    {

                        Rect.X = 0;
                        Rect.Y = 1 + faction * 10;
                        Rect.Width = 32;
                        Rect.Height = 10;
                    }
                    if (Anim > 2)
                    {
                        Rect.X = 32;
                        Rect.Y = 1 + faction * 10;
                        Rect.Width = 32;
                        Rect.Height = 10;
                    }
                    if (Anim > 4)
                    {
                        Rect.X = 64;
                        Rect.Y = 1 + faction * 10;
                        Rect.Width = 32;
                        Rect.Height = 10;
                    }
                    if (Anim > 6)
                        Anim = 0;
                    // The artillery gun waits longer before moving. Frames change at GunAnim 6, 8,
                    // 10 and 12, 14 holds the last frame, and 16 resets it and sets reload.
                    if (firing)
                    {
                        if (reload == false)
                            GunAnim++;
                        if (GunAnim > 5)
                        {
                            GunRect.X = 32;
                            GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 7)
                        {
                            GunRect.X = 64;
                            GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 9)
                        {
                            GunRect.X = 96;
                            GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 11)
                        {
                            GunRect.X = 128;
                            GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 13)
                        {
                            GunRect.X = 128;
                            GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                        }
                        if (GunAnim > 15)
                        {
                            GunAnim = 0;
                            GunRect.X = 0;
                            GunRect.Y = 1 + faction * 32;
                            GunRect.Width = 32;
                            GunRect.Height = 32;
                            reload = true;
                        }
                    }
                    else
                    {
                        GunAnim = 0;
                        GunRect.X = 0;
                        GunRect.Y = 1 + faction * 32;
                        GunRect.Width = 32;
                        GunRect.Height = 32;
                    }
                    break;
                }
                // TargetTile is overwritten from the patrol path on every live update, so while
                // PatrolPath has entries, any other target set for the unit is replaced here.
                // Patrol_index_num is not advanced in this method.
                if (PatrolPath.Count != 0)
                {
                    TargetTile = PatrolPath[Patrol_index_num];
                }
            }
        }
    }
}
