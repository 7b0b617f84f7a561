/*
 * Holds one player's economy, appearance choices and unit production. Update is called repeatedly:
 * it sets damage values from the health of the player's own factories, pays income on a slow
 * counter and clears the short BUILDING marker. produceMPunit spends resources to revive dead
 * entries of a shared Sprite pool as new units at the player's factories. It picks a free tile
 * from a list of offsets around the factory tile and marks that tile blocked. UpdateIndicators
 * turns resource totals into source rectangles whose rows start at the four unit prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

namespace Neon
{
    public class Player
    {
        //Choices
        public int Circle_Anim_X = 0;
        public int Circle_Anim_Speed = 1;
        public int Circle_Anim_Amount = 1;
        public float Circle_Rot = 0f;
        public int Anim_Threshold = 100;
        public bool Level_1_Complete = false;
        public bool Level_2_Complete = false;
        public bool Level_3_Complete = false;
        public bool Level_4_Complete = false;
        public bool Level_5_Complete = false;
        public bool P1_selected = false;
        public bool P2_selected = false;
        public bool P3_selected = false;
        public bool P4_selected = false;
        public bool IsSelecting = false;
        public int resource = 0;
        private bool tile_selected = false;
        public int standardResource = 5;
        /// <summary>
        /// Counts units produced and is compared with unitcap before each spawn; nothing in this
        /// class lowers it.
        /// </summary>
        public int unitlimit = 0;
        public int unitcap = 50;
        /// <summary>
        /// Scales the base income: each payout adds 2 * modifier plus respointnum.
        /// </summary>
        public int modifier = 1;
        public int slowupdate = 0;
        public bool alive = true;
        public int Allieskilled = 0;
        public int BUILDING = 0;
        /// <summary>
        /// How far BUILDING may count before Update clears it. With 1, a marker set by a spawn
        /// lasts until the next Update.
        /// </summary>
        public int waitingtime = 1;
        public int faction = 0;
        /// <summary>
        /// The last income paid, recomputed at each payout. It starts at 2, which matches a payout
        /// with modifier 1 and no resource points.
        /// </summary>
        public int CurrentRes = 2;
        public int respointnum = 0;
        public int Face=0;
        public int Beard=0;
        public int Body=0;
        public int Hair=0;
        public int choice=0;
        /// <summary>
        /// Set by Update from factory health: 1 below 400 and 2 below 200. It keeps its last value
        /// while every owned factory is at 400 or more.
        /// </summary>
        public int Damage_Stage = 0;

        //Multiplayer choices
        public int p2Face = 0;
        public int p2Beard = 0;
        public int p2Body = 0;
        public int p2Hair = 0;
        public int p2choice = 0;

        public int p3Face = 0;
        public int p3Beard = 0;
        public int p3Body = 0;
        public int p3Hair = 0;
        public int p3choice = 0;

        public int p4Face = 0;
        public int p4Beard = 0;
        public int p4Body = 0;
        public int p4Hair = 0;
        public int p4choice = 0;

        /// <summary>
        /// Set by Update to 64, 128 or 192 as owned factory health falls below 325, 200 and 75. It
        /// stays 0 until the first drop.
        /// </summary>
        public int hp = 0;
        /// <summary>
        /// Pixel height of each indicator rectangle; the bands in UpdateIndicators sit at Y 0, 16,
        /// 32, 48 and 64, one height apart.
        /// </summary>
        private int height = 16;

        /// <summary>
        /// Per-kind stats copied onto a pooled Sprite at spawn: firing speed, health and range for
        /// infantry here, then heavy infantry, tanks and artillery below.
        /// </summary>
        private int InfFspeed = 5;
        private int InfHealth = 10;
        private int InfRange = 80;

        private int HInfFspeed = 8;
        private int HInfHealth = 10;
        private int HInfRange = 80;

        private int TankFspeed = 10;
        private int TankHealth = 30;
        private int TankRange = 80;

        private int ArtFspeed = 35;
        private int ArtHealth = 10;
        private int ArtRange = 150;

        /// <summary>
        /// Fills Placement_Points with 45 tile-index offsets: the runs -96 to -87 and 555 to 565,
        /// then 24 single values. produceMPunit adds an offset to the factory's tile index, so
        /// every offset must land inside the tile list for any factory position used. The field
        /// initializer for Placement_Points runs before this body, so the list already exists here.
        /// </summary>
        public Player()
        { for (int k = -96; k < -86; k++)
            {
                Placement_Points.Add(k);
            }
            for (int l = 555; l < 566; l++)
            {
                Placement_Points.Add(l);
            }
            Placement_Points.Add(-3);
            Placement_Points.Add(-2);
            Placement_Points.Add(6);
            Placement_Points.Add(7);
            Placement_Points.Add(90);
            Placement_Points.Add(91);
            Placement_Points.Add(99);
            Placement_Points.Add(100);
            Placement_Points.Add(183);
            Placement_Points.Add(184);
            Placement_Points.Add(276);
            Placement_Points.Add(277);
            Placement_Points.Add(192);
            Placement_Points.Add(193);
            Placement_Points.Add(285);
            Placement_Points.Add(286);
            Placement_Points.Add(369);
            Placement_Points.Add(370);
            Placement_Points.Add(462);
            Placement_Points.Add(463);
            Placement_Points.Add(378);
            Placement_Points.Add(379);
            Placement_Points.Add(471);
            Placement_Points.Add(472);

        }

        /// <summary>
        /// Applies factory damage, income and the BUILDING marker to a. The payout counter, the
        /// income modifier and waitingtime come from the instance the method is called on.
        /// </summary>
        public void Update(GameTime gameTime, Player a, List<Building> Factory)
        {
            // The health tests are separate ifs, so lower health passes several and the last one
            // wins. A factory at 150 sets Damage_Stage 1 and hp 64, then hp 128 and stage 2, and
            // stops there since 150 is not below 75. With several owned factories, the last one
            // below a threshold sets the values.
            foreach (Building B in Factory)
            {
                if (B.owner==a.faction)
                {
                    if (B.health<400)
                    a.Damage_Stage = 1;
                    if (B.health < 325)
                        a.hp = 64;
                    if (B.health < 200)
                    {
                        a.hp = 128; a.Damage_Stage = 2;
                    }
                    if (B.health < 75)
                        a.hp = 192;
                }

            }
            //Resource updates
            if (slowupdate > 100)
            {

                // Pays out once slowupdate passes 100. The counter is reset to 0 and then
                // incremented in the same call, so the first payout comes on the 102nd call and
                // later ones every 101 calls. With modifier 1 and respointnum 3, each payout adds
                // 5.
                CurrentRes = 2 * modifier + a.respointnum;
                a.resource = a.resource+CurrentRes;
                slowupdate = 0;
            }
            slowupdate++;

           
            // BUILDING is raised by each spawn in produceMPunit and counts up here until it passes
            // waitingtime. With waitingtime 1, a tank spawn leaves it at 1, this call makes it 2,
            // and the check below clears it to 0.
            if (a.BUILDING != 0)
            {
                a.BUILDING++;
            }
            if (a.BUILDING > waitingtime)
                a.BUILDING = 0;
        }

        /// <summary>
        /// Picks a source rectangle for each player's indicator from their resource total, with
        /// bands that begin at the unit prices in produceMPunit. Below 4 gives Y 64, 4 gives 48, 5
        /// to 9 give 32, 10 and 11 give 16, and 12 or more gives 0. Indicators needs one entry per
        /// player in Multi, or at least one when Multi is empty.
        /// </summary>
        public void UpdateIndicators(List<SimpleSprite> Indicators, List<Player> Multi, Player P)
        {
            // With fewer than two players in Multi, indicator 0 follows P. If Multi holds exactly
            // one player, the loop below then overwrites indicator 0 from that player.
            if (Multi.Count < 2)
            {
                if (P.resource < 4)
                {
                    Indicators[0].Rect.X = 0;
                    Indicators[0].Rect.Y = 64;
                    Indicators[0].Rect.Width = 64;
                    Indicators[0].Rect.Height = height;
                }
                else if (P.resource < 5)
                {
                    Indicators[0].Rect.X = 0;
                    Indicators[0].Rect.Y = 48;
                    Indicators[0].Rect.Width = 64;
                    Indicators[0].Rect.Height = height;
                }
                else if (P.resource < 10)
                {
                    Indicators[0].Rect.X = 0;
                    Indicators[0].Rect.Y = 32;
                    Indicators[0].Rect.Width = 64;
                    Indicators[0].Rect.Height = height;
                }
                else if (P.resource < 12)
                {
                    Indicators[0].Rect.X = 0;
                    Indicators[0].Rect.Y = 16;
                    Indicators[0].Rect.Width = 64;
                    Indicators[0].Rect.Height = height;
                }
                else if (P.resource >= 12)
                {
                    Indicators[0].Rect.X = 0;
                    Indicators[0].Rect.Y = 0;
                    Indicators[0].Rect.Width = 64;
                    Indicators[0].Rect.Height = height;
                }
            }

            for (int i = 0; i < Multi.Count; i++)
            {
                if (Multi[i].resource < 4)
                {
                    Indicators[i].Rect.X = 0;
                    Indicators[i].Rect.Y = 64;
                    Indicators[i].Rect.Width = 64;
                    Indicators[i].Rect.Height = height;
                }
                else if (Multi[i].resource < 5)
                {
                    Indicators[i].Rect.X = 0;
                    Indicators[i].Rect.Y = 48;
                    Indicators[i].Rect.Width = 64;
                    Indicators[i].Rect.Height = height;
                }
                else if (Multi[i].resource < 10)
                {
                    Indicators[i].Rect.X = 0;
                    Indicators[i].Rect.Y = 32;
                    Indicators[i].Rect.Width = 64;
                    Indicators[i].Rect.Height = height;
                }
                else if (Multi[i].resource < 12)
                {
                    Indicators[i].Rect.X = 0;
                    Indicators[i].Rect.Y = 16;
                    Indicators[i].Rect.Width = 64;
                    Indicators[i].Rect.Height = height;
                }
                else if (Multi[i].resource >= 12)
                {
                    Indicators[i].Rect.X = 0;
                    Indicators[i].Rect.Y = 0;
                    Indicators[i].Rect.Width = 64;
                    Indicators[i].Rect.Height = height;
                }
            }
        }

        /// <summary>
        /// Offsets from a factory's tile index to candidate spawn tiles, filled by the constructor.
        /// </summary>
        private List<int> Placement_Points = new List<int>();
        /// <summary>
        /// One generator per Player, used to pick a random starting offset for each spawn.
        /// </summary>
        Random Rand = new Random();
        /// <summary>
        /// Spawns one unit of kind num (0 infantry squad, 1 heavy infantry, 2 tank, 3 artillery,
        /// giving Sprite type 1 to 4). A unit appears at every factory whose owner equals player
        /// and whose health is above 0, so two standing factories give two units per call while
        /// money and cap last. No Sprite is created: the first entry of units with alive false is
        /// reset and reused. The money, cap and faction come from a; the stat values and placement
        /// list come from this instance.
        /// </summary>
        public void produceMPunit(List<Sprite> units, List<SimpleSprite> Tiles, List<Building> building, SimpleSprite Infrantry, Player a, SimpleSprite Tank, SimpleSprite Art, SimpleSprite HInfrantry, int num, int player, SimpleSprite GunTex, SimpleSprite InfGunTex, SimpleSprite HinfGunTex, SimpleSprite ArtGunTex)
        {
            for (int k = 0; k < building.Count; k++)
            {
                // Cleared for each factory so that a tile choice made at the previous factory does
                // not carry over.
                tile_selected = false;
                if (building[k].owner == player)
                {
                    switch (num)
                    {
                        case 0:
                        // Infantry comes in squads of three for 4 resource. Only the cap check is
                        // done up front, so a squad can take unitlimit up to unitcap + 2. The
                        // charge is taken when the first squad member finds a pool slot, so a
                        // full pool costs nothing. Every kind checks the factory is still
                        // standing.
                        if (a.unitlimit < a.unitcap && a.resource >= 4 && building[k].health > 0)
                        {


                            for (int j = 0; j < 3; j++)
                            {

                                // Each squad member takes the next dead pool entry; the break
                                // after a spawn moves on to the next member.
                                for (int i = 0; i < units.Count; i++)
                                {
                                    if (!units[i].alive)
                                    {
                                        if (j == 0)
                                        {
                                            a.resource = a.resource - 4;
                                        }
                                        units[i].reset_unit();
                                        units[i].Pos.X = building[k].Pos.X - 8;
                                        units[i].Pos.Y = building[k].Pos.Y + 8;
                                        units[i].tile = building[k].tile;
                                        units[i].alive = true;
                                        units[i].firingspeed = InfFspeed;
                                        units[i].health = InfHealth;
                                        units[i].range = InfRange;
                                        units[i].faction = a.faction;
                                        units[i].type = 1;
                                        // Any offset in Placement_Points may be picked at random.
                                        int p = Rand.Next(0, Placement_Points.Count);
                                        // A free random tile is used directly. Otherwise the list
                                        // is scanned in order for the first free tile, and if
                                        // every candidate is blocked, the tile two below the
                                        // factory's index is used without a blocked test.
                                        if (!Tiles[building[k].tile + Placement_Points[p]].blocked)
                                        {
                                            units[i].tile = building[k].tile + Placement_Points[p];
                                            tile_selected = true;

                                        }
                                        else
                                        {
                                            foreach (int pts in Placement_Points)
                                            {
                                                if (tile_selected == false && !Tiles[building[k].tile + pts].blocked)
                                                {
                                                    units[i].tile = building[k].tile + pts;
                                                    tile_selected = true;
                                                    break;
                                                }
                                            }
                                            if (!tile_selected)
                                            {
                                                units[i].tile = building[k].tile - 2;
                                                tile_selected = true;
                                            }

                                        }
                                        // The final position is copied from the chosen tile,
                                        // replacing the factory offset set earlier, and TargetTile
                                        // starts equal to the unit's own tile.
                                        units[i].Pos = Tiles[units[i].tile].Pos;
                                        units[i].TargetTile = units[i].tile ;
                                        // Every kind marks its spawn tile as blocked, so a later
                                        // unit does not spawn on the same tile.
                                        Tiles[units[i].tile].blocked = true;
                                        units[i].type = 1;
                                        a.unitlimit++;
                                        // Cleared so the next squad member picks its own tile.
                                        // BUILDING rises once per member, so a full squad adds 3.
                                        tile_selected = false;
                                        a.BUILDING++;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                        case 1:
                        // Heavy infantry costs 5 and spawns a single unit; the charge is taken
                        // only once a dead pool entry is found.
                        if (a.unitlimit < a.unitcap && a.resource >= 5 && building[k].health > 0)
                            {
                                for (int i = 0; i < units.Count; i++)
                                {
                                    if (!units[i].alive)
                                    {
                                        units[i].reset_unit();
                                        a.resource = a.resource - 5;
                                        units[i].Pos.X = building[k].Pos.X - 8;
                                        units[i].Pos.Y = building[k].Pos.Y + 8;
                                        units[i].tile = building[k].tile;
                                        units[i].alive = true;
                                        units[i].health = HInfHealth;
                                        units[i].range = HInfRange;
                                        units[i].type = 2;
                                        units[i].firingspeed = HInfFspeed;
                                        units[i].alive = true;
                                        units[i].faction = a.faction;
                                        int p = Rand.Next(0, Placement_Points.Count);
                                        if (!Tiles[building[k].tile + Placement_Points[p]].blocked)
                                        {

                                            units[i].tile = building[k].tile + Placement_Points[p];
                                            tile_selected = true;
                                        }
                                        else
                                        {

                                            foreach (int pts in Placement_Points)
                                            {
                                                if (tile_selected == false && !Tiles[building[k].tile + pts].blocked)
                                                {

                                                    units[i].tile = building[k].tile + pts;
                                                    tile_selected = true;
                                                    break;

                                                }
                                            }
                                            if (!tile_selected)
                                            {
                                                units[i].tile = building[k].tile - 2;
                                                tile_selected = true;

                                            }
                                        }
                                        units[i].Pos = Tiles[units[i].tile].Pos;

                                        units[i].TargetTile = units[i].tile;
                                        Tiles[units[i].tile].blocked = true;
                                        a.unitlimit++;
                                        a.BUILDING++;
                                        break;
                                    }
                                }
                            }

                        break;

                        case 2:
                        // A tank costs 10. Its Rect is set to the 16-pixel row for its faction
                        // (faction 2 gives Y 32), but Sprite.Update replaces it with a 32-pixel
                        // tank frame on the first update, when Anim reaches 1.
                        if (a.unitlimit < a.unitcap && a.resource >= 10 && building[k].health > 0)
                            {

                                for (int i = 0; i < units.Count; i++)
                                {
                                    if (!units[i].alive)
                                    {
                                        units[i].reset_unit();
                                        units[i].Pos.X = building[k].Pos.X - 8;
                                        units[i].Pos.Y = building[k].Pos.Y + 8;
                                        units[i].tile = building[k].tile;
                                        units[i].alive = true;
                                        a.resource = a.resource - 10;
                                        units[i].health = TankHealth;
                                        units[i].range = TankRange;
                                        units[i].firingspeed = TankFspeed;
                                        a.unitlimit++;
                                        units[i].faction = a.faction;
                                        units[i].Rect = new Rectangle(0, 16 * a.faction, 16, 16);
                                        units[i].alive = true;
                                        int p = Rand.Next(0, Placement_Points.Count);
                                        if (!Tiles[building[k].tile + Placement_Points[p]].blocked)
                                        {

                                            units[i].tile = building[k].tile + Placement_Points[p];
                                            tile_selected = true;
                                        }
                                        else
                                        {
                                            foreach (int pts in Placement_Points)
                                            {
                                                if (tile_selected == false && !Tiles[building[k].tile + pts].blocked)
                                                {
                                                    units[i].tile = building[k].tile + pts;
                                                    tile_selected = true;
                                                    break;
                                                }
                                            }
                                            if (!tile_selected)
                                            {
                                                units[i].tile = building[k].tile - 2;
                                                tile_selected = true;
                                            }
                                        }
                                        units[i].Pos = Tiles[units[i].tile].Pos;
                                        units[i].TargetTile = units[i].tile;
                                        Tiles[units[i].tile].blocked = true;
                                        units[i].type = 3;
                                        a.BUILDING++;
                                        break;
                                    }
                                }
                            }
                            break;
                        case 3:
                        // Artillery costs 12, the top price and the start of the top band in
                        // UpdateIndicators. Its 16-pixel Rect is likewise replaced by a 32 by 10
                        // body frame on its first update.
                        if (a.unitlimit < a.unitcap && a.resource >= 12 && building[k].health > 0)
                            {
                                for (int i = 0; i < units.Count; i++)
                                {
                                    if (!units[i].alive)
                                    {
                                        units[i].reset_unit();
                                        a.resource = a.resource - 12;
                                        units[i].Pos.X = building[k].Pos.X - 8;
                                        units[i].Pos.Y = building[k].Pos.Y + 8;
                                        units[i].tile = building[k].tile;
                                        units[i].alive = true;
                                        units[i].Rect = new Rectangle(0, 16 * a.faction, 16, 16);
                                        units[i].health = ArtHealth;
                                        units[i].range = ArtRange;
                                        units[i].type = 4;
                                        units[i].firingspeed = ArtFspeed;
                                        units[i].alive = true;
                                        units[i].faction = a.faction;
                                        int p = Rand.Next(0, Placement_Points.Count);
                                        if (!Tiles[building[k].tile + Placement_Points[p]].blocked)
                                        {
                                            units[i].tile = building[k].tile + Placement_Points[p];
                                            tile_selected = true;
                                        }
                                        else
                                        {
                                            foreach (int pts in Placement_Points)
                                            {
                                                if (tile_selected == false && !Tiles[building[k].tile + pts].blocked)
                                                {
                                                    units[i].tile = building[k].tile + pts;
                                                    tile_selected = true;
                                                    break;
                                                }
                                            }
                                            if (!tile_selected)
                                            {
                                                units[i].tile = building[k].tile - 2;
                                                tile_selected = true;
                                            }
                                        }
                                        units[i].Pos = Tiles[units[i].tile].Pos;
                                        units[i].TargetTile = units[i].tile;
                                        Tiles[units[i].tile].blocked = true;
                                        a.unitlimit++;
                                        a.BUILDING++;
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
}
