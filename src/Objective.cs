/*
 * Tracks mission state for the campaign and for multiplayer matches. Story fills the objective
 * line and the briefing text for levels 1 to 5. WinORLOSE checks the current level's end
 * condition, and MP_WIN_LOSE eliminates players and picks a multiplayer winner. Results go out
 * through public flags: Stats marks that the game has ended, wingame says whether the campaign was
 * won, and Mp_Winner holds the winner's number as text. No method here sets Stats back to false,
 * so once an end is detected it stays set until other code resets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Neon
{
    public class Objective
    {
        public string task = "";
        public bool GameOver = false;
        public bool Stats = false;
        public bool wingame = false;
        public string Storytext = "";
        public bool storytime = false;
        /// <summary>
        /// Holds "1" to "4" after MP_WIN_LOSE finds a single surviving player. It is emptied at the
        /// start of each call, so it reflects only the latest check.
        /// </summary>
        public string Mp_Winner = "";
        private int factory_faction = -1;
        /// <summary>
        /// One flag per faction 0 to 3. MP_WIN_LOSE sets a flag when that faction owns at least one
        /// factory with health above 0, and rebuilds all four from false on each call.
        /// </summary>
        private bool B1 = false, B2 = false, B3 = false, B4 = false;
        /// <summary>
        /// Sets task first because each briefing ends with the task line appended. Levels 1, 3 and
        /// 5 share the destroy-base task. A level outside 1 to 5 leaves both strings as they were.
        /// </summary>
        public void Story(Level LEVEL)
        {
            int level = LEVEL.levelnumber;
            switch (level)
            {
                    case 1: task = "Destroy enemy base & all enemy units";
                    break;
                    case 2: task = "Wait for Help";
                    break;
                    case 3: task = "Destroy enemy base & all enemy units";
                    break;
                    case 4: task = "Destroy the planes";
                    break;
                    case 5: task = "Destroy enemy base & all enemy units";
                    break;
            }
            // Must run after the task switch, since every briefing appends the task just chosen;
            // level 4, for example, ends with "Destroy the planes".
            switch (LEVEL.levelnumber)
            {
                case 1: 
                    Storytext = "Welcome Commander, Today we begin our invasion of Enemyland. \n Our forward army is entering the snowy pass to Enemyland, \n here you must eliminate all resistence to allow our troops to pass through. \n \n  Your objectives are: \n" + task.ToString();
                break;
                case 2: 
                    Storytext = "Our rapid advance into Enemyland has left your forces surrounded \n in the oil fields of the Enemyland desert. \n Take control of the area's resource sites to secure dominance.  \n \n" + task.ToString();
                break;
                case 3: 
                    Storytext = "The enemy holds the only point across the great canal  which surrounds \n their capital. Cross the canal and destroy their base \n \n" + task.ToString();
                break;
                case 4: 
                    Storytext = "Before we assault their capital we must eliminate their airforce \n while it is grounded to allow our planes to bombard their defenses. \n Capture the points in the middle of the map to  deny the enemy of resources   \n \n" + task.ToString();
                break;
                case 5: 
                    Storytext = "Crush all enemy resistence in the Enemyland capitial, \n bringing us the last victory. This will likely be AA difficult mission,  \n I'm sure you can handle it though.  \n \n" + task.ToString();
                break;
            }
        }
        /// <summary>
        /// Checks the current level's end condition once per call and reports through Stats and
        /// wingame. Every level shares a factory test, which only fires when the Factory list holds
        /// exactly one building with health above 0. The game then ends as a win if owner 0 holds
        /// that building and as a loss otherwise. With two or more entries, or a lone factory at 0
        /// health, nothing happens. Levels 2 to 4 run a timer or plane test first, so the factory
        /// test can overwrite its result in the same call.
        /// </summary>
        public void WinORLOSE(Level LEVEL, List<Building> Factory, List<Building> ResPoint, List<Building> Planes,float distancetimer, SimpleSprite Plane, SimpleSprite Plane2, Player player)
        {
            int level = LEVEL.levelnumber;

            switch (level)
            {
                case 1:
                for (int i = 0; i < Factory.Count(); i++)
                {
                    if (Factory[i].health > 0 && Factory.Count() == 1)
                    {
                        if (Factory[i].owner == 0)
                        {
                            wingame = true;
                            Stats = true;
                        }
                        else
                        {
                            wingame = false; Stats = true;
                        }
                    }
                }
                break;
                // Level 5 uses the same test as level 1.
                case 5:
                for (int i = 0; i < Factory.Count(); i++)
                {
                    if (Factory[i].health > 0 && Factory.Count() == 1)
                    {
                        if (Factory[i].owner == 0)
                        {
                            wingame = true;
                            Stats = true;
                        }
                        else
                        {
                            wingame = false; Stats = true;
                        }
                    }
                }
                break;
                // Level 2 is won when distancetimer is below 1.1; for example, 1.0 sets wingame.
                // If the one remaining factory is not owned by 0, the loop below turns this into a
                // loss.
                case 2:
                if (distancetimer < 1.1)
                {
                    Stats = true;
                    wingame = true;
                }
                for (int i = 0; i < Factory.Count(); i++)
                {
                    if (Factory[i].health > 0 && Factory.Count() == 1)
                    {
                        if (Factory[i].owner == 0)
                        {
                            wingame = true;
                            Stats = true;
                        }
                        else
                        {
                            wingame = false; Stats = true;
                        }
                    }
                }
                break;
                // Level 3 is lost when distancetimer is below 0.1, the reverse of level 2. A lone
                // factory owned by 0 still turns it into a win in the same call.
                case 3:
                if (distancetimer < 0.1)
                {
                    Stats = true;
                    wingame = false;
                }
                for (int i = 0; i < Factory.Count(); i++)
                {
                    if (Factory[i].health > 0 && Factory.Count() == 1)
                    {
                        if (Factory[i].owner == 0)
                        {
                            wingame = true;
                            Stats = true;
                        }
                        else
                        {
                            wingame = false; Stats = true;
                        }
                    }
                }
                break;
                case 4:
                // Counts buildings whose texture matches either plane sprite and whose health is
                // above 0; other textures are ignored. If Planes is empty or every match is at 0
                // health, Num stays 0 and the level is won. For example, two matching planes at
                // health 0 and 15 give Num 1, so no win yet.
                int Num = 0;
                foreach (Building Plane3 in Planes)
                {
                    if (Plane3.tex == Plane.tex || Plane3.tex == Plane2.tex)
                    {                        
                        if (Plane3.health > 0)
                            Num++;
                    }
                }
                if (Num == 0)
                {
                    wingame = true;
                    Stats = true;
                }
                for (int i = 0; i < Factory.Count(); i++)
                {
                    if (Factory[i].health > 0 && Factory.Count() == 1)
                    {
                        if (Factory[i].owner == 0)
                        {
                            wingame = true;
                            Stats = true;
                        }
                        else
                        {
                            wingame = false; Stats = true;
                        }
                    }
                }
                break;
            }
        }
        /// <summary>
        /// Decides who is still in a match of up to four factions; the player at index n of MP is
        /// judged by faction n. A player is out once their faction has no factory with health above
        /// 0 and no units. This method only ever sets alive to false, so an eliminated player stays
        /// out. MP must hold two players or four, because indexes 2 and 3 are both read whenever
        /// Count is above 2.
        /// </summary>
        public void MP_WIN_LOSE(List<Building> Factory, List<Sprite> Units, List<Player> MP)
        {
            Mp_Winner = "";
            factory_faction = -1;
            B1 = false; B2 = false; B3 = false; B4 = false;
            for (int i = 0; i < Factory.Count(); i++)
            {
                if (Factory[i].health > 0)
                {
                    switch (Factory[i].owner)
                    {
                        case 0: B1 = true;
                            break;
                        case 1: B2 = true;
                            break;
                        case 2: B3 = true;
                            break;
                        case 3: B4 = true;
                            break;
                    }
                }
            }
            int unit1 = 0;
            int unit2 = 0;
            int unit3 = 0;
            int unit4 = 0;
            // Counts every entry of Units by faction, whatever its alive flag. Entries that went
            // through Sprite.reset_unit carry faction -1, which matches no case.
            for (int i = 0; i < Units.Count(); i++)
            {
                switch (Units[i].faction)
                {
                    case 0:
                        unit1++;
                        break;
                    case 1:
                        unit2++;
                        break;
                    case 2:
                        unit3++;
                        break;
                    case 3:
                        unit4++;
                        break;
                }
            }
            if (B1 == false && unit1 <= 0)
            {
                MP[0].alive = false;
            }
            if (B2 == false && unit2 <= 0)
            {
                MP[1].alive = false;
            }
            if (MP.Count > 2)
            {
                if (B3 == false && unit3 <= 0)
                {
                    MP[2].alive = false;
                }
                if (B4 == false && unit4 <= 0)
                {
                    MP[3].alive = false;
                }
            }
            // With two players, a winner needs exactly one alive. If both are eliminated in the
            // same call, neither branch runs and Mp_Winner stays empty.
            if (MP.Count < 3)
            {
                if (MP[0].alive == true && MP[1].alive == false)
                {
                    Mp_Winner = "1";
                    Stats = true;
                }
                if (MP[1].alive == true && MP[0].alive == false)
                {
                    Mp_Winner = "2";
                    Stats = true;
                }
            }
            // With four players, each branch needs exactly one survivor. While two or more remain,
            // or none do, no winner is set and Stats is left as it was.
            if (MP.Count > 2)
            {
                if (MP[0].alive == true && MP[1].alive == false && MP[2].alive == false && MP[3].alive == false)
                {
                    Mp_Winner = "1";
                    Stats = true;
                }
                if (MP[0].alive == false && MP[1].alive == true && MP[2].alive == false && MP[3].alive == false)
                {
                    Mp_Winner = "2";
                    Stats = true;
                }
                if (MP[0].alive == false && MP[1].alive == false && MP[2].alive == true && MP[3].alive == false)
                {
                    Mp_Winner = "3";
                    Stats = true;
                }
                if (MP[0].alive == false && MP[1].alive == false && MP[2].alive == false && MP[3].alive == true)
                {
                    Mp_Winner = "4";
                    Stats = true;
                }
            }
        }
    }
}
