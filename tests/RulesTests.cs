/*
 * Checks game rules, some through a scripted game run and most by direct calls. The rules covered
 * are map loading from a temporary content folder, the StaticAI and SpronckAI strategy scripts,
 * unit purchase costs and caps, the camera zoom limit, capture of control points, bullet lifetimes
 * and the win check. Most tests build their own players, factories and units, using Pool for spare
 * sprites and Grid for a tile layout. They write the script or case files they read into temporary
 * paths and delete them at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Neon;
using Xunit;

public class RulesTests
{
    /// <summary>The game's tile layout: rows of 93 tiles 8 px apart from (30, 24).</summary>
    public static List<SimpleSprite> Grid(int count)
    {
        var tiles = new List<SimpleSprite>();
        for (int i = 0; i < count; i++)
        {
            // Tile 5315 is row 57, column 14, so it lands at (142, 480); tile 540 is row 5, column
            // 75, at (630, 64). Grid(6417) gives exactly 69 full rows.
            tiles.Add(new SimpleSprite("Grass", new Vector2(30 + 8 * (i % 93), 24 + 8 * (i / 93))) { tile = i });
        }
        return tiles;
    }

    static List<Sprite> Pool(int n)
    {
        // Every sprite starts parked at (-100, -100); tests set alive, faction, type and tile on
        // the ones they use.
        return Enumerable.Range(0, n).Select(i => new Sprite(new Vector2(-100, -100))).ToList();
    }

    [Fact]
    public void SetlevelPlacesTheMapFilesObjectsOnceEachAndTheyBlockTheirTiles()
    {
        // Each run gets its own folder so map files cannot clash, and the finally block removes it
        // even when an assertion fails inside the game run.
        string dir = Path.Combine(Path.GetTempPath(), "neon-map-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        // Each line gives an object number, then X and Y. Object 25 at (400, 100) appears twice,
        // and the asserts expect three objects from the four lines.
        File.WriteAllText(Path.Combine(dir, "S1.txt"), "36X230Y420\n25X400Y100\n25X400Y100\n5X500Y300\n");
        try
        {
            GameDriver.Run(g => Script(g));
        }
        finally { Directory.Delete(dir, true); }
        IEnumerable<object> Script(Game1 g)
        {
            // Setting the content root before the level starts is what makes StartLevelOne read
            // the S1.txt written above.
            g.ContentRootDirectory = dir;
            foreach (var step in BattleTests.StartLevelOne(g)) { yield return step; }
            var objects = g.ObjectiveBuildings;
            Assert.Equal(3, objects.Count);
            Assert.Equal(new[] { g.Editor[36].tex, g.Editor[25].tex, g.Editor[5].tex }, objects.Select(o => o.tex));
            Assert.Equal(new[] { new Vector2(230, 420), new Vector2(400, 100), new Vector2(500, 300) }, objects.Select(o => o.Pos));
            Assert.Equal(new Rectangle(0, 0, 48, 96), objects[0].Rect);
            // The rock blocks the tiles under it; a tile away from every object is free.
            Assert.True(g.Tiles.Single(t => t.Pos == new Vector2(406, 104)).blocked);
            Assert.False(g.Tiles.Single(t => t.Pos == new Vector2(350, 200)).blocked);
            // These are the same factory tiles that the StaticAI test pairs with (142, 480) and
            // (630, 64).
            Assert.Equal(new[] { 5315, 540 }, g.Factory.Select(f => f.tile));
        }
    }

    [Fact]
    public void StaticAIRunsItsStrategyFileQueuingBuildsThenSendingAFullSquad()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "B 2 1\nA T 0 3 0 0 0\n");
        var ai = new StaticAI("", file) { Random = false };
        var players = new List<Player> { new Player { faction = 0 }, new Player { faction = 1 } };
        var factory = new List<Building>
        {
            new Building(null, new Vector2(142, 480)) { owner = 0, tile = 5315 },
            new Building(null, new Vector2(630, 64)) { owner = 1, tile = 540 },
        };
        var units = Pool(3);
        for (int i = 0; i < 2; i++)
        {
            units[i].alive = true; units[i].faction = 1; units[i].type = 1; units[i].Pos = new Vector2(600, 80); units[i].tile = 560;
        }
        void Run(int calls)
        {
            for (int i = 0; i < calls; i++)
            {
                // Each batch of 72 Readline calls advances the AI, and the test checks its state
                // between batches.
                ai.Readline(null, null, factory, null, null, null, null, null, null, null, null, players, units, new List<Building>());
            }
        }
        Run(72);
        Assert.Equal(new[] { 2 }, ai.Units2build); // B 2 1: one tank
        // Clearing the queue lets the next batch show only what the attack line adds.
        ai.Units2build.Clear();
        Run(72);
        // Two idle infantry of three: one more squad member is queued, nobody leaves.
        Assert.Equal(new[] { 0 }, ai.Units2build);
        Assert.All(units.Take(2), u => Assert.Equal(0, u.task));
        units[2].alive = true; units[2].faction = 1; units[2].type = 1; units[2].tile = 561;
        Run(72);
        // With a third idle infantry the squad is complete. Every unit gets task 1 and heads for
        // tile 5315, the factory owned by faction 0, since the AI's units are faction 1.
        Assert.All(units, u => { Assert.Equal(1, u.task); Assert.Equal(5315, u.TargetTile); });
        File.Delete(file);
    }

    [Fact]
    public void StaticAIMovesToTheLastPointKeepsDefendingAndSendsNobodyToAGuardSpotOffTheTiles()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "M F 1\nG T 0 0 1 0 0 0\n");
        var ai = new StaticAI("", file) { Random = false };
        var players = new List<Player> { new Player { faction = 0 }, new Player { faction = 1 } };
        var factory = new List<Building>
        {
            new Building(null, new Vector2(142, 480)) { owner = 0, tile = 2 },
            new Building(null, new Vector2(630, 64)) { owner = 1, tile = 0 },
        };
        // The last point has tile 5, so a move to the last point sends units to tile 5.
        var points = new List<Building> { new Building(null, Vector2.Zero) { tile = 1 }, new Building(null, Vector2.Zero) { tile = 5 } };
        // Two tiles far apart: the guard spot halfway between them lies on no tile.
        var tiles = new List<SimpleSprite> { new SimpleSprite("Grass", new Vector2(0, 0)) { tile = 0 }, new SimpleSprite("Grass", new Vector2(400, 400)) { tile = 1 } };
        var units = Pool(4);
        for (int i = 0; i < 2; i++)
        {
            units[i].alive = true; units[i].faction = 1; units[i].type = 1; units[i].tile = 3;
        }
        void Run()
        {
            for (int i = 0; i < 72; i++)
            {
                ai.Readline(null, tiles, factory, null, null, null, null, null, null, null, null, players, units, points);
            }
        }
        Run();
        Assert.All(units.Take(2), u => Assert.Equal(5, u.TargetTile)); // M F 1: the last point
        Run();
        Assert.All(units.Take(2), u => Assert.Equal(0, u.task));
        Assert.Single(ai.Script); // the guard line waits
        // An enemy by the base, then one far away in the list: the defenders stay on the first.
        units[2].alive = true; units[2].faction = 0; units[2].Pos = new Vector2(640, 80); units[2].tile = 7;
        units[3].alive = true; units[3].faction = 0; units[3].Pos = new Vector2(100, 500); units[3].tile = 9;
        Run();
        // Task -1 with target tile 7 shows the defenders answering unit 2 rather than unit 3.
        Assert.All(units.Take(2), u => { Assert.Equal(-1, u.task); Assert.Equal(7, u.TargetTile); });
        File.Delete(file);
    }

    [Fact]
    public void SpronckAIPicksARatedStrategyAndRatesTheEndingPhaseAgainstItsStart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "neon-sai-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        // Case rows separate fields with tab, bar, tab, while the header uses double tabs. Line
        // builds rows in the same form that is later read back and compared.
        string Line(params string[] fields) { return string.Join("\t|\t", fields); }
        // Three cases fit the start (phase 1, our and their units, money and income low, both
        // bases high); only "D" is rated above 2. Case 3 differs in both bases, and the last line
        // fits nothing.
        File.WriteAllLines(Path.Combine(dir, "SAI.txt"), new[]
        {
            "ID\t\tPhase\t\tUnitCount\t\tEnemyCount\t\tincome\t\tBaseHP\t\tEBaseHP\t\tMoney\t\tEnemyMoney\t\tStrategy\t\tRating",
            Line("0", "1", "L", "L", "L", "H", "H", "L", "L", "O", "1"),
            Line("1", "1", "L", "L", "L", "H", "H", "L", "L", "D", "7"),
            Line("2", "1", "L", "L", "L", "H", "H", "L", "L", "M", "1"),
            Line("3", "1", "L", "L", "L", "L", "L", "L", "L", "O", "9"),
            Line("4", "3", "L", "L", "L", "L", "L", "L", "L", "B", "9"),
        });
        string[] scripts = { "Offense_Strat", "Defense_Strat", "Distraction", "Beehive" };
        for (int i = 0; i < scripts.Length; i++)
        {
            // Each strategy script holds one build line ending in its index, so Script shows which
            // file was loaded: Defense_Strat.txt gives "B 0 1".
            File.WriteAllText(Path.Combine(dir, scripts[i] + ".txt"), "B 0 " + i + "\n");
        }
        try
        {
            var ai = new SpronckAI("", dir, false);
            var players = new List<Player> { new Player { faction = 0, resource = 0, CurrentRes = 2 }, new Player { faction = 1, resource = 0, CurrentRes = 2 } };
            var factory = new List<Building> { new Building(null, Vector2.Zero), new Building(null, Vector2.Zero) };
            var units = new List<Sprite>();
            var building = new Building(null, Vector2.Zero);
            // MetricAnalysis runs before the first PHASE so that a current state exists for the
            // cases to be matched against.
            ai.MetricAnalysis(units, players, new List<Building>(), factory, building);
            // All ten reset-and-pick rounds must choose D. Case 3, though rated 9, is never picked
            // because its bases do not fit.
            for (int run = 0; run < 10; run++)
            {
                ai.reset(false);
                ai.PHASE(false, factory, building);
                Assert.Equal("D", ai.PrevStrat);
                Assert.Equal(new[] { "B 0 1" }, ai.Script); // Defense_Strat.txt
            }
            // Contact: we now have many units and the enemy much money. Case 1 is the one played,
            // and it is rated up; no new case is added.
            units.AddRange(Pool(15).Select(u => { u.faction = 1; return u; }));
            // Fifteen faction-1 units and 20 money for player 0 change the state before
            // PHASE(true) ends the phase.
            players[0].resource = 20;
            ai.MetricAnalysis(units, players, new List<Building>(), factory, building);
            ai.PHASE(true, factory, building);
            string[] lines = File.ReadAllLines(Path.Combine(dir, "SAI.txt"));
            // Six lines means the header plus the five cases; case 1 goes from 7 to 8 while case 0
            // keeps its 1.
            Assert.Equal(6, lines.Length);
            Assert.Equal(Line("1", "1", "L", "L", "L", "H", "H", "L", "L", "D", "8"), lines[2]);
            Assert.Equal(Line("0", "1", "L", "L", "L", "H", "H", "L", "L", "O", "1"), lines[1]);
            Assert.Equal("H", ai.PrevUC); // the new phase starts from the new state
            Assert.Equal(2, ai.phaseNum);
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void ProduceMPunitChargesEachKindAndStopsWithoutMoneyOrAtTheCap()
    {
        var maker = new Player();
        var p = new Player { faction = 0, resource = 3 };
        var tiles = Grid(6417);
        var factory = new List<Building> { new Building(null, new Vector2(142, 480)) { owner = 0, tile = 3000 } };
        var units = Pool(12);
        // The code picks the unit kind and p.faction is the buying side; maker only supplies the
        // method.
        void Buy(int code) { maker.produceMPunit(units, tiles, factory, null, p, null, null, null, code, p.faction, null, null, null, null); }
        int Alive() { return units.Count(u => u.alive); }

        // With 3 money the squad's cost of 4 is not met, so no unit appears and the money is
        // untouched.
        Buy(0);
        Assert.Equal(0, Alive()); // an infantry squad costs 4
        Assert.Equal(3, p.resource);

        p.resource = 4;
        Buy(0);
        Assert.Equal(3, units.Count(u => u.alive && u.type == 1 && u.faction == 0));
        Assert.Equal(0, p.resource);

        p.resource = 27;
        Buy(1); Buy(2); Buy(3);
        // Codes 1, 2 and 3 add one unit each of types 2, 3 and 4, next to the three infantry of
        // type 1.
        Assert.Equal(new[] { 1, 1, 1, 2, 3, 4 }, units.Where(u => u.alive).Select(u => u.type).OrderBy(t => t));
        Assert.Equal(0, p.resource); // 5 + 10 + 12
        Assert.Equal(6, p.unitlimit);

        p.resource = 50;
        // With the cap equal to the six units already counted, the tank order is refused and
        // nothing is charged.
        p.unitcap = 6;
        Buy(2);
        Assert.Equal(6, Alive());
        Assert.Equal(50, p.resource);

        // A destroyed factory builds nothing of any kind.
        p.unitcap = 50;
        // A health of 0 on the only factory stops every kind, even with money and room under the
        // cap.
        factory[0].health = 0;
        Buy(1); Buy(2); Buy(3);
        Assert.Equal(6, Alive());
        Assert.Equal(50, p.resource);
    }

    [Fact]
    public void HoldingSKeepsTheCamerasYZoomAboveZero()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            var cam = GameDriver.Get<Camera2d>(g, "cam");
            // S is held through two game frames and then through 2000 direct control calls before
            // the zoom is checked.
            GameDriver.Push(Keys.S, true);
            yield return 2;
            for (int i = 0; i < 2000; i++) { cam.control(); }
            GameDriver.Push(Keys.S, false);
            Assert.True(cam._yzoom > 0 && cam._yzoom < 0.01f);
        }
    }

    [Fact]
    public void SinglePlayerCaptureGoesToTheSideWithMoreInfantryInTheZone()
    {
        var points = new List<Building> { new Building(null, new Vector2(100, 100)), new Building(null, new Vector2(400, 100)) };
        var units = Pool(3);
        // Unit 0 is 10 px from point 0 on its own, while units 1 and 2 are each 10 px from point
        // 1, one per side.
        units[0].faction = 1; units[0].type = 1; units[0].Pos = new Vector2(110, 100);
        units[1].faction = 0; units[1].type = 1; units[1].Pos = new Vector2(400, 110);
        units[2].faction = 1; units[2].type = 1; units[2].Pos = new Vector2(390, 100);
        new Building(null, Vector2.Zero).Control(new Player(), new Player { slowupdate = 18 }, units, points);
        Assert.Equal(2, points[0].owner); // the enemy's infantry takes it
        Assert.Equal(0, points[1].owner); // one of each: nobody holds it
    }

    [Fact]
    public void EveryBulletInThePoolFliesItsWholeCourse()
    {
        var shooter = new Bullet();
        var pool = new List<Bullet> { new Bullet(), new Bullet() };
        void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // Each MPFire call moves every live bullet in the pool one step.
                shooter.MPFire(new List<Sprite>(), pool, shooter, new List<Building>(), null, null, null, null, null, null, null, null, null, null, null, null,
                    false, new List<Building>(), null, null, null, null, null, true, 1, new List<Building>());
            }
        }
        // Bullet 0 starts five calls before bullet 1, so the two end at different calls.
        pool[0].alive = true; pool[0].Target = new Vector2(100, 0);
        Step(5);
        pool[1].alive = true; pool[1].Target = new Vector2(100, 0);
        Step(5);
        Assert.All(pool, b => Assert.True(b.alive));
        Assert.True(pool[1].Pos.X > 30 && pool[1].Pos.X < 100); // on its way
        // After these two calls bullet 0 has made 12 steps and bullet 1 only 7; five more bring
        // bullet 1 to 12 and end it too.
        Step(2);
        Assert.False(pool[0].alive); // ten steps of its own, then it is done
        Assert.True(pool[1].alive);
        Step(5);
        Assert.False(pool[1].alive);
    }

    [Fact]
    public void WinOrLoseEndsTheBattleOnlyWhenOneBaseIsLeft()
    {
        var level = new Level { levelnumber = 1 };
        Objective Check(params int[] owners)
        {
            // Each check uses a fresh Objective and makes one WinORLOSE pass over one factory per
            // owner given.
            var o = new Objective();
            var factory = owners.Select(w => new Building(null, Vector2.Zero) { owner = w }).ToList();
            o.WinORLOSE(level, factory, new List<Building>(), new List<Building>(), 10.1f, null, null, new Player());
            return o;
        }
        // With bases of owners 0 and 1 both standing, Stats stays false. A lone base of owner 0 is
        // a win, and a lone base of owner 1 is a loss.
        Assert.False(Check(0, 1).Stats);
        Objective won = Check(0);
        Assert.True(won.Stats && won.wingame);
        Objective lost = Check(1);
        Assert.True(lost.Stats);
        Assert.False(lost.wingame);
    }
}
