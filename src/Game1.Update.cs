/*
 * Runs one frame of the game. While menu is set it drives the splash screen, the main menu and the
 * single- and multiplayer setup screens, choosing among them by splash, Single_OR_Multi,
 * CharacterCreation and Characters_Selected. Otherwise it drives the stats screen, the pause and
 * story screens, or live play for mode 1 or 2. Live play reads cursor, selection, move and spawn
 * input on every frame, but runs AI, pathing, building control and firing only on a tick paced by
 * current, next and delay. Press tests compare live input with PKeys and the PGamepad fields,
 * which are refreshed at the very end.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Neon
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// XNA calls this override on each step of the game loop. It returns nothing. Every screen
        /// keeps its state in fields of this partial class, and the branches below read and change
        /// those fields. Level building goes to LEVEL, movement to path, combat to BULLET and
        /// BUILDING, results to OBJECTIVE and unit creation to player, so this method mostly
        /// decides which of them run on a given frame and in what order.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // The selected level is copied into LEVEL on every frame, so a change to level made
            // anywhere below reaches LEVEL.levelnumber by the next frame at the latest. When a
            // game is left for the menu, level is set to 0, and this line passes that 0 on as
            // well.
            LEVEL.levelnumber = level;

            #region Controls:Pause/unpause the game
            // menu splits the method in two: the menu screens here, and the stats, pause and play
            // screens in the else branch. Starting a level from setup clears it. Leaving a game
            // through the stats screen or the pause menu sets it again.
            if (menu == true)
            {
                // While in the menus the airstrike countdown is held at its start value and the
                // strike is re-armed, so every run begins with the full delay.
                distancetimer = 10.1f; 
                planesarrived = false;

                // clearmenu is held false on every menu frame; the story screen in the pause
                // branch clears it as well.
                clearmenu = false;

                // menumusic makes the menu track start once per visit instead of on every frame.
                // Starting a level clears the flag, so the next visit to the menu starts
                // Soundtrack[0] again.
                if (!menumusic)
                {
                    // MediaPlayer.Play replaces whatever song is playing, so the switch from level
                    // music to menu music happens once, on the first menu frame of a visit.
                    MediaPlayer.Play(Soundtrack[0]);
                    menumusic = true;
                }
                //// Press Start //// 
                if (splash)
                {
                    // The setup flag is held off while the splash shows, so whatever was left from
                    // an earlier game cannot open a setup screen behind the splash.
                    CharacterCreation = false;

                    // Space needs a fresh press, because it must have been up in PKeys, but the
                    // Start buttons are tested as held. That cannot repeat, because the first
                    // press clears splash. Whoever presses decides P1. The keyboard and pad One
                    // both give PlayerIndex.One. Pads tested later overwrite earlier ones, so if
                    // several pads press Start in the same frame, pad Four wins.
                    if (Keyboard.GetState().IsKeyDown(Keys.Space) && !PKeys.IsKeyDown(Keys.Space) || GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                    {
                        // Every later menu test reads GamePad.GetState(P1), so from here on only
                        // this pad, along with the keyboard, can steer the menus.
                        P1 = PlayerIndex.One;
                        splash = false;
                        Menu_Choice = 1;
                    }
                    // Each remaining pad runs the same three assignments with its own index, which
                    // lets any connected controller take over the menus from the splash.
                    if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed)
                    {
                        P1 = PlayerIndex.Two;
                        splash = false;
                        Menu_Choice = 1;
                    }
                    if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed)
                    {
                        P1 = PlayerIndex.Three;
                        splash = false;
                        Menu_Choice = 1;
                    }
                    if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed)
                    {
                        P1 = PlayerIndex.Four;
                        splash = false;
                        Menu_Choice = 1;
                    }
                }
                else
                {
                    //// Main Menu ////
                    #region main Menu
                    if (Single_OR_Multi == 0)
                    {
                        // Single_OR_Multi 0 is the main menu itself. Values 1 to 4 are the screens
                        // chosen from it, and the blocks further down each test their own value,
                        // so after a choice the chosen screen begins handling input in this same
                        // frame.
                        CharacterCreation = false;

                        // cursormoved records whether Up or Down fired this frame, so the arrows
                        // are repositioned only then. Resetting them on every frame would keep
                        // handing DrawingEngine a Total_moved of 0.
                        bool cursormoved = false;

                        //// Moving the menu cursor ////
                        #region Cursor Selection
                        // Move down the menu
                        if (Keyboard.GetState().IsKeyDown(Keys.Down) && PKeys.IsKeyDown(Keys.Down) != true || GamePad.GetState(P1).ThumbSticks.Left.Y < 0 && PGamepad.ThumbSticks.Left.Y >= 0)
                        {
                            // Down is detected on the edge. Either the key must have been up in
                            // PKeys, or the left stick must cross from zero or above to below zero
                            // since the last frame. Holding the key or the stick therefore moves
                            // the cursor one item, not one item per frame.
                            Menu_Choice++;
                            // The click plays before the clamp below, so pressing Down on the last
                            // item still clicks, and still counts as a move for repositioning the
                            // arrows.
                            Menu_Left.Play();
                            cursormoved = true;
                        }

                        // Move up the menu
                        if (Keyboard.GetState().IsKeyDown(Keys.Up) && PKeys.IsKeyDown(Keys.Up) != true || GamePad.GetState(P1).ThumbSticks.Left.Y > 0 && PGamepad.ThumbSticks.Left.Y <= 0)
                        {
                            // Up mirrors Down, with the stick crossing above zero. If both fire in
                            // one frame they cancel out, but cursormoved is still set and the
                            // arrows are placed again at the same item.
                            Menu_Choice--;
                            Menu_Right.Play();
                            cursormoved = true;
                        }

                        // Cursor Limiter
                        if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                        {
                            // Trial mode allows a fifth item, the purchase entry handled by case 5
                            // below; the full version stops at four. Example in the full version:
                            // on item 4, Down makes Menu_Choice 5, it is clamped back to 4 here,
                            // and the arrows are redrawn at item 4 because cursormoved is already
                            // true.
                            if (Menu_Choice > 5) { Menu_Choice = 5; }
                        }
                        else
                        {
                            if (Menu_Choice > 4) { Menu_Choice = 4; }
                        }
                        // The lower bound is 1 in both versions. The items are numbered from 1,
                        // and both switches below have no case 0, so an unclamped 0 would leave
                        // the arrows where they were and make the select press do nothing.
                        if (Menu_Choice < 1) { Menu_Choice = 1; }

                        if (cursormoved == true)
                        {
                            // Each item has fixed screen positions for its left and right arrows.
                            // Items 1 and 2 share one pair of x positions, items 3 and 4 a
                            // narrower pair, and item 5 the widest. Every case hands DrawingEngine
                            // the same Direction of 0.15 and a Total_moved of 0 along with the new
                            // positions.
                            switch (Menu_Choice)
                            {
                                case (1):
                                    DrawingEngine.ArrowPos = new Vector2(120, 250);
                                    DrawingEngine.ArrowPos2 = new Vector2(620, 250);
                                    DrawingEngine.Direction = 0.15f;
                                    DrawingEngine.Total_moved = 0;
                                    break;
                                case (2):
                                    DrawingEngine.ArrowPos = new Vector2(120, 300);
                                    DrawingEngine.ArrowPos2 = new Vector2(620, 300);
                                    DrawingEngine.Direction = 0.15f;
                                    DrawingEngine.Total_moved = 0;
                                    break;
                                case (3):
                                    DrawingEngine.ArrowPos = new Vector2(190, 360);
                                    DrawingEngine.ArrowPos2 = new Vector2(550, 360);
                                    DrawingEngine.Direction = 0.15f;
                                    DrawingEngine.Total_moved = 0;
                                    break;
                                case (4):
                                    DrawingEngine.ArrowPos = new Vector2(190, 410);
                                    DrawingEngine.ArrowPos2 = new Vector2(550, 410);
                                    DrawingEngine.Direction = 0.15f;
                                    DrawingEngine.Total_moved = 0;
                                    break;
                                case (5):
                                    // Item 5 can only be reached in trial mode, because of the
                                    // clamp above.
                                    DrawingEngine.ArrowPos = new Vector2(80, 500);
                                    DrawingEngine.ArrowPos2 = new Vector2(660, 500);
                                    DrawingEngine.Direction = 0.15f;
                                    DrawingEngine.Total_moved = 0;
                                    break;
                            }
                        }
                        #endregion

                        // Select an option from the menu //
                        if (Keyboard.GetState().IsKeyDown(Keys.Space) && PKeys.IsKeyDown(Keys.Space) != true || GamePad.GetState(P1).IsButtonDown(Buttons.A) && PGamepad.IsButtonUp(Buttons.A) == true)
                        {
                            // The previous-frame states are overwritten with the current ones
                            // before the choice is acted on. The mode blocks below run in this
                            // same frame, and without this the press that chose a mode would also
                            // count there as a fresh A or Back. For example, a pad A choosing
                            // single player would also open character creation at once.
                            Pmouse = Mouse.GetState();
                            PKeys = Keyboard.GetState();
                            // PGamepad follows P1 because only P1's pad steers the menus.
                            // PGamepad2 to PGamepad4 are read with whatever P2 to P4 held before
                            // the reset that follows.
                            PGamepad = GamePad.GetState(P1);
                            PGamepad2 = GamePad.GetState(P2);
                            PGamepad3 = GamePad.GetState(P3);
                            PGamepad4 = GamePad.GetState(P4);
                            // Every menu choice starts with no player ready, P1_is_P4 cleared and
                            // the other three player indices set to PlayerIndex.One. Multiplayer
                            // setup depends on this starting point: it runs player 2's and player
                            // 3's setup controls only while their index differs from P1.
                            P1_is_P4 = false;
                            player.P1_selected = false;
                            player.P2_selected = false;
                            player.P3_selected = false;
                            player.P4_selected = false;
                            P2 = PlayerIndex.One;
                            P3 = PlayerIndex.One;
                            P4 = PlayerIndex.One;

                            Menu_Select.Play();

                            // The menu numbers map to modes. Choice 1 sets Single_OR_Multi 1 with
                            // level 1, and choice 2 sets mode 2 with level 1. Choices 3 and 4 set
                            // those modes without touching level. Choice 5 is the trial purchase
                            // flow and never changes the mode.
                            switch (Menu_Choice)
                            {
                                case (1):
                                    Single_OR_Multi = 1;
                                    level = 1;

                                    // Setting FadeX to 0 with Fade_speed 30 restarts
                                    // DrawingEngine's fade. This same pair is written at every
                                    // screen change in this method.
                                    DrawingEngine.Fade_speed = 30; DrawingEngine.FadeX = 0;
                                    break;
                                case (2):
                                    // In trial mode choice 2 does nothing further: the select
                                    // sound has already played, but the mode stays at 0 and the
                                    // main menu remains.
                                    if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                                    {
                                        Single_OR_Multi = 2;
                                        level = 1;

                                        DrawingEngine.Fade_speed = 30;
                                        DrawingEngine.FadeX = 0;
                                    }
                                    break;
                                case (3):
                                    // Modes 3 and 4 keep whatever value level already holds and
                                    // only restart the fade. Their screens below offer nothing but
                                    // a way back.
                                    Single_OR_Multi = 3;
                                    DrawingEngine.Fade_speed = 30;
                                    DrawingEngine.FadeX = 0;
                                    break;
                                case (4):
                                    Single_OR_Multi = 4;
                                    DrawingEngine.Fade_speed = 30;
                                    DrawingEngine.FadeX = 0;
                                    break;
                                case (5):
                                    // The purchase flow checks, in this order, that a gamer is
                                    // signed in on P1, is not a guest, is signed in to Live and
                                    // may purchase content. Each failed check shows the same
                                    // single-button message box, and an absent gamer opens the
                                    // sign-in pane. Every Guide call is guarded by
                                    // Guide.IsVisible, because the Guide throws if asked to show
                                    // something while it is already open.
                                    if(Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                                    {
                                        // Indexing SignedInGamers by a PlayerIndex gives null when
                                        // no profile is signed in on that controller. That is the
                                        // case the outermost else handles.
                                        SignedInGamer signedInGamer = SignedInGamer.SignedInGamers[P1];
                                        if (signedInGamer != null)
                                        {
                                            if (signedInGamer.IsGuest == false)
                                            {
                                                if (signedInGamer.IsSignedInToLive == true)
                                                {
                                                    if (signedInGamer.Privileges.AllowPurchaseContent == true)
                                                    {
                                                        if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                                                        {
                                                            // After the marketplace opens, the cursor and arrows
                                                            // go back to item 1, so the player returns from the
                                                            // Guide to the first item instead of the purchase
                                                            // entry.
                                                            Guide.ShowMarketplace(P1);
                                                            DrawingEngine.ArrowPos = new Vector2(120, 250);
                                                            DrawingEngine.ArrowPos2 = new Vector2(620, 250);
                                                            DrawingEngine.Direction = 0.15f;
                                                            DrawingEngine.Total_moved = 0;
                                                            Menu_Choice = 1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (!Guide.IsVisible)
                                                        {
                                                            var buttons = new List<string>();
                                                            buttons.Add("Okay");
                                                            // BeginShowMessageBox is asynchronous and gets no
                                                            // callback or state, so the button pressed is never
                                                            // read here. The single Okay button, with index 0 as
                                                            // the default, only dismisses the box.
                                                            Guide.BeginShowMessageBox(
                                                                "Account Permissions",
                                                                "Please sign in with an account that can purchase games.",
                                                                buttons, 0, MessageBoxIcon.Warning, null, null);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A gamer who is signed in but not to Live gets the
                                                    // same message as one who lacks the purchase
                                                    // privilege.
                                                    if (!Guide.IsVisible)
                                                    {
                                                        var buttons = new List<string>();
                                                        buttons.Add("Okay");
                                                        Guide.BeginShowMessageBox(
                                                            "Account Permissions",
                                                            "Please sign in with an account that can purchase games.",
                                                            buttons, 0, MessageBoxIcon.Warning, null, null);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Guest profiles also get the permissions message
                                                // and never reach the marketplace call.
                                                if (!Guide.IsVisible)
                                                {
                                                    var buttons = new List<string>();
                                                    buttons.Add("Okay");
                                                    Guide.BeginShowMessageBox(
                                                        "Account Permissions",
                                                        "Please sign in with an account that can purchase games.",
                                                        buttons, 0, MessageBoxIcon.Warning, null, null);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!Guide.IsVisible)
                                            {
                                                // ShowSignIn(1, true) asks for one sign-in pane and
                                                // accepts only online profiles, so a profile signed
                                                // in this way can pass the Live check on the next
                                                // press of this item.
                                                Guide.ShowSignIn(1, true);
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Off the main menu the arrows are parked at item 1's positions on every
                        // frame. This matches Menu_Choice 1, which the ways back to the main menu
                        // below set, so the arrows and the cursor agree on return.
                        DrawingEngine.ArrowPos = new Vector2(120, 250);
                        DrawingEngine.ArrowPos2 = new Vector2(620, 250);
                        DrawingEngine.Direction = 0.15f;
                        DrawingEngine.Total_moved = 0;
                    }
                    #region Mode Deselect
                    if (Single_OR_Multi == 3) // SP Skirmish
                    {
                        // Mode 3 only offers a way back. Keyboard Back is tested as held, not as a
                        // fresh press, so merely holding it returns to the main menu. Pad B needs
                        // a fresh press against PGamepad.
                        if (Keyboard.GetState().IsKeyDown(Keys.Back) == true || GamePad.GetState(P1).IsButtonDown(Buttons.B) && PGamepad.IsButtonUp(Buttons.B) == true)
                        {
                            Single_OR_Multi = 0;
                            Menu_Choice = 1;
                            DrawingEngine.Fade_speed = 30;
                            DrawingEngine.FadeX = 0;
                        }
                    }
                    if (Single_OR_Multi == 4)
                    {
                        // Mode 4 has the same single exit as mode 3: held Back or a fresh B on P1,
                        // resetting Menu_Choice and the fade.
                        if (Keyboard.GetState().IsKeyDown(Keys.Back) == true || GamePad.GetState(P1).IsButtonDown(Buttons.B) && PGamepad.IsButtonUp(Buttons.B) == true)
                        {
                            Single_OR_Multi = 0;
                            Menu_Choice = 1;
                            DrawingEngine.Fade_speed = 30;
                            DrawingEngine.FadeX = 0;
                        }
                    }
                    if (Single_OR_Multi == 1) // SP
                    {
                        // Back or a fresh B steps back one screen: out of character creation to
                        // level selection, or from level selection to the main menu. Both halves
                        // are edge tests here, so a single press moves back only one screen even
                        // if it is held across several frames.
                        if (Keyboard.GetState().IsKeyDown(Keys.Back) && PKeys.IsKeyDown(Keys.Back) != true || GamePad.GetState(P1).IsButtonDown(Buttons.B) && PGamepad.IsButtonUp(Buttons.B) == true)
                        {
                            // In single player, CharacterCreation marks the appearance screen.
                            // Leaving it also clears Characters_Selected, so the next visit starts
                            // unconfirmed.
                            if (CharacterCreation == true)
                            {
                                CharacterCreation = false;
                                Characters_Selected = false;
                            }
                            else
                            {
                                Single_OR_Multi = 0;
                                Menu_Choice = 1;
                                DrawingEngine.Fade_speed = 30;
                                DrawingEngine.FadeX = 0;
                            }
                        }
                        #region SP Level Selection
                        // Level selection only listens while character creation is closed, which
                        // lets Left and Right be reused there to change appearance without also
                        // changing the level.
                        if (!CharacterCreation)
                        {
                            if (Keyboard.GetState().IsKeyDown(Keys.Right) && PKeys.IsKeyDown(Keys.Right) != true || GamePad.GetState(P1).ThumbSticks.Left.X > 0 && PGamepad.ThumbSticks.Left.X <= 0)
                            {
                                // Right is ignored at level 5. Example in trial mode: from level
                                // 2, level becomes 3 and the trial cap sets it back to 2, although
                                // the click still plays. In the full version the cap of 5 never
                                // triggers, because level 5 was already excluded before the
                                // increment.
                                if (level != 5)
                                {
                                    level++;
                                    Menu_Right.Play();

                                    if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && level > 2)
                                    {
                                        level = 2;
                                    }
                                    else
                                        if (level > 5)
                                        {
                                            level = 5;
                                        }
                                }
                            }
                            if (Keyboard.GetState().IsKeyDown(Keys.Left) && PKeys.IsKeyDown(Keys.Left) != true || GamePad.GetState(P1).ThumbSticks.Left.X < 0 && PGamepad.ThumbSticks.Left.X >= 0)
                            {
                                // Left stops at level 1 and plays its sound only when the level
                                // really changes, unlike Right under the trial cap.
                                if (level != 1)
                                {
                                    Menu_Left.Play();
                                    level--;
                                }
                            }
                        }
                        #region Character Creation
                        // Appearance editing runs while creation is open and the pick is not yet
                        // confirmed. Up and Down walk player.choice through 0 to 3, which picks
                        // Hair, Face, Beard or Body. Left and Right step the picked value within 0
                        // to 4 and ignore presses at either end.
                        if (CharacterCreation && !Characters_Selected)
                        {

                            if (Keyboard.GetState().IsKeyDown(Keys.Right) && PKeys.IsKeyDown(Keys.Right) != true || GamePad.GetState(P1).ThumbSticks.Left.X > 0 && PGamepad.ThumbSticks.Left.X <= 0)
                            {
                                // Example: with choice 2 and Beard 3, Right makes Beard 4, and a
                                // further Right leaves it at 4. With choice 0 and Hair 0, Left
                                // leaves Hair at 0.
                                switch (player.choice)
                                {
                                    case (0):
                                        if (player.Hair < 4) { player.Hair++; }
                                        break;
                                    case (1):
                                        if (player.Face < 4) { player.Face++; }
                                        break;
                                    case (2):
                                        if (player.Beard < 4) { player.Beard++; }
                                        break;
                                    case (3):
                                        if (player.Body < 4) { player.Body++; }
                                        break;
                                }
                            }
                            if (Keyboard.GetState().IsKeyDown(Keys.Left) && PKeys.IsKeyDown(Keys.Left) != true || GamePad.GetState(P1).ThumbSticks.Left.X < 0 && PGamepad.ThumbSticks.Left.X >= 0)
                            {
                                switch (player.choice)
                                {
                                    case (0):
                                        if (player.Hair > 0) { player.Hair--; }
                                        break;
                                    case (1):
                                        if (player.Face > 0) { player.Face--; }
                                        break;
                                    case (2):
                                        if (player.Beard > 0) { player.Beard--; }
                                        break;
                                    case (3):
                                        if (player.Body > 0) { player.Body--; }
                                        break;
                                }
                            }
                            if (Keyboard.GetState().IsKeyDown(Keys.Down) && PKeys.IsKeyDown(Keys.Down) != true || GamePad.GetState(P1).ThumbSticks.Left.Y < 0 && PGamepad.ThumbSticks.Left.Y >= 0)
                            {
                                // choice is only ever stepped inside 0 to 3, the four values both
                                // switches above handle, so each Left or Right press always
                                // reaches one of the four fields.
                                if (player.choice < 3) { player.choice++; }
                            }
                            if (Keyboard.GetState().IsKeyDown(Keys.Up) && PKeys.IsKeyDown(Keys.Up) != true || GamePad.GetState(P1).ThumbSticks.Left.Y > 0 && PGamepad.ThumbSticks.Left.Y <= 0)
                            {
                                if (player.choice > 0) { player.choice--; }
                            }

                            // Confirming with Space or a fresh A leaves the menu: menu and
                            // menumusic are cleared and the fade restarts. LEVEL gets the chosen
                            // level now instead of waiting for the copy at the top of the next
                            // frame. The level itself is built later by the play branch, when it
                            // finds fewer than two factories and no tiles.
                            if ((Keyboard.GetState().IsKeyDown(Keys.Space) && PKeys.IsKeyDown(Keys.Space) != true || GamePad.GetState(P1).IsButtonDown(Buttons.A) && PGamepad.IsButtonUp(Buttons.A) == true))
                            {
                                Characters_Selected = false;
                                CharacterCreation = false;
                                menu = false;
                                DrawingEngine.Fade_speed = 30;
                                DrawingEngine.FadeX = 0;

                                menu = false;
                                menumusic = false;
                                LEVEL.levelnumber = level;
                            }
                        }
                            #endregion Character Creation
                        #endregion SP Level selection

                        // Enter while creation is closed, or a fresh A on P1, sets
                        // CharacterCreation. It also refreshes the previous-frame states and
                        // clears the ready flags and player indices, the same reset the main-menu
                        // selection performs.
                        if (CharacterCreation == false && Keyboard.GetState().IsKeyDown(Keys.Enter) && PKeys.IsKeyDown(Keys.Enter) != true || GamePad.GetState(P1).IsButtonDown(Buttons.A) && PGamepad.IsButtonUp(Buttons.A) == true)
                        {
                            Menu_Select.Play();
                            CharacterCreation = true;

                            Pmouse = Mouse.GetState();
                            PKeys = Keyboard.GetState();
                            PGamepad = GamePad.GetState(P1);
                            P1_is_P4 = false;
                            player.P1_selected = false;
                            player.P2_selected = false;
                            player.P3_selected = false;
                            player.P4_selected = false;
                            P2 = PlayerIndex.One;
                            P3 = PlayerIndex.One;
                            P4 = PlayerIndex.One;
                        }
                    }
                    #endregion Mode Deselect 
                    #endregion
                    #region Multi
                    #region Deselect/Select - MAP
                    // Mode 2 is multiplayer setup, in three stages. A map is chosen while
                    // CharacterCreation is false. Players join and get ready while
                    // CharacterCreation is true and Characters_Selected is false. The map starts
                    // once Characters_Selected is set.
                    if (Single_OR_Multi == 2)
                    {
                        #region Map Selection
                        // Map selection treats levels 1, 2, 4 and 5 as a two-row grid and never
                        // settles on 3. Example: Right from 2 gives 3, which is bumped to 4. Left
                        // from 4 gives 3, which is dropped to 2. Right is ignored at 5 and Left at
                        // 1. None of these keys act once player setup is open.
                        if (Keyboard.GetState().IsKeyDown(Keys.Right) && PKeys.IsKeyDown(Keys.Right) != true || GamePad.GetState(P1).ThumbSticks.Left.X > 0 && PGamepad.ThumbSticks.Left.X <= 0)
                        {
                            if (level != 5 && CharacterCreation == false)
                            {
                                level++;
                                Menu_Right.Play();
                                if (level == 3)
                                {
                                    level++;
                                }
                            }
                        }
                        if (Keyboard.GetState().IsKeyDown(Keys.Left) && PKeys.IsKeyDown(Keys.Left) != true || GamePad.GetState(P1).ThumbSticks.Left.X < 0 && PGamepad.ThumbSticks.Left.X >= 0)
                        {
                            if (level != 1 && CharacterCreation == false)
                            {

                                Menu_Left.Play();
                                level--;
                                if (level == 3)
                                {
                                    level--;
                                }
                            }
                        }
                        // Up moves from the lower row, 4 or 5, to the level above it, 1 or 2; Down
                        // does the reverse. The two tests run one after the other, but neither
                        // target value matches the second test, so one press makes at most one
                        // move. Example: Down from 1 sets 4, and the test for 2 then fails. Up on
                        // 1 or 2 and Down on 4 or 5 do nothing.
                        if (Keyboard.GetState().IsKeyDown(Keys.Up) && PKeys.IsKeyDown(Keys.Up) != true || GamePad.GetState(P1).ThumbSticks.Left.Y > 0 && PGamepad.ThumbSticks.Left.Y <= 0)
                        {
                            if (level == 4 && CharacterCreation == false)
                            {
                                Menu_Left.Play();
                                level = 1;
                            }
                            if (level == 5 && CharacterCreation == false)
                            {
                                Menu_Left.Play();
                                level = 2;
                            }
                        }
                        if (Keyboard.GetState().IsKeyDown(Keys.Down) && PKeys.IsKeyDown(Keys.Down) != true || GamePad.GetState(P1).ThumbSticks.Left.Y < 0 && PGamepad.ThumbSticks.Left.Y >= 0)
                        {
                            if (level == 1 && CharacterCreation == false)
                            {
                                Menu_Left.Play();
                                level = 4;
                            }
                            if (level == 2 && CharacterCreation == false)
                            {
                                Menu_Left.Play();
                                level = 5;
                            }
                        }
                        #endregion Map Selection
                        // Back out //
                        if (Keyboard.GetState().IsKeyDown(Keys.Back) == true || GamePad.GetState(P1).IsButtonDown(Buttons.B) == true)
                        {
                            // Back or B, both tested as held, returns to the main menu from any
                            // multiplayer stage. Every ready flag and player index is cleared, so
                            // the next visit begins again from map selection with no players
                            // joined.
                            Single_OR_Multi = 0;
                            Menu_Choice = 1;
                            DrawingEngine.Fade_speed = 30;
                            DrawingEngine.FadeX = 0;
                            P1_is_P4 = false;
                            player.P1_selected = false;
                            player.P2_selected = false;
                            player.P3_selected = false;
                            player.P4_selected = false;
                            P2 = PlayerIndex.One;
                            P3 = PlayerIndex.One;
                            P4 = PlayerIndex.One;
                        }

                        // Create a character start //
                        if (Keyboard.GetState().IsKeyDown(Keys.Enter) && PKeys.IsKeyDown(Keys.Enter) != true || GamePad.GetState(P1).IsButtonDown(Buttons.A) == true && PGamepad.IsButtonUp(Buttons.A) == true)
                        {
                            // Enter or a fresh A on the map screen opens player setup. The
                            // CharacterCreation test keeps later presses from clearing the join
                            // list again while setup is open. The list is emptied and seeded with
                            // P1's pad number, so the player who chose the map is always listed
                            // first.
                            if (!CharacterCreation)
                            {
                                // PGamepad is refreshed here so that this A press is not taken as
                                // player 1's ready press further down in this same frame.
                                PGamepad = GamePad.GetState(P1);
                                CharacterCreation = true;
                                Menu_Select.Play();

                                P1_is_P4 = false;
                                player.P1_selected = false;
                                player.P2_selected = false;
                                player.P3_selected = false;
                                player.P4_selected = false;
                                P2 = PlayerIndex.One;
                                P3 = PlayerIndex.One;
                                P4 = PlayerIndex.One;

                                Playerindexinorder.Clear();

                                // Casting P1 to int stores the pad as a number from 0 to 3. The
                                // join scan below compares against these numbers, and the mapping
                                // further down casts them back to PlayerIndex.
                                Playerindexinorder.Add((int)P1);
                            }
                        }
                        //Start up your joysticks after character creation appears.
                        if (!Characters_Selected && CharacterCreation)
                        {
                            #region Adding Players to Game if they press a button
                            // While setup is open, Start on any pad joins that pad, and NumPad7, 8
                            // and 9 join pads Two, Three and Four from the keyboard; pad One has
                            // no key. The scan sets add when the pad number is already listed, and
                            // the number is appended only when add stayed false. Repeat presses
                            // therefore never duplicate an entry, and join order is kept.
                            if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                            {
                                bool add = false;
                                // Example: the list is [1] and pad One presses Start. No entry
                                // equals 0, add stays false, and the list becomes [1, 0]. Holding
                                // Start on the next frame finds the 0 and leaves the list
                                // unchanged.
                                for (int I = 0; I < Playerindexinorder.Count; I++)
                                {
                                    if (Playerindexinorder[I] == 0)
                                    {
                                        add = true;
                                    }
                                }

                                if (add == false) { Playerindexinorder.Add(0); }

                            }
                            if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.NumPad7) && !PKeys.IsKeyDown(Keys.NumPad7))
                            {
                                bool add = false;

                                for (int I = 0; I < Playerindexinorder.Count; I++)
                                {
                                    if (Playerindexinorder[I] == 1)
                                    {
                                        add = true;
                                    }
                                }

                                if (add == false) { Playerindexinorder.Add(1); }
                            }
                            if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.NumPad8) && !PKeys.IsKeyDown(Keys.NumPad8))
                            {
                                bool add = false;
                                for (int I = 0; I < Playerindexinorder.Count; I++)
                                {
                                    if (Playerindexinorder[I] == 2)
                                    {
                                        add = true;
                                    }
                                }

                                if (add == false) { Playerindexinorder.Add(2); }
                            }
                            if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.NumPad9) && !PKeys.IsKeyDown(Keys.NumPad9))
                            {
                                bool add = false;
                                for (int I = 0; I < Playerindexinorder.Count; I++)
                                {
                                    if (Playerindexinorder[I] == 3)
                                    {
                                        add = true;
                                    }
                                }

                                if (add == false) { Playerindexinorder.Add(3); }
                            }
                            #endregion
                            #region Assigning The players in order to there indexes

                            // Players are mapped in join order: the first entry becomes P1, the
                            // second P2 and so on. Positions beyond the end of the list leave P2
                            // to P4 at the PlayerIndex.One set when setup opened. Example: the
                            // list [1, 0, 3] gives P1 Two, P2 One, P3 Four and P4 One.
                            if (Playerindexinorder.Count() > 0)
                            {
                                P1 = (PlayerIndex)Playerindexinorder[0];
                                if (Playerindexinorder.Count() > 1) { P2 = (PlayerIndex)Playerindexinorder[1]; }
                                if (Playerindexinorder.Count() > 2) { P3 = (PlayerIndex)Playerindexinorder[2]; }
                                if (Playerindexinorder.Count() > 3) { P4 = (PlayerIndex)Playerindexinorder[3]; }
                            }



                            #endregion

                            #region Check if they are ready to hit the battle
                            // NumPad1, tested as held, or a fresh A on P1 marks player 1 ready.
                            // From then on, player 1's appearance controls below stop responding,
                            // and nothing in this block clears the flag again.
                            if (Keyboard.GetState().IsKeyDown(Keys.NumPad1) || GamePad.GetState(P1).IsButtonDown(Buttons.A) && PGamepad.IsButtonUp(Buttons.A) == true)
                            {
                                player.P1_selected = true;
                            }

                            #region P1 Controls
                            // Player 1 edits the same player fields as single-player creation,
                            // with the same 0 to 3 range for choice and 0 to 4 range for each
                            // value, using the arrow keys or P1's stick.
                            if (player.P1_selected == false)
                            {
                                if (Keyboard.GetState().IsKeyDown(Keys.Right) && PKeys.IsKeyDown(Keys.Right) != true || GamePad.GetState(P1).ThumbSticks.Left.X > 0 && PGamepad.ThumbSticks.Left.X <= 0)
                                {
                                    switch (player.choice)
                                    {
                                        case (0):
                                            if (player.Hair < 4) { player.Hair++; }
                                            break;
                                        case (1):
                                            if (player.Face < 4) { player.Face++; }
                                            break;
                                        case (2):
                                            if (player.Beard < 4) { player.Beard++; }
                                            break;
                                        case (3):
                                            if (player.Body < 4) { player.Body++; }
                                            break;
                                    }
                                }
                                if (Keyboard.GetState().IsKeyDown(Keys.Left) && PKeys.IsKeyDown(Keys.Left) != true || GamePad.GetState(P1).ThumbSticks.Left.X < 0 && PGamepad.ThumbSticks.Left.X >= 0)
                                {
                                    switch (player.choice)
                                    {
                                        case (0):
                                            if (player.Hair > 0) { player.Hair--; }
                                            break;
                                        case (1):
                                            if (player.Face > 0) { player.Face--; }
                                            break;
                                        case (2):
                                            if (player.Beard > 0) { player.Beard--; }
                                            break;
                                        case (3):
                                            if (player.Body > 0) { player.Body--; }
                                            break;
                                    }
                                }
                                if (Keyboard.GetState().IsKeyDown(Keys.Down) && PKeys.IsKeyDown(Keys.Down) != true || GamePad.GetState(P1).ThumbSticks.Left.Y < 0 && PGamepad.ThumbSticks.Left.Y >= 0)
                                {
                                    if (player.choice < 3) { player.choice++; }
                                }
                                if (Keyboard.GetState().IsKeyDown(Keys.Up) && PKeys.IsKeyDown(Keys.Up) != true || GamePad.GetState(P1).ThumbSticks.Left.Y > 0 && PGamepad.ThumbSticks.Left.Y <= 0)
                                {
                                    if (player.choice > 0) { player.choice--; }
                                }
                            }
                            #endregion P1
                            #region Start Map
                            // Space, or A or Start held on P1, tries to start. The pad buttons
                            // have no edge test, so the A press that readies player 1 also starts
                            // the map if the others are already ready. Levels below 3 need all
                            // four players ready, while level 3 and above need only players 1 and
                            // 2. On success the map is started below in this same frame.
                            if (Keyboard.GetState().IsKeyDown(Keys.Space) && PKeys.IsKeyDown(Keys.Space) != true || GamePad.GetState(P1).IsButtonDown(Buttons.A) == true || GamePad.GetState(P1).IsButtonDown(Buttons.Start) == true)
                            {
                                if (level < 3 && player.P1_selected && player.P2_selected && player.P3_selected && player.P4_selected)
                                {
                                    Characters_Selected = true;
                                    CharacterCreation = false;
                                }
                                // Example: on level 4, with players 1 and 2 ready, the test passes
                                // whether or not players 3 and 4 are ready. On level 2 all four
                                // flags are needed, and the first test decides.
                                if (level >= 3 && player.P1_selected && player.P2_selected)
                                {
                                    Characters_Selected = true;
                                    CharacterCreation = false;
                                }
                            }
                            #endregion
                            #region P2 Controls
                            if (P2 != P1)
                            {
                                // Player 2's setup runs only while P2 differs from P1. NumPad2 is
                                // tested as held. The ready flag is set before the editing
                                // controls are checked, so the frame that readies player 2 already
                                // ignores its stick and keys.
                                if (Keyboard.GetState().IsKeyDown(Keys.NumPad2) || GamePad.GetState(P2).IsButtonDown(Buttons.A) && PGamepad2.IsButtonUp(Buttons.A) == true)
                                {
                                    player.P2_selected = true;
                                }
                                if (player.P2_selected == false)
                                {
                                    // Keyboard B steps player 2's current value up. It edits the
                                    // p2 fields that go with p2choice, within the same 0 to 4
                                    // bounds as player 1.
                                    if (Keyboard.GetState().IsKeyDown(Keys.B) && PKeys.IsKeyDown(Keys.B) != true || GamePad.GetState(P2).ThumbSticks.Left.X > 0 && PGamepad2.ThumbSticks.Left.X <= 0)
                                    {
                                        switch (player.p2choice)
                                        {
                                            case (0):
                                                if (player.p2Hair < 4) { player.p2Hair++; }
                                                break;
                                            case (1):
                                                if (player.p2Face < 4) { player.p2Face++; }
                                                break;
                                            case (2):
                                                if (player.p2Beard < 4) { player.p2Beard++; }
                                                break;
                                            case (3):
                                                if (player.p2Body < 4) { player.p2Body++; }
                                                break;
                                        }
                                    }
                                    // Player 2 has no keyboard key for stepping left or moving up.
                                    // Those steps come only from P2's stick crossing zero, checked
                                    // against PGamepad2.
                                    if (GamePad.GetState(P2).ThumbSticks.Left.X < 0 && PGamepad2.ThumbSticks.Left.X >= 0)
                                    {
                                        switch (player.p2choice)
                                        {
                                            case (0):
                                                if (player.p2Hair > 0) { player.p2Hair--; }
                                                break;
                                            case (1):
                                                if (player.p2Face > 0) { player.p2Face--; }
                                                break;
                                            case (2):
                                                if (player.p2Beard > 0) { player.p2Beard--; }
                                                break;
                                            case (3):
                                                if (player.p2Body > 0) { player.p2Body--; }
                                                break;
                                        }
                                    }
                                    // Keyboard V, or P2's stick crossing below zero, moves
                                    // p2choice down, stopping at 3.
                                    if (Keyboard.GetState().IsKeyDown(Keys.V) && PKeys.IsKeyDown(Keys.V) != true || GamePad.GetState(P2).ThumbSticks.Left.Y < 0 && PGamepad2.ThumbSticks.Left.Y >= 0)
                                    {
                                        if (player.p2choice < 3) { player.p2choice++; }
                                    }
                                    if (GamePad.GetState(P2).ThumbSticks.Left.Y > 0 && PGamepad2.ThumbSticks.Left.Y <= 0)
                                    {
                                        if (player.p2choice > 0) { player.p2choice--; }
                                    }
                                }
                            }
                            #endregion P2 
                            #region P3
                            // Player 3 follows the same pattern as player 2. NumPad3 readies it,
                            // keyboard G and H give the right and down steps, and the p3 fields
                            // are edited within the same bounds, compared against PGamepad3.
                            if (P3 != P1)
                            {
                                if (Keyboard.GetState().IsKeyDown(Keys.NumPad3) || GamePad.GetState(P3).IsButtonDown(Buttons.A) && PGamepad3.IsButtonUp(Buttons.A) == true)
                                {
                                    player.P3_selected = true;
                                }
                                if (player.P3_selected == false)
                                {
                                    if (Keyboard.GetState().IsKeyDown(Keys.G) && PKeys.IsKeyDown(Keys.G) != true || GamePad.GetState(P3).ThumbSticks.Left.X > 0 && PGamepad3.ThumbSticks.Left.X <= 0)
                                    {
                                        switch (player.p3choice)
                                        {
                                            case (0):
                                                if (player.p3Hair < 4) { player.p3Hair++; }
                                                break;
                                            case (1):
                                                if (player.p3Face < 4) { player.p3Face++; }
                                                break;
                                            case (2):
                                                if (player.p3Beard < 4) { player.p3Beard++; }
                                                break;
                                            case (3):
                                                if (player.p3Body < 4) { player.p3Body++; }
                                                break;
                                        }
                                    }
                                    if (GamePad.GetState(P3).ThumbSticks.Left.X < 0 && PGamepad3.ThumbSticks.Left.X >= 0)
                                    {
                                        switch (player.p3choice)
                                        {
                                            case (0):
                                                if (player.p3Hair > 0) { player.p3Hair--; }
                                                break;
                                            case (1):
                                                if (player.p3Face > 0) { player.p3Face--; }
                                                break;
                                            case (2):
                                                if (player.p3Beard > 0) { player.p3Beard--; }
                                                break;
                                            case (3):
                                                if (player.p3Body > 0) { player.p3Body--; }
                                                break;
                                        }
                                    }
                                    if (Keyboard.GetState().IsKeyDown(Keys.H) && PKeys.IsKeyDown(Keys.H) != true || GamePad.GetState(P3).ThumbSticks.Left.Y < 0 && PGamepad3.ThumbSticks.Left.Y >= 0)
                                    {
                                        if (player.p3choice < 3) { player.p3choice++; }
                                    }
                                    if (GamePad.GetState(P3).ThumbSticks.Left.Y > 0 && PGamepad3.ThumbSticks.Left.Y <= 0)
                                    {
                                        if (player.p3choice > 0) { player.p3choice--; }
                                    }
                                }
                            }
                            #endregion P3
                            #region P4
                            // Player 4's setup runs when P1_is_P4 is set or P4 has been mapped to
                            // a pad other than One. NumPad4, held, or a fresh A on P4 readies it,
                            // and keyboard T steps its current value up.
                            if (P1_is_P4 == true || P4 != PlayerIndex.One)
                            {
                                if (Keyboard.GetState().IsKeyDown(Keys.NumPad4) || GamePad.GetState(P4).IsButtonDown(Buttons.A) && PGamepad4.IsButtonUp(Buttons.A) == true)
                                {
                                    player.P4_selected = true;
                                }
                                if (player.P4_selected == false)
                                {
                                    if (Keyboard.GetState().IsKeyDown(Keys.T) && PKeys.IsKeyDown(Keys.T) != true || GamePad.GetState(P4).ThumbSticks.Left.X > 0 && PGamepad4.ThumbSticks.Left.X <= 0)
                                    {
                                        switch (player.p4choice)
                                        {
                                            case (0):
                                                if (player.p4Hair < 4) { player.p4Hair++; }
                                                break;
                                            case (1):
                                                if (player.p4Face < 4) { player.p4Face++; }
                                                break;
                                            case (2):
                                                if (player.p4Beard < 4) { player.p4Beard++; }
                                                break;
                                            case (3):
                                                if (player.p4Body < 4) { player.p4Body++; }
                                                break;
                                        }
                                    }
                                    if (Keyboard.GetState().IsKeyDown(Keys.Left) && PKeys.IsKeyDown(Keys.Left) != true || GamePad.GetState(P4).ThumbSticks.Left.X < 0 && PGamepad4.ThumbSticks.Left.X >= 0)
                                    {
                                        switch (player.p4choice)
                                        {
                                            case (0):
                                                if (player.p4Hair > 0) { player.p4Hair--; }
                                                break;
                                            case (1):
                                                if (player.p4Face > 0) { player.p4Face--; }
                                                break;
                                            case (2):
                                                if (player.p4Beard > 0) { player.p4Beard--; }
                                                break;
                                            case (3):
                                                if (player.p4Body > 0) { player.p4Body--; }
                                                break;
                                        }
                                    }
                                    // Player 4 moves between its choices only with P4's stick,
                                    // checked against PGamepad4.
                                    if (GamePad.GetState(P4).ThumbSticks.Left.Y < 0 && PGamepad4.ThumbSticks.Left.Y >= 0)
                                    {
                                        if (player.p4choice < 3) { player.p4choice++; }
                                    }
                                    if (GamePad.GetState(P4).ThumbSticks.Left.Y > 0 && PGamepad4.ThumbSticks.Left.Y <= 0)
                                    {
                                        if (player.p4choice > 0) { player.p4choice--; }
                                    }
                                }
                            }
                            #endregion P4 
                            #endregion  Check if they are ready to hit the battle
                        }
                        // Once everyone needed is ready the map starts in this frame. Every case
                        // does the same things: it restarts the fade, clears menu and menumusic,
                        // and writes the level to LEVEL.levelnumber. Only levels 1 to 5 can start,
                        // and the select sound plays regardless. Characters_Selected stays set
                        // until the stats screen, a quit from the pause menu or the story screen
                        // clears it.
                        if (Characters_Selected)
                        {
                            Menu_Select.Play();
                            #region START MULTI LEVEL
                            switch (level)
                            {
                                case (1):
                                    DrawingEngine.Fade_speed = 30; DrawingEngine.FadeX = 0;
                                    menu = false;
                                    menumusic = false;
                                    // level is written back with the value it already holds.
                                    // LEVEL.levelnumber receives it now instead of at the next
                                    // frame's copy.
                                    LEVEL.levelnumber = 1; level = 1;
                                    break;
                                case (2):
                                    DrawingEngine.Fade_speed = 30; DrawingEngine.FadeX = 0;
                                    menu = false;
                                    menumusic = false;
                                    LEVEL.levelnumber = 2; level = 2;
                                    break;
                                case (3):
                                    DrawingEngine.Fade_speed = 30; DrawingEngine.FadeX = 0;
                                    menu = false;
                                    menumusic = false;
                                    LEVEL.levelnumber = 3; level = 3;
                                    break;
                                case (4):
                                    DrawingEngine.Fade_speed = 30; DrawingEngine.FadeX = 0;
                                    menu = false;
                                    menumusic = false;
                                    LEVEL.levelnumber = 4; level = 4;
                                    break;
                                case (5):
                                    DrawingEngine.Fade_speed = 30; DrawingEngine.FadeX = 0;
                                    menu = false;
                                    menumusic = false;
                                    LEVEL.levelnumber = 5; level = 5;
                                    break;
                            }
                            #endregion
                        }
                    }
                    #endregion Deselect/Select - MAP
                    #endregion Multi
                }
            }
            else
            {/// MENU > FALSE
                // With the menu off, OBJECTIVE.Stats chooses between the end-of-game stats screen
                // and the running game. It is cleared here when the stats screen is left.
                switch (OBJECTIVE.Stats)
                {
                    case (true):
                        // Because && binds tighter than ||, a fresh Space or a fresh Start always
                        // leaves the stats screen, while a fresh A or B leaves it only when paused
                        // is also set.
                        if (Keyboard.GetState().IsKeyDown(Keys.Space) && PKeys.IsKeyDown(Keys.Space) != true || GamePad.GetState(P1).IsButtonDown(Buttons.Start) && PGamepad.IsButtonUp(Buttons.Start) == true || GamePad.GetState(P1).IsButtonDown(Buttons.A) && PGamepad.IsButtonDown(Buttons.A) != true && paused == true || GamePad.GetState(P1).IsButtonDown(Buttons.B) && PGamepad.IsButtonDown(Buttons.B) != true && paused == true)
                        {
                            LoadMenu();
                            // DeleteLevelAssets gets the finished game's lists together with
                            // Single_OR_Multi. That value is still the old mode here, because it
                            // is zeroed only afterwards, so the cleanup sees the mode being left.
                            LEVEL.DeleteLevelAssets(units, Factory, Bullets, ResPoint, player, Players[1], Sound, Tiles,
                                Terrain, Soundtrack, ObjectiveBuildings, Single_OR_Multi, Players, Cursor,
                                Cars, CityBlocks, Explosions, PlaneExplosions, Spronck_AI, STATIC_AI, EditList);
                            // The return lands on the main menu, not the splash: splash keeps its
                            // value and P1 keeps its pad. The level of 0 reaches LEVEL through the
                            // copy at the top of the next Update.
                            menu = true; Single_OR_Multi = 0; level = 0; Menu_Choice = 1; PGamepad = GamePad.GetState(P1);
                            Characters_Selected = false;
                            // Stats and wingame are both cleared so the next game starts with
                            // neither set. Stats still set would send play straight to this screen
                            // once the next level begins, because the stats branch is checked
                            // before play.
                            OBJECTIVE.Stats = false;
                            OBJECTIVE.wingame = false;
                            player.P1_selected = false;
                            player.P3_selected = false;
                            player.P2_selected = false;
                            player.P4_selected = false;
                            // The join and ready state is cleared as in setup, so the next
                            // multiplayer setup starts with only P1.
                            P1_is_P4 = false;
                            P2 = PlayerIndex.One;
                            P3 = PlayerIndex.One;
                            P4 = PlayerIndex.One;
                        }
                        break;
                    case (false):
                        // paused covers two screens: the pause menu, and the story screen shown
                        // while OBJECTIVE.storytime is set. While either is up, live play is not
                        // updated, because that code lives in the else below.
                        if (paused)
                        {

                            if (OBJECTIVE.storytime == false)
                            {
                                // P, a fresh Start or a fresh B resumes. The && paused parts are
                                // always true inside this branch, so they change nothing.
                                if (Keyboard.GetState().IsKeyDown(Keys.P) && PKeys.IsKeyDown(Keys.P) != true || GamePad.GetState(P1).IsButtonDown(Buttons.Start) && PGamepad.IsButtonDown(Buttons.Start) != true && paused == true || GamePad.GetState(P1).IsButtonDown(Buttons.B) && PGamepad.IsButtonDown(Buttons.B) != true && paused == true)
                                {
                                    paused = false;
                                }

                                // pauseoption 1 is the volume row and 2 is the quit row. Up and
                                // Down jump straight to one row or the other instead of stepping,
                                // so repeated presses in one direction keep the same row.
                                if (Keyboard.GetState().IsKeyDown(Keys.Down) && PKeys.IsKeyDown(Keys.Down) != true || GamePad.GetState(P1).ThumbSticks.Left.Y < 0 && PGamepad.ThumbSticks.Left.Y >= 0)
                                {
                                    pauseoption = 2;
                                }
                                if (Keyboard.GetState().IsKeyDown(Keys.Up) && PKeys.IsKeyDown(Keys.Up) != true || GamePad.GetState(P1).ThumbSticks.Left.Y > 0 && PGamepad.ThumbSticks.Left.Y <= 0)
                                {
                                    pauseoption = 1;
                                }

                                if (pauseoption == 1)
                                {
                                    // Left and Right change MediaPlayer.Volume by 0.1 for each
                                    // fresh press. Example: at 0.5, three Right presses give about
                                    // 0.8, subject to float rounding.
                                    if (Keyboard.GetState().IsKeyDown(Keys.Right) && PKeys.IsKeyDown(Keys.Right) != true || GamePad.GetState(P1).ThumbSticks.Left.X > 0 && PGamepad.ThumbSticks.Left.X <= 0)
                                    {
                                        MediaPlayer.Volume = MediaPlayer.Volume + 0.1f;
                                    }
                                    if (Keyboard.GetState().IsKeyDown(Keys.Left) && PKeys.IsKeyDown(Keys.Left) != true || GamePad.GetState(P1).ThumbSticks.Left.X < 0 && PGamepad.ThumbSticks.Left.X >= 0)
                                    {
                                        MediaPlayer.Volume = MediaPlayer.Volume - 0.1f;
                                    }
                                }
                                else
                                {
                                    // On the quit row, Q or a fresh Back or A abandons the game.
                                    // The level assets are deleted with the same call the stats
                                    // screen uses, and the game returns all the way to the splash
                                    // screen with paused cleared, so the next game does not start
                                    // paused.
                                    if (Keyboard.GetState().IsKeyDown(Keys.Q) && PKeys.IsKeyDown(Keys.Q) != true || GamePad.GetState(P1).IsButtonDown(Buttons.Back) == true && PGamepad.IsButtonUp(Buttons.Back) == true || GamePad.GetState(P1).IsButtonDown(Buttons.A) == true && PGamepad.IsButtonUp(Buttons.A) == true)
                                    {
                                        // The setup flags are cleared too, so the next visit to
                                        // either setup begins at the map or level screen.
                                        Characters_Selected = false;
                                        CharacterCreation = false;
                                        DrawingEngine.Fade_speed = 30;
                                        DrawingEngine.FadeX = 0;
                                        LEVEL.DeleteLevelAssets(units, Factory, Bullets, ResPoint, player, Players[1], Sound, Tiles,
                                         Terrain, Soundtrack, ObjectiveBuildings, Single_OR_Multi, Players, Cursor,
                                         Cars, CityBlocks, Explosions, PlaneExplosions, Spronck_AI, STATIC_AI, EditList);
                                        // Single_OR_Multi is zeroed only after DeleteLevelAssets
                                        // has received it, as on the stats screen. LoadMenu runs
                                        // last, after menu, splash and paused are all set.
                                        Single_OR_Multi = 0;
                                        menu = true; splash = true; paused = false; LoadMenu();
                                    }
                                }
                            }
                            else
                            {
                                // On the story screen, Space or a fresh A dismisses it. paused and
                                // storytime are cleared together, so the pause menu does not open
                                // in its place on the next frame.
                                clearmenu = false;
                                if (Keyboard.GetState().IsKeyDown(Keys.Space) && PKeys.IsKeyDown(Keys.Space) != true || GamePad.GetState(P1).IsButtonDown(Buttons.A) && PGamepad.IsButtonUp(Buttons.A) == true)
                                {
                                    paused = false;
                                    OBJECTIVE.storytime = false;
                                    Characters_Selected = false;
                                    CharacterCreation = false;
                                }
                            }
                        }
                        else
                        {
                            // Play is frozen while the Guide is shown. Single_OR_Multi then picks
                            // single-player rules (1) or multiplayer rules (2), and any other
                            // value does nothing here.
                            if (Microsoft.Xna.Framework.GamerServices.Guide.IsVisible == false)
                            {
                                switch (Single_OR_Multi)
                                {
                                    case (1):
                                        
                                        // Case 1 builds its level on demand. With fewer than two
                                        // factories and no tiles, it calls setlevel and
                                        // RecalcBlocks in that order, resets wait, calls
                                        // UnLoadMenu and leaves the switch, so input and the tick
                                        // first run on the next frame. With fewer than two
                                        // factories but tiles present, it calls LoadMenu instead.
                                        if (Factory.Count < 2)
                                        {
                                            if (Tiles.Count > 0) { LoadMenu(); }
                                            else
                                            {
                                                LEVEL.setlevel(Tiles, tilenum, Factory, ResPoint, FactoryTex, ResPointTex, Tiles, RockTex,
                                                    Terrain, TreeTex, WaterTex, player, Soundtrack, Track1, Track2, GrassTex, SnowTex, DesertTex,
                                                    RoadTex, CityTex, ObjectiveBuildings, PlaneTex, units, InfrantryTex, HeavyInfTex, TankTex,
                                                    ArtillaryTex, Single_OR_Multi, Players, Cursor, CursorTex, PlaneTex2, CityBlocks, CityTex2, CityTex3, CityTex4, CityTex5,
                                                    HydroPlantTex, Cars, CarTex, TurretTex, ChestTex, LumberTex, FloodCenterTex, CoalTex, PlaneExplosions, explosionTex, LaserCannonTex, GasStationTex,
                                                    CactusTex1, CactusTex2, CactusTex3, TRockTex1, TRockTex2, Lamp1, Lamp2, AutumnTreeTex, SnowTreeTex, PlaneCrash, SandVergeH, GrassVergeH, 
                                                    CityTex31, CityTex32, BridgeSideTex, BridgeTex, Spronck_AI, STATIC_AI, CraterTex, TankTreadTex, FenceA, FenceA2, FenceH, FrozenPond, MountainTex, HangerTex, LogD, LogD2, LogD3, LogD4, LogH, LogTruck, LogV, RoadsignTex, Helipad, Helipad2, Sandbags, Sandbags2, Sandbags3, false, Editor, EditList, ContentRootDirectory, DAL);
                                                LEVEL.RecalcBlocks(Tiles, tilenum, units, LEVEL, tilenum, Factory, ResPoint, RockTex, CityTex, WaterTex, CityBlocks, ResPointTex,
                                                    ObjectiveBuildings, Players, Terrain, PlaneCrash,
                                                    Single_OR_Multi, TankTreadTex, FenceA, FenceA2, FenceH, FrozenPond, Helipad, Helipad2, BridgeSideTex, BridgeTex, redtex, bluetex, yellowtex, purpletex, CraterTex,
                                                    GrassVergeH, GrassVergeH2, GrassVergeV, GrassVergeV2, SandVergeH, SandVergeH2, SandVergeV, SandVergeV2, RoadsignTex, Snow_Verge, Snow_Verge2, Snow_Verge3, Snow_Verge4,
                                                    PlaneTex, PlaneTex2, LandingStripTex);
                                                wait = 0;
                                                UnLoadMenu();
                                                break;
                                            }
                                        }

                                        // Cinemactic pause
                                        if (GamePad.GetState(P1).IsButtonDown(Buttons.B) && PGamepad.IsButtonUp(Buttons.B) == true || Keyboard.GetState().IsKeyDown(Keys.P) && PKeys.IsKeyDown(Keys.P) != true) 
                                        {
                                            paused = true;
                                        }

                                        // Every Players entry gets its per-frame Update with the
                                        // shared Factory list before any input is applied, and
                                        // UpdateIndicators then runs with Indicator and the same
                                        // players.
                                        for (int I = 0; I < Players.Count; I++)
                                        {
                                            Players[I].Update(gameTime, Players[I], Factory);
                                        }
                                        player.UpdateIndicators(Indicator, Players, player); 
                                        #region Positioning of Cursor
                                        // The cursor moves speed units per frame at full stick
                                        // tilt. Stick Y is subtracted because stick up is positive
                                        // while screen Y grows downward. Each axis moves only if
                                        // the new coordinate stays strictly between its min and
                                        // max; otherwise that axis stays put for the frame.
                                        // Example: with speed 10, X at 100 and stick X at 0.5, X
                                        // becomes 105 if 105 lies inside minx and maxx.
                                        P1TR = GamePad.GetState(P1).Triggers.Right;
                                        P1LX = GamePad.GetState(P1).ThumbSticks.Left.X;
                                        P1LY = GamePad.GetState(P1).ThumbSticks.Left.Y;
                                        // The bounds work is skipped when the stick is centred;
                                        // XNA's default dead zone reports exact zeros there.
                                        if (P1LX != 0 || P1LY != 0)
                                        {
                                            if (Cursor[0].Pos.X + P1LX * speed < maxx && Cursor[0].Pos.X + P1LX * speed > minx) { Cursor[0].Pos.X += P1LX * speed; }
                                            if (Cursor[0].Pos.Y - P1LY * speed < maxy && Cursor[0].Pos.Y - P1LY * speed > miny) { Cursor[0].Pos.Y -= P1LY * speed; }
                                        }
                                        #endregion
                                        #region New Movement Implentation
                                        // A move order needs the right trigger at 0.1 or more,
                                        // rising since the last frame, and P1Timeout above
                                        // PlayerTimeout_max. P1Timeout counts frames since the
                                        // last order, because it is cleared here and incremented
                                        // at the end of every Update.
                                        if (GamePad.GetState(P1).Triggers.Right >= 0.1)
                                        {
                                            // Example: with PlayerTimeout_max 10, an order at one
                                            // frame sets P1Timeout to 0. It reaches 11 eleven
                                            // frames later, and only then can a new rising pull
                                            // give another order.
                                            if (PGamepad.Triggers.Right < GamePad.GetState(P1).Triggers.Right && P1Timeout > PlayerTimeout_max)
                                            {
                                                P1Timeout = 0;
                                                foreach (Sprite unit in units)
                                                {
                                                    if (unit.selected && unit.faction == Players[0].faction)
                                                    {
                                                        // The cursor becomes a zero-size box, and each of
                                                        // the first tilenum tiles an 8 by 8 box from its
                                                        // position. Every tile that touches the point
                                                        // reassigns TargetTile, so when the point lies on a
                                                        // shared edge the last matching index wins. The
                                                        // unit's Path is cleared together with the new
                                                        // target.
                                                        cursorBox.Min.X = Cursor[0].Pos.X;
                                                        cursorBox.Min.Y = Cursor[0].Pos.Y;
                                                        cursorBox.Max.X = Cursor[0].Pos.X;
                                                        cursorBox.Max.Y = Cursor[0].Pos.Y;

                                                        for (int I = 0; I < tilenum; I++)
                                                        {
                                                            tileBox.Min.X = Tiles[I].Pos.X;
                                                            tileBox.Min.Y = Tiles[I].Pos.Y;
                                                            tileBox.Max.X = Tiles[I].Pos.X + 8;
                                                            tileBox.Max.Y = Tiles[I].Pos.Y + 8;

                                                            if (cursorBox.Intersects(tileBox)) { unit.TargetTile = I; unit.Path.Clear(); }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                        #region SELECT with Controller
                                        // Circle selection only runs when Controller_In_Use is
                                        // set; otherwise IsSelecting is forced false on every
                                        // frame.
                                        if (Controller_In_Use == true)
                                        {
                                            if (GamePad.GetState(P1).Triggers.Left > 0)
                                            {
                                                // Whenever the left trigger is pulled further than
                                                // on the last frame, all of this player's units are
                                                // deselected first. While the trigger stays down,
                                                // any own unit whose 16 by 16 box around its
                                                // position touches the radius-75 circle is added, so
                                                // sweeping the cursor grows the selection.
                                                if (PGamepad.Triggers.Left < GamePad.GetState(P1).Triggers.Left)
                                                {
                                                    foreach (Sprite Unit in units)
                                                    {
                                                        if (Unit.faction == Players[0].faction) { Unit.selected = false; }
                                                    }
                                                }
                                                // The circle is centred on the middle of the cursor
                                                // texture, using integer halves of its width and
                                                // height, while move orders use the cursor's
                                                // top-left position.
                                                circle.Center.X = Cursor[0].Pos.X + Cursor[0].tex.Width / 2;
                                                circle.Center.Y = Cursor[0].Pos.Y + Cursor[0].tex.Height / 2;
                                                circle.Radius = 75;

                                                // IsSelecting stays true only while the trigger is
                                                // down. The else below clears it.
                                                Players[0].IsSelecting = true;

                                                foreach (Sprite unit in units)
                                                {
                                                    if (unit.faction == Players[0].faction)
                                                    {
                                                        unitBox.Min.X = unit.Pos.X - 8;
                                                        unitBox.Min.Y = unit.Pos.Y - 8;
                                                        unitBox.Max.X = unit.Pos.X + 8;
                                                        unitBox.Max.Y = unit.Pos.Y + 8;

                                                        // Example: a unit at (200, 200) has the box (192,
                                                        // 192) to (208, 208). With the circle centred at
                                                        // (270, 200), the nearest box edge is 62 away,
                                                        // inside radius 75, so the unit is selected.
                                                        if (circle.Intersects(unitBox))
                                                        {
                                                            unit.selected = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Players[0].IsSelecting = false;
                                            }
                                        }
                                        else
                                        {
                                            Players[0].IsSelecting = false;
                                        }
                                        #endregion
                                        #region TIMING THE Program
                                        // The accumulator grows by each frame's own elapsed time.
                                        // The logic tick below runs only once current catches up
                                        // with next, and next is then pushed delay.Ticks ahead of
                                        // current.
                                        current += gameTime.ElapsedGameTime.Ticks;
                                        // If a frame runs long, current may pass next by more than
                                        // delay, but at most one tick runs per frame, because next
                                        // is rebased on current rather than on the old next.
                                        // Example: with delay 10 ticks, current 100 and next 95,
                                        // the tick runs and next becomes 110.
                                        if (current >= next)
                                        {
                                            // STATIC_AI calls Readline, then builds the head of
                                            // its Units2build queue. Alive units are counted
                                            // before and after produceMPunit, and the head is
                                            // removed only if the count rose. An order that
                                            // produced nothing therefore stays queued and is tried
                                            // again on the next tick.
                                            if (STATIC_AI.active)
                                            {
                                                STATIC_AI.Readline(tempunits, Tiles, Factory, InfrantryTex, TankTex,
                                                    ArtillaryTex, HeavyInfTex, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex, Players, units, ResPoint);
                                                if (STATIC_AI.Units2build.Count > 0)
                                                {
                                                    int count = 0;
                                                    for (int I = 0; I < units.Count; I++)
                                                    {
                                                        if (units[I].alive) { count += 1; }
                                                    }
                                                    player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[STATIC_AI.playernum], TankTex, ArtillaryTex, HeavyInfTex,
                                                    (STATIC_AI.Units2build[0]), Players[STATIC_AI.playernum].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                                    int count2 = 0;
                                                    for (int I = 0; I < units.Count; I++)
                                                    {
                                                        if (units[I].alive) { count2 += 1; }
                                                    }
                                                    // Example: 12 alive units before and 13 after
                                                    // removes the head; 12 both times keeps it.
                                                    if (count < count2) { STATIC_AI.Units2build.Remove(STATIC_AI.Units2build[0]); }
                                                }
                                            }
                                            // DAL resets its wait, then runs its analysis,
                                            // objective calculation and objective state steps in
                                            // that order before building. Its production goes into
                                            // tempunits, and success is judged by tempunits
                                            // growing, not by alive counts.
                                            if (DAL.Active)
                                            {
                                                DAL.wait = 0;
                                                DAL.MetricAnalysis(units, Players, ResPoint, Factory, BUILDING);
                                                DAL.Calculate_Objective(units, Factory, Players, ResPoint);
                                                DAL.Objective_State(ResPoint, units, Players, Factory, Tiles);
                                                if (DAL.Units2build.Count > 0)
                                                {
                                                    int count2 = tempunits.Count;
                                                    player.produceMPunit(tempunits, Tiles, Factory, InfrantryTex,
                                                    Players[DAL.playernum], TankTex, ArtillaryTex,
                                                    HeavyInfTex, (DAL.Units2build[0]), Players[DAL.playernum].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                                    // Example: tempunits at 3 before and 4 after removes
                                                    // the head; if it stays at 3, the same order is
                                                    // tried on the next tick.
                                                    if (count2 < tempunits.Count) { DAL.Units2build.Remove(DAL.Units2build[0]); }
                                                }
                                            }

                                            // DAL.wait is incremented on every tick whether or not
                                            // DAL is active. When DAL is active it was zeroed
                                            // above, so it reads 1 after the tick.
                                            DAL.wait += 1;

                                            // The third AI pass runs its analysis, then PHASE with
                                            // BULLET.FirstContact, then Readline, and builds the
                                            // head of its queue with the same tempunits growth
                                            // test as DAL.
                                            if (Spronck_AI.Active)
                                            {
                                                Spronck_AI.MetricAnalysis(units, Players, ResPoint, Factory, BUILDING);
                                                Spronck_AI.PHASE(BULLET.FirstContact, Factory, BUILDING);
                                                Spronck_AI.Readline(tempunits, Tiles, Factory, InfrantryTex, Players[Spronck_AI.playernum], TankTex,
                                                    ArtillaryTex, HeavyInfTex, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex, Players, units, ResPoint);
                                                if (Spronck_AI.Units2build.Count > 0)
                                                {
                                                    int count2 = tempunits.Count;
                                                    player.produceMPunit(tempunits, Tiles, Factory, InfrantryTex,
                                                    Players[Spronck_AI.playernum], TankTex, ArtillaryTex,
                                                    HeavyInfTex, (Spronck_AI.Units2build[0]), Players[Spronck_AI.playernum].faction, TankGunTex,
                                                    InfGunTex, HinfGunTex, ArtGunTex);
                                                    if (count2 < tempunits.Count) { Spronck_AI.Units2build.Remove(Spronck_AI.Units2build[0]); }
                                                }
                                            }
                                            // next is set only after all three AI passes. The
                                            // simulation steps that follow belong to the same
                                            // tick.
                                            next = current + delay.Ticks;
                                            Control = 0;

                                            // Within the tick, current tiles are recomputed before
                                            // buildings and firing, and objectives are checked
                                            // after firing, as the comment below requires.
                                            path.MPCurrentTile(units, Tiles, tilenum);

                                            BUILDING.MPControl(Players, ResPoint, units, ObjectiveBuildings, TurretTex);

                                            // The true argument after InfrantryGun3 is the only
                                            // difference from the multiplayer call, which passes
                                            // false there.
                                            BULLET.MPFire(units, Bullets, BULLET, Factory, Sound, InfrantryGun, HinfrantryGun,
                                                   TankGun, ArtillaryGun, Explosions, explosionTex, Explosion, ArtillaryexplosionTex, TankexplosionTex,
                                                   InfrantryexplosionTex, HInfrantryexplosionTex, false, ObjectiveBuildings, PlaneTex, PlaneTex2,
                                                   HinfrantryGun2, InfrantryGun2, InfrantryGun3, true, level, ObjectiveBuildings);

                                            //MUST CALL AFTER BULLET FIRE TO AVOID ERROR 

                                            OBJECTIVE.WinORLOSE(LEVEL, Factory, ResPoint, ObjectiveBuildings, distancetimer, PlaneTex, PlaneTex2, player);

                                            // PLANE BOMB //
                                            if (LEVEL.levelnumber == 2 | LEVEL.levelnumber == 3 )
                                            {
                                                // The strike itself happens only on level 2, but
                                                // distancetimer counts down on both levels 2 and 3,
                                                // by 0.002 per tick while it is 1.5 or more. From
                                                // the 10.1 set on the menu, that takes about 4300
                                                // ticks. On any other level the timer is held at
                                                // 10.1. WinORLOSE above receives its value on each
                                                // tick.
                                                if (LEVEL.levelnumber == 2 && distancetimer < 1.5)
                                                {
                                                    if (planesarrived == false)
                                                     {
                                                        // The strike adds three plane-textured entries to
                                                        // ObjectiveBuildings at x 340, 540 and 740 and y
                                                        // -500, -300 and -500, each with a 96 by 96
                                                        // rectangle. It also gives player 0 30 resource and
                                                        // zeroes player 1's resource and unitcap.
                                                        ObjectiveBuildings.Add(new Building(PlaneTex.tex, new Vector2(340 , -500)));
                                                        ObjectiveBuildings[ObjectiveBuildings.Count - 1].Rect.Height = 96;
                                                        ObjectiveBuildings[ObjectiveBuildings.Count - 1].Rect.Width = 96;

                                                        ObjectiveBuildings.Add(new Building(PlaneTex.tex, new Vector2(540, -300)));
                                                        ObjectiveBuildings[ObjectiveBuildings.Count - 1].Rect.Height = 96;
                                                        ObjectiveBuildings[ObjectiveBuildings.Count - 1].Rect.Width = 96;

                                                        ObjectiveBuildings.Add(new Building(PlaneTex.tex, new Vector2(740 , -500)));
                                                        ObjectiveBuildings[ObjectiveBuildings.Count - 1].Rect.Height = 96;
                                                        ObjectiveBuildings[ObjectiveBuildings.Count - 1].Rect.Width = 96;
                                                        Players[0].resource += 30;
                                                        // planesarrived is cleared on the menu, so the
                                                        // strike happens once per run.
                                                        planesarrived = true;
                                                        Players[1].resource = 0;
                                                        Players[1].unitcap = 0;
                                                    }
                                                    // Planes are found again on each tick by comparing
                                                    // their texture with PlaneTex.tex, so any
                                                    // ObjectiveBuildings entry drawn with that texture
                                                    // moves and bombs as well. Each moves down 1.5 per
                                                    // tick while y is below 1000; from -500 that takes
                                                    // 1000 ticks.
                                                    if (ObjectiveBuildings.Count > 0 && planesarrived == true)
                                                    {
                                                        Random RANDO = new Random();
                                                        for (int I = 0; I < ObjectiveBuildings.Count; I++)
                                                        {

                                                            if (ObjectiveBuildings[I].tex == PlaneTex.tex && ObjectiveBuildings[I].Pos.Y < 1000)
                                                            {
                                                                ObjectiveBuildings[I].Pos.Y += 1.5f;


                                                                // The bomb box spans 128 to the left of the plane
                                                                // and 200 above it, so the damage trails behind the
                                                                // plane as it moves down. A decorative explosion is
                                                                // added at a random point 20 to 99 left of it and 40
                                                                // to 199 above it.
                                                                bombBox = new BoundingBox(new Vector3(ObjectiveBuildings[I].Pos.X - 128, ObjectiveBuildings[I].Pos.Y -200 , 0), new Vector3(ObjectiveBuildings[I].Pos.X, ObjectiveBuildings[I].Pos.Y, 0));

                                                                PlaneExplosions.Add(new SimpleSprite(explosionTex.tex, new Vector2(ObjectiveBuildings[I].Pos.X - RANDO.Next(20, 100), ObjectiveBuildings[I].Pos.Y - RANDO.Next(40, 200))));

                                                                //// Cluster bomb damage ////

                                                                for (int x = 0; x < units.Count; x++)
                                                                {
                                                                    // On every tick that a plane's box touches them,
                                                                    // units of any faction but 0 lose 1 health, using a
                                                                    // 16 by 16 box, and factories of any owner but 0
                                                                    // lose 2, using a 128 by 64 box. Example: a unit
                                                                    // covered by two planes for 10 ticks loses 20
                                                                    // health.
                                                                    if (units[x].alive && units[x].faction != 0)
                                                                    {
                                                                        hitBox = new BoundingBox(new Vector3(units[x].Pos, 0), new Vector3(units[x].Pos.X + 16, units[x].Pos.Y + 16, 0));

                                                                        if (bombBox.Intersects(hitBox))
                                                                        {
                                                                            units[x].health -= 1;
                                                                        }
                                                                    }
                                                                }
                                                                for (int x = 0; x < Factory.Count; x++)
                                                                {
                                                                    if (Factory[x].owner != 0)
                                                                    {
                                                                        hitBox = new BoundingBox(new Vector3(Factory[x].Pos.X, Factory[x].Pos.Y, 0), new Vector3(Factory[x].Pos.X + 128, Factory[x].Pos.Y + 64, 0));

                                                                        if (bombBox.Intersects(hitBox))
                                                                        {
                                                                            Factory[x].health -= 2;
                                                                        }
                                                                    }
                                                                }

                                                                // building is set to 1 once, while the plane is
                                                                // still above y -200. For all three planes that
                                                                // happens on their first moving tick, since the test
                                                                // runs after the move.
                                                                if (ObjectiveBuildings[I].Pos.Y < -200 && ObjectiveBuildings[I].building == 0)
                                                                {
                                                                    ObjectiveBuildings[I].building = 1;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    distancetimer -= .002f;
                                                }
                                            }
                                            else
                                            {
                                                distancetimer = 10.1f;
                                            }

                                            #region Route Rethinking/Updating
                                            // Units whose target differs from their tile go to
                                            // path.Targetfault with 16. A unit already at its
                                            // target pushes away every other unit on the same tile
                                            // that is also at its own target, moving it by a
                                            // randomly chosen offset.
                                            foreach (Sprite Unit in units)
                                            {
                                                if (Unit.TargetTile != Unit.tile)
                                                {
                                                    path.Targetfault(Tiles, tilenum, Unit, 16);
                                                }
                                                else
                                                {
                                                    foreach (Sprite check in units)
                                                    {
                                                        if (check != Unit)
                                                        {
                                                            if(check.tile == Unit.tile && check.TargetTile == check.tile)
                                                            {
                                                                // RANDOM.Next(0, 8) gives 0 to 7, picking an offset
                                                                // of -94, -93, -92, -1, +1, +92, +93 or +94 in the
                                                                // Tiles list. Decreases must leave the index above
                                                                // 0, and increases must stay below tilenum;
                                                                // otherwise the unit stays for this tick. Example:
                                                                // tile 100 with case 0 moves to tile 6, tile 50 with
                                                                // case 0 stays, and tile 94 with case 0 stays
                                                                // because 0 is not above 0.
                                                                switch (RANDOM.Next(0,8))
                                                                {
                                                                    case (0):
                                                                        if(check.tile - 94 > 0)
                                                                        { check.Pos = Tiles[check.tile - 94].Pos; check.tile -= 94; }
                                                                        break;
                                                                    case (1):
                                                                        if (check.tile - 93 > 0)
                                                                        { check.Pos = Tiles[check.tile - 93].Pos; check.tile -= 93; }
                                                                        break;
                                                                    case (2):
                                                                        if (check.tile - 92 > 0)
                                                                        { check.Pos = Tiles[check.tile - 92].Pos; check.tile -= 92; }
                                                                        break;
                                                                    case (3):
                                                                        if (check.tile - 1 > 0)
                                                                        { check.Pos = Tiles[check.tile - 1].Pos; check.tile -= 1; }
                                                                        break;
                                                                    case (4):
                                                                        if (check.tile + 1 < tilenum)
                                                                        { check.Pos = Tiles[check.tile + 1].Pos; check.tile += 1; }
                                                                        break;
                                                                    case (5):
                                                                        if (check.tile + 92 < tilenum)
                                                                        { check.Pos = Tiles[check.tile + 92].Pos; check.tile += 92; }
                                                                        break;
                                                                    case (6):
                                                                        if (check.tile + 93 < tilenum)
                                                                        { check.Pos = Tiles[check.tile + 93].Pos; check.tile += 93; }
                                                                        break;
                                                                    case (7):
                                                                        if (check.tile + 94 < tilenum)
                                                                        { check.Pos = Tiles[check.tile + 94].Pos; check.tile += 94; }
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }                                                      
                                                }
                                            }
                                            
                                            // Pathfinding for all units runs last in the tick,
                                            // after targets and positions have been adjusted
                                            // above.
                                            path.expMPfindpath(Tiles, tilenum, units, GrassTex, SnowTex, DesertTex, RoadTex);
                                            #endregion
                                        }
                                        #endregion

                                        #region Check for bullet into troop


                                        // Deaths are handled on every frame, not only on ticks.
                                        // Each unit below 1 health with type 1 to 4 lowers its
                                        // faction's unitlimit by one and takes a free explosion.
                                        // Every unit below 1 health, whatever its type, is then
                                        // passed to reset_unit.
                                        for (int I = 0; I < units.Count; I++)
                                        {

                                            if (units[I].health < 1)
                                            {

                                                switch (units[I].type)
                                                {

                                                    case 1:
                                                        // Players is indexed by the unit's faction here, so
                                                        // Players must have an entry at every faction number
                                                        // a unit can carry.
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            // Explosion objects are reused from a fixed pool.
                                                            // The first one not alive is taken, and none are
                                                            // ever created here.
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                // Type is set as a string matching the unit type,
                                                                // and speed is reused to carry the faction. Types 1
                                                                // and 2 get a 20 by 20 rectangle, and types 3 and 4
                                                                // a 32 by 32 one.
                                                                Explosions[P].Type = "1";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 20;
                                                                Explosions[P].Rect.Height = 20;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    case 2:
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                Explosions[P].Type = "2";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 20;
                                                                Explosions[P].Rect.Height = 20;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    case 3:
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                Explosions[P].Type = "3";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 32;
                                                                Explosions[P].Rect.Height = 32;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    case 4:
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                Explosions[P].Type = "4";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 32;
                                                                Explosions[P].Rect.Height = 32;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;


                                                }
                                                // reset_unit runs even when no free explosion was
                                                // found, so a pool with nothing free loses only the
                                                // effect, not the death.
                                                units[I].reset_unit();
                                            }
                                        }

                                        // Factories with health below 1 are taken out of the list.
                                        // The Factory.Count test at the top of this case then sees
                                        // the smaller count on the next frame.
                                        for (int I = 0; I < Factory.Count; I++)
                                        {
                                            if (Factory[I].health < 1)
                                            {
                                                Factory.Remove(Factory[I]);
                                            }
                                        }

                                        #endregion

                                        #region  Player Control Section By Spawning Mechanic 
                                        // Spawn requests for player 0 map A or Q to type 0, B or W
                                        // to type 1, X or E to type 2 and Y or R to type 3.
                                        // produceMPunit receives that number and Players[0]'s
                                        // faction.
                                        if (GamePad.GetState(P1).IsButtonDown(Buttons.A) == true && PGamepad.IsButtonUp(Buttons.A) == true || Keyboard.GetState().IsKeyDown(Keys.Q) && PKeys.IsKeyDown(Keys.Q) != true)
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex, Players[0],
                                                TankTex, ArtillaryTex, HeavyInfTex,
                                                0, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }//Spawn infintry
                                        if ((GamePad.GetState(P1).IsButtonDown(Buttons.B) == true && PGamepad.IsButtonUp(Buttons.B) == true || Keyboard.GetState().IsKeyDown(Keys.W) && PKeys.IsKeyDown(Keys.W) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[0], TankTex, ArtillaryTex, HeavyInfTex,
                                                1, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }//Spawn Tank
                                        if ((GamePad.GetState(P1).IsButtonDown(Buttons.X) == true && PGamepad.IsButtonUp(Buttons.X) == true || Keyboard.GetState().IsKeyDown(Keys.E) && PKeys.IsKeyDown(Keys.E) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[0], TankTex, ArtillaryTex, HeavyInfTex,
                                                2, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }//Spawn Artillary 
                                        if ((GamePad.GetState(P1).IsButtonDown(Buttons.Y) == true && PGamepad.IsButtonUp(Buttons.Y) == true || Keyboard.GetState().IsKeyDown(Keys.R) && PKeys.IsKeyDown(Keys.R) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[0], TankTex, ArtillaryTex, HeavyInfTex,
                                                3, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }// Spawn heavy inf 
                                        #endregion
                                        // This break ends case 1. The Sound trim after the switch
                                        // still runs on this frame.
                                        break;


                                    // Multiplayer builds its level only when Tiles is empty and,
                                    // unlike case 1, carries on with play in the same frame.
                                    case (2):
                                        if (Tiles.Count < 1)
                                        {
                                            LEVEL.setlevel(Tiles, tilenum, Factory, ResPoint, FactoryTex, ResPointTex, Tiles, RockTex,
                                                Terrain, TreeTex, WaterTex, player, Soundtrack, Track1, Track2, GrassTex, SnowTex, DesertTex,
                                                RoadTex, CityTex, ObjectiveBuildings, PlaneTex, units, InfrantryTex, HeavyInfTex, TankTex,
                                                ArtillaryTex, Single_OR_Multi, Players, Cursor, CursorTex, PlaneTex2, CityBlocks, CityTex2, CityTex3, CityTex4, CityTex5,
                                                HydroPlantTex, Cars, CarTex, TurretTex, ChestTex, LumberTex, FloodCenterTex, CoalTex, PlaneExplosions, explosionTex, LaserCannonTex, GasStationTex,
                                                CactusTex1, CactusTex2, CactusTex3, TRockTex1, TRockTex2, Lamp1, Lamp2, AutumnTreeTex, SnowTreeTex, PlaneCrash, SandVergeH, GrassVergeH,
                                                CityTex31, CityTex32, BridgeSideTex, BridgeTex, Spronck_AI, STATIC_AI, CraterTex, TankTreadTex, FenceA, FenceA2, FenceH, FrozenPond, MountainTex, HangerTex, LogD, LogD2, LogD3, LogD4, LogH, LogTruck, LogV, RoadsignTex, 
                                                Helipad, Helipad2, Sandbags, Sandbags2, Sandbags3, false, Editor, EditList, ContentRootDirectory, DAL);
                                            LEVEL.RecalcBlocks(Tiles, tilenum, units, LEVEL, tilenum, Factory, ResPoint, RockTex, CityTex, WaterTex, CityBlocks, ResPointTex,
                                                ObjectiveBuildings, Players, Terrain, PlaneCrash,
                                                Single_OR_Multi, TankTreadTex, FenceA, FenceA2, FenceH, FrozenPond, Helipad, Helipad2, BridgeSideTex, BridgeTex, redtex, bluetex, yellowtex, purpletex, CraterTex,
                                                GrassVergeH, GrassVergeH2, GrassVergeV, GrassVergeV2, SandVergeH, SandVergeH2, SandVergeV, SandVergeV2, RoadsignTex, Snow_Verge, Snow_Verge2, Snow_Verge3, Snow_Verge4,
                                                PlaneTex, PlaneTex2, LandingStripTex);
                                            UnLoadMenu();
                                        }

                                        // A fresh B or P on P1 pauses, as in single player, while
                                        // the rest of this frame still runs.
                                        if (GamePad.GetState(P1).IsButtonDown(Buttons.B) && PGamepad.IsButtonUp(Buttons.B) == true || Keyboard.GetState().IsKeyDown(Keys.P) && PKeys.IsKeyDown(Keys.P) != true) { paused = true; }

                                        // From here each multiplayer frame runs, in order: player
                                        // updates, each player's cursor, move orders and circle
                                        // selection, then the tick, win and loss checks, spawns,
                                        // deaths and select-all.
                                        for (int I = 0; I < Players.Count; I++)
                                        {
                                            Players[I].Update(gameTime, Players[I], Factory);
                                        }
                                        player.UpdateIndicators(Indicator, Players, player);

                                        #region P1 Cusor
                                        // Player 1 uses the same cursor, move-order and
                                        // circle-select rules as single player, with pad P1,
                                        // PGamepad, Cursor[0], Players[0] and P1Timeout.
                                        P1TR = GamePad.GetState(P1).Triggers.Right;
                                        P1LX = GamePad.GetState(P1).ThumbSticks.Left.X;
                                        P1LY = GamePad.GetState(P1).ThumbSticks.Left.Y;
                                        if (P1LX != 0 || P1LY != 0)
                                        {
                                            if (Cursor[0].Pos.X + P1LX * speed < maxx && Cursor[0].Pos.X + P1LX * speed > minx) { Cursor[0].Pos.X += P1LX * speed; }
                                            if (Cursor[0].Pos.Y - P1LY * speed < maxy && Cursor[0].Pos.Y - P1LY * speed > miny) { Cursor[0].Pos.Y -= P1LY * speed; }
                                        }

                                        // New Movement Implentation 
                                        #region Movement
                                        if (GamePad.GetState(P1).Triggers.Right >= 0.1)
                                        {
                                            if (PGamepad.Triggers.Right < GamePad.GetState(P1).Triggers.Right && P1Timeout > PlayerTimeout_max)
                                            {
                                                P1Timeout = 0;
                                                foreach (Sprite unit in units)
                                                {
                                                    if (unit.selected && unit.faction == Players[0].faction)
                                                    {
                                                        cursorBox.Min.X = Cursor[0].Pos.X;
                                                        cursorBox.Min.Y = Cursor[0].Pos.Y;
                                                        cursorBox.Max.X = Cursor[0].Pos.X;
                                                        cursorBox.Max.Y = Cursor[0].Pos.Y;

                                                        for (int I = 0; I < tilenum; I++)
                                                        {
                                                            tileBox.Min.X = Tiles[I].Pos.X;
                                                            tileBox.Min.Y = Tiles[I].Pos.Y;
                                                            tileBox.Max.X = Tiles[I].Pos.X + 8;
                                                            tileBox.Max.Y = Tiles[I].Pos.Y + 8;

                                                            if (cursorBox.Intersects(tileBox)) { unit.TargetTile = I; unit.Path.Clear();}
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                        #endregion P1
                                        #region NEW SELECT through Controller
                                        if (Controller_In_Use == true)
                                        {
                                            if (GamePad.GetState(P1).Triggers.Left > 0)
                                            {
                                                if (PGamepad.Triggers.Left < GamePad.GetState(P1).Triggers.Left)
                                                {
                                                    foreach (Sprite Unit in units)
                                                    {
                                                        if (Unit.faction == Players[0].faction) { Unit.selected = false; }
                                                    }
                                                }
                                                circle.Center.X = Cursor[0].Pos.X + Cursor[0].tex.Width / 2;
                                                circle.Center.Y = Cursor[0].Pos.Y + Cursor[0].tex.Height / 2;
                                                circle.Radius = 75;

                                                Players[0].IsSelecting = true;

                                                foreach (Sprite unit in units)
                                                {
                                                    if (unit.faction == Players[0].faction)
                                                    {
                                                        unitBox.Min.X = unit.Pos.X - 8;
                                                        unitBox.Min.Y = unit.Pos.Y - 8;
                                                        unitBox.Max.X = unit.Pos.X + 8;
                                                        unitBox.Max.Y = unit.Pos.Y + 8;

                                                        if (circle.Intersects(unitBox))
                                                        {
                                                            unit.selected = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Players[0].IsSelecting = false;
                                            }
                                        }
                                        else
                                        {
                                            Players[0].IsSelecting = false;
                                        }
                                        #endregion
                                        #region P2 Cursor
                                        // Player 2's cursor runs on every map, so two-player maps
                                        // drive Cursor[1] from pad P2, checked against PGamepad2.
                                        P2TR = GamePad.GetState(P2).Triggers.Right;
                                        P2LX = GamePad.GetState(P2).ThumbSticks.Left.X;
                                        P2LY = GamePad.GetState(P2).ThumbSticks.Left.Y;
                                        if (P2LX != 0 || P2LY != 0)
                                        {
                                            if (Cursor[1].Pos.X + P2LX * speed < maxx && Cursor[1].Pos.X + P2LX * speed > minx) { Cursor[1].Pos.X += P2LX * speed; }
                                            if (Cursor[1].Pos.Y - P2LY * speed < maxy && Cursor[1].Pos.Y - P2LY * speed > miny) { Cursor[1].Pos.Y -= P2LY * speed; }
                                        }

                                        #region Movement
                                        if (GamePad.GetState(P2).Triggers.Right >= 0.1)
                                        {
                                            // P2Timeout grows only in multiplayer, at the end of
                                            // Update, so player 2's gap between orders is counted
                                            // in frames just like player 1's.
                                            if (PGamepad2.Triggers.Right < GamePad.GetState(P2).Triggers.Right && P2Timeout > PlayerTimeout_max)
                                            {
                                                P2Timeout = 0;
                                                foreach (Sprite unit in units)
                                                {
                                                    if (unit.selected && unit.faction == Players[1].faction)
                                                    {
                                                        cursorBox.Min.X = Cursor[1].Pos.X;
                                                        cursorBox.Min.Y = Cursor[1].Pos.Y;
                                                        cursorBox.Max.X = Cursor[1].Pos.X;
                                                        cursorBox.Max.Y = Cursor[1].Pos.Y;

                                                        for (int I = 0; I < tilenum; I++)
                                                        {
                                                            tileBox.Min.X = Tiles[I].Pos.X;
                                                            tileBox.Min.Y = Tiles[I].Pos.Y;
                                                            tileBox.Max.X = Tiles[I].Pos.X + 8;
                                                            tileBox.Max.Y = Tiles[I].Pos.Y + 8;

                                                            if (cursorBox.Intersects(tileBox)) { unit.TargetTile = I; unit.Path.Clear(); }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                        #endregion P2
                                        #region NEW SELECTION THROUGH GAMEPAD

                                        if (Controller_In_Use == true)
                                        {
                                            // Player 2 selects units with pad P2 around Cursor[1],
                                            // clearing and adding only units of Players[1]'s
                                            // faction.
                                            if (GamePad.GetState(P2).Triggers.Left > 0)
                                            {
                                                if (PGamepad2.Triggers.Left < GamePad.GetState(P2).Triggers.Left)
                                                {
                                                    foreach (Sprite Unit in units)
                                                    {
                                                        if (Unit.faction == Players[1].faction) { Unit.selected = false; }
                                                    }
                                                }
                                                circle.Center.X = Cursor[1].Pos.X + Cursor[1].tex.Width / 2;
                                                circle.Center.Y = Cursor[1].Pos.Y + Cursor[1].tex.Height / 2;
                                                circle.Radius = 75;

                                                Players[1].IsSelecting = true;

                                                foreach (Sprite unit in units)
                                                {
                                                    if (unit.faction == Players[1].faction)
                                                    {
                                                        unitBox.Min.X = unit.Pos.X - 8;
                                                        unitBox.Min.Y = unit.Pos.Y - 8;
                                                        unitBox.Max.X = unit.Pos.X + 8;
                                                        unitBox.Max.Y = unit.Pos.Y + 8;

                                                        if (circle.Intersects(unitBox))
                                                        {
                                                            unit.selected = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                Players[1].IsSelecting = false;
                                            }
                                        }
                                        else
                                        {
                                            Players[1].IsSelecting = false;
                                        }

                                        #endregion
                                        #region P3 CUSOR
                                        // Players 3 and 4 are only driven on levels below 3, the
                                        // maps for which setup demands four ready players.
                                        if (level < 3)
                                        {
                                            P3TR = GamePad.GetState(P3).Triggers.Right;
                                            P3LX = GamePad.GetState(P3).ThumbSticks.Left.X;
                                            P3LY = GamePad.GetState(P3).ThumbSticks.Left.Y;
                                            if (P3LX != 0 || P3LY != 0)
                                            {
                                                if (Cursor[2].Pos.X + P3LX * speed < maxx && Cursor[2].Pos.X + P3LX * speed > minx) { Cursor[2].Pos.X += P3LX * speed; }
                                                if (Cursor[2].Pos.Y - P3LY * speed < maxy && Cursor[2].Pos.Y - P3LY * speed > miny) { Cursor[2].Pos.Y -= P3LY * speed; }
                                            }

                                            #region Movement
                                            if (GamePad.GetState(P3).Triggers.Right >= 0.1)
                                            {
                                                if (PGamepad3.Triggers.Right < GamePad.GetState(P3).Triggers.Right && P3Timeout > PlayerTimeout_max)
                                                {
                                                    P3Timeout = 0;
                                                    foreach (Sprite unit in units)
                                                    {
                                                        if (unit.selected && unit.faction == Players[2].faction)
                                                        {
                                                            cursorBox.Min.X = Cursor[2].Pos.X;
                                                            cursorBox.Min.Y = Cursor[2].Pos.Y;
                                                            cursorBox.Max.X = Cursor[2].Pos.X;
                                                            cursorBox.Max.Y = Cursor[2].Pos.Y;

                                                            for (int I = 0; I < tilenum; I++)
                                                            {
                                                                tileBox.Min.X = Tiles[I].Pos.X;
                                                                tileBox.Min.Y = Tiles[I].Pos.Y;
                                                                tileBox.Max.X = Tiles[I].Pos.X + 8;
                                                                tileBox.Max.Y = Tiles[I].Pos.Y + 8;

                                                                if (cursorBox.Intersects(tileBox)) { unit.TargetTile = I; unit.Path.Clear(); }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            #endregion
                                            #endregion P3
                                            #region NEW SELECTION THROUGH GAMEPAD

                                            if (Controller_In_Use == true)
                                            {
                                                if (GamePad.GetState(P3).Triggers.Left > 0)
                                                {
                                                    if (PGamepad3.Triggers.Left < GamePad.GetState(P3).Triggers.Left)
                                                    {
                                                        foreach (Sprite Unit in units)
                                                        {
                                                            if (Unit.faction == Players[2].faction) { Unit.selected = false; }
                                                        }
                                                    }
                                                    circle.Center.X = Cursor[2].Pos.X + Cursor[2].tex.Width / 2;
                                                    circle.Center.Y = Cursor[2].Pos.Y + Cursor[2].tex.Height / 2;
                                                    circle.Radius = 75;

                                                    Players[2].IsSelecting = true;

                                                    foreach (Sprite unit in units)
                                                    {
                                                        if (unit.faction == Players[2].faction)
                                                        {
                                                            unitBox.Min.X = unit.Pos.X - 8;
                                                            unitBox.Min.Y = unit.Pos.Y - 8;
                                                            unitBox.Max.X = unit.Pos.X + 8;
                                                            unitBox.Max.Y = unit.Pos.Y + 8;

                                                            if (circle.Intersects(unitBox))
                                                            {
                                                                unit.selected = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    Players[2].IsSelecting = false;
                                                }
                                            }
                                            else
                                            {
                                                Players[2].IsSelecting = false;
                                            }

                                            #endregion
                                            #region P4 Cursor
                                            // Player 4 uses pad P4, PGamepad4, Cursor[3],
                                            // Players[3] and P4Timeout, inside the same level test
                                            // as player 3.
                                            P4TR = GamePad.GetState(P4).Triggers.Right;
                                            P4LX = GamePad.GetState(P4).ThumbSticks.Left.X;
                                            P4LY = GamePad.GetState(P4).ThumbSticks.Left.Y;
                                            if (P4LX != 0 || P4LY != 0)
                                            {
                                                if (Cursor[3].Pos.X + P4LX * speed < maxx && Cursor[3].Pos.X + P4LX * speed > minx) { Cursor[3].Pos.X += P4LX * speed; }
                                                if (Cursor[3].Pos.Y - P4LY * speed < maxy && Cursor[3].Pos.Y - P4LY * speed > miny) { Cursor[3].Pos.Y -= P4LY * speed; }
                                            }

                                            #region Movement
                                            if (GamePad.GetState(P4).Triggers.Right >= 0.1)
                                            {
                                                if (PGamepad4.Triggers.Right < GamePad.GetState(P4).Triggers.Right && P4Timeout > PlayerTimeout_max)
                                                {
                                                    P4Timeout = 0;
                                                    foreach (Sprite unit in units)
                                                    {
                                                        if (unit.selected && unit.faction == Players[3].faction)
                                                        {
                                                            cursorBox.Min.X = Cursor[3].Pos.X;
                                                            cursorBox.Min.Y = Cursor[3].Pos.Y;
                                                            cursorBox.Max.X = Cursor[3].Pos.X;
                                                            cursorBox.Max.Y = Cursor[3].Pos.Y;

                                                            for (int I = 0; I < tilenum; I++)
                                                            {
                                                                tileBox.Min.X = Tiles[I].Pos.X;
                                                                tileBox.Min.Y = Tiles[I].Pos.Y;
                                                                tileBox.Max.X = Tiles[I].Pos.X + 8;
                                                                tileBox.Max.Y = Tiles[I].Pos.Y + 8;

                                                                if (cursorBox.Intersects(tileBox)) { unit.TargetTile = I; unit.Path.Clear(); }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                            #endregion
                                            #endregion P4
                                            #region NEW SELECT THROUGH GAMEPAD

                                            if (Controller_In_Use == true)
                                            {
                                                if (GamePad.GetState(P4).Triggers.Left > 0)
                                                {
                                                    if (PGamepad4.Triggers.Left < GamePad.GetState(P4).Triggers.Left)
                                                    {
                                                        foreach (Sprite Unit in units)
                                                        {
                                                            if (Unit.faction == Players[3].faction) { Unit.selected = false; }
                                                        }
                                                    }
                                                    circle.Center.X = Cursor[3].Pos.X + Cursor[3].tex.Width / 2;
                                                    circle.Center.Y = Cursor[3].Pos.Y + Cursor[3].tex.Height / 2;
                                                    circle.Radius = 75;

                                                    Players[3].IsSelecting = true;

                                                    foreach (Sprite unit in units)
                                                    {
                                                        if (unit.faction == Players[3].faction)
                                                        {
                                                            unitBox.Min.X = unit.Pos.X - 8;
                                                            unitBox.Min.Y = unit.Pos.Y - 8;
                                                            unitBox.Max.X = unit.Pos.X + 8;
                                                            unitBox.Max.Y = unit.Pos.Y + 8;

                                                            if (circle.Intersects(unitBox))
                                                            {
                                                                unit.selected = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    Players[3].IsSelecting = false;
                                                }
                                            }
                                            else
                                            {
                                                Players[3].IsSelecting = false;
                                            }

                                            #endregion
                                        }
                                        #region TIMING THE PROGAM
                                        // The multiplayer tick reuses current, next and delay but
                                        // runs no AI and no airstrike, and sets next before its
                                        // steps.
                                        current += gameTime.ElapsedGameTime.Ticks;
                                        if (current >= next)
                                        {
                                            next = current + delay.Ticks;
                                            path.MPCurrentTile(units, Tiles, tilenum);
                                            BUILDING.MPControl(Players, ResPoint, units, ObjectiveBuildings, TurretTex);
                                            BULLET.MPFire(units, Bullets, BULLET, Factory, Sound,
                                                InfrantryGun, HinfrantryGun, TankGun, ArtillaryGun,
                                                Explosions, explosionTex, Explosion, ArtillaryexplosionTex,
                                                TankexplosionTex, InfrantryexplosionTex, HInfrantryexplosionTex, false, ObjectiveBuildings, PlaneTex, PlaneTex2, HinfrantryGun2, InfrantryGun2, InfrantryGun3, false, level, ObjectiveBuildings);

                                            #region Route Rethinking/Updating
                                            // Unlike single player, dead units are skipped. A unit
                                            // at its target pushes away any other unit at exactly
                                            // the same position, whether or not that unit has
                                            // reached its own target, using the same offsets and
                                            // bounds as single player.
                                            foreach (Sprite Unit in units)
                                            {
                                                if (Unit.alive == true)
                                                {

                                                    if (Unit.TargetTile != Unit.tile)
                                                    {
                                                        path.Targetfault(Tiles, tilenum, Unit, 16);
                                                    }
                                                    else
                                                    {
                                                        foreach (Sprite check in units)
                                                        {
                                                            if (check != Unit)
                                                            {
                                                                // Vector2 equality compares both coordinates
                                                                // exactly, so units that are merely close do not
                                                                // trigger a push.
                                                                if (check.Pos == Unit.Pos)
                                                                {
                                                                    switch (RANDOM.Next(0, 8))
                                                                    {
                                                                        case (0):
                                                                            if (check.tile - 94 > 0)
                                                                            { check.Pos = Tiles[check.tile - 94].Pos; check.tile -= 94; }
                                                                            break;
                                                                        case (1):
                                                                            if (check.tile - 93 > 0)
                                                                            { check.Pos = Tiles[check.tile - 93].Pos; check.tile -= 93; }
                                                                            break;
                                                                        case (2):
                                                                            if (check.tile - 92 > 0)
                                                                            { check.Pos = Tiles[check.tile - 92].Pos; check.tile -= 92; }
                                                                            break;
                                                                        case (3):
                                                                            if (check.tile - 1 > 0)
                                                                            { check.Pos = Tiles[check.tile - 1].Pos; check.tile -= 1; }
                                                                            break;
                                                                        case (4):
                                                                            if (check.tile + 1 < tilenum)
                                                                            { check.Pos = Tiles[check.tile + 1].Pos; check.tile += 1; }
                                                                            break;
                                                                        case (5):
                                                                            if (check.tile + 92 < tilenum)
                                                                            { check.Pos = Tiles[check.tile + 92].Pos; check.tile += 92; }
                                                                            break;
                                                                        case (6):
                                                                            if (check.tile + 93 < tilenum)
                                                                            { check.Pos = Tiles[check.tile + 93].Pos; check.tile += 93; }
                                                                            break;
                                                                        case (7):
                                                                            if (check.tile + 94 < tilenum)
                                                                            { check.Pos = Tiles[check.tile + 94].Pos; check.tile += 94; }
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // As in single player, pathfinding runs last in the
                                            // tick.
                                            path.expMPfindpath(Tiles, tilenum, units, GrassTex, SnowTex, DesertTex, RoadTex);
                                            #endregion
                                        }

                                        #endregion

                                        #region Check for bullet into troop
                                        // Win and loss are checked on every frame in multiplayer,
                                        // outside the tick, and before this frame's spawns and
                                        // deaths are processed.
                                        OBJECTIVE.MP_WIN_LOSE(Factory, units, Players);

                                        #region  Player Control Section By Spawning Mechanic
                                        // Spawn keys take one edge press each, as in single
                                        // player.
                                        if (GamePad.GetState(P1).IsButtonDown(Buttons.A) == true && PGamepad.IsButtonUp(Buttons.A) == true || Keyboard.GetState().IsKeyDown(Keys.Q) == true && PKeys.IsKeyDown(Keys.Q) != true)
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex, Players[0],
                                                TankTex, ArtillaryTex, HeavyInfTex,
                                                0, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }//Spawn infintry
                                        if ((GamePad.GetState(P1).IsButtonDown(Buttons.B) == true && PGamepad.IsButtonUp(Buttons.B) == true || Keyboard.GetState().IsKeyDown(Keys.W) == true && PKeys.IsKeyDown(Keys.W) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[0], TankTex, ArtillaryTex, HeavyInfTex,
                                                1, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }//Spawn Tank
                                        if ((GamePad.GetState(P1).IsButtonDown(Buttons.X) == true && PGamepad.IsButtonUp(Buttons.X) == true || Keyboard.GetState().IsKeyDown(Keys.E) == true && PKeys.IsKeyDown(Keys.E) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[0], TankTex, ArtillaryTex, HeavyInfTex,
                                                2, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }//Spawn Artillary 
                                        if ((GamePad.GetState(P1).IsButtonDown(Buttons.Y) == true && PGamepad.IsButtonUp(Buttons.Y) == true || Keyboard.GetState().IsKeyDown(Keys.R) == true && PKeys.IsKeyDown(Keys.R) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[0], TankTex, ArtillaryTex, HeavyInfTex,
                                                3, Players[0].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }// Spawn heavy inf 
                                        // Player 2 spawns from pad P2 or from keys A, S, D and F,
                                        // in the same type order as player 1's A, B, X and Y.
                                        if ((GamePad.GetState(P2).IsButtonDown(Buttons.A) == true && PGamepad2.IsButtonUp(Buttons.A) == true || Keyboard.GetState().IsKeyDown(Keys.A) == true && PKeys.IsKeyDown(Keys.A) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[1], TankTex, ArtillaryTex, HeavyInfTex,
                                                0, Players[1].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }
                                        if ((GamePad.GetState(P2).IsButtonDown(Buttons.B) == true && PGamepad2.IsButtonUp(Buttons.B) == true || Keyboard.GetState().IsKeyDown(Keys.S) == true && PKeys.IsKeyDown(Keys.S) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[1], TankTex, ArtillaryTex, HeavyInfTex,
                                                1, Players[1].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }// Spawn tank
                                        if ((GamePad.GetState(P2).IsButtonDown(Buttons.X) == true && PGamepad2.IsButtonUp(Buttons.X) == true || Keyboard.GetState().IsKeyDown(Keys.D) == true && PKeys.IsKeyDown(Keys.D) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[1], TankTex, ArtillaryTex, HeavyInfTex,
                                                2, Players[1].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }// Spawn artillary
                                        if ((GamePad.GetState(P2).IsButtonDown(Buttons.Y) == true && PGamepad2.IsButtonUp(Buttons.Y) == true || Keyboard.GetState().IsKeyDown(Keys.F) == true && PKeys.IsKeyDown(Keys.F) != true))
                                        {
                                            player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                Players[1], TankTex, ArtillaryTex, HeavyInfTex,
                                                3, Players[1].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                        }// spawn heavy inf
                                        #region level 4-5
                                        // Players 3 and 4 can spawn only on levels below 3, and
                                        // only when neither P3 nor P4 is P1. The keyboard offers
                                        // them type 0 only, with N for player 3 and M for player
                                        // 4.
                                        if (P3 != P1 && P4 != P1 && level < 3)
                                        {
                                            if ((GamePad.GetState(P3).IsButtonDown(Buttons.A) == true && PGamepad3.IsButtonUp(Buttons.A) == true || Keyboard.GetState().IsKeyDown(Keys.N) == true && PKeys.IsKeyDown(Keys.N) != true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[2], TankTex, ArtillaryTex, HeavyInfTex,
                                                    0, Players[2].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// Spawn inf
                                            if ((GamePad.GetState(P3).IsButtonDown(Buttons.B) == true && PGamepad3.IsButtonUp(Buttons.B) == true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[2], TankTex, ArtillaryTex, HeavyInfTex,
                                                    1, Players[2].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// Spawn tank
                                            if ((GamePad.GetState(P3).IsButtonDown(Buttons.X) == true && PGamepad3.IsButtonUp(Buttons.X) == true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[2], TankTex, ArtillaryTex, HeavyInfTex,
                                                    2, Players[2].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// Spawn artillary
                                            if ((GamePad.GetState(P3).IsButtonDown(Buttons.Y) == true && PGamepad3.IsButtonUp(Buttons.Y) == true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[2], TankTex, ArtillaryTex, HeavyInfTex,
                                                    3, Players[2].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// spawn heavy infrantry
                                            if ((GamePad.GetState(P4).IsButtonDown(Buttons.A) == true && PGamepad4.IsButtonUp(Buttons.A) == true || Keyboard.GetState().IsKeyDown(Keys.M) == true && PKeys.IsKeyDown(Keys.M) != true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[3], TankTex, ArtillaryTex, HeavyInfTex,
                                                    0, Players[3].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// Spawn inf
                                            if ((GamePad.GetState(P4).IsButtonDown(Buttons.B) == true && PGamepad4.IsButtonUp(Buttons.B) == true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[3], TankTex, ArtillaryTex, HeavyInfTex,
                                                    1, Players[3].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// Spawn tank
                                            if ((GamePad.GetState(P4).IsButtonDown(Buttons.X) == true && PGamepad4.IsButtonUp(Buttons.X) == true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[3], TankTex, ArtillaryTex, HeavyInfTex,
                                                    2, Players[3].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// Spawn artillary
                                            if ((GamePad.GetState(P4).IsButtonDown(Buttons.Y) == true && PGamepad4.IsButtonUp(Buttons.Y) == true))
                                            {
                                                player.produceMPunit(units, Tiles, Factory, InfrantryTex,
                                                    Players[3], TankTex, ArtillaryTex, HeavyInfTex,
                                                    3, Players[3].faction, TankGunTex, InfGunTex, HinfGunTex, ArtGunTex);
                                            }// spawn heavy infrantry
                                        }
                                        #endregion
                                        // Death handling matches single player's and also runs on
                                        // every frame, including the per-faction unitlimit
                                        // decrement and the pooled explosions.
                                        for (int I = 0; I < units.Count; I++)
                                        {
                                            if (units[I].health < 1)
                                            {
                                                switch (units[I].type)
                                                {

                                                    case 1:
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                Explosions[P].Type = "1";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 20;
                                                                Explosions[P].Rect.Height = 20;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    case 2:
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                Explosions[P].Type = "2";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 20;
                                                                Explosions[P].Rect.Height = 20;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    case 3:
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                Explosions[P].Type = "3";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 32;
                                                                Explosions[P].Rect.Height = 32;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                    case 4:
                                                        Players[units[I].faction].unitlimit -= 1;
                                                        for (int P = 0; P < Explosions.Count; P++)
                                                        {
                                                            if (Explosions[P].alive == false)
                                                            {
                                                                Explosions[P].Pos = units[I].Pos;
                                                                Explosions[P].alive = true;
                                                                Explosions[P].Type = "4";
                                                                Explosions[P].Rect.X = 0;
                                                                Explosions[P].Rect.Y = 0;
                                                                Explosions[P].Rect.Width = 32;
                                                                Explosions[P].Rect.Height = 32;
                                                                Explosions[P].rot = units[I].rotation;
                                                                Explosions[P].speed = units[I].faction;
                                                                break;
                                                            }
                                                        }
                                                        break;
                                                }
                                                units[I].reset_unit();
                                            }
                                        }

                                        for (int I = 0; I < Factory.Count; I++)
                                        {
                                            if (Factory[I].health < 1)
                                            {
                                                Factory.Remove(Factory[I]);
                                            }
                                        }

                                        #endregion
                                        #region Controller button to select all units
                                        // RightShoulder selects all alive units of that player's
                                        // faction for as long as it is held. It only adds to the
                                        // selection and never clears it.
                                        if (GamePad.GetState(P1).IsButtonDown(Buttons.RightShoulder) == true)
                                        {
                                            for (int I = 0; I < units.Count; I++)
                                            {
                                                if (units[I].alive == true && units[I].faction == Players[0].faction)
                                                {
                                                    units[I].selected = true;
                                                }
                                            }
                                        }
                                        #endregion
                                        #region Camera Movement for Unit behavior
                                        // Players 2 to 4 get the same select-all on their own
                                        // pads; players 3 and 4 only on levels below 3.
                                        if (GamePad.GetState(P2).IsButtonDown(Buttons.RightShoulder) == true)
                                        {
                                            for (int I = 0; I < units.Count; I++)
                                            {
                                                if (units[I].alive == true && units[I].faction == Players[1].faction)
                                                {
                                                    units[I].selected = true;
                                                }
                                            }
                                        }
                                        if (GamePad.GetState(P3).IsButtonDown(Buttons.RightShoulder) == true && level < 3)
                                        {
                                            for (int I = 0; I < units.Count; I++)
                                            {
                                                if (units[I].alive == true && units[I].faction == Players[2].faction)
                                                {
                                                    units[I].selected = true;
                                                }
                                            }
                                        }

                                        if (GamePad.GetState(P4).IsButtonDown(Buttons.RightShoulder) == true && level < 3)
                                        {
                                            for (int I = 0; I < units.Count; I++)
                                            {
                                                if (units[I].alive == true && units[I].faction == Players[3].faction)
                                                {
                                                    units[I].selected = true;
                                                }
                                            }
                                        }
                                        #endregion

                                        #endregion
                                        // Together with the increment near the end of Update, wait
                                        // rises by two on each multiplayer play frame.
                                        wait += 1;
                                        break;
                                }
                            }
                        }
                        break;
                }
                // Sound is trimmed by removing its first entry whenever it holds more than five,
                // one removal per frame. This runs on the stats, pause and play screens but not on
                // the menus.
                if (Sound.Count > 5)
                {
                    Sound.Remove(Sound[0]);
                }
            }
            #endregion
            // wait advances on every frame, menus included; the single-player level build resets
            // it to 0.
            wait += 1;
            // Every press test in this method compares live input against these saved states, so
            // they must be captured after all the tests. They use P1 to P4 as changed during this
            // frame, so after setup remaps a pad, the next frame compares that pad with its own
            // last state.
            PGamepad = GamePad.GetState(P1); PGamepad2 = GamePad.GetState(P2); PGamepad3 = GamePad.GetState(P3);
            PGamepad4 = GamePad.GetState(P4);
            Pmouse = Mouse.GetState(); PKeys = Keyboard.GetState();
            // P1Timeout counts frames in every mode. P2Timeout to P4Timeout grow only in mode 2,
            // the only mode that tests and resets them.
            P1Timeout += 1;
            if (Single_OR_Multi == 2)
            {
                P2Timeout += 1;
                P3Timeout += 1;
                P4Timeout += 1;
            }

            // base.Update lets the framework update any registered game components after this
            // frame's logic has run.
            base.Update(gameTime);
        }
    }
}
