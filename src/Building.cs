/*
 * Runs per-frame building updates. Anim steps the sprite-sheet rectangle of each building in
 * ResPoint and picks its row from owner, and cycles each factory's building counter. Control and
 * MPControl count infantry around every capture point and give the point to the side with a strict
 * majority; MPControl also recounts each player's respointnum. AnimCity picks 96x96 city frames.
 * Anim, Control and MPControl act on the lists they are given rather than on the instance they run
 * on. Bullet.MPFire reads owner, health, Pos and Rect to choose and aim at enemy buildings, so
 * values written here feed its targeting.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Neon
{
    /// <summary>
    /// Holds one structure's position, texture, source rectangle and counters. Rect starts as a
    /// 23x20 frame at the sheet origin, and health starts at 500, which MPFire lowers with each
    /// shot.
    /// </summary>
    public class Building
    {
        public Vector2 Pos;
        public Texture2D tex;

        public int tile;
        public int type;
        /// <summary>
        /// 0 means nobody holds the building. Control sets 1 or 2, and MPControl sets 1 to 4, which
        /// is one above the winning faction number.
        /// </summary>
        public int owner;
        /// <summary>
        /// Factory counter advanced by Anim. It runs 1 to 40 and then returns to 0.
        /// </summary>
        public int building;
        /// <summary>
        /// Tick counter for frame stepping in Anim and AnimCity. It returns to 0 whenever a frame
        /// advances.
        /// </summary>
        public int anima;
        public int firetime;

        public float rot;
        public int Danger;
        public bool Has_Anim;
        public int Weight;


        public bool blocked = true;
        public int health = 500;
        public Rectangle Rect = new Rectangle(0, 0, 23, 20);
        public int cooldown = 24;
        /// <summary>
        /// Scratch spheres that MPControl overwrites for every point and unit. Only X, Y and Radius
        /// are written, so Z stays at its default of 0.
        /// </summary>
        BoundingSphere captureZone = new BoundingSphere();
        BoundingSphere unitSphere = new BoundingSphere();

        public Building(Texture2D loadedTexture, Vector2 a)
        {
            tex = loadedTexture;
            Pos = a;
        }

        /// <summary>
        /// Each texture branch below first overrides the default frame size and then steps X once
        /// its own threshold passes. The row step at the end uses owner.
        /// </summary>
        public void Anim(List<SimpleSprite> CityBlocks, List<Building> ResPoint, List<Building> Factory, SimpleSprite HydroPlantTex, SimpleSprite ChestTex, SimpleSprite LumberTex, SimpleSprite FloodCenterTex, SimpleSprite CoalTex)
        {
            foreach (Building B in ResPoint)
            {
                // Default sheet layout: frames 21x20, stepped 22 pixels along X every 6 ticks.
                // Once X passes 80 it wraps to 1, not 0. The chest keeps its own, slower step.
                B.Rect.Width = 21;
                B.Rect.Height = 20;
                if (B.anima > 5 && B.tex != ChestTex.tex)
                {
                    B.Rect.X += 22;
                    // Starting from X 0, the frames fall at 0, 22, 44 and 66; 88 passes 80 and
                    // wraps to 1, after which they fall at 23, 45 and 67.
                    if (B.Rect.X > 80)
                    {
                        B.Rect.X = 1;
                    }
                    B.anima = 0;
                }
                B.anima++;

                // The default step above can only fire when anima was already 6 on entry. The
                // hydro, coal and lumber branches see anima reach 6 right after the increment and
                // reset it themselves. So for these textures, as long as anima starts at 5 or
                // below, the default step never fires and only their own width is added.
                if (B.tex == HydroPlantTex.tex)
                {
                    B.Rect.Width = 20;
                    B.Rect.Height = 22;
                    if (B.anima > 5)
                    {
                        B.Rect.X += 20;
                        // Hydro frames are 20 wide at X 0 to 140, which gives eight frames; 140 +
                        // 20 = 160 wraps to 0.
                        if (B.Rect.X > 140)
                        {
                            B.Rect.X = 0;
                        }

                        B.anima = 0;
                    }
                }
                if (B.tex == CoalTex.tex)
                {
                    B.Rect.Width = 22;
                    B.Rect.Height = 20;
                    if (B.anima > 5)
                    {
                        B.Rect.X += 22;
                        // Coal frames are 22 wide at X 0 to 418, which gives twenty frames.
                        if (B.Rect.X > 418)
                        {
                            B.Rect.X = 0;
                        }

                        B.anima = 0;
                    }
                }
                if (B.tex == ChestTex.tex)
                {
                    B.Rect.Width = 22;
                    B.Rect.Height = 20;
                    // anima must exceed 10, and the default step skips the chest. After a reset
                    // the chest therefore steps every 11 ticks, over fifteen frames ending at X
                    // 308.
                    if (B.anima > 10)
                    {
                        B.Rect.X += 22;
                        if (B.Rect.X > 308)
                        {
                            B.Rect.X = 0;
                        }

                        B.anima = 0;
                    }
                }
                if (B.tex == LumberTex.tex)
                {
                    B.Rect.Width = 24;
                    B.Rect.Height = 20;
                    if (B.anima > 5)
                    {
                        B.Rect.X += 24;
                        // Lumber frames are 24 wide at X 0 to 336, which gives fifteen frames.
                        if (B.Rect.X > 336)
                        {
                            B.Rect.X = 0;
                        }

                        B.anima = 0;
                    }
                }


                // The row follows owner after the frame step. Hydro rows sit at Y 0, 23 and 45 for
                // owners 0 to 2, and other sheets at 0, 21, 41, 61 and 81 for owners 0 to 4. Any
                // other owner leaves Y as it was.
                if (B.tex == HydroPlantTex.tex)
                {
                    switch (B.owner)
                    {
                        case 0:
                            B.Rect.Y = 0;
                            break;
                        case 1:
                            B.Rect.Y = 23;
                            break;
                        case 2:
                            B.Rect.Y = 45;
                            break;
                    }
                }
                else
                {
                    switch (B.owner)
                    {
                        case 0:
                            B.Rect.Y = 0;
                            break;
                        case 1:
                            B.Rect.Y = 21;
                            break;
                        case 2:
                            B.Rect.Y = 41;
                            break;
                        case 3:
                            B.Rect.Y = 61;
                            break;
                        case 4:
                            B.Rect.Y = 81;
                            break;
                    }
                }
            }
            foreach (Building B in Factory)
            {
                B.building++;
                // Example: the counter goes 1, 2, up to 40; 41 then becomes 0, giving 41 distinct
                // values.
                if (B.building > 40)
                {
                    B.building = 0;
                }

            }
        }

        /// <summary>
        /// Single-player capture. Only infantry (type 1) within 30 of a point is counted: faction 0
        /// in n1 and faction 1 in n2.
        /// </summary>
        public void Control(Player p, Player e, List<Sprite> u, List<Building> r)
        {
            for (int i = 0; i < r.Count; i++)
            {
                // The point sphere has radius 30 and each unit sphere radius 3, so a unit counts
                // when its Pos lies within 33 of the point's Pos. Fresh spheres are built for
                // every point and every unit.
                BoundingSphere zone = new BoundingSphere(new Vector3(r[i].Pos, 0), 30);

                int n1 = 0;
                int n2 = 0;

                foreach (Sprite n in u)
                {
                    BoundingSphere unit = new BoundingSphere(new Vector3(n.Pos, 0), 3);
                    if (n.type == 1)
                    {
                        if (zone.Intersects(unit))
                        {
                            switch (n.faction)
                            {
                                case 0:
                                    n1++;
                                    break;
                                case 1:
                                    n2++;
                                    break;
                            }
                        }
                    }
                }
                // A faction 0 lead always takes the point as owner 1. A faction 1 lead gives owner
                // 2 only while e.slowupdate exceeds 17; otherwise it leaves owner unchanged. A
                // tie, including no infantry at all, sets 0. Example: counts 2 and 1 give owner 1,
                // while counts 1 and 2 with slowupdate 10 keep the old owner.
                if (n1 > n2)
                {
                    r[i].owner = 1;
                }
                if (n2 > n1 && e.slowupdate > 17)
                {
                    r[i].owner = 2;
                }
                if (n2 == n1)
                {
                    r[i].owner = 0;
                }
            }
        }
        /// <summary>
        /// respointnum is cleared for every player before the recount, so afterwards it holds the
        /// number of points each player owns this frame. p[0] to p[3] are indexed directly, so p
        /// needs an entry at the index of any faction that wins a point.
        /// </summary>
        public void MPControl(List<Player> p, List<Building> r, List<Sprite> u, List<Building> Turrets, SimpleSprite turrettex)
        {
            foreach (Player P in p)
            {
                P.respointnum = 0;
            }
            {
                for (int i = 0; i < r.Count; i++)
                {
                    // The reused spheres captureZone and unitSphere are overwritten for each point
                    // and each unit.
                    // The capture radius is 60 and the unit radius is 8, so units count within 68.
                    captureZone.Center.X = r[i].Pos.X;
                    captureZone.Center.Y = r[i].Pos.Y;
                    captureZone.Radius = 60;

                    int n1 = 0;
                    int n2 = 0;

                    int n3 = 0;
                    int n4 = 0;

                    foreach (Sprite n in u)
                    {
                        // Dead units are skipped, and only type 1 is counted. Factions outside 0
                        // to 3 match no case.
                        if (n.alive)
                        {
                            unitSphere.Center.X = n.Pos.X;
                            unitSphere.Center.Y = n.Pos.Y;
                            unitSphere.Radius = 8;

                            if (n.type == 1)
                            {
                                if (captureZone.Intersects(unitSphere))
                                {
                                    switch (n.faction)
                                    {
                                        case 0:
                                            n1++;
                                            break;
                                        case 1:
                                            n2++;
                                            break;
                                        case 2:
                                            n3++;
                                            break;
                                        case 3:
                                            n4++;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // A faction takes the point only with a count strictly above all three others,
                    // and owner becomes faction plus 1. Any tie at the top, or no infantry, makes
                    // the point neutral. Example: counts 3, 3, 1, 0 give owner 0, while counts 2,
                    // 1, 0, 0 give owner 1 and add one to p[0].respointnum.
                    if (n1 > n2 && n1 > n3 && n1 > n4)
                    {
                        p[0].respointnum++;
                        r[i].owner = 1;
                    }
                    else if (n2 > n1 && n2 > n3 && n2 > n4)
                    {
                        p[1].respointnum++;
                        r[i].owner = 2;
                    }
                    else if (n3 > n2 && n3 > n1 && n3 > n4)
                    {
                        p[2].respointnum++;
                        r[i].owner = 3;
                    }
                    else if (n4 > n2 && n4 > n3 && n4 > n1)
                    {
                        p[3].respointnum++;
                        r[i].owner = 4;
                    }
                    else
                    {
                        r[i].owner = 0;
                    }
                }
            }

        }
        /// <summary>
        /// Frames are 96x96 along the top row. The counter advanced is this building's anima, while
        /// the thresholds and the reset read a.anima: above 5 gives the second frame, above 10 the
        /// third, above 15 the fourth, and above 20 a.anima returns to 0. Only sheets wider than 96
        /// animate, and this.anima at 0 restores the first frame.
        /// </summary>
        public void AnimCity(Building a)
        {
            if (anima == 0)
            {
                Rect = new Rectangle(0, 0, 96, 96);
            }
            if (a.tex.Width > 96)
            {
                anima++;
                if (a.anima > 5)
                {
                    Rect = new Rectangle(96, 0, 96, 96);
                }
                if (a.anima > 10)
                {
                    Rect = new Rectangle(96 + 96, 0, 96, 96);
                }
                if (a.anima > 15)
                {
                    Rect = new Rectangle(96 + 96 + 96, 0, 96, 96);
                }
                if (a.anima > 20)
                {
                    a.anima = 0;
                }
            }
        }
    }
}
