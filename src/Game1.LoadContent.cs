/*
 * Loads the game's textures, font, sound effects and songs through XNA content managers and stores
 * them in fields of the partial Game1 class, most of them wrapped as SimpleSprite objects placed
 * at the origin. Alongside the asset loads it creates the SpriteBatch and builds the DAL, StaticAI
 * and SpronckAI objects from text files under the content root. It then fills four collections in
 * a fixed order: Indicator with per-player indicator sprites, Menu with every menu and overlay
 * screen, Soundtrack with the songs, and Editor with the placeable props. It ends by forcing a
 * garbage collection.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Neon
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// XNA's Game.Initialize calls this override once the graphics device exists, which is why
        /// the SpriteBatch can be built from GraphicsDevice here. Every field assigned below stays
        /// null until this method has run to its end, so anything that draws, plays or edits with
        /// them must not run earlier. Content.Load throws ContentLoadException for an asset name it
        /// cannot find; such a throw ends the method at that call, and every field and collection
        /// entry after it is left unset.
        /// </summary>
        protected override void LoadContent()
        {
            // This assignment must come before the next line, because filepath copies
            // ContentRootDirectory there. The copy is the string as it stands at that moment, so a
            // later change to either root does not reach filepath or the objects built from it.
            ContentRootDirectory = Content.RootDirectory;
            // Static.txt and SAI.txt are bare file names. They are handed to the StaticAI and
            // SpronckAI constructors along with filepath, so what those files resolve to depends
            // on the content root captured here.
            string StaticFile = "Static.txt", SpronckFile = "SAI.txt", filepath = ContentRootDirectory;

            // Content.Load takes asset names relative to Content.RootDirectory and without a file
            // extension. The ContentManager caches each asset by name, so a second Load of the
            // same name returns the same Texture2D instead of reading it again. Each SimpleSprite
            // here starts at Vector2.Zero; the place where it is drawn has to supply a position.
            this.GrassVergeH2 = new SimpleSprite(Content.Load<Texture2D>("Tarmac Grass Horizontal 2"), Vector2.Zero);
            this.SandVergeH2 = new SimpleSprite(Content.Load<Texture2D>("Tarmac Sand Horizontal 2"), Vector2.Zero);
            this.GrassVergeV = new SimpleSprite(Content.Load<Texture2D>("Tarmac Grass Vertical 2"), Vector2.Zero);
            this.SandVergeV = new SimpleSprite(Content.Load<Texture2D>("Tarmac Sand Vertical 2"), Vector2.Zero);

            this.GrassVergeV2 = new SimpleSprite(Content.Load<Texture2D>("Tarmac Grass Vertical"), Vector2.Zero);
            this.SandVergeV2 = new SimpleSprite(Content.Load<Texture2D>("Tarmac Sand Vertical"), Vector2.Zero);

            // Cash_1 to Cash_5 are five textures held in five separate fields rather than in a
            // collection, so code that chooses among them has to name the field.
            this.MenuArrow = new SimpleSprite(Content.Load<Texture2D>("Menu Arrow"), Vector2.Zero);
            this.Cash_1 = new SimpleSprite(Content.Load<Texture2D>("Cash 1"), Vector2.Zero);
            this.Cash_2 = new SimpleSprite(Content.Load<Texture2D>("Cash 2"), Vector2.Zero);
            this.Cash_3 = new SimpleSprite(Content.Load<Texture2D>("Cash 3"), Vector2.Zero);
            this.Cash_4 = new SimpleSprite(Content.Load<Texture2D>("Cash 4"), Vector2.Zero);
            this.Cash_5 = new SimpleSprite(Content.Load<Texture2D>("Cash 5"), Vector2.Zero);
            this.BenchTex = new SimpleSprite(Content.Load<Texture2D>("Bench"), Vector2.Zero);
            // The eleven building-block sprites BBI1 to BBI26 are also registered with Editor
            // further down, in the same order they are loaded here.
            this.BBI1 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 1"), Vector2.Zero);
            this.BBI11 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 1.1"), Vector2.Zero);
            this.BBI12 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 1.2"), Vector2.Zero);
            this.BBI13 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 1.3"), Vector2.Zero);
            this.BBI2 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 2"), Vector2.Zero);
            this.BBI21 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 2.1"), Vector2.Zero);
            this.BBI22 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 2.2"), Vector2.Zero);
            this.BBI23 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 2.3"), Vector2.Zero);
            this.BBI24 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 2.4"), Vector2.Zero);
            this.BBI25 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 2.5"), Vector2.Zero);
            this.BBI26 = new SimpleSprite(Content.Load<Texture2D>("Building Block Iso 2.6"), Vector2.Zero);
            this.DumpsterTex = new SimpleSprite(Content.Load<Texture2D>("Dumpster"), Vector2.Zero);
            this.LaserCanonStand = new SimpleSprite(Content.Load<Texture2D>("Laser Cannon Stand"), Vector2.Zero);
            this.PalmTex = new SimpleSprite(Content.Load<Texture2D>("Palm Tree"), Vector2.Zero);
            this.PalmTex2 = new SimpleSprite(Content.Load<Texture2D>("Palm Tree 2"), Vector2.Zero);
            this.SwitchSheet = new SimpleSprite(Content.Load<Texture2D>("Switches Sheet"), Vector2.Zero);
            this.UmbreallaTex = new SimpleSprite(Content.Load<Texture2D>("Umbrella"), Vector2.Zero);
            this.BinTex = new SimpleSprite(Content.Load<Texture2D>("Bin"), Vector2.Zero);

            // Seven sandbag variants are loaded here. Editor receives Sandbags, Sandbags2 and
            // Sandbags3 near the start of its list, and Sandbags4 to Sandbags7 near the end.
            this.Sandbags2 = new SimpleSprite(Content.Load<Texture2D>("Sandbags 2"), Vector2.Zero);
            this.Sandbags = new SimpleSprite(Content.Load<Texture2D>("Sandbags"), Vector2.Zero);
            this.Sandbags3 = new SimpleSprite(Content.Load<Texture2D>("Sandbags 3"), Vector2.Zero);
            this.Sandbags4 = new SimpleSprite(Content.Load<Texture2D>("Sandbags 4"), Vector2.Zero);
            this.Sandbags5 = new SimpleSprite(Content.Load<Texture2D>("Sandbags 5"), Vector2.Zero);
            this.Sandbags6 = new SimpleSprite(Content.Load<Texture2D>("Sandbags 6"), Vector2.Zero);
            this.Sandbags7 = new SimpleSprite(Content.Load<Texture2D>("Sandbags 7"), Vector2.Zero);

            // TutScreen is loaded from Content like the props. The tutorial image that goes into
            // Menu further down comes from MenuContent and is a separate asset.
            this.TutScreen = new SimpleSprite(Content.Load<Texture2D>("Mock Tut screen for testing"), Vector2.Zero);

            this.Helipad = new SimpleSprite(Content.Load<Texture2D>("Helipad"), Vector2.Zero);
            this.Helipad2 = new SimpleSprite(Content.Load<Texture2D>("Helipad 2"), Vector2.Zero);
            this.HangerTex = new SimpleSprite(Content.Load<Texture2D>("Hanger"), Vector2.Zero);

            this.LogD = new SimpleSprite(Content.Load<Texture2D>("Log Diagonal"), Vector2.Zero);
            this.LogD2 = new SimpleSprite(Content.Load<Texture2D>("Log Diagonal 2"), Vector2.Zero);
            this.LogD3 = new SimpleSprite(Content.Load<Texture2D>("Log Diagonal 3"), Vector2.Zero);
            this.LogD4 = new SimpleSprite(Content.Load<Texture2D>("Log Diagonal 4"), Vector2.Zero);
            this.LogH = new SimpleSprite(Content.Load<Texture2D>("Log Horizontal"), Vector2.Zero);
            this.LogTruck = new SimpleSprite(Content.Load<Texture2D>("Log Truck"), Vector2.Zero);
            this.LogV = new SimpleSprite(Content.Load<Texture2D>("Log Vertical"), Vector2.Zero);
            this.RoadsignTex = new SimpleSprite(Content.Load<Texture2D>("Road Sign"), Vector2.Zero);
            this.MountainTex = new SimpleSprite(Content.Load<Texture2D>("Rocky Mountain"), Vector2.Zero);
            this.FenceH = new SimpleSprite(Content.Load<Texture2D>("Fencing Horizontal"), Vector2.Zero);
            this.FenceA2 = new SimpleSprite(Content.Load<Texture2D>("Fencing Angled 2"), Vector2.Zero);
            this.FenceA = new SimpleSprite(Content.Load<Texture2D>("Fencing Angled"), Vector2.Zero);
            this.FrozenPond = new SimpleSprite(Content.Load<Texture2D>("Frozen Pond"), Vector2.Zero);
            this.TankTreadTex = new SimpleSprite(Content.Load<Texture2D>("Tank Treads"), Vector2.Zero);
            this.CraterTex = new SimpleSprite(Content.Load<Texture2D>("Crater"), Vector2.Zero);
            // Four UI frame colours are loaded here: blue, red, purple and yellow, one field each.
            this.bluetex = new SimpleSprite(Content.Load<Texture2D>("UI Frame Blue"), Vector2.Zero);
            this.redtex = new SimpleSprite(Content.Load<Texture2D>("UI Frame Red"), Vector2.Zero);
            this.purpletex = new SimpleSprite(Content.Load<Texture2D>("UI Frame Purple"), Vector2.Zero);
            this.yellowtex = new SimpleSprite(Content.Load<Texture2D>("UI Frame Yellow"), Vector2.Zero);
            this.CactusTex1 = new SimpleSprite(Content.Load<Texture2D>("Cactus"), Vector2.Zero);
            this.CactusTex2 = new SimpleSprite(Content.Load<Texture2D>("Cactus 2"), Vector2.Zero);
            this.CactusTex3 = new SimpleSprite(Content.Load<Texture2D>("Cactus 3"), Vector2.Zero);
            this.TRockTex1 = new SimpleSprite(Content.Load<Texture2D>("Rock 1"), Vector2.Zero);
            this.TRockTex2 = new SimpleSprite(Content.Load<Texture2D>("Rock 2"), Vector2.Zero);
            this.Lamp1 = new SimpleSprite(Content.Load<Texture2D>("Lamp Post 1"), Vector2.Zero);
            this.Lamp2 = new SimpleSprite(Content.Load<Texture2D>("Lamp Post 2"), Vector2.Zero);
            this.SnowTreeTex = new SimpleSprite(Content.Load<Texture2D>("Big Tree 3"), Vector2.Zero);
            this.TreeTex = new SimpleSprite(Content.Load<Texture2D>("Big Tree 1"), Vector2.Zero);
            this.AutumnTreeTex = new SimpleSprite(Content.Load<Texture2D>("Big Tree 2"), Vector2.Zero);
            this.GrassVergeH = new SimpleSprite(Content.Load<Texture2D>("Tarmac Grass Horizontal"), Vector2.Zero);
            this.SandVergeH = new SimpleSprite(Content.Load<Texture2D>("Tarmac Sand Horizontal"), Vector2.Zero);
            this.PlaneCrash = new SimpleSprite(Content.Load<Texture2D>("Plane Crashed"), Vector2.Zero);
            this.BridgeTex = new SimpleSprite(Content.Load<Texture2D>("Bridge Bottom"), Vector2.Zero);
            this.BridgeSideTex = new SimpleSprite(Content.Load<Texture2D>("Bridge Top"), Vector2.Zero);
            // The four avatar assets are each loaded as one whole texture. Nothing in this method
            // splits them into individual beards, faces, bodies or hairs.
            this.BeardTex = new SimpleSprite(Content.Load<Texture2D>("Avatar Beards"), Vector2.Zero);
            this.FaceTex = new SimpleSprite(Content.Load<Texture2D>("Avatar Faces"), Vector2.Zero);
            this.BodyTex = new SimpleSprite(Content.Load<Texture2D>("Avatar Bodies"), Vector2.Zero);
            this.Hairtex = new SimpleSprite(Content.Load<Texture2D>("Avatar Hairs"), Vector2.Zero);
            this.LandingStripTex = new SimpleSprite(Content.Load<Texture2D>("Landing Strip"), Vector2.Zero);
            // P1_Circle to P4_Circle give each of the four player slots its own selection-circle
            // texture: blue, red, pink and yellow in that order.
            this.P1_Circle = new SimpleSprite(Content.Load<Texture2D>("Circle Selection Blue 2"), Vector2.Zero);
            this.P2_Circle = new SimpleSprite(Content.Load<Texture2D>("Circle Selection Red 3"), Vector2.Zero);
            this.P3_Circle = new SimpleSprite(Content.Load<Texture2D>("Circle Selection Pink 3"), Vector2.Zero);
            this.P4_Circle = new SimpleSprite(Content.Load<Texture2D>("Circle Selection Yellow 3"), Vector2.Zero);



            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // DAL and the two AI objects are built from filepath and file names only; none of them
            // takes a loaded asset. Their place in the method therefore matters only in one way:
            // an asset load that throws above prevents them from being created. The false
            // arguments are passed through as given.
            DAL = new DAL(filepath, false); 
            STATIC_AI = new StaticAI(StaticFile, filepath);
            Spronck_AI = new SpronckAI(SpronckFile, filepath, false);

            FACE= new SimpleSprite(Content.Load<Texture2D>("Avatar Test Blue"), Vector2.Zero);

            // "T" is the only SpriteFont this method loads, and it is stored in Text.
            Text = Content.Load<SpriteFont>("T");
            LaserTex = new SimpleSprite(Content.Load<Texture2D>("Laser 1"), Vector2.Zero);
            LaserTex2 = new SimpleSprite(Content.Load<Texture2D>("Laser 2"), Vector2.Zero);
            LaserTex3 = new SimpleSprite(Content.Load<Texture2D>("Laser 3"), Vector2.Zero);
            // Several assets from here on are named as animated sheets. Each is loaded whole into
            // a single texture, and nothing in this method cuts it into frames.
            LaserCannonTex = new SimpleSprite(Content.Load<Texture2D>("Laser Cannon Animated Sheet"), Vector2.Zero);
            // IndTEX and IndTEX3 both load "Indicators Blue". Because of the content cache, both
            // of them wrap the same Texture2D instance.
            IndTEX = new SimpleSprite(Content.Load<Texture2D>("Indicators Blue"), Vector2.Zero);
            IndTEX2 = new SimpleSprite(Content.Load<Texture2D>("Indicators Red"), Vector2.Zero);
            IndTEX3 = new SimpleSprite(Content.Load<Texture2D>("Indicators Blue"), Vector2.Zero);
            IndTEX4 = new SimpleSprite(Content.Load<Texture2D>("Indicators Pink"), Vector2.Zero);
            // Indicator receives four new SimpleSprite objects, built from the textures of IndTEX
            // to IndTEX4 in that order. Each entry shares its texture with the matching field but
            // is a separate sprite object with its own position, starting at the origin.
            Indicator.Add(new SimpleSprite(IndTEX.tex, Vector2.Zero));
            Indicator.Add(new SimpleSprite(IndTEX2.tex, Vector2.Zero));
            Indicator.Add(new SimpleSprite(IndTEX3.tex, Vector2.Zero));
            Indicator.Add(new SimpleSprite(IndTEX4.tex, Vector2.Zero));
            GasStationTex = new SimpleSprite(Content.Load<Texture2D>("Gas Station"), Vector2.Zero);
            ChestTex = new SimpleSprite(Content.Load<Texture2D>("Treasure Animated Sheet"), Vector2.Zero);
            LumberTex = new SimpleSprite(Content.Load<Texture2D>("Lumber Crane Animated Sheet"), Vector2.Zero);
            CoalTex = new SimpleSprite(Content.Load<Texture2D>("Coal Cart Animated Sheet"), Vector2.Zero);
            HydroPlantTex = new SimpleSprite(Content.Load<Texture2D>("Generators Animated Sheet"), Vector2.Zero);
            CarTex = new SimpleSprite(Content.Load<Texture2D>("Car Animated Sheet"), Vector2.Zero);
            TurretTex = new SimpleSprite(Content.Load<Texture2D>("Turret Gun Animated Sheet 2"), Vector2.Zero);
            TankGunTex = new SimpleSprite(Content.Load<Texture2D>("Tank Gun Sheet"), Vector2.Zero);
            InfGunTex = new SimpleSprite(Content.Load<Texture2D>("Infantry Firing Animation Sheet"), Vector2.Zero);
            HinfGunTex = new SimpleSprite(Content.Load<Texture2D>("Heavy Infantry Firing Animation"), Vector2.Zero);
            ArtGunTex = new SimpleSprite(Content.Load<Texture2D>("Artillery Sheet"), Vector2.Zero);
            // There is one death or explosion texture for each unit kind: a generic explosion,
            // tank, artillery, infantry and heavy infantry.
            explosionTex = new SimpleSprite(Content.Load<Texture2D>("Explosion 3"), Vector2.Zero);
            TankexplosionTex = new SimpleSprite(Content.Load<Texture2D>("Tank Death Animated Sheet"), Vector2.Zero);
            ArtillaryexplosionTex = new SimpleSprite(Content.Load<Texture2D>("Artillery Death Animated Sheet"), Vector2.Zero);
            InfrantryexplosionTex = new SimpleSprite(Content.Load<Texture2D>("Infantry Death Animation Sheet"), Vector2.Zero);
            HInfrantryexplosionTex = new SimpleSprite(Content.Load<Texture2D>("Heavy Infantry Death Animation Sheet"), Vector2.Zero);
            FlagTex = new SimpleSprite(Content.Load<Texture2D>("Flag Animated Sheet"), Vector2.Zero);
            
            // The menu screens are loaded through MenuContent, a second loader, rather than
            // Content, so they sit in that loader's cache. This block makes 62 Add calls, and
            // their order is the order the sprites enter Menu; inserting or removing one shifts
            // the position of every sprite after it. "Menu" is added twice, here and three entries
            // later; both entries share one cached texture.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Menu"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Splash"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Storyorno"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Menu"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Menu"), new Vector2(0, 0)));
            // Each player colour gets four numbered character-select images, grouped by player:
            // blue for p1, red for p2, yellow for p3 and purple for p4.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p1_blue_4"), new Vector2(0, 0)));

            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p2_red_4"), new Vector2(0, 0)));

            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p3_yellow_4"), new Vector2(0, 0)));

            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("p4_purple_4"), new Vector2(0, 0)));

            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Menu 2p"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Main Menu"), new Vector2(0, 0)));
            // "Select level 1" goes in here, while "Select level 2" to "Select level 5" are added
            // much later in the list. The level-select images therefore do not sit in one
            // consecutive run of entries.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Multiplayer Level Select 4"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Credits"), new Vector2(0, 0)));
            // Six pause overlays follow in ascending order, from 0 to 100 in steps of 20, so
            // neighbouring entries differ by one step.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 0"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 20"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 40"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 60"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 80"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Paused 100"), new Vector2(0, 0)));
            // The four victory banners are the only Menu entries placed away from the origin. Each
            // starts at (450, 250), while every other Menu entry starts at (0, 0).
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P1"),new Vector2(450,250)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P2"), new Vector2(450, 250)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P3"), new Vector2(450, 250)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P4"), new Vector2(450, 250)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Tutorial"), new Vector2(0, 0)));
            // Each branch adds exactly one sprite, so the entries added after this point land in
            // the same positions whatever LaptopMode is. In laptop mode the slot holds the cached
            // "Victorious P4" texture at the origin instead of "Fade Out".
            if (!LaptopMode)
                Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Fade Out"), new Vector2(0, 0)));
            else
                Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Victorious P4"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 4"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Select level 5"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select P1 Menu"), new Vector2(0, 0)));
            // The medals come in pairs for levels 1 to 5, with the grey version first and the
            // coloured one second. That gives ten alternating entries, so within each pair the
            // coloured medal sits one position after its grey one.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 1 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 2 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 2"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 3 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 3"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 4 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 4"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 5 Grey"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Single Player Medal 5"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Press A"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Character Select Ready"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Main Menu Trail mode"), new Vector2(0, 0)));
            // These two pause-arrow images are the last sprites added to Menu, so they follow
            // every entry above.
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Pause arrows 1"), new Vector2(0, 0)));
            Menu.Add(new SimpleSprite(MenuContent.Load<Texture2D>("Pause arrows 2"), new Vector2(0, 0)));

            // CursorTex starts at (300, 200), unlike the unit and terrain sprites around it, which
            // start at the origin.
            CursorTex = new SimpleSprite(Content.Load<Texture2D>("Cursor v2.4.1"), new Vector2(300, 200));
            // InfrantryTex and HeavyInfTex both load "Infantry 2 Legs". They are separate sprite
            // objects that share one cached texture.
            InfrantryTex = new SimpleSprite(Content.Load<Texture2D>("Infantry 2 Legs"), Vector2.Zero);
            TankTex = new SimpleSprite(Content.Load<Texture2D>("Tank Sheet"), Vector2.Zero);
            HeavyInfTex = new SimpleSprite(Content.Load<Texture2D>("Infantry 2 Legs"), Vector2.Zero);
            ArtillaryTex = new SimpleSprite(Content.Load<Texture2D>("Artillery Wheels Sheet"), Vector2.Zero);
            RockTex = new SimpleSprite(Content.Load<Texture2D>("Stone 2"), Vector2.Zero);
            // The terrain textures (rock, water, grass, snow, desert and road) are kept as
            // SimpleSprite fields but are not added to Editor below.
            WaterTex = new SimpleSprite(Content.Load<Texture2D>("Water 1 Alt Horizontal"), Vector2.Zero);
            GrassTex = new SimpleSprite(Content.Load<Texture2D>("Grass 3 v5"), Vector2.Zero);
            SnowTex = new SimpleSprite(Content.Load<Texture2D>("Snow 3"), Vector2.Zero);
            DesertTex = new SimpleSprite(Content.Load<Texture2D>("Sand 2"), Vector2.Zero);
            RoadTex = new SimpleSprite(Content.Load<Texture2D>("Tarmac 3"), Vector2.Zero);
            // BUILDING and BULLET are a Building and a Bullet rather than SimpleSprite objects,
            // and both are constructed from the "bullet" texture at the origin.
            BUILDING = new Building(Content.Load<Texture2D>("bullet"), Vector2.Zero);
            BULLET = new Bullet(Content.Load<Texture2D>("bullet"), Vector2.Zero);
            FactoryTex = new SimpleSprite(Content.Load<Texture2D>("Base 2 Animated Sheet"), Vector2.Zero);
            // The four air-support assets are kept as raw Texture2D values, not wrapped in
            // SimpleSprite. Any code that draws them must therefore give the position itself.
            Airsupportlogo = Content.Load<Texture2D>("Air Support Plane");
            bar = Content.Load<Texture2D>("Air Support Bar");
            barline = Content.Load<Texture2D>("Air Support Bar Line");
            AirSupportText = Content.Load<Texture2D>("Air Support Text");
            PlaneTex = new SimpleSprite(Content.Load<Texture2D>("plane 3 ver 4"), Vector2.Zero);
            PlaneTex2 = new SimpleSprite(Content.Load<Texture2D>("plane 3 ver 5"), Vector2.Zero);
            ResPointTex = new SimpleSprite(Content.Load<Texture2D>("Pump Animated Sheet"), Vector2.Zero);
            CityTex = new SimpleSprite(Content.Load<Texture2D>("Building Block 1"), Vector2.Zero);
            CityTex2 = new SimpleSprite(Content.Load<Texture2D>("Building Block 2"), Vector2.Zero);
            // CityTex4 and CityTex5 are the animated building blocks. They are loaded between
            // CityTex2 and CityTex3, and Editor receives them in that same order.
            CityTex4 = new SimpleSprite(Content.Load<Texture2D>("Building Block 4 Animated"), Vector2.Zero);
            CityTex5 = new SimpleSprite(Content.Load<Texture2D>("Building Block 5 Animated"), Vector2.Zero);
            CityTex3 = new SimpleSprite(Content.Load<Texture2D>("Building Block 3"), Vector2.Zero);
            CityTex31 = new SimpleSprite(Content.Load<Texture2D>("Building Block 3.1"), Vector2.Zero);
            CityTex32 = new SimpleSprite(Content.Load<Texture2D>("Building Block 3.2"), Vector2.Zero);
            Base_Damage = new SimpleSprite(Content.Load<Texture2D>("Base Damage Sheet"), Vector2.Zero);
            Infantry_Select = new SimpleSprite(Content.Load<Texture2D>("Infantry Select"), Vector2.Zero);
            HInfantry_Select = new SimpleSprite(Content.Load<Texture2D>("Heavy Infantry Select"), Vector2.Zero);
            Tank_Select = new SimpleSprite(Content.Load<Texture2D>("Tank Select"), Vector2.Zero);
            Art_Select = new SimpleSprite(Content.Load<Texture2D>("Artillery Select"), Vector2.Zero);
            // The four snow verge textures come after the grass and sand verges. Editor adds them
            // near the end of its list, just before the landing strip.
            Snow_Verge = new SimpleSprite(Content.Load<Texture2D>("Tarmac Snow Horizontal 2"), Vector2.Zero);
            Snow_Verge2 = new SimpleSprite(Content.Load<Texture2D>("Tarmac Snow Horizontal 1"), Vector2.Zero);
            Snow_Verge3 = new SimpleSprite(Content.Load<Texture2D>("Tarmac Snow Horizontal big 1"), Vector2.Zero);
            Snow_Verge4 = new SimpleSprite(Content.Load<Texture2D>("Tarmac Snow Horizontal big 2"), Vector2.Zero);
            TurretBaseTex = new SimpleSprite( Content.Load<Texture2D>("Turret Base"), Vector2.Zero);

            // Sound effects are loaded as SoundEffect, which can play several overlapping
            // instances. The tracks are loaded as Song, which is played through MediaPlayer one at
            // a time.
            InfrantryGun = Content.Load<SoundEffect>("InfSound");
            InfrantryGun2 = Content.Load<SoundEffect>("InfSound2");
            InfrantryGun3 = Content.Load<SoundEffect>("InfSound3");
            HinfrantryGun = Content.Load<SoundEffect>("HinfSound");
            HinfrantryGun2 = Content.Load<SoundEffect>("HinfSound2");
            TankGun = Content.Load<SoundEffect>("TankSound");
            ArtillaryGun = Content.Load<SoundEffect>("ArtSound");
            Track1 = Content.Load<Song>("breakthru");
            Track2 = Content.Load<Song>("bringemout");
            Track3 = Content.Load<Song>("Warfield");
            Track4 = Content.Load<Song>("Madmen");
            Track5 = Content.Load<Song>("Strangled");
            MenuTrack = Content.Load<Song>("Drifted");
            Explosion = Content.Load<SoundEffect>("Explosion6");
            Menu_Select = Content.Load<SoundEffect>("Menu Select");
            Menu_Left = Content.Load<SoundEffect>("Menu Down");
            Menu_Right = Content.Load<SoundEffect>("Menu Up");
            // border and border2 are stored as raw Texture2D, the same way as the air-support
            // assets.
            border = Content.Load<Texture2D>("border");
            border2= Content.Load<Texture2D>("border2");


            // Soundtrack gets six songs, with MenuTrack first and Track1 to Track5 after it. The
            // menu song therefore comes before all the level tracks.
            Soundtrack.Add(MenuTrack);
            Soundtrack.Add(Track1); Soundtrack.Add(Track2); Soundtrack.Add(Track3); Soundtrack.Add(Track4); Soundtrack.Add(Track5);
       
            // Editor receives 82 sprites: the props, decorations, buildings, verges, planes and
            // similar objects loaded above. It does not receive the unit textures, menu screens or
            // plain terrain tiles. The entries are the field values themselves, not new sprites
            // built from their textures as in Indicator. The order of these calls, not the load
            // order above, decides each entry's position in Editor.
            Editor.Add(LogD);
            Editor.Add(Helipad);
            Editor.Add(Sandbags);
            Editor.Add(Sandbags2);
            Editor.Add(Sandbags3);
            Editor.Add(Helipad2);
            Editor.Add(HangerTex);
            Editor.Add(LogD2);
            Editor.Add(LogD3);
            Editor.Add(LogD4);
            Editor.Add(LogH);
            Editor.Add(LogTruck);
            Editor.Add(LogV);
            Editor.Add(RoadsignTex);
            Editor.Add(MountainTex);
            Editor.Add(FenceH);
            Editor.Add(FenceA2);
            Editor.Add(FenceA);
            Editor.Add(FrozenPond);
            Editor.Add(TankTreadTex);
            Editor.Add(CraterTex);
            Editor.Add(CactusTex1);
            Editor.Add(CactusTex2);
            Editor.Add(CactusTex3);
            Editor.Add(TRockTex2);
            Editor.Add(TRockTex1);
            Editor.Add(Lamp1);
            Editor.Add(Lamp2);
            Editor.Add(SnowTreeTex);
            Editor.Add(TreeTex);
            Editor.Add(AutumnTreeTex);
            Editor.Add(GrassVergeH);
            Editor.Add(SandVergeH);
            Editor.Add(PlaneCrash);
            Editor.Add(BridgeTex);
            Editor.Add(BridgeSideTex);
            // LaserCannonTex and FactoryTex are animated sheets, yet they are placed in Editor
            // like the still props around them.
            Editor.Add(LaserCannonTex);
            Editor.Add(FactoryTex);
            Editor.Add(CityTex);
            Editor.Add(CityTex2);
            Editor.Add(CityTex4);
            Editor.Add(CityTex5);
            Editor.Add(CityTex3);
            Editor.Add(CityTex31);
            Editor.Add(CityTex32);
            Editor.Add(BenchTex);
            Editor.Add(BinTex);
            Editor.Add(BBI1);
            Editor.Add(BBI11);
            Editor.Add(BBI12);
            Editor.Add(BBI13);
            Editor.Add(BBI2);
            Editor.Add(BBI21);
            Editor.Add(BBI22);
            Editor.Add(BBI23);
            Editor.Add(BBI24);
            Editor.Add(BBI25);
            Editor.Add(BBI26);
            Editor.Add(DumpsterTex);
            Editor.Add(LaserCanonStand);
            Editor.Add(PalmTex);
            Editor.Add(PalmTex2);
            Editor.Add(SwitchSheet);
            Editor.Add(UmbreallaTex);
            // The six verge variants are grouped here, with the horizontal grass and sand pair
            // first and then two vertical pairs.
            Editor.Add(GrassVergeH2);
            Editor.Add(SandVergeH2);
            Editor.Add(GrassVergeV);
            Editor.Add(SandVergeV);
            Editor.Add(GrassVergeV2);
            Editor.Add(SandVergeV2);
            Editor.Add(GasStationTex);
            // PlaneTex and PlaneTex2 are added to Editor. PlaneCrash was added earlier in the
            // list, so the three plane images are not next to each other.
            Editor.Add(PlaneTex);
            Editor.Add(PlaneTex2);
            Editor.Add(Sandbags4);
            Editor.Add(Sandbags5);
            Editor.Add(Sandbags6);
            Editor.Add(Sandbags7);
            Editor.Add(Snow_Verge);
            Editor.Add(Snow_Verge2);
            Editor.Add(Snow_Verge3);
            Editor.Add(Snow_Verge4);
            // LandingStripTex is the last Editor entry, which puts it at the final position in
            // that list.
            Editor.Add(LandingStripTex);



            // This forces a full garbage collection once loading is done. Temporary objects left
            // over from the loads above are reclaimed here, at the end of this method, rather than
            // at some later point while the game is running.
            System.GC.Collect();
        }
    }
}
