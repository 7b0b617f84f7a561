/*
 * Covers two-player play on map 4 through the real game, run with trial false because trial mode
 * refuses multiplayer, and checks Objective.MP_WIN_LOSE directly on built lists. StartMapFour is
 * shared with the gamepad tests to reach a running two-player match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Neon;
using Xunit;

public class MultiplayerTests
{
    /// <summary>Behind the trial check: map 4, pad two joins, both are ready, Space starts.</summary>
    public static IEnumerable<object> StartMapFour(Game1 g)
    {
        yield return Keys.Space;
        // Down moves the arrow from single player to 2, multiplayer.
        yield return Keys.Down;
        yield return Keys.Space;
        Assert.Equal(2, g.Single_OR_Multi);
        yield return Keys.Down; // map 1 -> 4
        Assert.Equal(4, GameDriver.Get<int>(g, "level"));
        yield return Keys.Enter;
        yield return Keys.NumPad7; // pad two joins
        Assert.Equal(new[] { 0, 1 }, GameDriver.Get<List<int>>(g, "Playerindexinorder"));
        Player looks = GameDriver.Get<Player>(g, "player");
        yield return Keys.Right; // P1's hair
        yield return Keys.B; // P2's hair
        // Each player's keys change only their own look: Right set player one's Hair and B player
        // two's p2Hair, each to 1.
        Assert.Equal(1, looks.Hair);
        Assert.Equal(1, looks.p2Hair);
        yield return Keys.NumPad1;
        yield return Keys.Space; // only one of the map's two players is ready
        Assert.True(g.menu);
        Assert.True(GameDriver.Get<bool>(g, "CharacterCreation"));
        // NumPad1 and NumPad2 mark the players ready; only with both ready does Space leave the
        // menu, and the wait lasts until tiles exist.
        yield return Keys.NumPad2;
        yield return Keys.Space;
        yield return (Func<bool>)(() => g.Tiles.Count > 0 && !g.menu);
    }

    [Fact]
    public void TwoPlayersJoinReadyAndEachBuysWithTheirOwnKeys()
    {
        GameDriver.Run(g => Script(g), trial: false);
        IEnumerable<object> Script(Game1 g)
        {
            foreach (var step in StartMapFour(g)) { yield return step; }
            var players = GameDriver.Get<List<Player>>(g, "Players");
            Assert.Equal(2, players.Count);
            Assert.Equal(2, g.Factory.Count);
            Assert.Equal(2, g.Cursor.Count);
            // Q buys for player one and A for player two; each check compares both sides' money
            // against the values taken before that press.
            int p1 = players[0].resource, p2 = players[1].resource;
            yield return Keys.Q;
            Assert.True(players[0].resource < p1);
            Assert.True(players[1].resource >= p2); // P2 pays nothing
            Assert.True(g.units.Count(u => u.alive && u.faction == 0) >= 3);
            p1 = players[0].resource;
            yield return Keys.A;
            Assert.True(players[1].resource < p2);
            Assert.True(players[0].resource >= p1);
            Assert.True(g.units.Count(u => u.alive && u.faction == 1) >= 3);
            var dead = g.units.First(u => u.alive && u.faction == 1);
            foreach (var step in BattleTests.DiesWithOneExplosion(g, dead)) { yield return step; }
        }
    }

    [Fact]
    public void MpWinLoseNamesTheLastPlayerWithABaseOrUnits()
    {
        // Makes players numbered 0 to players minus one, one base per entry of bases with that
        // owner, and one live unit per faction listed.
        Objective Check(int players, int[] bases, int[] unitFactions)
        {
            var o = new Objective();
            var mp = Enumerable.Range(0, players).Select(i => new Player { faction = i }).ToList();
            var factory = bases.Select(w => new Building(null, Vector2.Zero) { owner = w }).ToList();
            var units = unitFactions.Select(f => new Sprite(Vector2.Zero) { alive = true, faction = f }).ToList();
            units.Add(new Sprite(Vector2.Zero)); // an unused pool slot (faction -1)
            o.MP_WIN_LOSE(factory, units, mp);
            return o;
        }
        Objective going = Check(2, new[] { 0 }, new[] { 1 }); // P2 lost its base but still has a unit
        Assert.False(going.Stats);
        // Mp_Winner is the survivor's faction plus one as text: faction 0 gives "1" here, and the
        // lone base of faction 2 below gives "3".
        Objective two = Check(2, new[] { 0 }, new[] { 0 });
        Assert.True(two.Stats);
        Assert.Equal("1", two.Mp_Winner);
        Objective four = Check(4, new[] { 2 }, new int[0]);
        Assert.True(four.Stats);
        Assert.Equal("3", four.Mp_Winner);
        // Two bases standing with no units means nobody has won yet.
        Assert.False(Check(4, new[] { 2, 3 }, new int[0]).Stats);
    }
}
