/*
 * Drives a computer opponent by case-based strategy selection. MetricAnalysis sorts unit counts,
 * money, income and both bases' health into L/M/H bands, and PHASE steps through phases 1 to 4 as
 * first contact and base damage thresholds are reached. At each phase change, WriteCase scores the
 * strategy just used by comparing the bands saved at the phase's start (the Prev fields) with the
 * current ones, then stores the result in a tab-and-pipe case file. RandomStrategy then reloads
 * that file, looks for cases whose phase and saved bands nearly match, and picks a well-rated
 * strategy or a random one. The chosen strategy's text file is appended to Script, which Readline
 * consumes one command at a time, queuing missing units in Units2build and sending idle units to
 * attack, patrol, move or guard. MetricAnalysis has to run before PHASE so the bands it snapshots
 * are set, and reset returns the phase machine to its start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Neon
{
    public class SpronckAI
    {
        /// <summary>
        /// Current band for each metric, always one of "L", "M" or "H". LoadCaseList parses into
        /// locals of the same names, so a file load leaves the live match in these fields.
        /// </summary>
        string UnitCount, EnemyUnitCount, Money, EnemyMoney, Phase, income, BaseHP, EBaseHP, Strategy;
        public bool Metrics_required;
        /// <summary>
        /// Strategyfile keeps its value between selections. It is "" only until the first strategy
        /// is chosen, and RandomStrategy reloads whatever it holds when no new choice is made.
        /// Filename is the case file, built from the content folder in the constructor.
        /// </summary>
        string Strategyfile = "", Filename;
        string ContentPath;
        public bool Active;
        /// <summary>
        /// Queue of script command lines; Readline only ever executes Script[0] and removes it when
        /// the command completes. Every phase change in PHASE empties it before a new strategy file
        /// is appended.
        /// </summary>
        public List<String> Script;
        /// <summary>
        /// One entry per unit to build, holding a build code 0 to 3 (unit type minus one in
        /// Readline's shortage queuing). This class only appends to it and reads its Count.
        /// </summary>
        public List<int> Units2build;
        /// <summary>
        /// Indices into Cases of near-matching cases. They are only meaningful inside
        /// RandomStrategy, which empties the list before returning.
        /// </summary>
        public List<int> MatchedCases;
        /// <summary>
        /// Counts Readline calls; a script command is only executed once this exceeds 70.
        /// </summary>
        int wait;
        /// <summary>
        /// When true, WriteCase does nothing, so the case file is read for strategy choice but
        /// never changed.
        /// </summary>
        bool Testmode;
        /// <summary>
        /// playernum and Eplayernum index both the player list and the Factory list, so player i is
        /// assumed to own Factory[i]. maxid is set by LoadCaseList to the number of cases read, and
        /// WriteCase uses it as the ID of a newly appended case.
        /// </summary>
        public int playernum = 1, Eplayernum, maxid;
        /// <summary>
        /// Latched flags: PHASE sets them when any factory falls under the threshold, and only
        /// reset clears them, so later healing does not undo a phase trigger.
        /// </summary>
        public bool BaseHealth_Under_ThreeQuarters, BaseHealth_Under_OneQuarter;
        /// <summary>
        /// 0 until the first PHASE call, then 1 to 4. RandomStrategy does nothing while it is 0.
        /// Its text form is compared with Case.Phase, so it must stay a single digit to round-trip
        /// through the file.
        /// </summary>
        public int phaseNum;

        /// <summary>
        /// Bands and strategy snapshotted at the start of the current phase. RandomStrategy matches
        /// cases against them, and WriteCase later compares them with the live bands to rate how
        /// the phase went.
        /// </summary>
        public string PrevUC, PrevEUC, PrevM, PrevEM, PrevIN, PrevHP, PrevEHP, PrevStrat;

        /// <summary>
        /// LoadCaseList appends to this without clearing it, so RandomStrategy and WriteCase empty
        /// it after each use to keep entries from one load out of the next.
        /// </summary>
        public List<Case> Cases; //list to store cases found in case file

        /// <summary>
        /// The case file and every strategy file are read from the Content folder. All lists start
        /// empty and phaseNum starts at 0, so the first PHASE call performs the phase 0 to 1 step.
        /// </summary>
        public SpronckAI(String filename, String Content, bool TESTING)
        {
            Testmode = TESTING;
            Filename = Content + "/SAI.txt";
            ContentPath = Content;
            Cases = new List<Case>();
            Script = new List<string>();
            Units2build = new List<int>();
            MatchedCases = new List<int>();
        }

        /// <summary>
        /// Recomputes all seven band fields from scratch on each call; the previous values are
        /// simply overwritten. The Phase and Strategy fields are not touched here.
        /// </summary>
        public void MetricAnalysis(List<Sprite> Units, List<Player> MP,
            List<Building> Resourcepoints, List<Building> Factory, Building B)
        {
            int EnemyUnits, ourUnits;
            ourUnits = EnemyUnits = 0;

            // Any unit whose faction differs from ours counts as an enemy, so with more than two
            // factions all others are added together.
            foreach (Sprite S in Units)
            {
                if (S.faction == MP[playernum].faction) { ourUnits++; }
                else { EnemyUnits++; }
            }

            // Bands for unit counts: 0 to 4 is L, 5 to 14 is M, 15 and up is H. For example, 14
            // own units give "M" and 15 give "H". The same cut-offs apply to enemy units below.
            if (ourUnits < 5) { UnitCount = "L"; }
            if (ourUnits >= 5 && ourUnits < 15) { UnitCount = "M"; }
            if (ourUnits >= 15) { UnitCount = "H"; }

            if (EnemyUnits < 5) { EnemyUnitCount = "L"; }
            if (EnemyUnits >= 5 && EnemyUnits < 15) { EnemyUnitCount = "M"; }
            if (EnemyUnits >= 15) { EnemyUnitCount = "H"; }

            // Money bands: under 10 is L, 10 up to but not including 15 is M, 15 and up is H. The
            // single & evaluates both comparisons but gives the same result as && here.
            if (MP[playernum].resource < 10) { Money = "L"; }
            if (MP[playernum].resource >= 10 & MP[playernum].resource < 15) { Money = "M"; }
            if (MP[playernum].resource >= 15) { Money = "H"; }

            if (MP[Eplayernum].resource < 10) { EnemyMoney = "L"; }
            if (MP[Eplayernum].resource >= 10 & MP[Eplayernum].resource < 15) { EnemyMoney = "M"; }
            if (MP[Eplayernum].resource >= 15) { EnemyMoney = "H"; }

            // Income bands use CurrentRes: 2 or less is L, 3 up to 5 is M, 6 and up is H.
            if (MP[playernum].CurrentRes <= 2) { income = "L"; }
            if (MP[playernum].CurrentRes >= 3 & MP[playernum].CurrentRes < 6) { income = "M"; }
            if (MP[playernum].CurrentRes >= 6) { income = "H"; }

            // Both bases share these health cut-offs. Health under 135 is L, 135 to 449 is M, and
            // 450 or more is H; for example, a factory at 200 health gives "M".
            int maximumhealth = 450;
            int minimumhealth = 135;


            if (Factory[playernum].health < minimumhealth) { BaseHP = "L"; }
            if (Factory[playernum].health >= minimumhealth &&
                Factory[playernum].health < maximumhealth) { BaseHP = "M"; }
            if (Factory[playernum].health >= maximumhealth) { BaseHP = "H"; }

            if (Factory[Eplayernum].health < minimumhealth) { EBaseHP = "L"; }
            if (Factory[Eplayernum].health >= minimumhealth &&
                Factory[Eplayernum].health < maximumhealth) { EBaseHP = "M"; }
            if (Factory[Eplayernum].health >= maximumhealth) { EBaseHP = "H"; }

        }

        /// <summary>
        /// Each check runs in order within one call, so a single call can advance several phases.
        /// For example, with phaseNum 0 and FirstContact true, the call goes to phase 1 and then
        /// straight to phase 2. The phase 1 case is then written with a snapshot taken moments
        /// earlier, so every band is unchanged and the rating change is 0. Band fields are null
        /// until MetricAnalysis has run.
        /// </summary>
        public void PHASE(bool FirstContact, List<Building> Factory, Building BUILDING)
        {
            //PHASE 1, RANDOM STRATEGY SELECT SINCE NO CASES FOUND
            if (phaseNum == 0)
            {
                //Clear script
                Script.RemoveRange(0, Script.Count);

                //set current values as previous values
                PrevUC = UnitCount;
                // The snapshot must be taken before RandomStrategy runs, which matches the cases
                // against it.
                PrevEUC = EnemyUnitCount;
                PrevM = Money;
                PrevEM = EnemyMoney;
                PrevIN = income;
                PrevHP = BaseHP;
                PrevEHP = EBaseHP;
                // phaseNum is raised before RandomStrategy is called, because RandomStrategy
                // returns at once while it is 0 and matches cases on the new phase number.
                phaseNum = 1;
                // Clearing Strategy lets RandomStrategy's "" checks see that nothing has been
                // chosen yet for the new phase.
                Strategy = "";
                RandomStrategy();
                // Records the choice so that the next phase change's WriteCase can store and rate
                // it under this phase's snapshot.
                PrevStrat = Strategy;
                //Select Random strategy

            }

            //PHASE 2, ENEMY FOUND,
            //either AI scout or AI attack
            if (FirstContact && phaseNum == 1)
            {

                //clear script
                Script.RemoveRange(0, Script.Count);

                // Rates the phase that is ending against the snapshot from its start, before the
                // snapshot is retaken. This happens before phaseNum changes, so the case is stored
                // under the old phase number.
                WriteCase();

                //catalog previous stats as ones to compare next metric pass against
                PrevUC = UnitCount;
                PrevEUC = EnemyUnitCount;
                PrevM = Money;
                PrevEM = EnemyMoney;
                PrevIN = income;
                PrevHP = BaseHP;
                PrevEHP = EBaseHP;

                // The snapshot above was taken after WriteCase rated phase 1, so phase 2 starts
                // from the bands at the moment of first contact.
                phaseNum = 2;
                Strategy = "";
                RandomStrategy();
                PrevStrat = Strategy;
                //Select Random Strategy
            }

            //PHASE 3 AND 4, triggered when a base drops below three quarters and one quarter health
            for (int index = 0; index < Factory.Count; index++)
            {
                // Every factory in the list is checked, ours and the enemy's, against a fraction
                // of BUILDING's health. The division runs before the multiplication: if health is
                // an integer type it truncates first, so 450 gives 4 * 75 = 300 rather than 337.
                if (Factory[index].health < BUILDING.health / 100 * 75 && !BaseHealth_Under_ThreeQuarters)
                {
                    BaseHealth_Under_ThreeQuarters = true;
                }
                if (Factory[index].health < BUILDING.health / 100 * 25 && !BaseHealth_Under_OneQuarter)
                {
                    BaseHealth_Under_OneQuarter = true;
                }
            }

            // Because the flag is latched, a base that dropped under three quarters during phase 1
            // makes this fire in the same call that enters phase 2.
            if (BaseHealth_Under_ThreeQuarters && phaseNum == 2)
            {
                //Clear script
                Script.RemoveRange(0, Script.Count);

                WriteCase();

                //set current values as previous values
                PrevUC = UnitCount;
                PrevEUC = EnemyUnitCount;
                PrevM = Money;
                PrevEM = EnemyMoney;
                PrevIN = income;
                PrevHP = BaseHP;
                PrevEHP = EBaseHP;

                phaseNum = 3;
                Strategy = "";
                RandomStrategy();
                PrevStrat = Strategy;
            }

            //trip this when one base is low
            if (BaseHealth_Under_OneQuarter && phaseNum == 3)
            {
                //Clear script
                Script.RemoveRange(0, Script.Count);

                // Rates phase 3 before the snapshot is retaken, the same order as the earlier
                // transitions.
                WriteCase();
                
                //set current values as previous values
                PrevUC = UnitCount;
                PrevEUC = EnemyUnitCount;
                PrevM = Money;
                PrevEM = EnemyMoney;
                PrevIN = income;
                PrevHP = BaseHP;
                PrevEHP = EBaseHP;

                // Phase 4 is the last step. Later strategies come only from Readline calling
                // RandomStrategy when Script runs empty, which keeps matching under phase 4.
                phaseNum = 4;
                Strategy = "";
                RandomStrategy();
                PrevStrat = Strategy;
            }
        }

        /// <summary>
        /// Parses the case file into Cases. The first line is a header and is skipped. Each later
        /// line holds ID, Phase, UnitCount, EnemyUnitCount, income, BaseHP, EBaseHP, Money,
        /// EnemyMoney, Strategy and Rating, separated by tab, pipe, tab. Every field except the ID
        /// is read as one character after its pipe.
        /// </summary>
        public void LoadCaseList()
        {
            // StreamReader throws if the case file does not exist, so the file has to be present
            // before the first phase change.
            StreamReader objStreamReader = new StreamReader(Filename);
            string contents;

            bool pass = false;
            int id, Rating;
            id = Rating = 0;
            // These are declared outside the line loop, so a field that a line lacks keeps the
            // value from the previous line.
            string UnitCount = "", EnemyUnitCount = "", Money = "", EnemyMoney = "", Phase = "", income = "", BaseHP = "", EBaseHP = "", Strategy = "";
            List<int> PipePos = new List<int>();

            // pass is false only for the first line read, which is treated as the header whatever
            // it contains.
            while ((contents = objStreamReader.ReadLine()) != null)
            {
                int i = 0;
                PipePos.RemoveRange(0, PipePos.Count);

                if (pass)
                {
                    // PipePos[k] is the index of the k-th pipe on the line; the switch below reads
                    // field k+1 just after it.
                    for (int pi = 0; pi < contents.Length; pi++)
                    {
                        if (contents.Substring(pi, 1) == "|")
                        {
                            PipePos.Add(pi);
                        }
                    }

                    // i is the index of the next field to read. It advances only when x reaches
                    // that field's pipe, so fields are taken strictly in file order.
                    for (int x = 0; x < contents.Length; x++)
                    {
                        switch (i)
                        {
                            case 0:
                                // The ID width is found from where the first pipe sits.
                                // "7\t|\t..." has its pipe at index 2 and gives a 1-digit id;
                                // "12\t|\t..." has it at 3 and gives 2 digits. IDs of four or more
                                // digits match none of the checks, and id keeps its previous
                                // value.
                                if (contents[2] == '|')
                                {
                                    id = int.Parse(contents.Substring(x, 1));
                                }
                                if (contents[3] == '|')
                                {
                                    id = int.Parse(contents.Substring(x, 2));
                                }
                                if (contents[4] == '|')
                                {
                                    id = int.Parse(contents.Substring(x, 3));
                                }
                                i++;

                                break;

                            case 1:
                                if (x == PipePos[0])
                                {
                                    // x + 2 skips the pipe and the tab after it, and only one
                                    // character is read, so every band value and the phase must be
                                    // a single character.
                                    Phase = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 2:
                                if (x == PipePos[1])
                                {
                                    UnitCount = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 3:
                                if (x == PipePos[2])
                                {
                                    EnemyUnitCount = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 4:
                                if (x == PipePos[3])
                                {
                                    income = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 5:
                                if (x == PipePos[4])
                                {
                                    BaseHP = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 6:
                                if (x == PipePos[5])
                                {
                                    EBaseHP = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;
                            case 7:
                                if (x == PipePos[6])
                                {
                                    Money = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 8:
                                if (x == PipePos[7])
                                {
                                    EnemyMoney = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 9:
                                if (x == PipePos[8])
                                {
                                    // Strategy is one letter among O, D, M and B, the letters that
                                    // RandomStrategy maps to strategy files.
                                    Strategy = contents.Substring(x + 2, 1);
                                    i++;
                                }
                                break;

                            case 10:


                                if (x == PipePos[9])
                                {
                                    // Rating is parsed from one digit, which is why WriteCase
                                    // clamps ratings to 0 to 9 before writing.
                                    Rating = int.Parse(contents.Substring(x + 2, 1));
                                    i++;
                                }
                                break;

                        }
                    }
                    // A Case is added for every line after the header. The constructor's argument
                    // order differs from the file's field order, so the names must be matched, not
                    // the positions.
                    Cases.Add(new Case(id, UnitCount, EnemyUnitCount, Money, EnemyMoney, Phase, income, BaseHP, Strategy, Rating, EBaseHP));

                }
                else { pass = true; } //used to bypass the header line

            }
            // Counts the cases read, so the next new case's ID is one past the highest only if the
            // IDs in the file run 0, 1, 2 and so on.
            maxid = Cases.Count();
            objStreamReader.Close();
            objStreamReader.Dispose();
        }

        /// <summary>
        /// Picks one of the four strategies with equal chance and appends its file to Script
        /// without clearing it first. RandomStrategy calls it only while Strategyfile is still "",
        /// so no earlier choice exists.
        /// </summary>
        public void OLD_RandomStrategy()
        {
            Random r = new Random();

            switch (r.Next(0, 4))
            {
                case 0: Strategy = "O"; Strategyfile = "/Offense_Strat.txt"; break;
                case 1: Strategy = "D"; Strategyfile = "/Defense_Strat.txt"; break;
                case 2: Strategy = "M"; Strategyfile = "/Distraction.txt"; break;
                case 3: Strategy = "B"; Strategyfile = "/Beehive.txt"; break;
            }
            if (Strategyfile != "")
            {
                string contents;
                StreamReader objStreamReader = new StreamReader(ContentPath + Strategyfile);
                while ((contents = objStreamReader.ReadLine()) != null)
                {
                    Script.Add(contents);
                }
                objStreamReader.DiscardBufferedData();
                objStreamReader.Close();
                objStreamReader.Dispose();
            }
        }

        /// <summary>
        /// Works only when phaseNum is above 0. It reloads the case file, collects cases where at
        /// least 7 of 8 fields match (the phase and the seven Prev bands), and takes the strategy
        /// of a random near match if that case's rating is above 2. Otherwise it takes the last
        /// near match rated above 2, or a random strategy if there is none. The chosen file is
        /// appended to Script.
        /// </summary>
        public void RandomStrategy()
        {
            //if script is done, or this is the first turn, start AI script
            if (phaseNum > 0)
            {
                //clear out case list
                Cases.RemoveRange(0, Cases.Count);
                //load file of cases
                LoadCaseList();
                //turn off trigger
                bool match = false;


                // Example: a case with the same phase that differs only in EnemyMoney scores 7 and
                // is kept; a second difference drops it to 6 and it is ignored. The strategy field
                // is not compared, so cases with different strategies for the same situation can
                // all match.
                int matchingelements;
                int casenum;
                //go through case list, and look for exact matches
                for (casenum = 0; casenum < Cases.Count; casenum++)
                {
                    //reset temporary counter
                    matchingelements = 0;
                    //run comparisions
                    if (phaseNum.ToString() == Cases[casenum].Phase) { matchingelements++; }
                    if (PrevUC == Cases[casenum].UnitCount) { matchingelements++; }
                    if (PrevEUC == Cases[casenum].EnemyUnitCount) { matchingelements++; }
                    if (PrevM == Cases[casenum].Money) { matchingelements++; }
                    if (PrevEM == Cases[casenum].EnemyMoney) { matchingelements++; }
                    if (PrevIN == Cases[casenum].income) { matchingelements++; }
                    if (PrevHP == Cases[casenum].BaseHP) { matchingelements++; }
                    if (PrevEHP == Cases[casenum].EBaseHP) { matchingelements++; }
                    //if 7 or more comparisons match, isolate that case
                    //and set a matching flag, since it will be the top, mark the case number
                    if (matchingelements >= 7) { MatchedCases.Add(casenum); match = true; }
                }

                System.Random r;
                int pick, matchnum;
                System.Random t;

                string contents;
                StreamReader objStreamReader;

                if (match)
                {
                    r = new System.Random();
                    // Each near match has an equal chance, whatever its rating.
                    pick = r.Next(0, MatchedCases.Count);

                    // Ratings run 0 to 9 and new cases start near 5, so only cases at 3 or more
                    // are followed.
                    if (Cases[MatchedCases[pick]].Rating > 2) { Strategy = Cases[MatchedCases[pick]].Strategy; }

                    // When called from Readline instead of PHASE, Strategy still holds the
                    // previous choice. If the picked case is rated too low, this switch then maps
                    // that previous strategy back to its file.
                    switch (Strategy)
                    {
                        case "O": Strategyfile = "/Offense_Strat.txt"; break;
                        case "M": Strategyfile = "/Distraction.txt"; break;
                        case "D": Strategyfile = "/Defense_Strat.txt"; break;
                        case "B": Strategyfile = "/Beehive.txt"; break;
                    }

                    if (Strategy == "")
                    {
                        // The loop does not stop at the first hit, so the last qualifying near
                        // match in file order decides the strategy.
                        for (matchnum = 0; matchnum < MatchedCases.Count; matchnum++)
                        {
                            if (Cases[MatchedCases[matchnum]].Rating > 2)
                            {
                                switch (Cases[MatchedCases[matchnum]].Strategy)
                                {
                                    case "O": Strategy = "O"; Strategyfile = "/Offense_Strat.txt"; break;
                                    case "M": Strategy = "M"; Strategyfile = "/Distraction.txt"; break;
                                    case "D": Strategy = "D"; Strategyfile = "/Defense_Strat.txt"; break;
                                    case "B": Strategy = "B"; Strategyfile = "/Beehive.txt"; break;
                                }
                            }

                        }

                        //if there isnt one, still, it is assigned as "" 
                        //from earlier, pick a strategy on the fly
                        if (Strategy == "")
                        {
                            // Reached only when near matches exist but none is rated above 2; the
                            // four strategies then have equal chance.
                            t = new Random();

                            switch (t.Next(0, 4))
                            {
                                case 0: Strategy = "O"; Strategyfile = "/Offense_Strat.txt"; break;
                                case 1: Strategy = "D"; Strategyfile = "/Defense_Strat.txt"; break;
                                case 2: Strategy = "M"; Strategyfile = "/Distraction.txt"; break;
                                case 3: Strategy = "B"; Strategyfile = "/Beehive.txt"; break;
                            }
                        }


                    }

                }

                //open file of strategy and add all of it to the script
                MatchedCases.RemoveRange(0, MatchedCases.Count);
                // Both lists are emptied so the next RandomStrategy or WriteCase call loads the
                // file into an empty Cases list.
                Cases.RemoveRange(0, Cases.Count);
                // If nothing matched, Strategyfile still names the previous strategy's file, which
                // is appended again. The random fallback below runs only before any strategy file
                // has ever been chosen.
                if (Strategyfile != "")
                {
                    // Lines are appended, not replacing Script. PHASE clears Script before
                    // calling, and Readline calls only when Script is empty.
                    objStreamReader = new StreamReader(ContentPath + Strategyfile);
                    while ((contents = objStreamReader.ReadLine()) != null)
                    {
                        Script.Add(contents);
                    }
                    objStreamReader.DiscardBufferedData();
                    objStreamReader.Close();
                    objStreamReader.Dispose();
                }
                else
                {
                    OLD_RandomStrategy();
                }



            }
        }

        //reads the script and issues orders to units and buildings based on it
        public void Readline(List<Sprite> tempunits, List<SimpleSprite> Tiles, List<Building> Factory, SimpleSprite InfrantryTex,
            Player player, SimpleSprite TankTex, SimpleSprite ArtillaryTex, SimpleSprite HeavyInfTex, SimpleSprite TankGunTex,
            SimpleSprite InfGunTex, SimpleSprite HinfGunTex, SimpleSprite ArtGunTex, List<Player> Players, List<Sprite> Units, List<Building> ResPoints)
        {
            // Executes at most one script command every 71 calls. The command letter is at index
            // 0, and its fields are single characters at even positions 2, 4, 6 and so on. When
            // Script is empty, a new strategy is requested first, so the script restarts on its
            // own.
            if (Script.Count == 0)
                RandomStrategy();

            int i;
            int infs, tanks, hinfs, arts;
            int infsWanted, tanksWanted, artsWanted, hinfsWanted;
            int infsMissing;
            int tanksMissing;
            int artsMissing;
            string scriptline;
            infs = tanks = hinfs = arts = 0;
            infsWanted = tanksWanted = artsWanted = hinfsWanted = 0;
            // wait is 0 after a command runs and is raised by 1 at the end of every call. The next
            // command therefore runs when wait reaches 71, which is 71 calls later.
            if (Script.Count > 0 && wait > 70)
            {
                wait = 0;
                scriptline = Script[0];

                switch (scriptline[0])
                {
                    case 'A':
                        //attack: 2 = 'T' for the enemy factory, otherwise 4 = resource point to attack
                        //6, 8, 10, 12 = infantry, tanks, artillery and heavy infantry to send
                        if (scriptline[2] != 'T' && int.Parse(scriptline.Substring(4, 1)) > ResPoints.Count - 1)
                        {

                            //remove the script
                            Script.Remove(Script[0]);
                            // Setting 70 makes the trailing wait++ leave 71, so the next call
                            // moves straight on to the following command instead of idling.
                            wait = 70;
                            break;
                        }

                        //go through all AI units, 
                        for (i = 0; i < Units.Count; i++)
                        {
                            //if they arent considered part of an army,
                            if (Units[i].task == 0 && Units[i].faction == Players[playernum].faction)
                            {
                                //count which type they are and sum it to its respective variable
                                switch (Units[i].type)
                                {
                                    // Only idle units (task 0) of our faction are counted, by type
                                    // code 1 to 4. Units already on an order cannot fill a new
                                    // one.
                                    case 1: infs++; break;
                                    case 2: tanks++; break;
                                    case 3: arts++; break;
                                    case 4: hinfs++; break;
                                }
                            }
                        }

                        // Each wanted count is one digit, so a command asks for at most 9 units of
                        // each type.
                        infsWanted = int.Parse(scriptline.Substring(6, 1));
                        tanksWanted = int.Parse(scriptline.Substring(8, 1));
                        artsWanted = int.Parse(scriptline.Substring(10, 1));
                        hinfsWanted = int.Parse(scriptline.Substring(12, 1));

                        //queue the missing units to be built
                        if (Units2build.Count == 0)
                        {
                            // Shortages are queued as build codes equal to the type minus one. For
                            // example, wanting 3 infantry with 1 idle adds two 0 entries. Nothing
                            // is queued while earlier builds are still in Units2build, so repeated
                            // retries of the same command do not queue twice.
                            if (infs < infsWanted)
                            {
                                infsMissing = infsWanted - infs;
                                for (i = 0; i < infsMissing; i++)
                                {
                                    Units2build.Add(0);
                                }
                            }
                            if (tanks < tanksWanted)
                            {
                                tanksMissing = tanksWanted - tanks;
                                for (i = 0; i < tanksMissing; i++)
                                {
                                    Units2build.Add(1);
                                }
                            }
                            if (arts < artsWanted)
                            {
                                artsMissing = artsWanted - arts;
                                for (i = 0; i < artsMissing; i++)
                                {
                                    Units2build.Add(2);
                                }
                            }
                            if (hinfs < hinfsWanted)
                            {
                                int hinfsMissing = hinfsWanted - hinfs;
                                for (i = 0; i < hinfsMissing; i++)
                                {
                                    Units2build.Add(3);
                                }
                            }
                        }

                        //wait until enough units are available
                        if (infs < infsWanted || tanks < tanksWanted || arts < artsWanted || hinfs < hinfsWanted)
                        {
                            // The command stays at the front of Script, and the check repeats
                            // after the next 71-call wait until enough idle units exist.
                            break;
                        }

                        // The command is removed before units are assigned, so it is consumed even
                        // if the target check below then breaks out.
                        Script.Remove(Script[0]);

                        int AttackTile;
                        if (scriptline[2] == 'T')
                        {
                            AttackTile = Factory[Eplayernum].tile;
                        }
                        else
                        {
                            int AttackPoint = int.Parse(scriptline.Substring(4, 1));
                            if (AttackPoint > ResPoints.Count - 1)
                            {
                                break;
                            }
                            AttackTile = ResPoints[AttackPoint].tile;
                        }

                        // The first idle units of each type in list order are chosen, up to the
                        // wanted counts, and the counts are decremented as units are taken.
                        for (i = 0; i < Units.Count; i++)
                        {
                            if (Units[i].faction == Players[playernum].faction && Units[i].task == 0)
                            {
                                switch (Units[i].type)
                                {
                                    case 1:
                                        if (infsWanted > 0)
                                        {
                                            infsWanted--;
                                            Units[i].TargetTile = AttackTile;
                                            Units[i].task = 1; //assign units to task and all required variables
                                        }
                                        break;
                                    case 2:
                                        if (tanksWanted > 0)
                                        {
                                            tanksWanted--;
                                            Units[i].TargetTile = AttackTile;
                                            Units[i].task = 1;
                                        }
                                        break;
                                    case 3:
                                        if (artsWanted > 0)
                                        {
                                            artsWanted--;
                                            Units[i].TargetTile = AttackTile;
                                            Units[i].task = 1;
                                        }
                                        break;
                                    case 4:
                                        if (hinfsWanted > 0)
                                        {
                                            hinfsWanted--;
                                            Units[i].TargetTile = AttackTile;
                                            Units[i].task = 1;
                                        }
                                        break;
                                }
                            }
                        }
                        break;

                    case 'P':
                        //patrol: 2 = 'T' to include our factory, 4, 6, 8 = resource points or 'F' for none
                        //10, 12, 14, 16 = infantry, tanks, artillery and heavy infantry to send
                        List<int> Targetlocations = new List<int>();

                        // Each of the three patrol slots is either 'F' or a resource point index.
                        // One index out of range drops the whole command.
                        if (scriptline[4] != 'F' && int.Parse(scriptline.Substring(4, 1)) >= ResPoints.Count)
                        {
                            Script.Remove(Script[0]);
                            wait = 70;
                            break;
                        }
                        if (scriptline[6] != 'F' && int.Parse(scriptline.Substring(6, 1)) >= ResPoints.Count)
                        {
                            Script.Remove(Script[0]);
                            wait = 70;
                            break;
                        }
                        if (scriptline[8] != 'F' && int.Parse(scriptline.Substring(8, 1)) >= ResPoints.Count)
                        {
                            Script.Remove(Script[0]);
                            wait = 70;
                            break;
                        }

                        // Same idle-unit counting and shortage queuing as the attack command, but
                        // the wanted counts are read from positions 10, 12, 14 and 16.
                        for (i = 0; i < Units.Count; i++)
                        {
                            if (Units[i].task == 0 && Units[i].faction == Players[playernum].faction)
                            {
                                switch (Units[i].type)
                                {
                                    case 1: infs++; break;
                                    case 2: tanks++; break;
                                    case 3: arts++; break;
                                    case 4: hinfs++; break;
                                }
                            }
                        }

                        infsWanted = int.Parse(scriptline.Substring(10, 1));
                        tanksWanted = int.Parse(scriptline.Substring(12, 1));
                        artsWanted = int.Parse(scriptline.Substring(14, 1));
                        hinfsWanted = int.Parse(scriptline.Substring(16, 1));

                        if (Units2build.Count == 0)
                        {
                            if (infs < infsWanted)
                            {
                                infsMissing = infsWanted - infs;
                                for (i = 0; i < infsMissing; i++)
                                {
                                    Units2build.Add(0);
                                }
                            }
                            if (tanks < tanksWanted)
                            {
                                tanksMissing = tanksWanted - tanks;
                                for (i = 0; i < tanksMissing; i++)
                                {
                                    Units2build.Add(1);
                                }
                            }
                            if (arts < artsWanted)
                            {
                                artsMissing = artsWanted - arts;
                                for (i = 0; i < artsMissing; i++)
                                {
                                    Units2build.Add(2);
                                }
                            }
                            if (hinfs < hinfsWanted)
                            {
                                int hinfsMissing = hinfsWanted - hinfs;
                                for (i = 0; i < hinfsMissing; i++)
                                {
                                    Units2build.Add(3);
                                }
                            }
                        }

                        if (infs < infsWanted || tanks < tanksWanted || arts < artsWanted || hinfs < hinfsWanted)
                        {
                            break;
                        }

                        Script.Remove(Script[0]);

                        // Patrol stops are added in order: our factory first if requested, then
                        // the resource points in slot order. For example, "T" with slots 1, F, 0
                        // gives our factory, point 1 and point 0.
                        if (scriptline[2] == 'T')
                        {
                            Targetlocations.Add(Factory[playernum].tile);
                        }
                        if (scriptline[4] != 'F')
                        {
                            if (int.Parse(scriptline.Substring(4, 1)) >= ResPoints.Count)
                            {
                                break;
                            }
                            Targetlocations.Add(ResPoints[int.Parse(scriptline.Substring(4, 1))].tile);
                        }
                        if (scriptline[6] != 'F')
                        {
                            if (int.Parse(scriptline.Substring(6, 1)) >= ResPoints.Count)
                            {
                                break;
                            }
                            Targetlocations.Add(ResPoints[int.Parse(scriptline.Substring(6, 1))].tile);
                        }
                        if (scriptline[8] != 'F')
                        {
                            if (int.Parse(scriptline.Substring(8, 1)) >= ResPoints.Count)
                            {
                                break;
                            }
                            Targetlocations.Add(ResPoints[int.Parse(scriptline.Substring(8, 1))].tile);
                        }

                        // Every chosen unit is given the same Targetlocations list object.
                        for (i = 0; i < Units.Count; i++)
                        {
                            if (Units[i].faction == Players[playernum].faction && Units[i].task == 0)
                            {
                                switch (Units[i].type)
                                {
                                    case 1:
                                        if (infsWanted > 0)
                                        {
                                            infsWanted--;
                                            Units[i].PatrolPath = Targetlocations;
                                            Units[i].task = 2; //assign units to task and all required variables
                                        }
                                        break;
                                    case 2:
                                        if (tanksWanted > 0)
                                        {
                                            tanksWanted--;
                                            Units[i].PatrolPath = Targetlocations;
                                            Units[i].task = 1;
                                        }
                                        break;
                                    case 3:
                                        if (artsWanted > 0)
                                        {
                                            artsWanted--;
                                            Units[i].PatrolPath = Targetlocations;
                                            Units[i].task = 1;
                                        }
                                        break;
                                    case 4:
                                        if (hinfsWanted > 0)
                                        {
                                            hinfsWanted--;
                                            Units[i].PatrolPath = Targetlocations;
                                            Units[i].task = 1;
                                        }
                                        break;
                                }
                            }
                        }
                        break;


                    case 'M':
                        // The move command is removed at once, so a command with an invalid
                        // resource point is dropped rather than retried.
                        Script.Remove(Script[0]);

                            int TARGET_tile = 0;
                            int AttackResPoint = 0;
                            if (scriptline[2] == 'T')
                            {

                                TARGET_tile = Factory[Eplayernum].tile;

                            }

                            else 
                            {
                                AttackResPoint = int.Parse(scriptline.Substring(4, 1));
                                if (AttackResPoint >= 0 && AttackResPoint < ResPoints.Count)
                                {
                                    TARGET_tile = ResPoints[AttackResPoint].tile;
                                }

                                else
                                {
                                    wait = 70;
                                    break;
                                }
                            }
                            // Every unit of our faction is redirected, whatever its task, and its
                            // task value is left as it was. Clearing PatrolPath stops any patrol
                            // in favour of the single target tile.
                            foreach (Sprite sprite in Units)
                            {
                                    if (sprite.faction == Players[playernum].faction)
                                    {
                                        sprite.TargetTile = TARGET_tile;
                                        sprite.PatrolPath.RemoveRange(0, sprite.PatrolPath.Count);
                                    }

                            }

                            break;
                    case 'B'://B queues units to build: 2 = unit type, 4 = how many
                        // The build code is appended as many times as the digit at position 4
                        // says, with no check against the current idle units.
                        int buildcode = int.Parse(scriptline.Substring(2, 1));
                        for (int x = 0; x < int.Parse(scriptline.Substring(4, 1)); x++)
                        {
                            Units2build.Add(buildcode);
                        }
                        Script.Remove(Script[0]);

                        break;


                    case 'G':
                        //here we base it on two servicing buildings
                        //2 = 'T' for our factory and resource point 4, otherwise resource points 4 and 6
                        //8, 10, 12, 14 = infantry, tanks, artillery and heavy infantry to send
                        {
                            // Guard commands station units at the tile nearest the midpoint
                            // between two points: our factory and resource point 4 when position 2
                            // is 'T', otherwise resource points 4 and 6. Either index out of range
                            // drops the command.
                            int service = int.Parse(scriptline.Substring(4, 1));
                            if ((service < 0) || service >= ResPoints.Count)
                            {
                                Script.Remove(Script[0]);
                                wait = 70;
                            }
                            else
                            {
                                if (scriptline[2] != 'T')
                                {
                                    int service2 = int.Parse(scriptline.Substring(6, 1));
                                    if ((service2 < 0) || service2 >= ResPoints.Count)
                                    {
                                        Script.Remove(Script[0]);
                                        wait = 70;
                                        break;
                                    }
                                }


                                for (i = 0; i < Units.Count; i++)
                                {
                                    if (Units[i].task == 0 && Units[i].faction == Players[playernum].faction)
                                    {
                                        switch (Units[i].type)
                                        {
                                            case 1:
                                                infs++; break;
                                            case 2:
                                                tanks++; break;
                                            case 3:
                                                arts++; break;
                                            case 4:
                                                hinfs++; break;
                                        }
                                    }
                                }

                                infsWanted = int.Parse(scriptline.Substring(8, 1));
                                tanksWanted = int.Parse(scriptline.Substring(10, 1));
                                artsWanted = int.Parse(scriptline.Substring(12, 1));
                                hinfsWanted = int.Parse(scriptline.Substring(14, 1));

                                if (Units2build.Count == 0)
                                {
                                    if (infs < infsWanted)
                                    {
                                        infsMissing = infsWanted - infs;
                                        for (i = 0; i < infsMissing; i++)
                                        {
                                            Units2build.Add(0);
                                        }
                                    }
                                    if (tanks < tanksWanted)
                                    {
                                        tanksMissing = tanksWanted - tanks;
                                        for (i = 0; i < tanksMissing; i++)
                                        {
                                            Units2build.Add(1);
                                        }
                                    }
                                    if (arts < artsWanted)
                                    {
                                        artsMissing = artsWanted - arts;
                                        for (i = 0; i < artsMissing; i++)
                                        {
                                            Units2build.Add(2);
                                        }
                                    }
                                    if (hinfs < hinfsWanted)
                                    {
                                        int hinfsMissing = hinfsWanted - hinfs;
                                        for (i = 0; i < hinfsMissing; i++)
                                        {
                                            Units2build.Add(3);
                                        }
                                    }
                                }

                                // Unlike attack and patrol, the guard command is not removed while
                                // units are missing; it simply stays at the front of Script until
                                // the counts are met.
                                if (infs >= infsWanted && tanks >= tanksWanted && arts >= artsWanted && hinfs >= hinfsWanted)
                                {
                                    int firstTile = 0;
                                    int secondTile = 0;

                                    if (scriptline[2] == 'T')
                                    {
                                        firstTile = Factory[playernum].tile;
                                        secondTile = int.Parse(scriptline.Substring(4, 1));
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
                                        // firstTile and secondTile first hold resource point
                                        // indices and are then replaced by those points' tile
                                        // numbers.
                                        firstTile = int.Parse(scriptline.Substring(4, 1));
                                        if (firstTile >= 0 && firstTile < ResPoints.Count)
                                        {
                                            firstTile = ResPoints[firstTile].tile;
                                        }
                                        else
                                        {
                                            wait = 70;
                                            break;
                                        }
                                        secondTile = int.Parse(scriptline.Substring(6, 1));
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

                                    //find the tile halfway between both points
                                    Microsoft.Xna.Framework.Vector2 midpoint;
                                    // Tile numbers are used directly as indices into Tiles, so a
                                    // tile's number must equal its position in that list. Example:
                                    // tiles at (32, 64) and (96, 128) give a midpoint of (64, 96).
                                    midpoint.X = (Tiles[firstTile].Pos.X + Tiles[secondTile].Pos.X) / 2f;
                                    midpoint.Y = (Tiles[firstTile].Pos.Y + Tiles[secondTile].Pos.Y) / 2f;

                                    // Negative coordinates are mirrored to positive ones before
                                    // the search.
                                    if (midpoint.X < 0) { midpoint.X = -midpoint.X; }
                                    if (midpoint.Y < 0) { midpoint.Y = -midpoint.Y; }

                                    // The midpoint box covers 8 units right and down from the
                                    // midpoint, while each tile box spans 8 units on every side of
                                    // the tile's position, so neighbouring tiles can overlap it
                                    // too.
                                    Microsoft.Xna.Framework.BoundingBox midpointBox = new Microsoft.Xna.Framework.BoundingBox(new Microsoft.Xna.Framework.Vector3(midpoint, 0),
                                        new Microsoft.Xna.Framework.Vector3(midpoint.X + 8f, midpoint.Y + 8f, 0));

                                    int guardTile = 0;
                                    foreach (SimpleSprite tile in Tiles)
                                    {
                                        Microsoft.Xna.Framework.BoundingBox tileBox = new Microsoft.Xna.Framework.BoundingBox(
                                            new Microsoft.Xna.Framework.Vector3(tile.Pos.X - 8f, tile.Pos.Y - 8f, 0),
                                            new Microsoft.Xna.Framework.Vector3(tile.Pos.X + 8f, tile.Pos.Y + 8f, 0));

                                        if (tileBox.Intersects(midpointBox))
                                        {
                                            // The first overlapping tile in list order becomes the
                                            // guard tile. The command is removed only when such a
                                            // tile is found.
                                            Script.Remove(Script[0]);
                                            guardTile = tile.tile;
                                            break;
                                        }
                                    }

                                    for (i = 0; i < Units.Count; i++)
                                    {
                                        if (Units[i].faction == Players[playernum].faction && Units[i].task == 0)
                                        {
                                            switch (Units[i].type)
                                            {
                                                case 1:
                                                    if (infsWanted > 0)
                                                    {
                                                        infsWanted--;
                                                        Units[i].TargetTile = guardTile;
                                                        Units[i].task = 1; //assign units to task and all required variables
                                                    }
                                                    break;
                                                case 2:
                                                    if (tanksWanted > 0)
                                                    {
                                                        tanksWanted--;
                                                        Units[i].TargetTile = guardTile;
                                                        Units[i].task = 1;
                                                    }
                                                    break;
                                                case 3:
                                                    if (artsWanted > 0)
                                                    {
                                                        artsWanted--;
                                                        Units[i].TargetTile = guardTile;
                                                        Units[i].task = 1;
                                                    }
                                                    break;
                                                case 4:
                                                    if (hinfsWanted > 0)
                                                    {
                                                        hinfsWanted--;
                                                        Units[i].TargetTile = guardTile;
                                                        Units[i].task = 1;
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }

                }
            }
            // Incremented on every call, including calls that executed nothing, so the wait
            // measures calls rather than commands.
            wait++;
        }

        /// <summary>
        /// Returns the phase machine to its start: phaseNum 0 makes the next PHASE call snapshot
        /// the bands and pick a fresh strategy, and both health flags are unlatched.
        /// </summary>
        public void reset(bool firstcontact)
        {
            firstcontact = false;
            //Start
            Metrics_required = false;
            BaseHealth_Under_ThreeQuarters = false;
            BaseHealth_Under_OneQuarter = false;
            phaseNum = 0;
            // Only Cases is emptied here. Script, Units2build and MatchedCases keep their
            // contents, and so do the Prev snapshot fields.
            Cases.RemoveRange(0, Cases.Count);
            Strategy = "";
        }

        /// <summary>
        /// Rates the phase that is ending. The Prev snapshot is compared with the current bands,
        /// and each band that rises or falls adds or subtracts one point. A case whose phase,
        /// snapshot bands and strategy all match then has its rating moved by one in the direction
        /// of the total, and the whole file is rewritten. If there is no such case, a new line
        /// rated 5, plus or minus one, is appended.
        /// </summary>
        public void WriteCase()
        {
            if (!Testmode)
            {
                {
                    //read file for all cases
                    LoadCaseList();
                    // tempRating holds the point total for one matching case and is reset for each
                    // case that matches.
                    int tempRating = 0;
                    //run check against all cases,
                    //if all match thats a case found, adjust the rating and trigger true
                    bool foundcase = false;

                    int i, matchingelements;
                    // Every exact match is adjusted, so duplicate rows for the same situation and
                    // strategy all move together.
                    for (i = 0; i < Cases.Count; i++)
                    {
                        matchingelements = 0;

                        if (phaseNum.ToString() == Cases[i].Phase) { matchingelements++; }
                        if (PrevUC == Cases[i].UnitCount) { matchingelements++; }
                        if (PrevEUC == Cases[i].EnemyUnitCount) { matchingelements++; }
                        if (PrevM == Cases[i].Money) { matchingelements++; }
                        if (PrevEM == Cases[i].EnemyMoney) { matchingelements++; }
                        if (PrevIN == Cases[i].income) { matchingelements++; }
                        if (PrevHP == Cases[i].BaseHP) { matchingelements++; }
                        if (PrevEHP == Cases[i].EBaseHP) { matchingelements++; }
                        // Nine fields are compared here, and a case counts as found when all 9
                        // agree.
                        if (PrevStrat == Cases[i].Strategy) { matchingelements++; }

                        //if match, adjust accordingly, found is true then write to file
                        if (matchingelements == 9)
                        {
                            foundcase = true;

                            tempRating = 0;

                            List<string> previousMetrics = new List<string>();
                            List<string> currentMetrics = new List<string>();

                            // Both lists use the same order (unit count, enemy unit count, money,
                            // enemy money, income, base HP, enemy base HP), so the same index
                            // compares the same metric.
                            previousMetrics.Add(PrevUC);
                            previousMetrics.Add(PrevEUC);
                            previousMetrics.Add(PrevM);
                            previousMetrics.Add(PrevEM);
                            previousMetrics.Add(PrevIN);
                            previousMetrics.Add(PrevHP);
                            previousMetrics.Add(PrevEHP);


                            currentMetrics.Add(UnitCount);
                            currentMetrics.Add(EnemyUnitCount);
                            currentMetrics.Add(Money);
                            currentMetrics.Add(EnemyMoney);
                            currentMetrics.Add(income);
                            currentMetrics.Add(BaseHP);
                            currentMetrics.Add(EBaseHP);

                            // A band change gives exactly one point per metric. L to M, L to H and
                            // M to H each give +1, while H to M, H to L and M to L each give -1.
                            // An unchanged band gives 0.
                            for (int index = 0; index < previousMetrics.Count; index++)
                            {
                                if (previousMetrics[index] != "H" && currentMetrics[index] == "H")
                                {
                                    // Positions 1, 4 and 6 of the lists score in the opposite
                                    // direction: a rise there costs a point and a fall gains one.
                                    if (index == 1 || index == 4 || index == 6)
                                    {
                                        tempRating--;
                                    }
                                    else
                                    {
                                        tempRating++;
                                    }
                                }

                                if (previousMetrics[index] == "L" && currentMetrics[index] == "M")
                                {
                                    if (index == 1 || index == 4 || index == 6)
                                    {
                                        tempRating--;
                                    }
                                    else
                                    {
                                        tempRating++;
                                    }
                                }

                                if (previousMetrics[index] == "H" && currentMetrics[index] != "H")
                                {
                                    if (index == 1 || index == 4 || index == 6)
                                    {
                                        tempRating++;
                                    }
                                    else
                                    {
                                        tempRating--;
                                    }
                                }

                                if (previousMetrics[index] == "M" && currentMetrics[index] == "L")
                                {
                                    if (index == 1 || index == 4 || index == 6)
                                    {
                                        tempRating++;
                                    }
                                    else
                                    {
                                        tempRating--;
                                    }
                                }
                            }

                            previousMetrics.RemoveRange(0, previousMetrics.Count);
                            currentMetrics.RemoveRange(0, currentMetrics.Count);


                            // Only the sign of the total matters. A total of +3 and a total of +1
                            // both raise the rating by exactly 1, and a total of 0 leaves it
                            // unchanged.
                            if (tempRating > 0)
                            {
                                Cases[i].Rating++;
                            }
                            if (tempRating < 0)
                            {
                                Cases[i].Rating--;
                            }
                            

                            //just make sure
                            if (Cases[i].Rating < 0)
                            {
                                Cases[i].Rating = 0;
                            }
                            // The rating is kept between 0 and 9 because LoadCaseList reads it
                            // back as one digit.
                            if (Cases[i].Rating > 9)
                            {
                                Cases[i].Rating = 9;
                            }
                        }
                    }


                    //if case found, save each Case in the CaseList
                    //and the one we are adjusting to the file, if not match, only save new case
                    String Newcase = "";
                    //save all cases, generate all header info, write to this every new case file
                    if (foundcase)
                    {
                        // Rewrites the file from scratch: the header first, so LoadCaseList's skip
                        // of the first line stays correct, then every loaded case with its ID
                        // kept. Only matching cases have changed ratings.
                        StreamWriter objStreamWriter = new StreamWriter(Filename, false);
                        objStreamWriter.WriteLine("ID\t\tPhase\t\tUnitCount\t\tEnemyCount\t\tincome\t\tBaseHP\t\tEBaseHP\t\tMoney\t\tEnemyMoney\t\tStrategy\t\tRating");

                        for (int a = 0; a < Cases.Count; a++)
                        {
                            // The field order must match LoadCaseList's parse order, with Strategy
                            // and Rating last.
                            objStreamWriter.WriteLine(
                                Cases[a].ID + "\t|\t" + Cases[a].Phase + "\t|\t" +
                                Cases[a].UnitCount + "\t|\t" + Cases[a].EnemyUnitCount + "\t|\t" +
                                Cases[a].income + "\t|\t" + Cases[a].BaseHP + "\t|\t" +
                                Cases[a].EBaseHP + "\t|\t" +
                                Cases[a].Money + "\t|\t" + Cases[a].EnemyMoney + "\t|\t" +
                                Cases[a].Strategy + "\t|\t" + Cases[a].Rating);
                        }

                        objStreamWriter.Close();
                        objStreamWriter.Dispose();

                        Cases.RemoveRange(0, Cases.Count);
                    }
                    //if no matches, save new case
                    //Note, ONLY NEW CASE
                    if (!foundcase)
                    {
                        // A new case starts at 5 and moves by one according to the sign of the
                        // total, so it is written as 4, 5 or 6.
                        tempRating = 5;
                        int ratingChange = 0;
                        List<string> previousMetrics = new List<string>();
                        List<string> currentMetrics = new List<string>();

                        previousMetrics.Add(PrevUC);
                        previousMetrics.Add(PrevEUC);
                        previousMetrics.Add(PrevM);
                        previousMetrics.Add(PrevEM);
                        previousMetrics.Add(PrevIN);
                        previousMetrics.Add(PrevHP);
                        previousMetrics.Add(PrevEHP);


                        currentMetrics.Add(UnitCount);
                        currentMetrics.Add(EnemyUnitCount);
                        currentMetrics.Add(Money);
                        currentMetrics.Add(EnemyMoney);
                        currentMetrics.Add(income);
                        currentMetrics.Add(BaseHP);
                        currentMetrics.Add(EBaseHP);

                        for (int index = 0; index < previousMetrics.Count; index++)
                        {
                            if (previousMetrics[index] != "H" && currentMetrics[index] == "H")
                            {
                                if (index == 1 || index == 4 || index == 6)
                                {
                                    ratingChange--;
                                }
                                else
                                {
                                    ratingChange++;
                                }
                            }

                            if (previousMetrics[index] == "L" && currentMetrics[index] == "M")
                            {
                                if (index == 1 || index == 4 || index == 6)
                                {
                                    ratingChange--;
                                }
                                else
                                {
                                    ratingChange++;
                                }
                            }

                            if (previousMetrics[index] == "H" && currentMetrics[index] != "H")
                            {
                                if (index == 1 || index == 4 || index == 6)
                                {
                                    ratingChange++;
                                }
                                else
                                {
                                    ratingChange--;
                                }
                            }

                            if (previousMetrics[index] == "M" && currentMetrics[index] == "L")
                            {
                                if (index == 1 || index == 4 || index == 6)
                                {
                                    ratingChange++;
                                }
                                else
                                {
                                    ratingChange--;
                                }
                            }
                        }

                        previousMetrics.RemoveRange(0, previousMetrics.Count);
                        currentMetrics.RemoveRange(0, currentMetrics.Count);

                        if (ratingChange > 0)
                        {
                            tempRating++;
                        }
                        if (ratingChange < 0)
                        {
                            tempRating--;
                        }
                        if (tempRating < 0) 
                        { 
                            tempRating = 0; 
                        }

                        // The new line uses maxid as its ID and phaseNum before it changes, so the
                        // case is stored under the phase just finished.
                        Newcase = maxid + "\t|\t" + phaseNum + "\t|\t" + PrevUC + "\t|\t" + PrevEUC + "\t|\t" +
                            PrevIN + "\t|\t" + PrevHP + "\t|\t" + PrevEHP + "\t|\t" + PrevM + "\t|\t" + PrevEM +
                            "\t|\t" + PrevStrat + "\t|\t" + tempRating;

                        // Opened in append mode, so the existing cases and header are left in
                        // place and only this line is added.
                        StreamWriter objStreamWriter = new StreamWriter(Filename, true);
                        objStreamWriter.WriteLine(Newcase);
                        objStreamWriter.Close();

                        Cases.RemoveRange(0, Cases.Count);
                    }
                }
            }
        }

        /// <summary>
        /// One row of the case file. Band fields hold single letters L, M or H, Phase holds the
        /// phase number as text, and Strategy holds one of O, D, M or B.
        /// </summary>
        public class Case
        {
            public int ID;
            public string UnitCount;
            public string EnemyUnitCount;
            public string Money;
            public string EnemyMoney;
            public string Phase;
            public string income;
            public string BaseHP;
            public string EBaseHP;
            public string Strategy;
            public int Rating = 5;
            /// <summary>
            /// Arguments arrive in a different order from the file's columns, and EBASEHP comes
            /// last, after RATING.
            /// </summary>
            public Case(int id, string UNIT_COUNT, string ENEMY_UNIT_COUNT, string MONEY,
            string ENEMY_MONEY, string PHASENUM, string INCOME, string BASEHP, string STRATEGY, int RATING, string EBASEHP)
            {
                ID = id;
                UnitCount = UNIT_COUNT;
                EnemyUnitCount = ENEMY_UNIT_COUNT;
                Money = MONEY;
                EnemyMoney = ENEMY_MONEY;
                Phase = PHASENUM;
                income = INCOME;
                BaseHP = BASEHP;
                Strategy = STRATEGY;
                Rating = RATING;
                EBaseHP = EBASEHP;

            }
        }
    }
}
