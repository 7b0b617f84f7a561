/*
 * Builds and tears down the menu sprite list that the rest of Game1 looks up by position. LoadMenu
 * empties Menu, unloads the MenuContent content manager, and then appends 62 SimpleSprite entries
 * in a fixed order. Each screen, overlay and medal therefore sits at a known index from 0 to 61.
 * UnLoadMenu walks the same list and disposes its textures, except for the pause, victory, fade
 * and pause-arrow slots, and it leaves the sprite objects in the list. Because callers refer to
 * sprites by number, adding, removing or reordering any Add call shifts every later index.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Neon
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Disposes the textures of the current Menu entries but keeps the textures in slots 30-39,
        /// 41, 60 and 61. The list itself is not shortened, so every index still resolves to a
        /// sprite afterwards, though most of those sprites then hold disposed textures.
        /// </summary>
        protected void UnLoadMenu()
        {
            // The skipped index ranges below must match the layout built in LoadMenu.
            for (int i = 0; i < Menu.Count; i++)
            {
                // Slots 30-35 are the pause overlays and 36-39 the victory banners, so neither
                // range is disposed.
                if (!(i >= 30 && i <= 39))
                {
                    // Slot 41 is the fade overlay. In laptop mode it is instead a second reference
                    // to the cached Victorious P4 texture, which slot 39 also holds.
                    if (!(i == 41))
                    {
                        // Slots 60 and 61 hold the two pause arrow sprites, which also keep their
                        // textures.
                        if (!(i == 60))
                        {
                            if (i != 61)
                            {
                                // Only the texture is released. The SimpleSprite stays in Menu, so
                                // later indices keep their positions.
                                Menu[i].tex.Dispose();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds Menu from scratch. The position of each Add is its contract with the drawing
        /// and input code, as the range comments record, for a total of 62 entries.
        /// </summary>
        protected void LoadMenu()
        {
            for (int i = 0; i < Menu.Count<SimpleSprite>(); i++)
            {
                Menu.RemoveAt(i);
            }
            // Releases every asset loaded through MenuContent before reloading. ContentManager
            // caches assets by name, so without this step the Load calls below would return the
            // old cached objects, including textures that UnLoadMenu has already disposed.
            this.MenuContent.Unload();
            // Guarantees the list starts empty whatever the loop above left, so the first Add
            // lands at index 0.
            Menu.Clear();

            //Menu - 0-2
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Menu"), new Vector2(0, 0)));                                    //No game - Menu
            // Slot 3 loads the same "Menu" asset as slot 0, so ContentManager returns one shared
            // Texture2D for both.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Splash"), new Vector2(0, 0)));                                  //First star press - Splash
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Storyorno"), new Vector2(0, 0)));                               //Selecting level - story levels - hidden ones

            //Character Select - 3-20
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Menu"), new Vector2(0, 0)));                                    //No game - Menu
            //Special select menus here.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Menu"), new Vector2(0, 0)));
            //P1 blue
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_1"), new Vector2(0, 0)));
            // Each player has four variants in consecutive slots: variant k of player p sits at
            // index 4p + k. For example, p3_yellow_2 is at 4*3 + 2 = 14.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_4"), new Vector2(0, 0)));
            //P2 red
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_4"), new Vector2(0, 0)));
            //P3 yellow
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_4"), new Vector2(0, 0)));
            //P4 purple
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_4"), new Vector2(0, 0)));

            //21-22
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Menu 2p"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Main Menu"), new Vector2(0, 0)));

            //Level Select - 23-28
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 1"), new Vector2(0, 0)));                          //Level 1 selected
            // Level 1 select is at slot 23, but levels 2-5 are at 42-45, so level n of 2 or more
            // maps to 40 + n. For example, level 4 is at 44.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select"), new Vector2(0, 0)));                //Multiplayer
            //4 level selects multiplayer
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 1"), new Vector2(0, 0)));
            // The four multiplayer level select variants occupy 25-28, so variant m is at 24 + m.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 4"), new Vector2(0, 0)));

            //Credits - 29
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Credits"), new Vector2(0, 0)));                                    //Options - Credit

            //Pause - 30-35
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 0"), new Vector2(0, 0)));                                 //0%
            // Pause overlays step by 20%, so percentage p sits at 30 + p/20. For example, 60% is
            // at 33 and 100% at 35.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 20"), new Vector2(0.0f, 0.0f)));                            //20%
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 40"), new Vector2(0.0f, 0.0f)));                            //40%
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 60"), new Vector2(0.0f, 0.0f)));                            //60%
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 80"), new Vector2(0.0f, 0.0f)));                              //80%
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 100"), new Vector2(0.0f, 0.0f)));                              //100%

            //Victory - 36-39
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P1"), new Vector2(450, 250)));                                //Victory P1
            // The victory banners are the only sprites placed away from the origin, at (450, 250).
            // The banner for winner n (1-4) is at 35 + n.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P2"), new Vector2(450.0f, 250.0f)));                                //Victory P2
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P3"), new Vector2(450.0f, 250.0f)));                                //Victory P3
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P4"), new Vector2(450.0f, 250.0f)));                                //Victory P4

            //Tutorial - 40
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Tutorial"), new Vector2(0.0f, 0.0f)));

            //Fade - 41
            if (LaptopMode == false)
                Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Fade Out"), new Vector2(0, 0)));                                 //Victory Fade
            
            else
                Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P4"), new Vector2(0, 0)));    //Hide fade

            //Level Select 2 - 42-45
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 2"), new Vector2(0, 0)));
            // Both branches of the fade step add exactly one sprite, which keeps these four at
            // 42-45 whether or not laptop mode is on.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 4"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 5"), new Vector2(0, 0)));


            //Singleplayer - 46
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select P1 Menu"), new Vector2(0, 0)));

            //Medals 47-56 - 5 levels
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 1 Grey"), new Vector2(0, 0)));
            // Medals come in grey and coloured pairs per level: level n has its grey medal at 45 +
            // 2n and its coloured one at 46 + 2n. For example, level 3 uses 51 and 52.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 2 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 3 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 4 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 4"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 5 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 5"), new Vector2(0, 0)));

            // Slots 57 and 58 sit between the last medal at 56 and the trail-mode main menu at 59.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Press A"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Ready"), new Vector2(0, 0)));
            //Trail mode 59
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Main Menu Trail mode"), new Vector2(0, 0)));
            //Arrow In Pause Menu 60-61
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Pause arrows 1"), new Vector2(0, 0)));
            // Slot 61 is the last entry. UnLoadMenu's skip list names 60 and 61 directly, so
            // moving these arrows means updating that list too.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Pause arrows 2"), new Vector2(0, 0)));
        }
        /// <summary>
        /// This override is empty, so menu textures are released only through UnLoadMenu or through
        /// MenuContent.Unload at the start of the next LoadMenu.
        /// </summary>
        protected override void UnloadContent()
        {
        }
    }
}
