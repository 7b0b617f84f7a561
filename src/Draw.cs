/*
 * Renders every screen of the game through an XNA SpriteBatch: a sliding fade strip, end-of-match
 * result images, the menu, level-select and character-creation screens, the in-game battlefield
 * with its heads-up display and pause overlay, and dashed selection-box edges. Each public method
 * begins and ends its own SpriteBatch batch whenever it draws, so none of them may be called while
 * another batch on the same SpriteBatch is open. Drawing also changes game state: DRAW decides
 * turret and laser-cannon ownership, damages factories, advances units and cars, spawns explosions
 * and sets the single-player opponent's portrait parts, while DrawStats marks levels complete.
 * Animation counters held in fields advance by one step per call, so their timing follows the call
 * rate. DRAW stores the graphics device that DrawHorizontalLine and DrawVerticalLine later pass to
 * the camera, so DRAW has to run at least once before either line method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using System.Xml.Serialization;

namespace Neon
{
    /// <summary>
    /// One instance keeps animation phases, the laser beam, the bridge state and reusable scratch
    /// shapes from call to call. Creating a new instance restarts every animation, forgets any beam
    /// in flight and clears the bridge flag.
    /// </summary>
    public class Draw 
    {

        /// <summary>
        /// Frame counter for the respawn flags. DRAW resets it to 0 once it exceeds 10 and then
        /// increments it, so after each update it holds a value from 1 to 11 and the cycle repeats
        /// every 11 calls.
        /// </summary>
        private int anim = 0;
        /// <summary>
        /// Positions of the laser beam's segments. They are kept across calls so the beam stays on
        /// screen for several frames after a single shot, and they are removed in one step once
        /// laserstage passes 20.
        /// </summary>
        private List<Vector2> LaserPos = new List<Vector2>();
        /// <summary>
        /// Counts frames since the laser fired. It is set to 1 when the beam is built, raised each
        /// frame while LaserPos has entries, and set back to 0 when the segments are cleared.
        /// </summary>
        private int laserstage = 0;
        public bool Debug = false;
        /// <summary>
        /// Graphics device saved by DRAW and passed to the camera in both line methods; it is null
        /// until DRAW has been called.
        /// </summary>
        private GraphicsDevice G;
        /// <summary>
        /// Shared frame counter. The test-mode prompts in DrawMenu use it for flashing text, and
        /// DRAW uses it for the rising cash icon. Both reset it, so each screen starts from
        /// whatever phase the other left behind.
        /// </summary>
        private int TextFlashnum = 0;
        /// <summary>
        /// Velocity of the bobbing menu arrows, not an offset. DrawMenu adds it to ArrowPos each
        /// frame and moves it by Direction, keeping it near the band set by Max_X_diff.
        /// </summary>
        public float Total_moved = 0;
        private BoundingBox AA = new BoundingBox();
        private BoundingBox BB = new BoundingBox();
        private Color TextFlash = Color.White;
        /// <summary>
        /// Left menu arrow position. DrawMenu changes it every main-menu frame, so it drifts as
        /// Total_moved swings between positive and negative.
        /// </summary>
        public Vector2 ArrowPos = new Vector2(120, 250);
        /// <summary>
        /// Right menu arrow position. It moves opposite to ArrowPos by the same amount, so the two
        /// arrows mirror each other.
        /// </summary>
        public Vector2 ArrowPos2 = new Vector2(620, 250);        
        /// <summary>
        /// Bound on Total_moved. Direction flips sign once Total_moved goes past plus or minus this
        /// value.
        /// </summary>
        private int Max_X_diff = 2;
        /// <summary>
        /// Per-frame change to Total_moved. Its sign is flipped at the bounds, and its size sets
        /// how fast the arrows accelerate.
        /// </summary>
        public float Direction = .15f;
        /// <summary>
        /// Horizontal offset into the fade image. It moves in steps of 800 between 0 and 3200,
        /// which gives five 800-pixel-wide frames.
        /// </summary>
        public int FadeX = 0;
        private Rectangle rect;
        /// <summary>
        /// Accumulator for Fading. Fade_speed is added to it on every call, and it triggers a frame
        /// step once it passes +100 or -100.
        /// </summary>
        public int Fade_total = 0;
        /// <summary>
        /// X position of the air-support logo. It rises by 0.08 per unpaused frame while the
        /// level-2 bar is still growing, and it is never reset inside this class.
        /// </summary>
        private float logoX = 140;
        /// <summary>
        /// Amount added to Fade_total per call. A positive value moves the fade forward through its
        /// frames and a negative value moves it back. At 20, six calls are needed per step.
        /// </summary>
        public int Fade_speed = 20;
        /// <summary>
        /// Sprite reused for the cash icon. DRAW creates it from Cash_2 on its first call and then
        /// only swaps its texture.
        /// </summary>
        private SimpleSprite texture;
        /// <summary>
        /// Set once the level-3 bridges have exploded, which hides the bridge objectives. It is
        /// cleared again whenever the level-3 timer is at or above 0.35.
        /// </summary>
        private bool bridgesblown = false;

        /// <summary>
        /// Scratch origin and position shared by many draw calls in DRAW. Earlier code leaves other
        /// values in it, so any call that depends on it must set it just before use.
        /// </summary>
        private Vector2 TempVector = new Vector2();
        /// <summary>
        /// Scratch source rectangle used for the respawn flags and the cursor rings; both fill
        /// every field before drawing.
        /// </summary>
        private Rectangle TempRect = new Rectangle();
        /// <summary>
        /// Scratch sphere around a turret or laser cannon. Its centre and radius are rewritten for
        /// each objective before units are tested against it.
        /// </summary>
        private BoundingSphere captureZone = new BoundingSphere();
        /// <summary>
        /// Scratch sphere for each unit, radius 3, tested for intersection against captureZone.
        /// </summary>
        private BoundingSphere unitSphere = new BoundingSphere();

        /// <summary>
        /// Random generator used for the positions of the bridge explosions. The laser-cannon code
        /// uses its own local generator instead.
        /// </summary>
        private System.Random RAND;
        

        public Draw()
        {          
            RAND = new Random();        
        }

        /// <summary>
        /// Scrolls an 800x600 window across the fade image in menu slot 41. Fade_total collects
        /// Fade_speed until it passes +100 (advance one frame) or -100 (go back one frame). For
        /// example, at speed 20 the totals run 20, 40, 60, 80, 100, 120, so the sixth call moves
        /// FadeX from 0 to 800. At the last frame (3200) going forward, or the first (0) going
        /// back, Fade_total is not reset and keeps accumulating.
        /// </summary>
        public void Fading(GraphicsDevice g, SpriteBatch spriteBatch, List<SimpleSprite> Menu, bool LaptopMode)
        {
            // In laptop mode nothing is drawn, no batch is opened and the fade does not advance.
            if (!LaptopMode)
            {
                Fade_total += Fade_speed;
                if (Fade_total > 100)
                {
                    if (FadeX < 3200)
                    {
                        Fade_total = 0;
                        FadeX += 800;
                    }
                }
                if (Fade_total < -100)
                {
                    if (FadeX > 0)
                    {
                        Fade_total = 0;
                        FadeX -= 800;
                    }
                }

                // Only X, Width and Height are set here, so the source rectangle keeps a Y of 0
                // from its default value.
                rect.X = FadeX;
                rect.Width = 800;
                rect.Height = 600;
                spriteBatch.Begin();

                TempVector.X = 0;
                TempVector.Y = 0;
                // Drawn with a top-left origin at scale 2, so the 800x600 source region covers
                // 1600x1200 on screen. Menu must hold at least 42 sprites.
                spriteBatch.Draw(Menu[41].tex, Menu[41].Pos, rect, Color.White, 0, TempVector, new Vector2(2,2), SpriteEffects.None, 0);

                spriteBatch.End();
            }
        }

        /// <summary>
        /// Draws the end-of-match result image. In multiplayer (mode 2) the winner string "1" to
        /// "4" selects menu sprites 36 to 39, and any other string draws nothing inside an empty
        /// batch. In other modes it draws only when OBJECTIVE.Stats is set: a win marks the current
        /// level complete on Player and shows sprite 36, and a loss shows sprite 37.
        /// </summary>
        public void DrawStats(GraphicsDevice g, SpriteBatch spriteBatch, SpriteFont Text, bool win, Player Player, Player Enemy, int single_Or_Multi, List<Building> Factories, Objective OBJECTIVE, List<SimpleSprite> Menu, int level)
        {
            if (single_Or_Multi == 2)
            {
                spriteBatch.Begin();
                switch (OBJECTIVE.Mp_Winner)
                {
                    case "1":
                        spriteBatch.Draw(Menu[36].tex, Menu[36].Pos, Color.White);
                        break;

                    case "2":
                        spriteBatch.Draw(Menu[37].tex, Menu[37].Pos, Color.White);
                        break;

                    case "3":
                        spriteBatch.Draw(Menu[38].tex, Menu[38].Pos, Color.White);
                        break;

                    case "4":
                        spriteBatch.Draw(Menu[39].tex, Menu[39].Pos, Color.White);
                        break;
                }
                spriteBatch.End();
            }
            else
            {
                // Without Stats this call opens no batch and draws nothing.
                if (OBJECTIVE.Stats)
                {
                    spriteBatch.Begin();
                    if (OBJECTIVE.wingame)
                    {
                        // Setting the completion flag on every call is harmless because it only
                        // ever sets it to true. A level outside 1 to 5 marks nothing but still
                        // shows the win image.
                        switch (level)
                        {
                            case 1:
                                Player.Level_1_Complete = true;
                                break;
                            case 2:
                                Player.Level_2_Complete = true;
                                break;
                            case 3:
                                Player.Level_3_Complete = true;
                                break;
                            case 4:
                                Player.Level_4_Complete = true;
                                break;
                            case 5:
                                Player.Level_5_Complete = true;
                                break;
                        }
                        spriteBatch.Draw(Menu[36].tex, Menu[36].Pos, Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(Menu[37].tex, Menu[37].Pos, Color.White);
                    }
                    spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Draws the menu screens under the camera transform. In normal mode the screen depends on
        /// splash and then on Single_OR_Multi: 0 is the main menu, 1 is single-player character
        /// creation or level select, 2 is multiplayer character creation or map select, and 3 and 4
        /// are single images. In test mode it draws the instruction screens instead. Several
        /// portrait sprites are moved here, and DRAW later draws them at those positions.
        /// </summary>
        public void DrawMenu(GraphicsDevice g, SpriteBatch spriteBatch, List<SimpleSprite> Menu, SpriteFont TEXT, Level LEVEL, bool splash, int Single_OR_Multi, int level, int page, bool CharacterCreation, SimpleSprite Hair, SimpleSprite Beard, SimpleSprite Face, SimpleSprite Body, Player player, SimpleSprite red, SimpleSprite blue, SimpleSprite yellow, SimpleSprite purple, bool testmode, int AInum, SimpleSprite Tutscreen, List<int> AIRANDLIST,bool Testmode, List<Player> Players, SimpleSprite MenuArrow, Camera2d cam, PlayerIndex P1, PlayerIndex P2, PlayerIndex P3, PlayerIndex P4, bool P1_is_P4, List<int> Playerindexinorder)
        {
            g.Clear(Color.Black);            
            // The batch uses the camera transform, so menu positions are in world units and move
            // with the camera.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, null, cam.get_transformation(g));        

            if (!testmode)
            {
                // Every normal-mode screen needs the menu list loaded up to slot 59. Until then
                // only the black clear shows. The check also guards the indices below 60 that are
                // used in this branch.
                if (Menu.Count > 59 && Menu[59].tex != null)
                {
                    if (splash)
                    {
                        spriteBatch.Draw(Menu[22].tex, Menu[22].Pos, Color.White);
                    }
                    else
                    {
                        if (Single_OR_Multi == 0)
                        {
                            spriteBatch.Draw(Menu[2].tex, Menu[2].Pos, Color.White);
                            // Each arrow is drawn before its position moves, so the movement shows
                            // on the next frame.
                            spriteBatch.Draw(MenuArrow.tex, ArrowPos, Color.White);

                            TempVector.X = 0;
                            TempVector.Y = 0;
                            // The right arrow reuses the same texture flipped horizontally, drawn
                            // with a zeroed origin so its position is its top-left corner.
                            spriteBatch.Draw(MenuArrow.tex, ArrowPos2, null, Color.White, 0, TempVector, 1, SpriteEffects.FlipHorizontally, 0);
                            // The arrows move by Total_moved and then Total_moved changes by
                            // Direction. Starting from 0 with Direction 0.15, Total_moved reaches
                            // about 2.1 after 14 frames, Direction flips, and it falls to about
                            // -2.1 before flipping again. The arrows therefore speed up, slow down
                            // and swing back.
                            ArrowPos.X += Total_moved;
                            ArrowPos2.X -= Total_moved;
                            Total_moved += Direction;
                            if (Total_moved > Max_X_diff)
                            {
                                if (Direction > 0)
                                {
                                    Direction = -Direction;
                                }
                            }
                            if (Total_moved < -Max_X_diff)
                            {
                                if (Direction < 0)
                                {
                                    Direction = -Direction;
                                }
                            }

                            // Guide.IsTrialMode is the XNA GamerServices trial flag. In a trial,
                            // menu slot 59 is drawn over the main menu.
                            if (Guide.IsTrialMode)
                            {
                                spriteBatch.Draw(Menu[59].tex, Menu[59].Pos, Color.White);
                            }

                        }



                        if (Single_OR_Multi == 1)
                        {
                            // Single-player character creation: background in slot 46, plus a
                            // highlight for player.choice 0 to 3 from slots 5 to 8 at fixed
                            // positions. Any other choice value draws no highlight.
                            if (CharacterCreation)
                            {
                                spriteBatch.Draw(Menu[46].tex, Menu[46].Pos, Color.White);
                                switch (player.choice)
                                {
                                    case 0:
                                        spriteBatch.Draw(Menu[5].tex, new Vector2(175, 140), Color.White);
                                        break;
                                    case 1:
                                        spriteBatch.Draw(Menu[6].tex, new Vector2(175, 160), Color.White);
                                        break;
                                    case 2:
                                        spriteBatch.Draw(Menu[7].tex, new Vector2(175, 170), Color.White);
                                        break;
                                    case 3:
                                        spriteBatch.Draw(Menu[8].tex, new Vector2(175, 175), Color.White);
                                        break;
                                }

                                // Each portrait sheet holds 70x86 cells side by side. Part index n
                                // reads the cell at X = 70n, so Face 2 reads X 140. Layers go
                                // body, face, beard, hair. At zoom 3.15 a cell covers about
                                // 220x271 pixels.
                                float Zoom = 3.15f;
                                // This moves the shared blue sprite, and DRAW draws the blue frame
                                // and player-one portrait at blue.Pos. That position stays at
                                // 265,220 until another screen moves it.
                                blue.Pos = new Vector2(265, 220);

                                spriteBatch.Draw(Body.tex, blue.Pos, new Rectangle(70 * player.Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                spriteBatch.Draw(Face.tex, blue.Pos, new Rectangle(70 * player.Face, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                spriteBatch.Draw(Beard.tex, blue.Pos, new Rectangle(70 * player.Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                spriteBatch.Draw(Hair.tex, blue.Pos, new Rectangle(70 * player.Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);

                            }
                            else
                            {
                                // Level-select background, one image per level 1 to 5 from slots
                                // 23 and 42 to 45, all placed at slot 23's position. Any other
                                // level shows no background.
                                if (level == 1) spriteBatch.Draw(Menu[23].tex, Menu[23].Pos, Color.White);
                                if (level == 2) spriteBatch.Draw(Menu[42].tex, Menu[23].Pos, Color.White);
                                if (level == 3) spriteBatch.Draw(Menu[43].tex, Menu[23].Pos, Color.White);
                                if (level == 4) spriteBatch.Draw(Menu[44].tex, Menu[23].Pos, Color.White);
                                if (level == 5) spriteBatch.Draw(Menu[45].tex, Menu[23].Pos, Color.White);

                                // Each level shows one of a pair of images: slots 47/48 for level
                                // 1, 49/50, 51/52, 53/54 and 55/56 for the others. The incomplete
                                // image is always drawn at slot 47's position and the complete one
                                // at slot 48's, so the five levels share those two spots and later
                                // levels are drawn over earlier ones.
                                if (!player.Level_1_Complete)
                                {
                                    spriteBatch.Draw(Menu[47].tex, Menu[47].Pos, Color.White);
                                }
                                else
                                {
                                    spriteBatch.Draw(Menu[48].tex, Menu[48].Pos, Color.White);
                                }

                                if (!player.Level_2_Complete)
                                {
                                    spriteBatch.Draw(Menu[49].tex, Menu[47].Pos, Color.White);
                                }
                                else
                                {
                                    spriteBatch.Draw(Menu[50].tex, Menu[48].Pos, Color.White);
                                }
                                if (!player.Level_3_Complete)
                                {
                                    spriteBatch.Draw(Menu[51].tex, Menu[47].Pos, Color.White);
                                }
                                else
                                {
                                    spriteBatch.Draw(Menu[52].tex, Menu[48].Pos, Color.White);
                                }
                                if (!player.Level_4_Complete)
                                {
                                    spriteBatch.Draw(Menu[53].tex, Menu[47].Pos, Color.White);
                                }
                                else
                                {
                                    spriteBatch.Draw(Menu[54].tex, Menu[48].Pos, Color.White);
                                }

                                if (!player.Level_5_Complete)
                                {
                                    spriteBatch.Draw(Menu[55].tex, Menu[47].Pos, Color.White);
                                }
                                else
                                {
                                    spriteBatch.Draw(Menu[56].tex, Menu[48].Pos, Color.White);
                                }
                            }
                        }


                        // Multiplayer screens: character creation when CharacterCreation is set,
                        // otherwise map select.
                        if (Single_OR_Multi == 2)
                        {
                            if (CharacterCreation)
                            {
                                // Levels below 3 use background slot 4 and four player slots.
                                // Level 3 and above use slot 21 and skip the third and fourth
                                // slots throughout this branch.
                                if (level < 3)
                                {
                                    spriteBatch.Draw(Menu[4].tex, Menu[4].Pos, Color.White);
                                }
                                else
                                {
                                    spriteBatch.Draw(Menu[21].tex, Menu[21].Pos, Color.White);
                                }
                                // The highlight slot is a base plus the choice: player one 5 to 8,
                                // player two 9 to 12, player three 13 to 16, player four 17 to 20.
                                // Choices outside 0 to 3 draw nothing.
                                switch (player.choice)
                                {
                                    case 0:
                                        spriteBatch.Draw(Menu[5].tex, Menu[5].Pos, Color.White);
                                        break;
                                    case 1:
                                        spriteBatch.Draw(Menu[6].tex, Menu[6].Pos, Color.White);
                                        break;
                                    case 2:
                                        spriteBatch.Draw(Menu[7].tex, Menu[7].Pos, Color.White);
                                        break;
                                    case 3:
                                        spriteBatch.Draw(Menu[8].tex, Menu[8].Pos, Color.White);
                                        break;
                                }

                                switch (player.p2choice)
                                {
                                    case 0:
                                        spriteBatch.Draw(Menu[9].tex, Menu[9].Pos, Color.White);
                                        break;
                                    case 1:
                                        spriteBatch.Draw(Menu[10].tex, Menu[10].Pos, Color.White);
                                        break;
                                    case 2:
                                        spriteBatch.Draw(Menu[11].tex, Menu[11].Pos, Color.White);
                                        break;
                                    case 3:
                                        spriteBatch.Draw(Menu[12].tex, Menu[12].Pos, Color.White);
                                        break;
                                }

                                if (level < 3)
                                {
                                    switch (player.p3choice)
                                    {
                                        case 0:
                                            spriteBatch.Draw(Menu[13].tex, Menu[13].Pos, Color.White);
                                            break;
                                        case 1:
                                            spriteBatch.Draw(Menu[14].tex, Menu[14].Pos, Color.White);
                                            break;
                                        case 2:
                                            spriteBatch.Draw(Menu[15].tex, Menu[15].Pos, Color.White);
                                            break;
                                        case 3:
                                            spriteBatch.Draw(Menu[16].tex, Menu[16].Pos, Color.White);
                                            break;
                                    }

                                    switch (player.p4choice)
                                    {
                                        case 0:
                                            spriteBatch.Draw(Menu[17].tex, Menu[17].Pos, Color.White);
                                            break;
                                        case 1:
                                            spriteBatch.Draw(Menu[18].tex, Menu[18].Pos, Color.White);
                                            break;
                                        case 2:
                                            spriteBatch.Draw(Menu[19].tex, Menu[19].Pos, Color.White);
                                            break;
                                        case 3:
                                            spriteBatch.Draw(Menu[20].tex, Menu[20].Pos, Color.White);
                                            break;
                                    }
                                }


                                // Four portrait quadrants at zoom 2.5, each about 175x215 pixels.
                                // These positions are written into the shared colour sprites, and
                                // DRAW uses them for the in-game portraits.
                                float Zoom = 2.5f;
                                blue.Pos = new Vector2(115, 100);
                                red.Pos = new Vector2(505, 100);
                                purple.Pos = new Vector2(115, 360);
                                yellow.Pos = new Vector2(505, 360);

                                spriteBatch.Draw(Body.tex, blue.Pos, new Rectangle(70 * player.Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                spriteBatch.Draw(Face.tex, blue.Pos, new Rectangle(70 * player.Face, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                spriteBatch.Draw(Beard.tex, blue.Pos, new Rectangle(70 * player.Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                spriteBatch.Draw(Hair.tex, blue.Pos, new Rectangle(70 * player.Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                // Slot 58 is drawn over a portrait whose player has confirmed a
                                // selection.
                                if (player.P1_selected)
                                {
                                    spriteBatch.Draw(Menu[58].tex, new Vector2(115, 150), Color.White);
                                }

                                // The second slot shows placeholder slot 57 until
                                // Playerindexinorder holds at least two entries. The third and
                                // fourth slots need three and four entries in the same way.
                                if (Playerindexinorder.Count < 2)
                                {
                                    spriteBatch.Draw(Menu[57].tex, new Vector2(500, 150), Color.White);
                                }
                                else
                                {
                                    spriteBatch.Draw(Body.tex, red.Pos, new Rectangle(70 * player.p2Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                    spriteBatch.Draw(Face.tex, red.Pos, new Rectangle(70 * player.p2Face, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                    spriteBatch.Draw(Beard.tex, red.Pos, new Rectangle(70 * player.p2Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                    spriteBatch.Draw(Hair.tex, red.Pos, new Rectangle(70 * player.p2Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                    if (player.P2_selected)
                                    {
                                        spriteBatch.Draw(Menu[58].tex, new Vector2(505, 150), Color.White);
                                    }
                                }

                                if (level < 3)
                                {
                                    if (Playerindexinorder.Count < 3)
                                    {
                                        spriteBatch.Draw(Menu[57].tex, new Vector2(110, 420), Color.White);
                                    }
                                    else
                                    {
                                        spriteBatch.Draw(Body.tex, purple.Pos, new Rectangle(70 * player.p3Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        spriteBatch.Draw(Face.tex, purple.Pos, new Rectangle(70 * player.p3Face, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        spriteBatch.Draw(Beard.tex, purple.Pos, new Rectangle(70 * player.p3Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        spriteBatch.Draw(Hair.tex, purple.Pos, new Rectangle(70 * player.p3Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        if (player.P3_selected)
                                        {
                                            spriteBatch.Draw(Menu[58].tex, new Vector2(110, 420), Color.White);
                                        }
                                    }

                                    if (Playerindexinorder.Count < 4)
                                    {
                                        spriteBatch.Draw(Menu[57].tex, new Vector2(500, 420), Color.White);
                                    }
                                    else
                                    {
                                        spriteBatch.Draw(Body.tex, yellow.Pos, new Rectangle(70 * player.p4Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        spriteBatch.Draw(Face.tex, yellow.Pos, new Rectangle(70 * player.p4Face, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        spriteBatch.Draw(Beard.tex, yellow.Pos, new Rectangle(70 * player.p4Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        spriteBatch.Draw(Hair.tex, yellow.Pos, new Rectangle(70 * player.p4Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                                        if (player.P4_selected)
                                        {
                                            spriteBatch.Draw(Menu[58].tex, new Vector2(500,420), Color.White);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Map select: background in slot 24 with an overlay for levels 1,
                                // 2, 4 and 5 from slots 25 to 28. Level 3 and any other value show
                                // only the background.
                                spriteBatch.Draw(Menu[24].tex, Menu[24].Pos, Color.White);
                                switch (level)
                                {
                                    case 1:
                                        spriteBatch.Draw(Menu[25].tex, Menu[25].Pos, Color.White);
                                        break;
                                    case 2:
                                        spriteBatch.Draw(Menu[26].tex, Menu[26].Pos, Color.White);
                                        break;
                                    case 4:
                                        spriteBatch.Draw(Menu[27].tex, Menu[27].Pos, Color.White);
                                        break;
                                    case 5:
                                        spriteBatch.Draw(Menu[28].tex, Menu[28].Pos, Color.White);
                                        break;

                                }
                            }
                        }

                        if (Single_OR_Multi == 3)
                        {
                            spriteBatch.Draw(Menu[40].tex, Menu[40].Pos, Color.White);
                        }


                        if (Single_OR_Multi == 4)
                        {
                            spriteBatch.Draw(Menu[29].tex, Menu[29].Pos, Color.White);
                        }
                    }
                }
            }

            else //Load the instructions
            {
                // Test-mode instruction screen. It draws only while AIRANDLIST has entries.
                g.Clear(Color.Black);
                if (AIRANDLIST.Count > 0)
                {
                    // Flash cycle driven by TextFlashnum: the text keeps its last colour until the
                    // counter passes 20, turns red from 21 to 40, and at 41 turns white with the
                    // counter reset, so one cycle lasts about 42 frames.
                    if (TextFlashnum > 20)
                    {
                        if (TextFlashnum > 40)
                        {
                            TextFlash = Color.White;
                            TextFlashnum = 0;
                        }
                        else
                        {
                            TextFlash = Color.Red;
                        }
                    }
                    TextFlashnum++;

                    // AInum 0, 1 and 2 map to the letters A, B and C. Other values leave the name
                    // empty.
                    String PLAYER = "";
                    if (AInum == 0)
                    {
                        PLAYER = "A";
                    }

                    if (AInum == 1)
                    {
                        PLAYER = "B";
                    }

                    if (AInum == 2)
                    {
                        PLAYER = "C";
                    }

                    // The tutorial image is drawn full size from the top-left corner, with the
                    // prompt and opponent name drawn over it.
                    spriteBatch.Draw(Tutscreen.tex, new Vector2(0,0), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(TEXT, "Press space to begin", new Vector2(275, 500), TextFlash);
                    spriteBatch.DrawString(TEXT, "You will be fighting player " + PLAYER, new Vector2(275, 450), Color.White);
                }

                // When AIRANDLIST is empty and Testmode is set, the questionnaire prompt flashes
                // using the same cycle and counter.
                if (AIRANDLIST.Count == 0)
                {
                    if (Testmode)
                    {
                        g.Clear(Color.Black);
                        if (TextFlashnum > 20)
                        {
                            if (TextFlashnum > 40)
                            {
                                TextFlash = Color.White;
                                TextFlashnum = 0;
                            }
                            else
                            {
                                TextFlash = Color.Red;
                            }
                        }
                        TextFlashnum++;
                        spriteBatch.DrawString(TEXT, "Now please complete the questionaire", new Vector2(250, 250), TextFlash);
                    }
                }
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Draws one in-game frame under the camera transform and updates game state along the way.
        /// Deferred sort mode renders in call order, so later layers cover earlier ones: tiles,
        /// editor pieces, objectives, city blocks, bullets, cars, factories, units, terrain,
        /// respawn flags, explosions, planes, the single-player level banner, cursors, portraits
        /// and cash, test-mode banners, the pause overlay and the border. While drawing it also
        /// updates units and cars, decides turret and laser-cannon ownership, fires the laser at
        /// factories and blows the level-3 bridges.
        /// </summary>
        public void DRAW(GraphicsDevice g, SpriteBatch spriteBatch, List<SimpleSprite> Tiles, List<Sprite> units, List<Building> Factory, List<Bullet> Bullets, List<Building> ResPoint, SpriteFont Text, Player Player1, GameTime gametime, List<SimpleSprite> Terrain, bool paused, SpriteFont TEXT, Objective OBJECTIVE, List<SimpleSprite> Explosions, List<Building> Objectives, List<SimpleSprite> Cursor, int multi, List <Player> MP, SimpleSprite WaterTex, float Volume, SimpleSprite TreeTex, bool ClearMenu, int Single_OR_Multi, float distancetimer, int Levelnum, List<SimpleSprite> Indicators, SimpleSprite ART_EXP_TEX, SimpleSprite TANK_EXP_TEX, SimpleSprite INF_EXP_TEX, SimpleSprite HINF_EXP_TEX, List<SimpleSprite> CityBlocks, List<SimpleSprite> Cars, SimpleSprite ExplosionTex, List<SimpleSprite> PlaneExplosions, SimpleSprite FlagTex, SimpleSprite RespointTex, SimpleSprite TurretTex, SimpleSprite TurretBaseTex, SimpleSprite LaserCannonTex, SimpleSprite GasStation, SimpleSprite LaserTex, SimpleSprite LaserTex2,SimpleSprite LaserTex3, SimpleSprite FACE, SimpleSprite BridgeTex, SimpleSprite BridgeSideTex, SimpleSprite Hair, SimpleSprite Beard, SimpleSprite Face, SimpleSprite Body, Player player, SimpleSprite red, SimpleSprite blue, SimpleSprite yellow, SimpleSprite purple, bool Editmode, List<SimpleSprite> Editor, int Edit_Index, Vector2 MousePos, List<SimpleSprite> EditList, Camera2d cam, bool Testmode, List<int> AIRANDLIST, int WinLose, SimpleSprite Base_Damage, SimpleSprite Cash_1, SimpleSprite Cash_2, SimpleSprite Cash_3, SimpleSprite Cash_4, SimpleSprite Cash_5, SimpleSprite Infantry_Select, SimpleSprite HInfantry_Select, SimpleSprite Tank_Select, SimpleSprite Art_Select, SimpleSprite LaserCanonStand, Bullet BULLET, SimpleSprite InfTex, SimpleSprite InfGunTex, SimpleSprite HInfTex, SimpleSprite HInfGunTex, SimpleSprite ArtTex, SimpleSprite ArtGunTex, SimpleSprite TankTex, SimpleSprite TankGunTex, SimpleSprite Grass, SimpleSprite Snow, SimpleSprite Desert, SimpleSprite Road, SimpleSprite Rock, SimpleSprite Water, SimpleSprite SandV, bool endgame, List<SimpleSprite> Menu, SimpleSprite P1_Circle, SimpleSprite P2_Circle, SimpleSprite P3_Circle, SimpleSprite P4_Circle, SimpleSprite PlaneTex, SimpleSprite PlaneTex2,int pauseoption, Texture2D border, Texture2D border2, Texture2D airsupportlogo, Texture2D bar, Texture2D barline, Texture2D AirSupportText)
        {
            // Saved for DrawHorizontalLine and DrawVerticalLine, which build their camera
            // transform from it.
            G = g;
            g.Clear(Color.Black);

            // The cash-icon sprite is created on the first call only. Later calls reuse it and
            // change only its texture and position.
            if (texture == null)
            {
                texture = new SimpleSprite(Cash_2.tex,Vector2.Zero);
            }
         
            // The counter wraps after 11, giving the flag animation an 11-frame cycle with values
            // 1 to 11.
            if (anim > 10)
            {
                anim = 0;
            }
            anim++;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, null, cam.get_transformation(g));

            // Declared outside the loop, so a tile whose Type matches none of the cases is drawn
            // with the previous tile's texture, or with grass for the first tile.
            Texture2D TileTex = Grass.tex;
            for (int i = 0; i < Tiles.Count; i++)//Draw tiles
            {
                switch (Tiles[i].Type)
                {

                    case "Water":
                        TileTex = Water.tex;
                        break;

                    case "Snow":
                        TileTex = Snow.tex;
                        break;

                    case "Desert":
                        TileTex = Desert.tex;
                        break;

                    case "Rock":
                        TileTex = Rock.tex;
                        break;

                    case "Grass":
                        TileTex = Grass.tex;
                        break;

                    case "Road":
                        TileTex = Road.tex;
                        break;

                    case "SandV":
                        TileTex = SandV.tex;
                        break;
                }

                // Water tiles are recognised by sharing WaterTex's texture object, and their
                // animation is advanced before drawing.
                if (Tiles[i].tex == WaterTex.tex)//Check for water animations
                {
                    Tiles[i].Anim(Tiles[i],WaterTex);
                }

                TempVector.X = 0;
                TempVector.Y = 0;
                // Only sideways tiles that are not blocked are flipped vertically. The other three
                // combinations draw unflipped. Rotation turns around the tile's top-left corner
                // because the origin is zero.
                if (Tiles[i].sideways)
                {
                    if (Tiles[i].blocked)
                    {
                        spriteBatch.Draw(TileTex, Tiles[i].Pos, Tiles[i].Rect, Color.White, Tiles[i].rot, TempVector, 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(TileTex, Tiles[i].Pos, Tiles[i].Rect, Color.White, Tiles[i].rot, TempVector, 1, SpriteEffects.FlipVertically, 0);
                    }
                }
                else
                {
                    if (Tiles[i].blocked)
                    {
                        spriteBatch.Draw(TileTex, Tiles[i].Pos, Tiles[i].Rect, Color.White, Tiles[i].rot, TempVector, 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(TileTex, Tiles[i].Pos, Tiles[i].Rect, Color.White, Tiles[i].rot, TempVector, 1, SpriteEffects.None, 0);
                    }
                }
            }

            // Edit mode draws the chosen editor piece at the mouse, then every placed piece, and
            // advances each placed piece's animation once per frame.
            if (Editmode)
            {
                spriteBatch.Draw(Editor[Edit_Index].tex, MousePos,null, Color.White);
                for (int i = 0; i < EditList.Count; i++)
                {
                    spriteBatch.Draw(EditList[i].tex, EditList[i].Pos, null , Color.White);
                    EditList[i].Anim(EditList[i],WaterTex);
                }
            }

            foreach (Building B in Objectives)
            {
                // The && binds tighter than ||, so this reads as "bridges not blown, or not a
                // bridge texture". Once bridgesblown is set, both bridge textures are skipped and
                // everything else still passes.
                if (!bridgesblown || B.tex != BridgeTex.tex && B.tex != BridgeSideTex.tex)
                {
                    // Planes are left out here and drawn in a later pass, after the explosions.
                    if (B.tex != PlaneTex.tex && B.tex != PlaneTex2.tex)
                    {
                        if (B.tex == TurretTex.tex)
                        {

                            // The turret frame is chosen from firetime: 4, 8, 12, 16 and 20 select
                            // source X 0, 13, 26, 39 and 52, and 24 or 0 selects 65, each 13x17.
                            // Any other firetime keeps the frame chosen earlier.
                            if (B.firetime == 4)
                            {
                                B.Rect.X = 0;
                                B.Rect.Y = 0;
                                B.Rect.Width = 13;
                                B.Rect.Height = 17;
                            }

                            if (B.firetime == 8)
                            {
                                B.Rect.X = 13;
                                B.Rect.Y = 0;
                                B.Rect.Width = 13;
                                B.Rect.Height = 17;
                            }

                            if (B.firetime == 12)
                            {
                                B.Rect.X = 26;
                                B.Rect.Y = 0;
                                B.Rect.Width = 13;
                                B.Rect.Height = 17;
                            }

                            if (B.firetime == 16)
                            {
                                B.Rect.X = 39;
                                B.Rect.Y = 0;
                                B.Rect.Width = 13;
                                B.Rect.Height = 17;
                            }

                            if (B.firetime == 20)
                            {
                                B.Rect.X = 52;
                                B.Rect.Y = 0;
                                B.Rect.Width = 13;
                                B.Rect.Height = 17;
                            }

                            if (B.firetime == 24 || B.firetime == 0)
                            {
                                B.Rect.X = 65;
                                B.Rect.Y = 0;
                                B.Rect.Width = 13;
                                B.Rect.Height = 17;
                            }


                            // The turret capture zone has radius 30 around its position. An
                            // infantry unit (type 1) counts when its 3-radius sphere touches the
                            // zone, that is, within 33 pixels of centre. Faction 0 adds to
                            // LiteTeam and faction 1 to DarkTeam; other factions are not counted.
                            captureZone.Center.X = B.Pos.X;
                            captureZone.Center.Y = B.Pos.Y;
                            captureZone.Radius = 30;

                            int LiteTeam = 0;
                            int DarkTeam = 0;

                            foreach (Sprite unit in units)
                            {
                                unitSphere.Center.X = unit.Pos.X;
                                unitSphere.Center.Y = unit.Pos.Y;
                                unitSphere.Radius = 3;
                                if (unit.type == 1)
                                {
                                    if (captureZone.Intersects(unitSphere))
                                    {
                                        switch (unit.faction)
                                        {
                                            case 0:
                                                LiteTeam++;
                                                break;
                                            case 1:
                                                DarkTeam++;
                                                break;
                                        }
                                    }
                                }
                            }

                            //Set up the captured turret
                            if (LiteTeam > DarkTeam)
                            {
                                // Ownership is recomputed every frame from the counts alone. A
                                // faction-0 majority gives owner 1 and the sprite row at Y 17, a
                                // faction-1 majority gives owner 2 and row Y 34, and a tie
                                // (including zero against zero) gives owner 0 and row 0. For
                                // example, 2 against 1 gives owner 1, and the turret reverts as
                                // soon as the units leave.
                                B.owner = 1;
                                B.Rect.Y = 17;
                            }
                            else if (DarkTeam > LiteTeam)
                            {
                                B.owner = 2;
                                B.Rect.Y = 34;
                            }
                            else
                            {
                                B.owner = 0;
                                B.Rect.Y = 0;
                            }

                            // Turned 180 degrees plus B.rot around (7,9), near the centre of a
                            // 13x17 frame, and drawn at scale 2, so it covers about 26x34 pixels.
                            spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White, MathHelper.ToRadians(180) + B.rot, new Vector2(7, 9), 2, 0,0);
                        }

                        else
                        {
                            if (B.tex == LaserCanonStand.tex)
                            {
                                // The cannon stand is drawn unrotated from its own source
                                // rectangle.
                                spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White, 0, new Vector2(0, 0), 1, 0, 0);
                            }

                            if (B.tex == LaserCannonTex.tex)
                            {
                                // During the endgame the cannon keeps its last frame and owner,
                                // and no capture or firing happens. It is still drawn below.
                                if (!endgame)
                                {
                                    bool Captured = false;
                                    int capture_time = 120;

                                    // The capture zone is centred 24 right and 60 down from the
                                    // cannon's position, with radius 140. Only living infantry
                                    // count, and factions 0 to 3 each have their own tally.
                                    captureZone.Center.X = B.Pos.X + 24;
                                    captureZone.Center.Y = B.Pos.Y + 60;
                                    captureZone.Radius = 140;

                                    int TeamA = 0;
                                    int TeamB = 0;
                                    int TeamC = 0;
                                    int TeamD = 0;

                                    foreach (Sprite unit in units)
                                    {
                                        if (unit.alive)
                                        {
                                            unitSphere.Center.X = unit.Pos.X;
                                            unitSphere.Center.Y = unit.Pos.Y;
                                            unitSphere.Radius = 3;
                                            if (unit.type == 1)//infantry only
                                            {
                                                if (captureZone.Intersects(unitSphere))
                                                {
                                                    switch (unit.faction)
                                                    {
                                                        case 0:
                                                            TeamA++;
                                                            break;
                                                        case 1:
                                                            TeamB++;
                                                            break;
                                                        case 2:
                                                            TeamC++;
                                                            break;
                                                        case 3:
                                                            TeamD++;
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // A team captures only with strictly more infantry than each
                                    // of the other three teams, so at most one of these four
                                    // blocks runs. The owner is team number 0 to 3, and the sprite
                                    // row is 96 times (owner + 1). For example, 3 against 3
                                    // captures nothing.
                                    if (TeamA > TeamB && TeamA > TeamC && TeamA > TeamD)
                                    {
                                        B.building++;
                                        B.owner = 0;
                                        B.Rect.Y = 96;
                                        Captured = true;
                                    }
                                    if (TeamB > TeamA && TeamB > TeamC && TeamB > TeamD)
                                    {
                                        B.building++;
                                        B.owner = 1;
                                        B.Rect.Y = 192;
                                        Captured = true;
                                    }
                                    if (TeamC > TeamA && TeamC > TeamB && TeamC > TeamD)
                                    {
                                        B.building++;
                                        B.owner = 2;
                                        B.Rect.Y = 288;
                                        Captured = true;
                                    }
                                    if (TeamD > TeamA && TeamD > TeamB && TeamD > TeamC)
                                    {
                                        B.building++;
                                        B.owner = 3;
                                        B.Rect.Y = 384;
                                        Captured = true;
                                    }

                                    // Without a strict leader, the charge progress, the frame, the
                                    // row and the owner (set to -1) are all reset, so any tie or
                                    // an empty zone loses all progress at once.
                                    if (!Captured)
                                    {
                                        B.building = 0;
                                        B.owner = -1;
                                        B.Rect.Y = 0;
                                        B.Rect.X = 0;
                                    }

                                    // B.building counts frames of unbroken control. Past 120 the
                                    // charge frame moves 48 pixels right. When the next step would
                                    // reach the sheet width, the cannon fires instead. For
                                    // example, a 240-wide sheet shows frames 0, 48, 96, 144 and
                                    // 192, and fires on the fifth wait, after about 605 frames of
                                    // control.
                                    if (B.building > capture_time)
                                    {
                                        B.building = 0;
                                        if (B.Rect.X + 48 < B.tex.Width)
                                        {
                                            B.Rect.X += 48;
                                        }
                                        else
                                        {
                                            B.Rect.X = 0;
                                            // Firing needs at least two factories. With one or
                                            // none, the frame returns to 0 and charging starts
                                            // again.
                                            if (Factory.Count > 1)
                                            {
                                                bool noTarget = false;
                                                Random RAND = new Random();
                                                // Picks a random factory index and re-rolls while it
                                                // equals B.owner, so the factory whose list index
                                                // equals the owning team's number is never hit.
                                                int RANDCHOICE = RAND.Next(0, Factory.Count);
                                                while (RANDCHOICE == B.owner)
                                                {
                                                    RANDCHOICE = RAND.Next(0, Factory.Count);
                                                    if (Factory.Count < 1)
                                                    {
                                                        B.building = 0;
                                                        B.owner = -1;
                                                        B.Rect.Y = 0;
                                                        B.Rect.X = 0;
                                                        noTarget = true;
                                                        break;
                                                    }
                                                }

                                                if (!noTarget)
                                                {
                                                    // Two columns of beam segments 5 pixels apart are
                                                    // built and drawn. The first rises from the cannon's
                                                    // Y to just above -10 at the cannon's X plus 20, so
                                                    // a cannon at Y 300 gives 62 segments from 300 down
                                                    // to -5. The second falls from Y 0 to the target
                                                    // factory's Y at its X plus 20. Every segment is
                                                    // also stored so the beam persists on later frames.
                                                    laserstage = 1;
                                                    float beamX = B.Pos.X + 20;
                                                    for (float i = B.Pos.Y; i > -10; i -= 5) 
                                                    {                                                    
                                                        LaserPos.Add(new Vector2(beamX, i));
                                                        spriteBatch.Draw(LaserTex2.tex, new Vector2(beamX, i), Color.White);
                                                    }

                                                    beamX = Factory[RANDCHOICE].Pos.X + 20;
                                                    for (float i = 0; i < Factory[RANDCHOICE].Pos.Y; i += 5) 
                                                    {                                                    
                                                        LaserPos.Add(new Vector2(beamX, i));
                                                        spriteBatch.Draw(LaserTex3.tex, new Vector2(beamX, i), Color.White);
                                                    }

                                                    int offsetX = 1;
                                                    int offsetY = 1;

                                                    // Fifteen explosion sprites are scattered at random
                                                    // offsets 0 to 39 in each axis from the target's
                                                    // top-left corner, and the explosion pass below
                                                    // animates them.
                                                    for (int i = 0; i < 15; i++)
                                                    {
                                                        offsetX = RAND.Next(0, 40);
                                                        offsetY = RAND.Next(0, 40);
                                                        Explosions.Add(new SimpleSprite(ExplosionTex.tex, new Vector2(Factory[RANDCHOICE].Pos.X + offsetX, Factory[RANDCHOICE].Pos.Y + offsetY)));
                                                    }

                                                    // In single player, a shot at factory index 1 deals
                                                    // 600 damage. Every other shot deals 250.
                                                    if (Single_OR_Multi == 1 && RANDCHOICE == 1)
                                                    {
                                                        Factory[RANDCHOICE].health -= 600;
                                                    }
                                                    else
                                                    {
                                                        Factory[RANDCHOICE].health -= 250;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }

                                // The cannon is drawn after any segments built this frame, so it
                                // covers them where they overlap.
                                spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White, 0, new Vector2(0, 0), 1, 0, 0);

                                // The stored beam is redrawn with LaserTex on every frame of any
                                // laser-cannon objective. laserstage moves from 1 to 2 on the
                                // firing frame, and the segments are removed once it passes 20, so
                                // the beam lasts about 20 frames. With several cannons, laserstage
                                // rises once per cannon per frame.
                                if (LaserPos.Count > 0)
                                {
                                    laserstage++;
                                    foreach (Vector2 S in LaserPos)
                                    {
                                        if (laserstage < 10)
                                        {
                                            spriteBatch.Draw(LaserTex.tex, S, Color.White);
                                        }
                                        else
                                        {
                                            spriteBatch.Draw(LaserTex.tex, S, Color.White);
                                        }
                                    }
                                    if (laserstage > 20)
                                    {
                                        LaserPos.RemoveRange(0, LaserPos.Count);
                                        laserstage = 0;
                                    }

                                }
                            }

                            else
                            {
                                // Other objectives advance their own animation if they have one,
                                // are drawn only while health is above 0, and, when building is 1,
                                // are turned 180 degrees around their top-left corner, which
                                // places the image up and to the left of Pos.
                                if (B.Has_Anim)
                                {
                                    B.AnimCity(B);
                                }
                                if (B.health > 0)
                                {
                                    if (B.building == 1)
                                    {
                                        spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White, MathHelper.ToRadians(180), new Vector2(0, 0), 1, 0, 0);
                                    }
                                    else
                                    {
                                        spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White);
                                    }
                                }
                            }

                        }
                    }
                }
            }

            foreach (SimpleSprite B in CityBlocks)
            {
                // The gas station's source is reset to a fixed 48x34 cell every frame. Every other
                // city block animates and then draws from its own rectangle.
                if (B.tex == GasStation.tex)
                {
                    B.Rect = new Rectangle(0, 0, 48, 34);
                    spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White);
                }
                else
                {
                    B.Anim(B,WaterTex);
                    TempVector.X = 0;
                    TempVector.Y = 0;
                    spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White, 0, TempVector, 1, 0, 0);
                }
            }
            /////
            //Draw the bullets
            /////    
            TempVector.X = BULLET.tex.Width / 2;
            TempVector.Y = BULLET.tex.Height / 2;
            // Every bullet is drawn with BULLET's texture, centred by the half-size origin set
            // just above and turned to its own rotation. Types below 3 draw at scale 0.1 and
            // others at 0.2. Bullets are hidden during the endgame.
            foreach (Bullet Bullet in Bullets)
            {
                if (!endgame)
                {
                    if (Bullet.type < 3)
                    {
                        spriteBatch.Draw(BULLET.tex, Bullet.Pos, null, Color.White, Bullet.rotation, TempVector, .1f, 0, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(BULLET.tex, Bullet.Pos, null, Color.White, Bullet.rotation, TempVector, .2f, 0, 0);
                    }
                }
            }

            // Cars move only while unpaused. Their update receives the unit and explosion lists,
            // so a car can interact with units and add explosions. They are drawn every frame
            // whether paused or not.
            foreach (SimpleSprite C in Cars)
            {
                if (!paused)
                {
                   C.AnimCars(C, units,Explosions,ExplosionTex);
                }
                spriteBatch.Draw(C.tex, C.Pos, C.Rect, Color.White);
            }

            // The factory frame is 58x64 and its row is 64 times owner. The X offset follows
            // B.building: up to 10 gives 0, 11 to 20 gives 116, 21 to 30 gives 116 + 174 = 290,
            // and above 30 gives 0 again.
            foreach (Building B in Factory)
            {
                int WIDTH = 58;
                int HEIGHT = 64;
                int X = 0;
                int Y = 0;
                if (B.building == 0)
                {
                    X = 0;
                }
                if (B.building > 10)
                {
                    X += 116;
                }
                if (B.building > 20)
                {
                    X += 174;
                }
                if (B.building > 30)
                {
                    X = 0;
                }

                B.Rect.X = X;
                B.Rect.Y = 64 * B.owner;
                B.Rect.Width = WIDTH;
                B.Rect.Height = HEIGHT;

                spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White);
                // Below 400 health a damage overlay is drawn on top. Its X follows the same steps,
                // except that above 30 it adds 232 more (522). Its row is 0, or 64 below 200
                // health. For example, building 25 with health 150 gives X 290 and Y 64. B.Rect
                // keeps these overlay values until the next frame recomputes it.
                if (B.health < 400)
                {
                    if (!endgame)
                    {
                        if (B.building == 0)
                        {
                            X = 0;
                        }

                        if (B.building > 10)
                        {
                            X += 116;
                        }

                        if (B.building > 20)
                        {
                            X += 174;
                        }
                        if (B.building > 30)
                        {
                            X += 232;
                        }

                        Y = 0;

                        if (B.health < 200)
                        {
                            Y = 64 * 1;
                        }

                        B.Rect.X = X;
                        B.Rect.Y = Y;
                        B.Rect.Width = WIDTH;
                        B.Rect.Height = HEIGHT;

                        spriteBatch.Draw(Base_Damage.tex, B.Pos, B.Rect, Color.White);
                    }
                }
            }

            // Dead units are skipped. Living ones update only when the game is neither paused nor
            // in the endgame, and are drawn every frame after that. Unit types outside 1 to 4 are
            // updated but not drawn.
            foreach (Sprite U in units)
            {
                if (U.alive)
                {
                    if (!paused)
                    {
                        if (!endgame)
                        {
                            U.Update(gametime);
                        }
                    }

                    float Scale = 1;
                    // The default origin (10,10) serves infantry. Tanks use (16,16). Artillery
                    // uses (16,5) for the body and (16,16) for the gun.
                    Vector2 TEMP = new Vector2(10, 10);//Get texture in centre of sprite!

                    switch (U.type)
                    {

                        //Draw Infantry
                        case 1:
                            // Infantry are drawn at half scale. The gun follows the body rotation
                            // unless the unit is firing, in which case it uses Gunrotation.
                            Scale = .5f;
                            spriteBatch.Draw(InfTex.tex, U.Pos, U.Rect, Color.White, U.rotation, TEMP, Scale, 0, 0);

                            if (!U.firing)
                            {
                                spriteBatch.Draw(InfGunTex.tex, U.Pos, U.GunRect, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            else
                            {
                                spriteBatch.Draw(InfGunTex.tex, U.Pos, U.GunRect, Color.White, U.Gunrotation, TEMP, Scale, 0, 0);
                            }

                            if (U.selected)
                            {
                                // The selection marker is drawn at full scale, centred on half of
                                // BULLET's texture size rather than the infantry origin.
                                Scale = 1.0f;
                                TEMP.X = BULLET.tex.Width / 2;
                                TEMP.Y = BULLET.tex.Height / 2;

                                spriteBatch.Draw(Infantry_Select.tex, U.Pos, null, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            break;
                        //Draw Highly trained infantry
                        case 2:
                            Scale = .5f;
                            spriteBatch.Draw(HInfTex.tex, U.Pos, U.Rect, Color.White, U.rotation, TEMP, Scale, 0, 0);

                            if (!U.firing)
                            {
                                spriteBatch.Draw(HInfGunTex.tex, U.Pos, U.GunRect, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            else
                            {
                                spriteBatch.Draw(HInfGunTex.tex, U.Pos, U.GunRect, Color.White, U.Gunrotation, TEMP, Scale, 0, 0);
                            }

                            if (U.selected)
                            {
                                Scale = 1.0f;
                                TEMP.X = BULLET.tex.Width / 2;
                                TEMP.Y = BULLET.tex.Height / 2;

                                spriteBatch.Draw(HInfantry_Select.tex, U.Pos, null, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            break;
                        //Draw Tanks
                        case 3:
                            Scale = 1;
                            TEMP.X = 16;
                            TEMP.Y = 16;


                            spriteBatch.Draw(TankTex.tex, U.Pos, U.Rect, Color.White, U.rotation, TEMP, Scale, 0, 0);


                            // The tank gun is placed on the tank's position every frame before
                            // drawing, so GunPos always matches Pos once drawn.
                            U.GunPos = U.Pos;

                            if (!U.firing)
                            {
                                spriteBatch.Draw(TankGunTex.tex, U.GunPos, U.GunRect, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            else
                            {
                                spriteBatch.Draw(TankGunTex.tex, U.GunPos, U.GunRect, Color.White, U.Gunrotation, TEMP, Scale, 0, 0);
                            }
                            if (U.selected)
                            {

                                spriteBatch.Draw(Tank_Select.tex, U.Pos, null, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            break;
                        case 4:
                            TEMP.X = 16;
                            TEMP.Y = 5;

                            // Artillery keeps scale 1. The origin's Y changes from 5 to 16 between
                            // the body and the gun, so the two pivot at different points.
                            spriteBatch.Draw(ArtTex.tex, U.Pos, U.Rect, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            TEMP.Y = 16;
                            if (!U.firing)
                            {
                                spriteBatch.Draw(ArtGunTex.tex, U.Pos, U.GunRect, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            else
                            {
                                spriteBatch.Draw(ArtGunTex.tex, U.Pos, U.GunRect, Color.White, U.Gunrotation, TEMP, Scale, 0, 0);
                            }
                            if (U.selected)
                            {
                                spriteBatch.Draw(Art_Select.tex, U.Pos, null, Color.White, U.rotation, TEMP, Scale, 0, 0);
                            }
                            break;
                    }
                }
            }

            /////
            //Draw the terrain
            /////
            foreach (SimpleSprite TR in Terrain)
            {
                // Terrain is drawn after units, so terrain sprites cover any unit beneath them.
                spriteBatch.Draw(TR.tex, TR.Pos, null, Color.White, TR.rot, Vector2.Zero, 1, SpriteEffects.None, 0);
            }
            /////
            //Draw Respawn Point
            /////

            foreach (Building S in ResPoint)
            {
                /////
                //Draw the flags
                /////
                TempRect.X = 0;
                // Each flag frame is 22x32. anim selects source X: 1 to 2 give 0, 3 to 4 give 22,
                // 5 to 6 give 44, 7 to 8 give 66, and 9 to 11 give 88. The row is 32 times owner
                // for owners 0 to 4, and any other owner keeps row 0.
                TempRect.Y = 0;
                TempRect.Width = 22;
                TempRect.Height = 32;

                if (anim == 0)
                {
                    TempRect.X = 0;
                }

                if (anim > 2)
                {
                    TempRect.X = 22;
                }

                if (anim > 4)
                {
                    TempRect.X = 44;
                }

                if (anim > 6)
                {
                    TempRect.X = 66;
                }

                if (anim > 8)
                {
                    TempRect.X = 88;
                }

                switch (S.owner)
                {
                    case 0:
                        TempRect.Y = 0;
                        break;
                    case 1:
                        TempRect.Y = 32;
                        break;
                    case 2:
                        TempRect.Y = 64;
                        break;
                    case 3:
                        TempRect.Y = 96;
                        break;
                    case 4:
                        TempRect.Y = 128;
                        break;
                }

                // Flags sit 20 pixels above ordinary respawn buildings and 15 above those using
                // RespointTex.
                if (S.tex != RespointTex.tex)
                {
                    TempVector.X = S.Pos.X;
                    TempVector.Y = S.Pos.Y - 20;

                    spriteBatch.Draw(FlagTex.tex, TempVector, TempRect, Color.White, 0, new Vector2(0, 0), 1, 0, 0);

                }
                else
                {
                    TempVector.X = S.Pos.X;
                    TempVector.Y = S.Pos.Y - 15;

                    spriteBatch.Draw(FlagTex.tex, TempVector, TempRect, Color.White, 0, new Vector2(0, 0), 1, 0, 0);
                }


                // The origin is zeroed because the flag code left the flag position in TempVector,
                // and the building is drawn from its top-left corner.
                TempVector.X = 0;
                TempVector.Y = 0;
                /////
                //Draw the respawn point
                /////
                spriteBatch.Draw(S.tex, S.Pos, S.Rect, Color.White, 0, TempVector, 1, 0, 0);
            }
            /////
            //Animate explosions
            /////

            for (int i = 0; i < Explosions.Count; i++)
            {
                // Dead explosions stay in the list but are skipped. Each one's Type string picks
                // its sheet, and since an explosion has only one Type, at most one of the four
                // blocks runs.
                if (Explosions[i].alive)
                {
                    // The artillery sheet has 32-pixel columns, and its row is speed times 16.
                    // anim rises each frame and the frame moves once it passes 3, so each frame
                    // shows for 4 draws. The explosion ends once X passes the sheet width.
                    if (Explosions[i].Type == "4") //Artillery
                    {
                        spriteBatch.Draw(ART_EXP_TEX.tex, Explosions[i].Pos, Explosions[i].Rect, Color.White, Explosions[i].rot, new Vector2(10, 10), 1, 0, 0);

                        Explosions[i].anim++;
                        Explosions[i].Rect.Y = Explosions[i].speed * 16;

                        if (Explosions[i].anim > 3)
                        {
                            Explosions[i].anim = 0;
                            Explosions[i].Rect.X += 32;
                            if (Explosions[i].Rect.X > ART_EXP_TEX.tex.Width)
                            {
                                Explosions[i].Rect.X = 0;
                                Explosions[i].Rect.Y = 0;
                                Explosions[i].Rect.Width = 0;
                                Explosions[i].Rect.Height = 0;
                                Explosions[i].alive = false;
                                // continue goes on to the next explosion, which is still drawn
                                // this frame.
                                continue;
                            }
                        }
                    }

                    // The infantry sheet uses 20-pixel steps with rows of speed times 20, on the
                    // same 4-draw frame timing.
                    if (Explosions[i].Type == "1")
                    {
                        spriteBatch.Draw(INF_EXP_TEX.tex, Explosions[i].Pos, Explosions[i].Rect, Color.White, Explosions[i].rot, new Vector2(10, 10), 1, 0, 0);

                        Explosions[i].anim++;
                        Explosions[i].Rect.Y = Explosions[i].speed * 20;

                        if (Explosions[i].anim > 3)
                        {
                            Explosions[i].anim = 0;
                            Explosions[i].Rect.X += 20;
                            if (Explosions[i].Rect.X > INF_EXP_TEX.tex.Width)
                            {
                                Explosions[i].Rect.X = 0;
                                Explosions[i].Rect.Y = 0;
                                Explosions[i].Rect.Width = 0;
                                Explosions[i].Rect.Height = 0;
                                Explosions[i].alive = false;
                                continue;
                            }
                        }
                    }

                    // The heavy-infantry sheet has the same 20-pixel layout and timing as the
                    // infantry sheet.
                    if (Explosions[i].Type == "2")
                    {
                        spriteBatch.Draw(HINF_EXP_TEX.tex, Explosions[i].Pos, Explosions[i].Rect, Color.White, Explosions[i].rot, new Vector2(10, 10), 1, 0, 0);

                        Explosions[i].anim++;
                        Explosions[i].Rect.Y = Explosions[i].speed * 20;

                        if (Explosions[i].anim > 3)
                        {
                            Explosions[i].anim = 0;
                            Explosions[i].Rect.X += 20;
                            if (Explosions[i].Rect.X > HINF_EXP_TEX.tex.Width)
                            {
                                Explosions[i].Rect.X = 0;
                                Explosions[i].Rect.Y = 0;
                                Explosions[i].Rect.Width = 0;
                                Explosions[i].Rect.Height = 0;
                                Explosions[i].alive = false;
                                continue;
                            }
                        }
                    }

                    // The tank sheet has 32-pixel frames and rows, with origin (16,16). It ends
                    // when X passes width minus 32, so a 128-wide sheet shows X 0, 32, 64 and 96
                    // and ends at 128.
                    if (Explosions[i].Type == "3")
                    {
                        spriteBatch.Draw(TANK_EXP_TEX.tex, Explosions[i].Pos, Explosions[i].Rect, Color.White, Explosions[i].rot, new Vector2(16, 16), 1, 0, 0);

                        Explosions[i].anim++;
                        Explosions[i].Rect.Y = Explosions[i].speed * 32;

                        if (Explosions[i].anim > 3)
                        {
                            Explosions[i].anim = 0;
                            Explosions[i].Rect.X += 32;
                            if (Explosions[i].Rect.X > TANK_EXP_TEX.tex.Width - 32)
                            {
                                Explosions[i].Rect.X = 0;
                                Explosions[i].Rect.Y = 0;
                                Explosions[i].Rect.Width = 0;
                                Explosions[i].Rect.Height = 0;
                                Explosions[i].alive = false;
                                continue;
                            }
                        }
                    }

                }
            }

            // Plane and bridge explosions mark themselves finished by moving to X -500 rather than
            // being removed, so the list keeps growing. Each frame is held for 5 draws and the
            // source moves 8 pixels right until it passes the texture width.
            for (int i = 0; i < PlaneExplosions.Count; i++)
            {
                if (PlaneExplosions[i].Pos.X != -500)
                {
                    spriteBatch.Draw(PlaneExplosions[i].tex, PlaneExplosions[i].Pos, PlaneExplosions[i].Rect, Color.White);

                    PlaneExplosions[i].anim++;
                    if (PlaneExplosions[i].anim > 4)
                    {
                        PlaneExplosions[i].anim = 0;
                        PlaneExplosions[i].Rect.X += 8;
                        if (PlaneExplosions[i].Rect.X > PlaneExplosions[i].tex.Width)
                        {
                            PlaneExplosions[i].Pos.X = -500;
                        }
                    }
                }
            }


            // Planes are drawn after explosions so they stay on top. They are hidden during the
            // endgame and once health reaches 0. On level 2 they are turned 180 degrees around
            // their top-left corner at scale 1.5. Elsewhere only planes with building 1 are
            // turned.
            foreach (Building B in Objectives)
            {
                if (B.tex == PlaneTex.tex || B.tex == PlaneTex2.tex)
                {
                    if (!endgame)
                    {
                        if (B.health > 0)
                        {
                            if (Levelnum == 2)//Bigger plane in level 2
                            {
                                spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White, MathHelper.ToRadians(180), new Vector2(0, 0), 1.5f, 0, 0);
                            }
                            else
                                if (B.building == 1)
                                {
                                    spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White, MathHelper.ToRadians(180), new Vector2(0, 0), 1, 0, 0);
                                }
                                else
                                {
                                    spriteBatch.Draw(B.tex, B.Pos, B.Rect, Color.White);
                                }

                        }
                    }
                }
            }

            if (Single_OR_Multi == 1)
            {
                // The air support bar appears on level 2 once distancetimer passes 1.5. barlength
                // works out to |distancetimer − 1|, capped at 9.25; for example, distancetimer 5
                // gives 4. The logo moves 0.08 per unpaused frame until the cap is reached.
                if (Levelnum == 2) if (distancetimer > 1.5f)
                    {
                        // The bar is stretched to 0.75 by 0.5 and drawn using whatever origin
                        // TempVector last held.
                        spriteBatch.Draw(bar, new Vector2(200 - 30, 560 - 30), null, Color.White, 0, TempVector, new Vector2(.75f, .5f), 0, 0);
                        float barlength = 10;
                        barlength *= ((distancetimer - 1) / 10);
                        if (barlength < 0) barlength = -barlength;
                        if (barlength > 9.25)
                        {
                            barlength = 9.25f;
                        }
                        else if (!paused)
                        {
                            logoX += .08f;
                        }
                        // The negative X scale stretches the line leftward from X 530 as barlength
                        // grows.
                        spriteBatch.Draw(barline, new Vector2(530, 560 - 30), null, Color.White, 0, TempVector, new Vector2(-barlength, 20), 0, 0);
                        spriteBatch.Draw(airsupportlogo, new Vector2(logoX, 545 - 30), null, Color.White, 0, TempVector, .55f, 0, 0);
                        spriteBatch.Draw(AirSupportText, new Vector2(250 + 30, 570 - 70), null, Color.White, 0, TempVector, .8f, 0, 0);
                    }
                // On level 3 the countdown is shown truncated to a whole number, so 12.9 displays
                // as 12.
                if (Levelnum == 3)
                {
                    spriteBatch.DrawString(Text, "Bridges will blow in: " + (short)distancetimer, new Vector2(250, 540), Color.Red);
                    // Between 0.25 and 0.35 each bridge gets one new explosion per frame at a
                    // random point within the bridge texture's size. Below 0.25 the first frame
                    // adds 20 per bridge and sets bridgesblown, which stops further explosions and
                    // hides the bridges. Only BridgeTex objectives get explosions.
                    if (distancetimer < .35f)
                    {
                        if (distancetimer < .25f && !bridgesblown)
                        {
                            for (int j = 0; j < Objectives.Count; j++)
                            {
                                if (Objectives[j].tex == BridgeTex.tex)
                                {
                                    for (int k = 0; k < 20; k++)
                                    {
                                        PlaneExplosions.Add(new SimpleSprite(ExplosionTex.tex, new Vector2(Objectives[j].Pos.X + RAND.Next(0, BridgeTex.tex.Width), Objectives[j].Pos.Y + RAND.Next(0, BridgeTex.tex.Height))));
                                    }
                                }
                            }
                            bridgesblown = true;
                        }
                        if (!bridgesblown)
                        {
                            for (int j = 0; j < Objectives.Count; j++)
                            {
                                if (Objectives[j].tex == BridgeTex.tex)
                                {
                                    for (int k = 0; k < 1; k++)
                                    {
                                        PlaneExplosions.Add(new SimpleSprite(ExplosionTex.tex, new Vector2(Objectives[j].Pos.X + RAND.Next(0, BridgeTex.tex.Width), Objectives[j].Pos.Y + RAND.Next(0, BridgeTex.tex.Height))));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        bridgesblown = false;
                    }
                }
            }

            // MP is indexed by cursor position, so it must have at least as many players as there
            // are cursors. Only living players' rings and cursors are drawn.
            for (int i = 0; i < Cursor.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        if (MP[0].alive)
                        {
                            if (!MP[0].IsSelecting)
                            {
                                // Circle_Anim_Amount gains 40 per frame when not selecting, or
                                // loses 40 while selecting. Past +100 it resets and moves the ring
                                // frame 150 pixels right. For example, 40, 80, 120 steps on the
                                // third frame. The frame stops at 1200 because 1050 is the last
                                // value under 1181.25, giving nine 150x150 frames. Past -100 it
                                // moves back toward 0.
                                MP[0].Circle_Anim_Speed = 40;
                            }
                            else
                            {
                                MP[0].Circle_Anim_Speed = -40;
                            }

                            MP[0].Circle_Anim_Amount += MP[0].Circle_Anim_Speed;
                            if (MP[0].Circle_Anim_Amount > 100)
                            {
                                MP[0].Circle_Anim_Amount = 0;
                                if (MP[0].Circle_Anim_X < 1181.25f)
                                {
                                    MP[0].Circle_Anim_X += 150;
                                }
                            }
                            if (MP[0].Circle_Anim_Amount < -100)
                            {
                                MP[0].Circle_Anim_Amount = 0;
                                if (MP[0].Circle_Anim_X > 0)
                                {
                                    MP[0].Circle_Anim_X -= 150;
                                }
                            }

                            TempRect.X = MP[0].Circle_Anim_X;
                            TempRect.Y = 0;
                            TempRect.Width = 150;
                            TempRect.Height = 150;

                            MP[0].Circle_Rot += .01f;
                            // The ring spins about its centre (75,75). Player one turns +0.01
                            // radians per frame, players two and four -0.01, and player three
                            // -0.015. The ring is drawn at last frame's cursor centre and its
                            // position is updated after the cursor draw, so it trails the cursor
                            // by one frame.
                            spriteBatch.Draw(P1_Circle.tex, P1_Circle.Pos, TempRect, Color.White, MP[0].Circle_Rot, new Vector2(75, 75),1,0,0);
                            // Each cursor is tinted with its player's colour: blue, red, purple or
                            // yellow. It is drawn at scale 2.
                            spriteBatch.Draw(Cursor[i].tex, Cursor[i].Pos, null, Color.Blue, 0, new Vector2(0, 0), 2, 0, 0);
                            P1_Circle.Pos.X = Cursor[i].Pos.X + (Cursor[i].tex.Width / 2);
                            P1_Circle.Pos.Y = Cursor[i].Pos.Y + (Cursor[i].tex.Height / 2);
                        }
                        break;
                    case 1:
                        if (MP[1].alive)
                        {
                            if (!MP[1].IsSelecting)
                            {
                                MP[1].Circle_Anim_Speed = 40;
                            }
                            else
                            {
                                MP[1].Circle_Anim_Speed = -40;
                            }

                            MP[1].Circle_Anim_Amount += MP[1].Circle_Anim_Speed;
                            if (MP[1].Circle_Anim_Amount > 100)
                            {
                                MP[1].Circle_Anim_Amount = 0;
                                if (MP[1].Circle_Anim_X < 1181.25f)
                                {
                                    MP[1].Circle_Anim_X += 150;
                                }
                            }
                            if (MP[1].Circle_Anim_Amount < -100)
                            {
                                MP[1].Circle_Anim_Amount = 0;
                                if (MP[1].Circle_Anim_X > 0)
                                {
                                    MP[1].Circle_Anim_X -= 150;
                                }
                            }

                            TempRect.X = MP[1].Circle_Anim_X;
                            TempRect.Y = 0;
                            TempRect.Width = 150;
                            TempRect.Height = 150;

                            MP[1].Circle_Rot -= .01f;
                            spriteBatch.Draw(P2_Circle.tex, P2_Circle.Pos, TempRect, Color.White, MP[1].Circle_Rot, new Vector2(75, 75),1,0,0);
                            spriteBatch.Draw(Cursor[i].tex, Cursor[i].Pos, null, Color.Red, 0, new Vector2(0, 0), 2, 0, 0);
                            P2_Circle.Pos.X = Cursor[i].Pos.X + (Cursor[i].tex.Width / 2);
                            P2_Circle.Pos.Y = Cursor[i].Pos.Y + (Cursor[i].tex.Height / 2);
                        }
                        break;
                    case 2:
                        if (MP[2].alive)
                        {

                            if (!MP[2].IsSelecting)
                            {
                                MP[2].Circle_Anim_Speed = 40;
                            }
                            else
                            {
                                MP[2].Circle_Anim_Speed = -40;
                            }

                            MP[2].Circle_Anim_Amount += MP[2].Circle_Anim_Speed;
                            if (MP[2].Circle_Anim_Amount > 100)
                            {
                                MP[2].Circle_Anim_Amount = 0;
                                if (MP[2].Circle_Anim_X < 1181.25f)
                                {
                                    MP[2].Circle_Anim_X += 150;
                                }
                            }
                            if (MP[2].Circle_Anim_Amount < -100)
                            {
                                MP[2].Circle_Anim_Amount = 0;
                                if (MP[2].Circle_Anim_X > 0)
                                {
                                    MP[2].Circle_Anim_X -= 150;
                                }
                            }

                            TempRect.X = MP[2].Circle_Anim_X;
                            TempRect.Y = 0;
                            TempRect.Width = 150;
                            TempRect.Height = 150;

                            MP[2].Circle_Rot -= .015f;
                            spriteBatch.Draw(P3_Circle.tex, P3_Circle.Pos, TempRect, Color.White, MP[2].Circle_Rot, new Vector2(75, 75),1,0,0);
                            spriteBatch.Draw(Cursor[i].tex, Cursor[i].Pos, null, Color.Purple, 0, new Vector2(0, 0), 2, 0, 0);
                            P3_Circle.Pos.X = Cursor[i].Pos.X + (Cursor[i].tex.Width / 2);
                            P3_Circle.Pos.Y = Cursor[i].Pos.Y + (Cursor[i].tex.Height / 2);
                        }
                        break;
                    case 3:
                        if (MP[3].alive)
                        {
                            if (!MP[3].IsSelecting)
                            {
                                MP[3].Circle_Anim_Speed = 40;
                            }
                            else
                            {
                                MP[3].Circle_Anim_Speed = -40;
                            }

                            MP[3].Circle_Anim_Amount += MP[3].Circle_Anim_Speed;
                            if (MP[3].Circle_Anim_Amount > 100)
                            {
                                MP[3].Circle_Anim_Amount = 0;
                                if (MP[3].Circle_Anim_X < 1181.25f)
                                {
                                    MP[3].Circle_Anim_X += 150;
                                }
                            }
                            if (MP[3].Circle_Anim_Amount < -100)
                            {
                                MP[3].Circle_Anim_Amount = 0;
                                if (MP[3].Circle_Anim_X > 0)
                                {
                                    MP[3].Circle_Anim_X -= 150;
                                }
                            }

                            TempRect.X = MP[3].Circle_Anim_X;
                            TempRect.Y = 0;
                            TempRect.Width = 150;
                            TempRect.Height = 150;

                            MP[3].Circle_Rot -= .01f;
                            spriteBatch.Draw(P4_Circle.tex, P4_Circle.Pos, TempRect, Color.White, MP[3].Circle_Rot, new Vector2(75, 75),1,0,0);

                            spriteBatch.Draw(Cursor[i].tex, Cursor[i].Pos, null, Color.Yellow, 0, new Vector2(0, 0), 2, 0, 0);
                            P4_Circle.Pos.X = Cursor[i].Pos.X + (Cursor[i].tex.Width / 2);
                            P4_Circle.Pos.Y = Cursor[i].Pos.Y + (Cursor[i].tex.Height / 2);
                        }
                        break;
                }
            }

            // In single player the opponent's portrait parts are forced from the level number:
            // levels 1 to 4 use part index 1 to 4 and level 5 uses 0. These values are written
            // into the player object and stay there.
            if (Single_OR_Multi == 1)
            {
                switch (Levelnum)
                {
                    case 1:
                        player.p2Body = 1;
                        player.p2Face = 1;
                        player.p2Beard = 1;
                        player.p2Hair = 1;

                        break;

                    case 2:
                        player.p2Body = 2;
                        player.p2Face = 2;
                        player.p2Beard = 2;
                        player.p2Hair = 2;

                        break;
                    case 3:
                        player.p2Body = 3;
                        player.p2Face = 3;
                        player.p2Beard = 3;
                        player.p2Hair = 3;

                        break;
                    case 4:
                        player.p2Body = 4;
                        player.p2Face = 4;
                        player.p2Beard = 4;
                        player.p2Hair = 4;

                        break;
                    case 5:
                        player.p2Body = 0;
                        player.p2Face = 0;
                        player.p2Beard = 0;
                        player.p2Hair = 0;

                        break;
                }

                float Zoom = 1f;
                // The player sits on the blue frame. The opponent's red frame is drawn at the
                // yellow sprite's position, where the opponent portrait goes below.
                spriteBatch.Draw(blue.tex, blue.Pos, null, Color.White);
                spriteBatch.Draw(red.tex, yellow.Pos, null, Color.White);

                spriteBatch.Draw(Body.tex, blue.Pos, new Rectangle(70 * player.Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                // The face row is 86 times Damage_Stage, so stage 2 reads source Y 172 and the
                // face shows damage.
                spriteBatch.Draw(Face.tex, blue.Pos, new Rectangle(70 * player.Face, 86 * player.Damage_Stage, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                spriteBatch.Draw(Beard.tex, blue.Pos, new Rectangle(70 * player.Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                spriteBatch.Draw(Hair.tex, blue.Pos, new Rectangle(70 * player.Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);

                // The cash icon defaults to Cash_2 and changes for CurrentRes 3, 4, or 5 and
                // above. Values below 3 keep Cash_2.
                if (MP.Count > 0)
                {
                    int X = 0;
                    texture.tex = Cash_2.tex;
                    texture.Pos.X = 0;
                    texture.Pos.Y = 0;

                    if (MP[0].CurrentRes == 2)
                    {
                        texture.tex = Cash_2.tex;
                    }

                    if (MP[0].CurrentRes == 3)
                    {
                        texture.tex = Cash_3.tex;
                    }

                    if (MP[0].CurrentRes == 4)
                    {
                        texture.tex = Cash_4.tex;
                    }

                    if (MP[0].CurrentRes >= 5)
                    {
                        texture.tex = Cash_5.tex;
                    }

                    // While unpaused, TextFlashnum rises by 1 per frame and selects a 16-pixel
                    // frame: above 16 gives X 16, and so on up to X 80 above 80, where the counter
                    // resets. The icon is drawn at Y 550 minus the counter, so at 40 it uses frame
                    // 32 at Y 510. While paused, X stays 0.
                    if (!paused)
                    {
                        TextFlashnum++;
                        if (TextFlashnum > 16)
                        {
                            X = 16;
                        }
                        if (TextFlashnum > 32)
                        {
                            X = 32;
                        }
                        if (TextFlashnum > 48)
                        {
                            X = 48;
                        }
                        if (TextFlashnum > 64)
                        {
                            X = 64;
                        }
                        if (TextFlashnum > 80)
                        {
                            X = 80;
                            TextFlashnum = 0;
                        }
                    }

                    if (!endgame)
                    {
                        spriteBatch.Draw(texture.tex, new Vector2(150, 550 - (TextFlashnum)), new Rectangle(X, 0, 16, 16), Color.Blue);
                    }
                    spriteBatch.DrawString(Text, "$" + MP[0].resource, new Vector2(100, 550), Color.Blue);
                    spriteBatch.Draw(Indicators[0].tex, new Vector2(31, 555), Indicators[0].Rect, Color.White);

                    // The opponent portrait uses the part indices set above, and its face row
                    // follows MP[1].Damage_Stage.
                    spriteBatch.Draw(Body.tex, yellow.Pos, new Rectangle(70 * player.p2Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), 1, 0, 0);
                    spriteBatch.Draw(Face.tex, yellow.Pos, new Rectangle(70 * player.p2Face, 86 * MP[1].Damage_Stage, 70, 86), Color.White, 0, new Vector2(0, 0), 1, 0, 0);
                    spriteBatch.Draw(Beard.tex, yellow.Pos, new Rectangle(70 * player.p2Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), 1, 0, 0);
                    spriteBatch.Draw(Hair.tex, yellow.Pos, new Rectangle(70 * player.p2Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), 1, 0, 0);
                }
            }
            else
            {
                // In multiplayer, YY does double duty as the cash-icon frame X and its movement:
                // the bottom players' icons rise from Y 550 and the top players' icons fall from Y
                // 35. The timing matches the single-player icon.
                float Zoom = 1f;
                int YY = 0;
                if (!paused)
                {
                    TextFlashnum++;
                    if (TextFlashnum > 16)
                    {
                        YY = 16;
                    }
                    if (TextFlashnum > 32)
                    {
                        YY = 32;
                    }
                    if (TextFlashnum > 48)
                    {
                        YY = 48;
                    }
                    if (TextFlashnum > 64)
                    {
                        YY = 64;
                    }
                    if (TextFlashnum > 80)
                    {
                        YY = 80;
                        TextFlashnum = 0;
                    }
                }
                // Players one and two are drawn only when MP holds at least two entries. Each
                // portrait, balance and indicator appears only while that player is alive.
                if (MP.Count > 1)
                {
                    texture.tex = Cash_2.tex;
                    texture.Pos.X = 0;
                    texture.Pos.Y = 0;

                    if (MP[0].CurrentRes == 2)
                    {
                        texture.tex = Cash_2.tex;
                    }

                    if (MP[0].CurrentRes == 3)
                    {
                        texture.tex = Cash_3.tex;
                    }

                    if (MP[0].CurrentRes == 4)
                    {
                        texture.tex = Cash_4.tex;
                    }

                    if (MP[0].CurrentRes >= 5)
                    {
                        texture.tex = Cash_5.tex;
                    }

                    if (MP[0].alive)
                    {
                        spriteBatch.Draw(blue.tex, blue.Pos, null, Color.White);
                        spriteBatch.Draw(Body.tex, blue.Pos, new Rectangle(70 * player.Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Face.tex, blue.Pos, new Rectangle(70 * player.Face, 86 * MP[0].Damage_Stage, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Beard.tex, blue.Pos, new Rectangle(70 * player.Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Hair.tex, blue.Pos, new Rectangle(70 * player.Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.DrawString(Text, "$" + MP[0].resource, new Vector2(100, 550), Color.Blue);
                        spriteBatch.Draw(Indicators[0].tex, new Vector2(31, 555), Indicators[0].Rect, Color.White);
                        if (!endgame)
                        {
                            spriteBatch.Draw(texture.tex, new Vector2(150, 550 - (YY)), new Rectangle(YY, 0, 16, 16), Color.Blue);
                        }
                    }
                    if (MP[1].alive)
                    {
                        spriteBatch.Draw(red.tex, red.Pos, null, Color.White);
                        spriteBatch.Draw(Body.tex, red.Pos, new Rectangle(70 * player.p2Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Face.tex, red.Pos, new Rectangle(70 * player.p2Face, 86 * MP[1].Damage_Stage, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Beard.tex, red.Pos, new Rectangle(70 * player.p2Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Hair.tex, red.Pos, new Rectangle(70 * player.p2Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);

                        spriteBatch.DrawString(Text, "$" + MP[1].resource, new Vector2(615, 550), Color.Red);
                        spriteBatch.Draw(Indicators[1].tex, new Vector2(700, 555), Indicators[1].Rect, Color.White);

                        if (!endgame)
                        {
                            if (MP[1].CurrentRes == 2)
                            {
                                texture.tex = Cash_2.tex;
                            }

                            if (MP[1].CurrentRes == 3)
                            {
                                texture.tex = Cash_3.tex;
                            }

                            if (MP[1].CurrentRes == 4)
                            {
                                texture.tex = Cash_4.tex;
                            }

                            if (MP[1].CurrentRes >= 5)
                            {
                                texture.tex = Cash_5.tex;
                            }
                            spriteBatch.Draw(texture.tex, new Vector2(660, 550 - (YY)), new Rectangle(YY, 0, 16, 16), Color.Red);
                        }
                    }
                }
                // Player three's HUD sits top-left, with its icon moving down from Y 35 in purple.
                if (MP.Count > 2)
                {
                    if (MP[2].CurrentRes == 2)
                    {
                        texture.tex = Cash_2.tex;
                    }

                    if (MP[2].CurrentRes == 3)
                    {
                        texture.tex = Cash_3.tex;
                    }

                    if (MP[2].CurrentRes == 4)
                    {
                        texture.tex = Cash_4.tex;
                    }

                    if (MP[2].CurrentRes >= 5)
                    {
                        texture.tex = Cash_5.tex;
                    }
                    if (MP[2].alive)
                    {
                        spriteBatch.Draw(purple.tex, purple.Pos, null, Color.White);
                        spriteBatch.Draw(Body.tex, purple.Pos, new Rectangle(70 * player.p3Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Face.tex, purple.Pos, new Rectangle(70 * player.p3Face, 86 * MP[2].Damage_Stage, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Beard.tex, purple.Pos, new Rectangle(70 * player.p3Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Hair.tex, purple.Pos, new Rectangle(70 * player.p3Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Indicators[2].tex, new Vector2(31, 91), Indicators[2].Rect, Color.White);

                        spriteBatch.DrawString(Text, "$" + MP[2].resource, new Vector2(100, 30), Color.Purple);

                        if (!endgame)
                        {
                            spriteBatch.Draw(texture.tex, new Vector2(150, 35 + (YY)), new Rectangle(YY, 0, 16, 16), Color.Purple);
                        }
                    }
                }

                // Player four's HUD sits top-right, and its balance and icon are drawn in black.
                if (MP.Count == 4)
                {
                    if (MP[3].CurrentRes == 2)
                    {
                        texture.tex = Cash_2.tex;
                    }

                    if (MP[3].CurrentRes == 3)
                    {
                        texture.tex = Cash_3.tex;
                    }

                    if (MP[3].CurrentRes == 4)
                    {
                        texture.tex = Cash_4.tex;
                    }

                    if (MP[3].CurrentRes >= 5)
                    {
                        texture.tex = Cash_5.tex;
                    }
                    if (MP[3].alive)
                    {
                        spriteBatch.Draw(yellow.tex, yellow.Pos, null, Color.White);
                        spriteBatch.Draw(Body.tex, yellow.Pos, new Rectangle(70 * player.p4Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Face.tex, yellow.Pos, new Rectangle(70 * player.p4Face, 86 * MP[3].Damage_Stage, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Beard.tex, yellow.Pos, new Rectangle(70 * player.p4Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Hair.tex, yellow.Pos, new Rectangle(70 * player.p4Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);

                        spriteBatch.DrawString(Text, "$: " + MP[3].resource, new Vector2(615, 30), Color.Black);
                        spriteBatch.Draw(Indicators[3].tex, new Vector2(700, 91), Indicators[3].Rect, Color.White);

                        if (!endgame)
                        {
                            spriteBatch.Draw(texture.tex, new Vector2(660, 35 + (YY)), new Rectangle(YY, 0, 16, 16), Color.Black);
                        }
                    }
                }
            }

            // In test mode the first AIRANDLIST entry picks the opponent: 0, 1 and 2 give names A,
            // B and C with portrait parts 1, 2 and 3. Any other value leaves the name empty and
            // the parts unchanged.
            if (Testmode)
            {
                if (AIRANDLIST.Count > 0)
                {
                    float Zoom = 1;
                    String PLAYER = "";
                    if (AIRANDLIST[0] == 0)
                    {
                        PLAYER = "A";
                        player.p2Body = 1;
                        player.p2Face = 1;
                        player.p2Beard = 1;
                        player.p2Hair = 1;
                    }

                    if (AIRANDLIST[0] == 1)
                    {
                        PLAYER = "B";
                        player.p2Body = 2;
                        player.p2Face = 2;
                        player.p2Beard = 2;
                        player.p2Hair = 2;
                    }

                    if (AIRANDLIST[0] == 2)
                    {
                        PLAYER = "C";
                        player.p2Body = 3;
                        player.p2Face = 3;
                        player.p2Beard = 3;
                        player.p2Hair = 3;
                    }

                    // While the match runs (WinLose 0), a banner names the opponent, and a red,
                    // yellow or purple frame is drawn by letter at the yellow position under the
                    // opponent portrait.
                    if (WinLose == 0)
                    {
                        spriteBatch.DrawString(TEXT, "You are fighting player " + PLAYER, new Vector2(100, 30), Color.Orange);

                        if (PLAYER == "A")
                        {
                            spriteBatch.Draw(red.tex, yellow.Pos, null, Color.White);
                        }

                        if (PLAYER == "B")
                        {
                            spriteBatch.Draw(yellow.tex, yellow.Pos, null, Color.White);
                        }

                        if (PLAYER == "C")
                        {
                            spriteBatch.Draw(purple.tex, yellow.Pos, null, Color.White);
                        }

                        spriteBatch.Draw(Body.tex, yellow.Pos, new Rectangle(70 * player.p2Body, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Face.tex, yellow.Pos, new Rectangle(70 * player.p2Face, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Beard.tex, yellow.Pos, new Rectangle(70 * player.p2Beard, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                        spriteBatch.Draw(Hair.tex, yellow.Pos, new Rectangle(70 * player.p2Hair, 0, 70, 86), Color.White, 0, new Vector2(0, 0), Zoom, 0, 0);
                    }

                    // WinLose 1 shows the loss message and 2 the win message, each with a prompt
                    // to continue.
                    switch (WinLose)
                    {
                        case 1:
                            //Lost
                            g.Clear(Color.Black);
                            spriteBatch.DrawString(TEXT, "You have lost agaisnt player " + PLAYER, new Vector2(325, 250), Color.White);
                            spriteBatch.DrawString(TEXT, "Press enter to continue", new Vector2(325, 450), Color.White);
                            break;

                        case 2:
                            //Won
                            g.Clear(Color.Black);
                            spriteBatch.DrawString(TEXT, "You have won agaisnt player " + PLAYER, new Vector2(325, 250), Color.White);
                            spriteBatch.DrawString(TEXT, "Press enter to continue", new Vector2(325, 450), Color.White);
                            break;

                    }
                }
            }
                ///
                /// Actual Pausing
                ///

                if (paused)
                {
                    // Pause menu image: slot 60 when pauseoption is 1, slot 61 otherwise.
                    if (pauseoption == 1)
                    {
                        spriteBatch.Draw(Menu[60].tex, Menu[60].Pos, Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(Menu[61].tex, Menu[61].Pos, Color.White);
                    }
                    //Draw volume change
                    Volume = MediaPlayer.Volume * 100;
                    if (Volume < 10)
                    {
                        if (!Menu[30].tex.IsDisposed)
                        {
                            spriteBatch.Draw(Menu[30].tex, Menu[30].Pos, Color.White);
                        }
                    }

                    if (Volume >= 10 && Volume < 30)
                    {
                        if (!Menu[31].tex.IsDisposed)
                        {
                            spriteBatch.Draw(Menu[31].tex, Menu[31].Pos, Color.White);
                        }
                    }

                    if (Volume >= 30 && Volume < 50)
                    {
                        if (!Menu[32].tex.IsDisposed)
                        {
                            spriteBatch.Draw(Menu[32].tex, Menu[32].Pos, Color.White);
                        }
                    }

                    if (Volume >= 50 && Volume < 70)
                    {
                        if (!Menu[33].tex.IsDisposed)
                        {
                            spriteBatch.Draw(Menu[33].tex, Menu[33].Pos, Color.White);
                        }
                    }

                    if (Volume >= 70 && Volume < 90)
                    {
                        if (!Menu[34].tex.IsDisposed)
                        {
                            spriteBatch.Draw(Menu[34].tex, Menu[34].Pos, Color.White);
                        }
                    }

                    if (Volume >= 90)
                    {
                        if (!Menu[35].tex.IsDisposed)
                        {
                            spriteBatch.Draw(Menu[35].tex, Menu[35].Pos, Color.White);
                        }
                    }


                }


            // The border is drawn last so it covers every layer: horizontal strips at Y -26 and
            // 575, vertical strips at X -20 and 770. They are inside the camera-transformed batch,
            // so they move with the camera.
            TempVector.X = 0;
            TempVector.Y = -26;
            spriteBatch.Draw(border, TempVector, Color.White);

            TempVector.X = 0;
            TempVector.Y = 575;
            spriteBatch.Draw(border, TempVector, Color.White);

            TempVector.X = -20;
            TempVector.Y = 0;
            spriteBatch.Draw(border2, TempVector, Color.White);

            TempVector.X = 770;
            TempVector.Y = 0;
            spriteBatch.Draw(border2, TempVector, Color.White);

            spriteBatch.End();
        }

        /// <summary>
        /// Draws one dashed horizontal edge of a selection box at height thePositionY, in its own
        /// camera batch built from the device saved by DRAW. The faction picks the colour: 0 blue,
        /// 1 red, 2 pink, 3 yellow, and any other value white. Each dash stretches Line into a 5x2
        /// rectangle, 10 pixels apart. For example, Width 35 gives dashes at X, X+10 and X+20, and
        /// Width -35 gives dashes at X-10, X-20 and X-30. Width 0 draws nothing but still opens and
        /// closes the batch.
        /// </summary>
        public void DrawHorizontalLine(int thePositionY, Rectangle Selection, SpriteBatch spriteBatch, Texture2D Line, int faction, Camera2d cam)
        {
            Color Colour = Color.White;

            switch (faction)
            {
                case 0:
                    Colour = Color.Blue;
                    break;
                case 1:
                    Colour = Color.Red;
                    break;
                case 2:
                    Colour = Color.Pink;
                    break;
                case 3:
                    Colour = Color.Yellow;
                    break;
            }

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, null, cam.get_transformation(G));

            if (Selection.Width > 0)
            {
                // For a positive width, dashes start at Selection.X and stop at least 10 pixels
                // short of the right edge. A width under 10 draws nothing.
                for (int i = 0; i <= Selection.Width - 10; i += 10)
                {
                    if (Selection.Width - i >= 0)
                    {
                        spriteBatch.Draw(Line, new Rectangle(Selection.X + i, thePositionY, 5, 2), Colour);
                    }
                }
            }
            else
                if (Selection.Width < 0)
                {
                    // For a negative width, dashes go leftward from Selection.X − 10 down to
                    // Selection.X + Width.
                    for (int i = -10; i >= Selection.Width; i -= 10)
                    {
                        if (Selection.Width - i <= 0)
                        {
                            spriteBatch.Draw(Line, new Rectangle(Selection.X + i, thePositionY, 5, 2), Colour);
                        }
                    }
                }


            spriteBatch.End();
        }

        /// <summary>
        /// Draws one dashed vertical edge of a selection box at X thePositionX, with the same
        /// faction colours, dash size and spacing as DrawHorizontalLine, and in its own camera
        /// batch built from the device saved by DRAW. Height 25 gives dashes at Y-2, Y+8 and Y+18.
        /// Height -25 gives dashes at Y, Y-10 and Y-20, shifted 10 pixels left. Height 0 draws
        /// nothing.
        /// </summary>
        public void DrawVerticalLine(int thePositionX, Rectangle Selection, SpriteBatch spriteBatch, Texture2D Line, int faction, Camera2d cam)
        {

            Color Colour = Color.White;

            switch (faction)
            {
                case 0:
                    Colour = Color.Blue;
                    break;
                case 1:
                    Colour = Color.Red;
                    break;
                case 2:
                    Colour = Color.Pink;
                    break;
                case 3:
                    Colour = Color.Yellow;
                    break;
            }

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, null, cam.get_transformation(G));

            if (Selection.Height > 0)
            {

                for (int i = -2; i <= Selection.Height; i += 10)
                {
                    if (Selection.Height - i >= 0)
                    {
                        // Dashes are turned 90 degrees so they run down the vertical edge,
                        // starting 2 pixels above Selection.Y.
                        spriteBatch.Draw(Line, new Rectangle(thePositionX, Selection.Y + i, 5, 2), new Rectangle(0, 0, Line.Width, Line.Height), Colour, MathHelper.ToRadians(90), new Vector2(0, 0), SpriteEffects.None, 0);
                    }
                }
            }
            else
                if (Selection.Height < 0)
                {
                    for (int i = 0; i >= Selection.Height; i -= 10)
                    {

                        if (Selection.Height - i <= 0)
                        {
                            // The negative-height branch draws unrotated dashes shifted 10 pixels
                            // left, stepping upward from Selection.Y.
                            spriteBatch.Draw(Line, new Rectangle(thePositionX - 10, Selection.Y + i, 5, 2), Colour);
                        }

                    }


                }
            spriteBatch.End();
        }

    }

}
