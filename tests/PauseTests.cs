/*
 * Runs a real game through a scripted start of level one, then checks the pause screen from the
 * keyboard. While paused, units stay frozen and the overlay changes the drawn frame. Left and
 * Right move the music volume, Up and Down step the pause option, and Q on option 2 quits to the
 * splash menu. The script yields key presses, frame counts, conditions and snapshot requests for
 * GameDriver to carry out, and it reads private fields through GameDriver.Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Neon;
using Xunit;

public class PauseTests
{
    [Fact]
    public void PauseStopsPlayShowsItsOverlayChangesTheVolumeAndQuitsToTheSplash()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            foreach (var step in BattleTests.StartLevelOne(g)) { yield return step; }
            // The test waits until an enemy unit of faction 1 is alive, so the pause happens
            // mid-battle.
            yield return (Func<bool>)(() => g.units.Any(u => u.alive && u.faction == 1));
            yield return GameDriver.Snap;
            // This frame of live play is kept to compare against the paused frame further down.
            Vector3 playing = GameDriver.LastFrame;
            yield return Keys.P;
            Assert.True(g.paused);
            var before = g.units.Select(u => u.Pos).ToList();
            yield return 120;
            Assert.Equal(before, g.units.Select(u => u.Pos)); // nothing moves while paused
            yield return GameDriver.Snap;
            Assert.True(Vector3.Distance(playing, GameDriver.LastFrame) > 0.05f, "the pause overlay is drawn");

            // The volume is compared to three decimal places because a 0.1 step on a float is not
            // exact.
            float volume = MediaPlayer.Volume;
            yield return Keys.Left;
            Assert.Equal(volume - 0.1f, MediaPlayer.Volume, 3);
            yield return Keys.Right;
            Assert.Equal(volume, MediaPlayer.Volume, 3);
            yield return Keys.Down;
            Assert.Equal(2, GameDriver.Get<int>(g, "pauseoption"));
            yield return Keys.Up;
            Assert.Equal(1, GameDriver.Get<int>(g, "pauseoption"));
            yield return Keys.Q; // option 1 is the volume: Q does nothing
            Assert.False(g.menu);
            yield return Keys.Down;
            yield return Keys.Q;
            Assert.True(g.splash && g.menu);
            Assert.False(g.paused);
            // The level is started a second time to show that P toggles: pressed twice, it leaves
            // the game running.
            foreach (var step in BattleTests.StartLevelOne(g)) { yield return step; }
            yield return Keys.P;
            yield return Keys.P;
            Assert.False(g.paused);
        }
    }
}
