/*
 * Runs a computer-controlled player from a plain-text script. ReadScript loads the file's lines
 * into Script, and Readline must be called repeatedly with the game's unit, tile, factory and
 * resource-point lists; it acts on the front line once every 71 calls. On each action tick it
 * first checks whether any live enemy is near the base at Factory[1], and if so pulls every own
 * unit onto that enemy. It then handles the front line by its first letter: attack, patrol, move,
 * build or guard. Commands that need troops count idle own units (task 0), queue any shortfall
 * into Units2build, and only consume the line and send units once every count is met; an emptied
 * Script is reloaded from the same file on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace Neon
{
    /// <summary>
    /// Holds one opponent's script, build queue and pacing counter; the wait counter, Script
    /// contents and chosen Strategy all persist between Readline calls, so the same instance must
    /// keep being called.
    /// </summary>
    public class StaticAI
    {
        public bool active = true;
        /// <summary>
        /// Chooses ReadScript's source: false reads the file at path itself, true reads a strategy
        /// file inside the path folder.
        /// </summary>
        public bool Random = true;
        /// <summary>
        /// Set from the constructor's contentpath argument; it is used whole when Random is false
        /// and as a folder prefix for Strategyfile when it is true.
        /// </summary>
        private string path; //path to static AI Script
        /// <summary>
        /// Queued values run from 0 to 3; the troop commands add the unit type number minus one for
        /// each missing unit, so a missing type-3 unit adds a 2, while the build command appends
        /// its digit unchanged.
        /// </summary>
        public List<int> Units2build; //List for Building certain units
        /// <summary>
        /// Index into both Players and Factory; the faction of Players[playernum] decides which
        /// units count as own and which as enemy.
        /// </summary>
        public int playernum=1; //which player does this AI control
        /// <summary>
        /// Counts Readline calls; commands run only once it exceeds 70, and setting it to exactly
        /// 70 makes the very next call act.
        /// </summary>
        private int wait; //wait in between units produced
        /// <summary>
        /// Lines are consumed from index 0; a line is removed only when its command completes or is
        /// rejected, so a command still waiting for troops is retried on every action tick and
        /// blocks the lines behind it.
        /// </summary>
        public List<string> Script; //Current script to be acted on
        /// <summary>
        /// Used only as an index into Factory, to find the enemy base tile for lines whose char 2
        /// is 'T'.
        /// </summary>
        public int Eplayernum; // the enemy player num
        /// <summary>
        /// Empty until ReadScript first runs with Random true; once set it is kept, so every later
        /// reload reuses the same strategy file.
        /// </summary>
        public string Strategy = ""; //the strategy the AI uses
        string Strategyfile = ""; //file for same strategy
        string lineOfText;
        /// <summary>
        /// Both spheres are reused on every action tick and only X and Y are ever set, so Z stays 0
        /// and the overlap test works as a flat circle test.
        /// </summary>
        BoundingSphere baseSphere = new BoundingSphere();
        BoundingSphere unitSphere = new BoundingSphere();
        /// <summary>
        /// Becomes true once an enemy near the base is found in the current scan; from then on,
        /// enemies checked later in the same scan no longer release the recalled units.
        /// </summary>
        bool defend;

        /// <summary>
        /// Only contentpath is stored; the Path argument is not read. Script starts empty, so the
        /// first Readline call triggers ReadScript.
        /// </summary>
        public StaticAI(string Path, string contentpath)
        {
            path = contentpath;
            Units2build = new List<int>();
            Script = new List<string>();
        }
        /// <summary>
        /// Appends every line of one file to Script without clearing it first. A missing file makes
        /// StreamReader throw, and an empty file leaves Script empty, so Readline calls this again
        /// on its next call.
        /// </summary>
        public void ReadScript()
        {
            string line; //holder for the line
            if (Random == false)
            {
                StreamReader stream = new StreamReader(path); // stream to hold the file
                while ((line = stream.ReadLine()) != null)
                {
                    Script.Add(line); //reads each line into a list
                }
                stream.DiscardBufferedData(); //cleans the buffer
                stream.Close(); //closes file
                stream.Dispose(); //clears stream
            }
            else
            {
                // The strategy is drawn only once per instance; when Strategy is already set, each
                // reload reads the same file again.
                if (Strategy == "")
                {
                    Random rand = new Random(); //starts a random number generator
                    // Next(0, 4) returns 0 to 3, so every one of the four cases can be chosen and
                    // the default branch never runs.
                    switch (rand.Next(0, 4)) //for strategy randomness
                    {
                        case 0:
                            Strategy = "O";
                            Strategyfile = "/Offense_Strat.txt";
                            break;
                        case 1:
                            Strategy = "D";
                            Strategyfile = "/Defense_Strat.txt";
                            break;
                        case 2:
                            Strategy = "M";
                            Strategyfile = "/Distraction.txt";
                            break;
                        case 3:
                            Strategy = "B";
                            Strategyfile = "/Beehive.txt";
                            break;
                        default:
                            break;
                    }

                }
                // Strategyfile starts with a slash, so this joins a folder path and a file name,
                // for example path followed by /Beehive.txt.
                StreamReader stream = new StreamReader(path + Strategyfile); // stream to hold the file
                while ((line = stream.ReadLine()) != null)
                {
                    Script.Add(line); //reads each line into a list
                }
                stream.DiscardBufferedData(); //cleans the buffer
                stream.Close(); //closes file
                stream.Dispose(); //clears stream
            }
        }
        /// <summary>
        /// Runs one scheduling step. It refills Script if it is empty; on an action tick (wait
        /// above 70) it runs the base-defence scan and then acts on Script[0]; every call ends by
        /// incrementing wait. Units are changed in place through TargetTile, task and PatrolPath,
        /// where task 0 marks an idle unit that the troop commands may count and send.
        /// </summary>
        public void Readline(List<Sprite> tempunits, List<SimpleSprite> Tiles, List<Building> Factory, SimpleSprite InfrantryTex, SimpleSprite TankTex, SimpleSprite ArtillaryTex, SimpleSprite HeavyInfTex, SimpleSprite TankGunTex, SimpleSprite InfGunTex, SimpleSprite HinfGunTex, SimpleSprite ArtGunTex, List<Player> Players, List<Sprite> Units, List<Building> ResPoints)
        {
            // If the file had no lines, Script stays empty and the Count check below skips
            // everything except the final wait increment.
            if (Script.Count == 0) //if the script has run out of commands, bring in anothor script file for processing
            {
                ReadScript(); //Import Command to Script list
            }
            //unit counting variables for when it is a unit command
            int I = 0, T = 0, H = 0, A = 0, i=0, t=0, h=0, a=0, d=0, e=0, g=0, f=0;

            // Example: a call that resets wait to 0 ends with wait at 1, so the next call to act
            // is the 71st after it, when wait is 71 at the start of the call.
            if (Script.Count > 0 && wait > 70)
            {
                // Factory[1] is treated as the base to defend, so the scan runs only when at least
                // two factories exist.
                if (Factory.Count > 1)
                {
                    // Only X and Y of the factory position are copied; enemy positions are copied
                    // the same way below.
                    baseSphere.Center.X = Factory[1].Pos.X;
                    baseSphere.Center.Y = Factory[1].Pos.Y;
                    // An enemy triggers defence when its circle of range plus 10 overlaps this
                    // radius of 64. For example, an enemy with range 30 counts as near once its
                    // centre is within 64 + 40 = 104 units of the base.
                    baseSphere.Radius = 64;
                    defend = false;
                    // Every live enemy is checked in list order. Each one near the base retargets
                    // all own units, so when several are near, the last one found sets the final
                    // target.
                    for (int i2 = 0; i2 < Units.Count; i2++)
                    {
                        if (Units[i2].alive)
                        {
                            // Players[playernum].faction defines own units; every unit with a
                            // different faction is treated as an enemy here.
                            if (Units[i2].faction != Players[playernum].faction)
                            {
                                unitSphere.Center.X = Units[i2].Pos.X;
                                unitSphere.Center.Y = Units[i2].Pos.Y;
                                unitSphere.Radius = Units[i2].range + 10;
                                if (baseSphere.Intersects(unitSphere))
                                {
                                    defend = true;
                                    // Every own unit, whatever its current task, is given task -1
                                    // and loses its patrol route, so units on missions are pulled
                                    // back too.
                                    foreach (Sprite s in Units) //move all to attack
                                    {
                                        if (s.faction == Players[playernum].faction)
                                        {
                                            s.TargetTile = Units[i2].tile;
                                            s.task = -1;
                                            s.PatrolPath.RemoveRange(0, s.PatrolPath.Count);
                                        }
                                    }
                                }
                                else if (!defend)
                                {
                                    foreach (Sprite s in Units) //move all back to base
                                    {
                                        if (s.faction == Players[playernum].faction)
                                        {
                                            // Only units recalled for defence (task -1) are sent
                                            // back, and only while no enemy found so far is near
                                            // the base. Units on missions keep their orders.
                                            if (s.task == -1)
                                            {
                                                // Pointing TargetTile at the tile the unit is on now
                                                // gives it no other destination, and task 0 returns
                                                // it to the idle pool that the troop commands count.
                                                s.TargetTile = s.tile;
                                                s.task = 0;
                                                s.PatrolPath.RemoveRange(0, s.PatrolPath.Count);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Done before the dispatch so that the rejection paths below can override it with
                // 70.
                wait = 0; //reset wait or they all come out at the same time
                lineOfText = Script[0]; //copy the first command
                // Lines are parsed by fixed character positions holding single digits, so each
                // count or point index is 0 to 9. An empty line makes this indexing throw, a
                // non-digit where a digit is read makes int.Parse throw, and a line with any other
                // first letter is neither acted on nor removed.
                switch (lineOfText[0]) //switch by first letter
                {
                    case 'A': //Attack
                        // Attack line: if char 2 is 'T' the target is the enemy base, otherwise
                        // char 4 is a resource point index; chars 6, 8, 10 and 12 give the
                        // required counts of unit types 1 to 4.
                        if (lineOfText[2] != 'T') //if not the enemy base, check the respoint
                        {
                            // Substring(4, 1) reads one character, so point indices above 9 cannot
                            // be written.
                            int attackpoint = int.Parse(lineOfText.Substring(4, 1));
                            // An out-of-range point drops the line and sets wait to 70, so the
                            // next line runs on the very next call.
                            if (attackpoint > ResPoints.Count - 1)
                            {
                                Script.Remove(Script[0]);
                                wait = 70;
                                break;
                            }
                        }
                        // d, e, g and f count idle own units of types 1, 2, 3 and 4.
                        for (int i2 = 0; i2 < Units.Count; i2++) //counts the units not on missons
                        {
                            if (Units[i2].task == 0 && Units[i2].faction == Players[playernum].faction)
                            {
                                switch (Units[i2].type)
                                {
                                    case 1:
                                        d++;
                                        break;
                                    case 2:
                                        e++;
                                        break;
                                    case 3:
                                        g++;
                                        break;
                                    case 4:
                                        f++;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        i = int.Parse(lineOfText.Substring(6, 1)); //parse the needed amounts
                        t = int.Parse(lineOfText.Substring(8, 1));
                        h = int.Parse(lineOfText.Substring(10, 1));
                        a = int.Parse(lineOfText.Substring(12, 1));

                        // The queue is filled only when it is empty, which stops the same
                        // shortfall from being queued again on every tick. Example: needing 3 of
                        // type 1 with 1 idle and 2 of type 2 with 2 idle queues 0, 0.
                        if (Units2build.Count == 0) //if their is nothing in the build list, add stuff
                        {
                            if (d < i)
                            {
                                int missing = i - d;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(0);
                                }
                            }
                            if (e < t)
                            {
                                int missing = t - e;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(1);
                                }
                            }
                            if (g < h)
                            {
                                int missing = h - g;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(2);
                                }
                            }
                            if (f < a)
                            {
                                int missing = a - f;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(3);
                                }
                            }
                        }
                        // Until every count is met the line stays at the front; the queued units
                        // are expected to raise the idle counts on later ticks.
                        if (d >= i && e >= t && g >= h && f >= a) //if all are at min requirement
                        {
                            Script.Remove(Script[0]);
                            int attacktarget = 0;
                            // Char 2 is checked again here to choose the target, since the earlier
                            // check covered only resource points.
                            if (lineOfText[2] == 'T') //if it is the enemies base
                            {
                                attacktarget = Factory[Eplayernum].tile;
                            }
                            else
                            {
                                int respoint = int.Parse(lineOfText.Substring(4, 1));
                                if (respoint > ResPoints.Count - 1)
                                {
                                    break;
                                }
                                attacktarget = ResPoints[respoint].tile;
                            }
                            // Exactly the required number of idle units of each type are sent,
                            // taken in list order; decrementing i, t, h and a caps each type, so
                            // surplus idle units stay at task 0.
                            for (int i3 = 0; i3 < Units.Count; i3++)
                            {
                                if (Units[i3].faction == Players[playernum].faction && Units[i3].task == 0)
                                {
                                    switch (Units[i3].type)
                                    {
                                        case 1:
                                            if (i > 0)
                                            {
                                                i--;
                                                // Task 1 marks the unit as being on a mission, so no
                                                // later troop command counts or sends it until
                                                // something sets its task back to 0.
                                                Units[i3].TargetTile = attacktarget;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        case 2:
                                            if (t > 0)
                                            {
                                                t--;
                                                Units[i3].TargetTile = attacktarget;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        case 3:
                                            if (h > 0)
                                            {
                                                h--;
                                                Units[i3].TargetTile = attacktarget;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        case 4:
                                            if (a > 0)
                                            {
                                                a--;
                                                Units[i3].TargetTile = attacktarget;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    case 'P': //Patrol
                        List<int> tempPath = new List<int>(); //the list to copy patrol points to
                        // Patrol line: a 'T' at char 2 starts the route at the own base; chars 4,
                        // 6 and 8 are resource point indices or 'F' for none; chars 10, 12, 14 and
                        // 16 give the counts. Each point that is present is range-checked here,
                        // before any units are counted.
                        if (lineOfText[4] != 'F') //is there a point 1
                        {
                            // A route point at or beyond ResPoints.Count rejects the whole line
                            // and lets the next line run on the next call.
                            if (int.Parse(lineOfText.Substring(4, 1)) >= ResPoints.Count)// if the patrol points are to high, remove and start over with wait
                            {
                                Script.Remove(Script[0]);
                                wait = 70;
                                break;
                            }
                        }
                        if (lineOfText[6] != 'F') //just like the above if
                        {
                            if (int.Parse(lineOfText.Substring(6, 1)) >= ResPoints.Count)
                            {
                                Script.Remove(Script[0]);
                                wait = 70;
                                break;
                            }
                        }
                        if (lineOfText[8] != 'F')
                        {
                            if (int.Parse(lineOfText.Substring(8, 1)) >= ResPoints.Count)
                            {
                                Script.Remove(Script[0]);
                                wait = 70;
                                break;
                            }
                        }
                        // I, T, H and A count idle own units of types 1 to 4 for this command.
                        for (int i2 = 0; i2 < Units.Count; i2++)
                        {
                            if (Units[i2].task == 0 && Units[i2].faction == Players[playernum].faction) //if the units are in the base
                            {
                                switch (Units[i2].type)
                                {
                                    case 1:
                                        I++;
                                        break;
                                    case 2:
                                        T++;
                                        break;
                                    case 3:
                                        H++;
                                        break;
                                    case 4:
                                        A++;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        i = int.Parse(lineOfText.Substring(10, 1)); //parse the needed amounts
                        t = int.Parse(lineOfText.Substring(12, 1));
                        h = int.Parse(lineOfText.Substring(14, 1));
                        a = int.Parse(lineOfText.Substring(16, 1));

                        // Queues any shortfall the same way as the attack command, again only when
                        // the queue is empty.
                        if (Units2build.Count == 0) //if their is nothing in the build list, add stuff
                        {
                            if (I < i)
                            {
                                int missing = i - I;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(0);
                                }
                            }
                            if (T < t)
                            {
                                int missing = t - T;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(1);
                                }

                            }
                            if (H < h)
                            {
                                int missing = h - H;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(2);
                                }
                            }
                            if (A < a)
                            {
                                int missing = a - A;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(3);
                                }
                            }
                        }
                        if (I >= i && T >= t && H >= h && A >= a) //see if the units are at the proper amounts, if so proceed
                        {
                            Script.Remove(Script[0]);
                            // The route is built in a fixed order: the own base first, then the
                            // points from chars 4, 6 and 8. For example, 'T' with char 4 = 2, char
                            // 6 = F and char 8 = 5 gives the base tile, point 2's tile, then point
                            // 5's tile.
                            if (lineOfText[2] == 'T')
                            {
                                // The own base tile comes from Factory[playernum].
                                tempPath.Add(Factory[playernum].tile);
                            }
                            if (lineOfText[4] != 'F')
                            {
                                if (int.Parse(lineOfText.Substring(4, 1)) >= ResPoints.Count) //if the patrol point is to high, stop here
                                {
                                    break;
                                }
                                else
                                {
                                    tempPath.Add(ResPoints[int.Parse(lineOfText.Substring(4, 1))].tile);
                                }
                            }
                            if (lineOfText[6] != 'F') //same as above
                            {
                                if (int.Parse(lineOfText.Substring(6, 1)) >= ResPoints.Count)
                                {
                                    break;
                                }
                                else
                                {
                                    tempPath.Add(ResPoints[int.Parse(lineOfText.Substring(6, 1))].tile);
                                }
                            }
                            if (lineOfText[8] != 'F') //same as above
                            {
                                if (int.Parse(lineOfText.Substring(8, 1)) >= ResPoints.Count)
                                {
                                    break;
                                }
                                else
                                {
                                    tempPath.Add(ResPoints[int.Parse(lineOfText.Substring(8, 1))].tile);
                                }
                            }
                            // Every unit sent receives the same tempPath list object, so a later
                            // RemoveRange on one unit's PatrolPath, as done by the defence scan
                            // and the move command, empties the route of all of them.
                            for (int i2 = 0; i2 < Units.Count; i2++)
                            {
                                if (Units[i2].faction == Players[playernum].faction && Units[i2].task == 0)
                                {
                                    switch (Units[i2].type)
                                    {
                                        case 1:
                                            if (i > 0)
                                            {
                                                i--;
                                                Units[i2].PatrolPath = tempPath;
                                                Units[i2].task = 2;
                                            }
                                            break;
                                        case 2:
                                            if (t > 0)
                                            {
                                                t--;
                                                Units[i2].PatrolPath = tempPath;
                                                Units[i2].task = 1;
                                            }
                                            break;
                                        case 3:
                                            if (h > 0)
                                            {
                                                h--;
                                                Units[i2].PatrolPath = tempPath;
                                                Units[i2].task = 1;
                                            }
                                            break;
                                        case 4:
                                            if (a > 0)
                                            {
                                                a--;
                                                Units[i2].PatrolPath = tempPath;
                                                Units[i2].task = 1;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    case 'M': //move
                        Script.Remove(Script[0]); //remove so it doesn't repeat
                        int tempres = 0, X = 0; //tempres is the point to move to, X is the respoint point
                        // Move line: if char 2 is 'T' the target is the enemy base, otherwise char
                        // 4 is a point index. The line has already been removed, so an invalid
                        // index simply lets the next line run on the next call.
                        if (lineOfText[2] == 'T') //if it is the enemies base
                        {
                            tempres = Factory[Eplayernum].tile; //tempres becomes enemy base
                        }
                        else
                        {
                            // Only X from 0 to ResPoints.Count - 1 is accepted.
                            X = int.Parse(lineOfText.Substring(4, 1)); //else a respoint
                            if (X >= 0 && X < ResPoints.Count)
                            {
                                tempres = ResPoints[X].tile; //tempres becomes a respoint
                            }
                            else
                            {
                                wait = 70;
                                break;
                            }
                        }
                        // Every own unit is redirected, whatever its task, and its task is left
                        // unchanged, so idle units stay countable by later troop commands.
                        foreach (Sprite s in Units) //move all  one by one
                        {
                            if (s.faction == Players[playernum].faction)
                            {
                                s.TargetTile = tempres;
                                s.PatrolPath.RemoveRange(0, s.PatrolPath.Count); //clear out the patrol list so it doesn't interfere
                            }
                        }
                        break;
                    case 'B': //Build
                        // Build line: the char 2 digit is appended to Units2build unchanged, as
                        // many times as the char 4 digit says. For example, 2 and 3 add 2, 2, 2;
                        // no troop count or wait override is involved.
                        int build = int.Parse(lineOfText.Substring(2, 1)); //the unit type to build
                        int unitsproduced = int.Parse(lineOfText.Substring(4, 1)); //the amount of the unit type to build
                        for (int i2 = 0; i2 < unitsproduced; i2++)
                        {
                            // A count of 0 adds nothing but still consumes the line.
                            Units2build.Add(build);//add to build list
                        }
                        Script.Remove(Script[0]); //remove command
                        break;
                    case 'G': //for groups command
                        // Guard line: char 4 is a point index; chars 8, 10, 12 and 14 give the
                        // counts. Indices are range-checked before anything else, and a bad one
                        // drops the line.
                        int service = int.Parse(lineOfText.Substring(4, 1));
                        if (service >= 0 && service < ResPoints.Count)
                        {
                        }
                        else
                        {
                            Script.Remove(Script[0]);
                            wait = 70;
                            break;
                        }

                        if (lineOfText[2] != 'T')
                        {
                            // Without 'T' the second point comes from char 6; with 'T' the own
                            // base takes its place and char 6 is never read.
                            int service2 = int.Parse(lineOfText.Substring(6, 1));
                            if (service2 >= 0 && service2 < ResPoints.Count)
                            {
                            }
                            else
                            {
                                Script.Remove(Script[0]);
                                wait = 70;
                                break;
                            }
                        }



                        // Uses the same idle counting as the attack command, reusing d, e, g and
                        // f.
                        for (int i2 = 0; i2 < Units.Count; i2++) //counts the units not on missons
                        {
                            if (Units[i2].task == 0 && Units[i2].faction == Players[playernum].faction)
                            {
                                switch (Units[i2].type)
                                {
                                    case 1:
                                        d++;
                                        break;
                                    case 2:
                                        e++;
                                        break;
                                    case 3:
                                        g++;
                                        break;
                                    case 4:
                                        f++;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        i = int.Parse(lineOfText.Substring(8, 1));
                        t = int.Parse(lineOfText.Substring(10, 1));
                        h = int.Parse(lineOfText.Substring(12, 1));
                        a = int.Parse(lineOfText.Substring(14, 1));

                        if (Units2build.Count == 0) //if their is nothing in the build list, add stuff
                        {
                            if (d < i)
                            {
                                int missing = i - d;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(0);
                                }
                            }
                            if (e < t)
                            {
                                int missing = t - e;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(1);
                                }

                            }
                            if (g < h)
                            {
                                int missing = h - g;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(2);
                                }
                            }
                            if (f < a)
                            {
                                int missing = a - f;
                                for (int k = 0; k < missing; k++)
                                {
                                    Units2build.Add(3);
                                }
                            }
                        }
                        if (d >= i && e >= t && g >= h && f >= a) //if all are at min requirement
                        {
                            // firstTile and secondTile start as point indices and are then
                            // replaced by those points' tile numbers, which are used to index
                            // Tiles.
                            int firstTile = 0, secondTile = 0;
                            // In the 'T' form the two ends are the own base tile and the char 4
                            // point; otherwise they are the char 4 and char 6 points.
                            if (lineOfText[2] == 'T') //if guarding from the own base
                            {
                                // In the 'T' form, firstTile and secondTile both end up as tile
                                // indices: the own base tile and the point's tile.
                                firstTile = Factory[playernum].tile;
                                secondTile = int.Parse(lineOfText.Substring(4, 1));
                                if (secondTile >= 0 && secondTile < ResPoints.Count)
                                {
                                    secondTile = ResPoints[secondTile].tile;
                                }
                                else
                                {
                                    wait = 70;
                                    break;
                                }
                            }
                            else
                            {
                                firstTile = int.Parse(lineOfText.Substring(4, 1));
                                if (firstTile >= 0 && firstTile < ResPoints.Count)
                                {
                                    firstTile = ResPoints[firstTile].tile;
                                }
                                else
                                {
                                    wait = 70;
                                    break;
                                }
                                secondTile = int.Parse(lineOfText.Substring(6, 1));
                                if (secondTile >= 0 && secondTile < ResPoints.Count)
                                {
                                    secondTile = ResPoints[secondTile].tile;
                                }
                                else
                                {
                                    wait = 70;
                                    break;
                                }
                            }
                            Vector2 target = new Vector2();
                            // The target is the midpoint of the two tiles' positions; for example,
                            // tiles at (32, 64) and (96, 128) give (64, 96).
                            target.X = (Tiles[firstTile].Pos.X + Tiles[secondTile].Pos.X) / 2;
                            target.Y = (Tiles[firstTile].Pos.Y + Tiles[secondTile].Pos.Y) / 2;
                            // Negative coordinates are mirrored to positive values before the tile
                            // search.
                            if (target.X < 0) //make it positive
                            {
                                target.X = -target.X;
                            }
                            if (target.Y < 0) //make it posotive
                            {
                                target.Y = -target.Y;
                            }
                            // This 8 by 8 box from the midpoint is tested against a 16 by 16 box
                            // centred on each tile. In the example, the tile at (64, 96) spans
                            // (56, 88) to (72, 104) and overlaps, but a neighbouring tile can
                            // overlap too.
                            BoundingBox targetbox = new BoundingBox(new Vector3(target, 0), new Vector3(target.X + 8, target.Y + 8, 0));
                            // If no tile overlaps, this stays -1, no unit is sent and the line
                            // is not removed, so the command is tried again after the next wait.
                            int patrolpoint = -1;
                            // Tiles are scanned in list order, and the first overlapping tile is
                            // chosen.
                            foreach (SimpleSprite tile in Tiles)
                            {
                                BoundingBox sprite = new BoundingBox(new Vector3(tile.Pos.X - 8, tile.Pos.Y - 8, 0), new Vector3(tile.Pos.X + 8, tile.Pos.Y + 8, 0));
                                if (sprite.Intersects(targetbox)) //if the tile bounding box equals the target bounding box
                                {
                                    // The line is consumed only when a tile is found.
                                    Script.Remove(Script[0]);
                                    patrolpoint = tile.tile; //set the tile
                                    break;
                                }
                            }
                            if (patrolpoint < 0)
                            {
                                break;
                            }
                            // Sends the required number of idle units of each type to the chosen
                            // tile with task 1, capped per type as in the attack command.
                            for (int i3 = 0; i3 < Units.Count; i3++)
                            {
                                if (Units[i3].faction == Players[playernum].faction && Units[i3].task == 0)
                                {
                                    switch (Units[i3].type)
                                    {
                                        case 1:
                                            if (i > 0)
                                            {
                                                i--;
                                                Units[i3].TargetTile = patrolpoint;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        case 2:
                                            if (t > 0)
                                            {
                                                t--;
                                                Units[i3].TargetTile = patrolpoint;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        case 3:
                                            if (h > 0)
                                            {
                                                h--;
                                                Units[i3].TargetTile = patrolpoint;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        case 4:
                                            if (a > 0)
                                            {
                                                a--;
                                                Units[i3].TargetTile = patrolpoint;
                                                Units[i3].task = 1;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // Runs on every call, whether or not it is an action tick, so the counter keeps
            // climbing even while Script is empty.
            wait++;
        }
    }
}
