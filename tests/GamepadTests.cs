using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Neon;
using Xunit;

public class GamepadTests
{
    [Fact]
    public void ThePadMovesTheCursorSelectsOwnUnitsAndOrdersThemToItsTile()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            foreach (var step in BattleTests.StartLevelOne(g)) { yield return step; }
            yield return Keys.Q;
            var mine = g.units.Where(u => u.alive && u.faction == 0).ToList();
            Assert.Equal(3, mine.Count);
            IntPtr pad = GameDriver.AttachPad();
            yield return (Func<bool>)(() => GamePad.GetState(PlayerIndex.One).IsConnected);
            SimpleSprite cursor = g.Cursor[0];

            // Over the squad: the left trigger selects it, and no unit of the enemy.
            cursor.Pos = mine[0].Pos - new Vector2(16, 16);
            GameDriver.Axis(pad, 4, 32767);
            yield return 3;
            GameDriver.Axis(pad, 4, 0);
            yield return 3;
            Assert.All(mine, u => Assert.True(u.selected));
            Assert.DoesNotContain(g.units, u => u.selected && u.faction != 0);

            // The stick moves the cursor up and to the right.
            Vector2 start = cursor.Pos;
            GameDriver.Axis(pad, 0, 20000);
            GameDriver.Axis(pad, 1, -20000);
            yield return 6;
            GameDriver.Axis(pad, 0, 0);
            GameDriver.Axis(pad, 1, 0);
            yield return 3;
            Assert.True(cursor.Pos.X > start.X + 40 && cursor.Pos.Y < start.Y - 40);

            // The right trigger sends the selection to the tile under the cursor.
            Vector2 at = cursor.Pos;
            int target = g.Tiles.FindLastIndex(t => at.X >= t.Pos.X && at.X <= t.Pos.X + 8 && at.Y >= t.Pos.Y && at.Y <= t.Pos.Y + 8);
            float before = Vector2.Distance(mine[0].Pos, g.Tiles[target].Pos);
            GameDriver.Axis(pad, 5, 32767);
            yield return 3;
            GameDriver.Axis(pad, 5, 0);
            Assert.All(mine, u => Assert.Equal(target, u.TargetTile));
            yield return (Func<bool>)(() => mine[0].Path.Count > 0);
            yield return 60;
            Assert.True(Vector2.Distance(mine[0].Pos, g.Tiles[target].Pos) < before - 8);
        }
    }

    [Fact]
    public void InMultiplayerEachPadDrivesItsOwnPlayersCursorAndSelection()
    {
        GameDriver.Run(g => Script(g), trial: false);
        IEnumerable<object> Script(Game1 g)
        {
            foreach (var step in MultiplayerTests.StartMapFour(g)) { yield return step; }
            IntPtr pad1 = GameDriver.AttachPad();
            IntPtr pad2 = GameDriver.AttachPad();
            yield return (Func<bool>)(() => GamePad.GetState(PlayerIndex.Two).IsConnected);
            yield return Keys.Q;
            yield return Keys.A;
            // P1's right shoulder selects all of P1's units and none of P2's.
            GameDriver.Button(pad1, 10, true);
            yield return 3;
            GameDriver.Button(pad1, 10, false);
            Assert.All(g.units.Where(u => u.alive), u => Assert.Equal(u.faction == 0, u.selected));
            // P2's stick moves P2's cursor only.
            Vector2 one = g.Cursor[0].Pos, two = g.Cursor[1].Pos;
            GameDriver.Axis(pad2, 0, 20000);
            yield return 5;
            GameDriver.Axis(pad2, 0, 0);
            Assert.Equal(one, g.Cursor[0].Pos);
            Assert.True(g.Cursor[1].Pos.X > two.X + 20);
        }
    }

    [Fact]
    public void FindPathReplacesABlockedLastTileAndRoutesAroundAWall()
    {
        // Three rows of 93 tiles; the last tile is blocked, and a wall at column 50 leaves only
        // the bottom row open.
        const int count = 279;
        var tiles = RulesTests.Grid(count);
        tiles[count - 1].blocked = true;
        tiles[50].blocked = tiles[143].blocked = true;
        var unit = new Sprite(tiles[100].Pos) { alive = true, tile = 100, TargetTile = count - 1 };
        Type type = typeof(Game1).Assembly.GetType("Neon.Pathfinding");
        object finder = Activator.CreateInstance(type, count);
        MethodInfo find = type.GetMethod("Find_PATH");

        unit.TargetTile = count; // one past the last tile: off the map, the unit stays
        find.Invoke(finder, new object[] { tiles, count, unit });
        Assert.Equal(100, unit.TargetTile);

        // A blocked target at the start of the last row, closed in left, right and above: the
        // search skips the row below, which is off the map, and takes the next tile along.
        tiles[185].blocked = tiles[187].blocked = tiles[93].blocked = tiles[186].blocked = true;
        unit.TargetTile = 186;
        find.Invoke(finder, new object[] { tiles, count, unit });
        Assert.Equal(188, unit.TargetTile);
        tiles[185].blocked = tiles[187].blocked = tiles[93].blocked = tiles[186].blocked = false;

        unit.TargetTile = count - 1;
        find.Invoke(finder, new object[] { tiles, count, unit });
        Assert.Equal(count - 2, unit.TargetTile); // the free tile beside it

        find.Invoke(finder, new object[] { tiles, count, unit });
        Assert.Equal(count - 3, unit.Path.Last()); // the route ends beside its target
        Assert.DoesNotContain(unit.Path, t => tiles[t].blocked);
        Assert.Contains(236, unit.Path); // under the wall, in the bottom row
        int previous = unit.tile;
        foreach (int t in unit.Path)
        {
            Assert.Contains(t - previous, new[] { 1, -1, 93, -93 });
            previous = t;
        }
    }
}
