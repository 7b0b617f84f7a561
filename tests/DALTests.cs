/*
 * Drives DAL's three steps in tick order (MetricAnalysis, Calculate_Objective, Objective_State) on
 * hand-built players, bases, points and units, with no game running. DAL plays player 1, faction
 * 1, against player 0, so a point it holds has owner 2.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Neon;
using Xunit;

public class DALTests
{
    static List<Player> Players()
    {
        return new List<Player> { new Player { faction = 0 }, new Player { faction = 1 } };
    }

    static List<Building> Factories()
    {
        // The list index is the player index: DAL's base, index 1, sits at (600, 400), where the
        // nearest-point search measures from, and tile 1000 is the enemy base's tile.
        return new List<Building>
        {
            new Building(null, new Vector2(100, 100)) { owner = 0, tile = 1000 },
            new Building(null, new Vector2(600, 400)) { owner = 1, tile = 5000 },
        };
    }

    static Sprite Unit(int faction, int task)
    {
        // Every unit stands on tile 4900, which is what a recalled unit gets back as TargetTile.
        return new Sprite(Vector2.Zero) { alive = true, faction = faction, task = task, tile = 4900 };
    }

    [Fact]
    public void OutnumberedItTakesTheNearestPointQueuesAndSendsItsIdleUnits()
    {
        var dal = new DAL("Content", true);
        var players = Players();
        var factory = Factories();
        // Both sides field two units, so DAL seeks a point: points[0] lies about 530 from its
        // base, points[1] about 102, and points[2], owner 2, is its own and skipped.
        var points = new List<Building>
        {
            new Building(null, new Vector2(150, 120)) { owner = 0, tile = 1200 },
            new Building(null, new Vector2(500, 380)) { owner = 0, tile = 4200 },
            new Building(null, new Vector2(550, 390)) { owner = 2, tile = 4600 }, // held by the DAL (faction 1)
        };
        var units = new List<Sprite> { Unit(0, 0), Unit(0, 0), Unit(1, 0), Unit(1, 1) };

        dal.MetricAnalysis(units, players, points, factory, null);
        dal.Calculate_Objective(units, factory, players, points);
        dal.Objective_State(points, units, players, factory, null);

        Assert.Equal(new[] { points[1] }, dal.OBJECTIVES);
        Assert.Equal(4200, units[2].TargetTile);
        Assert.Equal(1, units[2].task);
        Assert.Equal(0, units[0].TargetTile); // the enemy's units are never sent
        // Tied at two units it queues one, and the enemy holds no point against its one, so that
        // is code 0, not the tank.
        Assert.Equal(new[] { 0 }, dal.Units2build);

        // The point is taken: the objective is dropped and the units on it stand still.
        points[1].owner = 2;
        // units[2] and units[3] both have task 1, so both get their tile 4900 back and task 0.
        dal.Objective_State(points, units, players, factory, null);
        Assert.Empty(dal.OBJECTIVES);
        Assert.Equal(0, units[2].task);
        Assert.Equal(units[2].tile, units[2].TargetTile);
    }

    [Fact]
    public void StrongerItGoesForTheEnemyBaseAndBuildsNothing()
    {
        var dal = new DAL("Content", true);
        var players = Players();
        var factory = Factories();
        var points = new List<Building> { new Building(null, new Vector2(150, 120)) { owner = 0, tile = 1200 } };
        // Two own units against one leave the points unsearched, so the enemy base Factory[0] is
        // the objective, and with more units nothing is queued.
        var units = new List<Sprite> { Unit(1, 0), Unit(1, 0), Unit(0, 0) };

        dal.MetricAnalysis(units, players, points, factory, null);
        dal.Calculate_Objective(units, factory, players, points);
        dal.Objective_State(points, units, players, factory, null);

        Assert.Equal(new[] { factory[0] }, dal.OBJECTIVES);
        Assert.Equal(1000, units[0].TargetTile);
        Assert.Empty(dal.Units2build);
    }
}
