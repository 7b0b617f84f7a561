/*
 * Steps through the game's front end with key presses: the splash screen, the main menu's arrow
 * and entries, and single-player level choice and character creation. All runs keep
 * GameDriver.Run's default trial mode, and the private fields level, CharacterCreation and player
 * are read by reflection, so renaming them breaks these tests at run time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Neon;
using Xunit;

public class MenuTests
{
    static Player Player(Game1 g) { return GameDriver.Get<Player>(g, "player"); }

    [Fact]
    public void StartOpensTheWindowOnTheSplashAndSpaceGoesToTheMainMenu()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            // Five frames let the window and back buffer come up before they are checked.
            yield return 5;
            Assert.Equal("BitzKrieg", g.Window.Title);
            Assert.Equal(1280, g.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, g.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.True(g.splash);
            yield return Keys.Space;
            Assert.False(g.splash);
            Assert.True(g.menu);
            Assert.Equal(0, g.Single_OR_Multi);
        }
    }

    [Fact]
    public void MainMenuMovesItsArrowRefusesMultiplayerInTrialAndOpensTutorialAndCredits()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            yield return Keys.Space;
            // The arrow starts at 1, as four Down presses reach 5 in the buy test, so six presses
            // would pass the last entry; the check shows it stops at 5.
            for (int i = 0; i < 6; i++) { yield return Keys.Down; }
            Assert.Equal(5, g.Menu_Choice); // five entries in trial mode
            yield return Keys.Up; yield return Keys.Up; yield return Keys.Up;
            Assert.Equal(2, g.Menu_Choice);
            yield return Keys.Space;
            Assert.Equal(0, g.Single_OR_Multi); // multiplayer is refused in trial
            // From multiplayer, 2, one Down reaches 3, the tutorial.
            yield return Keys.Down;
            yield return Keys.Space;
            Assert.Equal(3, g.Single_OR_Multi); // tutorial
            yield return Keys.Back;
            Assert.Equal(0, g.Single_OR_Multi);
            Assert.Equal(1, g.Menu_Choice);
            // Back has also returned the arrow to 1, so three Down presses reach 4, the credits.
            yield return Keys.Down; yield return Keys.Down; yield return Keys.Down;
            yield return Keys.Space;
            Assert.Equal(4, g.Single_OR_Multi); // credits
            yield return Keys.Back;
            Assert.Equal(0, g.Single_OR_Multi);
        }
    }

    [Fact]
    public void BuyingWithNoGamerSignedInStaysOnTheMenu()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            yield return Keys.Space;
            for (int i = 0; i < 4; i++) { yield return Keys.Down; }
            Assert.Equal(5, g.Menu_Choice);
            yield return Keys.Space;
            // With no gamer signed in, five frames after Space on the buy entry the game is still
            // on the main menu.
            yield return 5;
            Assert.True(g.menu);
            Assert.Equal(0, g.Single_OR_Multi);
        }
    }

    [Fact]
    public void SinglePlayerSetupPicksALevelCappedInTrialAndCreatesACharacter()
    {
        GameDriver.Run(g => Script(g));
        IEnumerable<object> Script(Game1 g)
        {
            yield return Keys.Space;
            yield return Keys.Space;
            Assert.Equal(1, g.Single_OR_Multi);
            // Level choice starts at 1 once single player is opened.
            Assert.Equal(1, GameDriver.Get<int>(g, "level"));
            yield return Keys.Right; yield return Keys.Right; yield return Keys.Right;
            Assert.Equal(2, GameDriver.Get<int>(g, "level")); // trial stops at level 2
            yield return Keys.Left;
            Assert.Equal(1, GameDriver.Get<int>(g, "level"));
            yield return Keys.Enter;
            Assert.True(GameDriver.Get<bool>(g, "CharacterCreation"));
            // Up and Down move between the look rows, Left and Right change the value on the
            // current row; the assertion below pins the result of this exact sequence.
            yield return Keys.Right; yield return Keys.Right;
            yield return Keys.Down;
            yield return Keys.Right;
            yield return Keys.Down; yield return Keys.Down;
            for (int i = 0; i < 6; i++) { yield return Keys.Right; }
            yield return Keys.Up;
            yield return Keys.Right; yield return Keys.Left; yield return Keys.Left;
            Player p = Player(g);
            Assert.Equal(new[] { 2, 1, 0, 4 }, new[] { p.Hair, p.Face, p.Beard, p.Body });
            // Back leaves character creation for the level choice; a second Back returns to the
            // main menu.
            yield return Keys.Back;
            Assert.False(GameDriver.Get<bool>(g, "CharacterCreation"));
            Assert.Equal(1, g.Single_OR_Multi);
            yield return Keys.Back;
            Assert.Equal(0, g.Single_OR_Multi);
        }
    }
}
