using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Neon;
using Xunit;

public class BattleTests
{
    /// <summary>Splash, single player, level 1, character creation, then Space starts the battle.</summary>
    public static IEnumerable<object> StartLevelOne(Game1 g)
    {
        yield return Keys.Space;
        yield return Keys.Space;
        yield return Keys.Enter;
        yield return Keys.Space;
        yield return (Func<bool>)(() => g.Tiles.Count > 0 && g.Factory.Count == 2 && !g.menu);
    }

    /// <summary>Kills the unit; the next frames show one explosion where it stood.</summary>
    public static IEnumerable<object> DiesWithOneExplosion(Game1 g, Sprite unit)
    {
        Vector2 at = unit.Pos;
        unit.health = 0;
        yield return 1;
        Assert.False(unit.alive);
        Assert.Equal(1, g.Explosions.Count(e => e.alive && e.Pos == at));
    }

    static int Alive(Game1 g, int faction)
    {
        return g.units.Count(u => u.alive && u.faction == faction);
    }

    [Fact]
    public void SinglePlayerBattleBuildsTheLevelBuysUnitsAndTheAIAttacks()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            foreach (var step in StartLevelOne(g)) { yield return step; }
            var players = GameDriver.Get<List<Player>>(g, "Players");
            Assert.Equal(g.Soundtrack[1], MediaPlayer.Queue.ActiveSong);
            Assert.Contains(g.ObjectiveBuildings, b => b.tex == g.Editor[36].tex); // S1.txt's laser cannon
            Assert.Equal(0, Alive(g, 0));
            int money = players[0].resource;
            yield return Keys.Q; // infantry squad, 4
            Assert.Equal(3, Alive(g, 0));
            Assert.True(players[0].resource <= money - 4 + 1);
            // A turret goes to the side whose infantry stands by it; a turret nobody is near stays
            // neutral.
            Sprite mine = g.units.First(u => u.alive && u.faction == 0);
            var near = new Building(g.TurretTex.tex, mine.Pos);
            var far = new Building(g.TurretTex.tex, new Vector2(40, 40));
            g.ObjectiveBuildings.Add(near);
            g.ObjectiveBuildings.Add(far);
            yield return 2;
            Assert.Equal(1, near.owner);
            Assert.Equal(0, far.owner);
            g.ObjectiveBuildings.Remove(near);
            g.ObjectiveBuildings.Remove(far);
            yield return Keys.E; // tank, 10: too little money, nothing is bought
            Assert.Equal(3, Alive(g, 0));
            // The static AI builds its squad and sends it away from its base.
            yield return (Func<bool>)(() => g.units.Any(u => u.alive && u.faction == 1
                && Vector2.Distance(u.Pos, g.Factory[1].Pos) > 60));
            foreach (var step in DiesWithOneExplosion(g, mine)) { yield return step; }
        }
    }

    [Fact]
    public void LevelTwosAirstrikeComesAfterItsCountdownOnEveryRun()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            yield return Keys.Space;
            for (int run = 0; run < 2; run++)
            {
                yield return Keys.Space; yield return Keys.Right; yield return Keys.Enter; yield return Keys.Space;
                yield return (Func<bool>)(() => g.Tiles.Count > 0 && g.Factory.Count == 2 && !g.menu);
                yield return 10;
                Assert.DoesNotContain(g.ObjectiveBuildings, b => b.tex == g.PlaneTex.tex);
                GameDriver.Set(g, "distancetimer", 1.45f); // the end of the countdown
                yield return 10;
                Assert.Equal(3, g.ObjectiveBuildings.Count(b => b.tex == g.PlaneTex.tex));
                yield return Keys.P; yield return Keys.Down; yield return Keys.Q; // quit to the splash screen
                Assert.True(g.splash);
                yield return Keys.Space;
            }
        }
    }
}
