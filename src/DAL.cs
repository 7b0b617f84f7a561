using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Neon
{
    /// <summary>
    /// A third computer opponent beside StaticAI and SpronckAI. Each logic tick it grades the
    /// match (MetricAnalysis), chooses one objective, a resource point or the enemy base, into
    /// OBJECTIVES (Calculate_Objective), then checks that objective, queues unit builds and sends
    /// its idle units there (Objective_State).
    /// </summary>
    public class DAL
    {
        public bool Active;
        public int wait;
        public int playernum = 1, Eplayernum = 0; //which player does this AI control, and its enemy
        public List<int> Units2build; //build codes 0-3, spawned by Player.produceMPunit
        public List<Building> OBJECTIVES; //the objective the army is sent to
        /// <summary>
        /// Live counts taken by MetricAnalysis: own and enemy units alive, resource points held
        /// by each side, and both bases' health.
        /// </summary>
        public int ourUnits, EnemyUnits, ourPoints, EnemyPoints, BaseHP, EBaseHP;

        /// <summary>
        /// Takes the content folder and the research test mode as the other opponents do; this
        /// one reads no file and plays the same in both modes.
        /// </summary>
        public DAL(string contentPath, bool testing)
        {
            Units2build = new List<int>();
            OBJECTIVES = new List<Building>();
        }

        /// <summary>
        /// Grades the match from the units, players, resource points and factories. A resource
        /// point's owner is the holder's faction plus one, a factory's owner is its faction.
        /// </summary>
        public void MetricAnalysis(List<Sprite> Units, List<Player> MP,
            List<Building> Resourcepoints, List<Building> Factory, Building B)
        {
            ourUnits = EnemyUnits = ourPoints = EnemyPoints = 0;
            foreach (Sprite S in Units)
            {
                if (!S.alive) { continue; }
                if (S.faction == MP[playernum].faction) { ourUnits++; }
                else if (S.faction == MP[Eplayernum].faction) { EnemyUnits++; }
            }
            foreach (Building R in Resourcepoints)
            {
                if (R.owner == MP[playernum].faction + 1) { ourPoints++; }
                else if (R.owner == MP[Eplayernum].faction + 1) { EnemyPoints++; }
            }
            BaseHP = Factory[playernum].health;
            EBaseHP = Factory[Eplayernum].health;
        }

        /// <summary>
        /// With no objective, chooses one: the enemy base once the army outnumbers the enemy's or
        /// every resource point is held, else the free or enemy point nearest its own base.
        /// </summary>
        public void Calculate_Objective(List<Sprite> units, List<Building> Factory, List<Player> Players, List<Building> ResPoint)
        {
            if (OBJECTIVES.Count > 0) { return; }
            int owner = Players[playernum].faction + 1;
            Building target = null;
            if (ourUnits <= EnemyUnits)
            {
                foreach (Building R in ResPoint)
                {
                    if (R.owner != owner && (target == null ||
                        Vector2.Distance(R.Pos, Factory[playernum].Pos) < Vector2.Distance(target.Pos, Factory[playernum].Pos)))
                    {
                        target = R;
                    }
                }
            }
            if (target == null) { target = Factory[Eplayernum]; }
            OBJECTIVES.Add(target);
        }

        /// <summary>
        /// Drops an objective that is won (a point now held, a base destroyed) and recalls the
        /// units on it. Otherwise queues one unit when the enemy has as many units or more
        /// (a tank when it also holds more points, infantry else) and sends every idle unit to the
        /// objective's tile.
        /// </summary>
        public void Objective_State(List<Building> ResPoint, List<Sprite> units, List<Player> Players, List<Building> Factory, List<SimpleSprite> Tiles)
        {
            if (OBJECTIVES.Count == 0) { return; }
            Building target = OBJECTIVES[0];
            int faction = Players[playernum].faction;
            bool won = ResPoint.Contains(target) ? target.owner == faction + 1 : target.health <= 0;
            foreach (Sprite S in units)
            {
                if (!S.alive || S.faction != faction) { continue; }
                if (won && S.task == 1)
                {
                    S.TargetTile = S.tile;
                    S.task = 0;
                }
                else if (!won && S.task == 0)
                {
                    S.TargetTile = target.tile;
                    S.task = 1;
                }
            }
            if (won)
            {
                OBJECTIVES.Remove(target);
                return;
            }
            if (Units2build.Count == 0 && ourUnits <= EnemyUnits)
            {
                Units2build.Add(EnemyPoints > ourPoints ? 2 : 0);
            }
        }
    }
}
