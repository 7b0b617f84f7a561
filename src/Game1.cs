/*
 * Sets up the main XNA game object, a partial class whose fields hold the state shared by its
 * other parts: menu and pause flags, per-player timeouts and stick readings, timers, sprites,
 * sounds and music. The constructor configures the graphics device, window and content roots.
 * Initialize then creates every list and fixed-size pool before calling base.Initialize. Callers
 * can therefore rely on the collections existing by the time content loading and the game loop
 * start. Pools are filled with placeholder objects up front: 20 explosions, 80 units parked
 * off-screen and 60 bullets.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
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
        /// Created in the constructor, because XNA only builds the graphics device when a
        /// GraphicsDeviceManager exists before Initialize runs.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// A single Random instance kept for the class; creating several Random objects in quick
        /// succession can give them the same time-based seed and identical sequences.
        /// </summary>
        Random RANDOM = new Random();
        //tANKS, FACTORIES, RES POINTS, BUILDINGS use classes insted of simple sprites
        public Objective OBJECTIVE;
        public Building BUILDING;
        public Draw DrawingEngine;
        public Bullet BULLET;
        Pathfinding path;
        List<int> AIRandomList = new List<int>();
        int PlayerTimeout_max = 15; //Set to pause count down max
        private Level LEVEL;
        private MouseState PrevMouseState;
        List<int> Playerindexinorder = new List<int>();
        private Player player;
        private DAL DAL;
        private StaticAI STATIC_AI;
        private SpronckAI Spronck_AI;
        
        #region Game Variables
        //Current Game specification
        public bool NextLevel = true;
        public bool menu = true;
        public int Menu_Choice = 1;
        public bool splash = true;
        int P1Timeout = 0;
        int P2Timeout = 0;
        int P3Timeout = 0;
        int P4Timeout = 0;
        int pauseoption = 1;
        /// <summary>
        /// Until assigned, each of these four holds the enum default 0, which is PlayerIndex.One,
        /// so all four point at the first controller.
        /// </summary>
        PlayerIndex P1;PlayerIndex P2;PlayerIndex P3;PlayerIndex P4;
        /// <summary>
        /// A second ContentManager with the same service provider and root as Content; calling
        /// Unload on one manager releases only the assets loaded through that manager.
        /// </summary>
        ContentManager MenuContent;
        bool P1_is_P4;
        bool LaptopMode;
        /// <summary>
        /// Starts true, so controller input is the assumed mode until something changes it.
        /// </summary>
        private bool Controller_In_Use = true;
        

        //Instance Game Variable
        public bool ingame    = false;
        public bool HoldOn    = false;
        public bool menumusic = false;

        //Level, Scores
        public int tilenum    = 6417;
        public int Single_OR_Multi;
        public bool paused    = false;
        private int level      = 0;
        private float volume;
        private int wait       = 0;

        //Timers
        TimeSpan delay;
        TimeSpan delay2;
        long next;
        long current;
        long next2;
        long current2;
        bool planesarrived=false;

        //AI Testing
        bool CharacterCreation = false;
        bool Characters_Selected = false;
        bool clearmenu;

        //Controller sticks and triggers
        float P1TR;
        float P1LX;
        float P1LY;
        float P2TR;
        float P2LX;
        float P2LY;
        float P3TR;
        float P3LX;
        float P3LY;
        float P4TR;
        float P4LX;
        float P4LY;

        //Replay
        KeyboardState PKeys = new KeyboardState();
        /// <summary>
        /// These gamepad states stay at their struct defaults, with nothing pressed and not
        /// connected, until they are assigned.
        /// </summary>
        GamePadState PGamepad;
        GamePadState PGamepad2;
        GamePadState PGamepad3;
        GamePadState PGamepad4;
    

        //SpriteType
        public SimpleSprite FactoryTex;
        public SimpleSprite ResPointTex,
                            FloodCenterTex,
                            explosionTex,
                            ArtillaryexplosionTex,
                            TankexplosionTex,
                            InfrantryexplosionTex,
                            HInfrantryexplosionTex,
                            LaserCannonTex,
                            HydroPlantTex,
                            ChestTex,
                            LumberTex,
                            CoalTex,
                            TurretTex,
                            InfrantryTex,
                            TankTex,
                            HeavyInfTex,
                            ArtillaryTex,
                            RockTex,
                            TreeTex,
                            WaterTex,
                            GrassTex,
                            DesertTex,
                            SnowTex,
                            RoadTex,
                            CityTex,
                            TankGunTex,
                            InfGunTex,
                            HinfGunTex,
                            ArtGunTex,
                            CityTex2,
                            CityTex3,
                            CityTex31,
                            CityTex32,
                            CityTex4,
                            CityTex5,
                            PlaneTex,
                            CarTex,
                            PlaneTex2,
                            CursorTex,
                            FlagTex,
                            TurretBaseTex,
                            IndTEX,
                            IndTEX2,
                            IndTEX3,
                            IndTEX4,
                            GasStationTex,
                            LaserTex,
                            LaserTex2,
                            LaserTex3,
                            FACE,
                            CactusTex1,
                            CactusTex2,
                            CactusTex3,
                            TRockTex1,
                            TRockTex2,
                            Lamp1,
                            Lamp2,
                            SnowTreeTex,
                            AutumnTreeTex,
                            GrassVergeH,
                            SandVergeH,
                            PlaneCrash,
                            BridgeTex,
                            BridgeSideTex,
                            BeardTex,
                            BodyTex,
                            FaceTex,
                            Hairtex,
                            bluetex,
                            purpletex,
                            redtex,
                            yellowtex,
                            CraterTex,
                            TankTreadTex,
                            FenceA2,
                            FenceA,
                            FenceH,
                            FrozenPond,
                            MountainTex,
                            HangerTex,
                            LogD,
                            LogD2,
                            LogD3,
                            LogD4,
                            LogH,
                            LogTruck,
                            LogV,
                            RoadsignTex,
                            Helipad,
                            Helipad2,
                            Sandbags,
                            Sandbags2,
                            Sandbags3,
                            TutScreen,
                            BenchTex,
                            BinTex,
                            BBI1,
                            BBI11,
                            BBI12,
                            BBI13,
                            BBI2,
                            BBI21,
                            BBI22,
                            BBI23,
                            BBI24,
                            BBI25,
                            BBI26,
                            DumpsterTex,
                            LaserCanonStand,
                            PalmTex,
                            PalmTex2,
                            SwitchSheet,
                            UmbreallaTex,
                            GrassVergeH2,
                            SandVergeH2,
                            GrassVergeV,
                            SandVergeV,
                            GrassVergeV2,
                            SandVergeV2,
                            Sandbags4,
                            Sandbags5,
                            Sandbags6,
                            Sandbags7,
                            Base_Damage,
                            Cash_1,
                            Cash_2,
                            Cash_3,
                            Cash_4,
                            Cash_5,
                            Infantry_Select,
                            HInfantry_Select,
                            Tank_Select,
                            Art_Select,
                            MenuArrow,
                            Snow_Verge,
                            Snow_Verge2,
                            Snow_Verge3,
                            Snow_Verge4,
                            LandingStripTex,
                            P1_Circle,
                            P2_Circle,
                            P3_Circle,
                            P4_Circle;

        //image
        public SpriteFont Text;
        
        //Editor List
        public List<SimpleSprite> Editor;

        public List<Sprite> tempunits;
        //Textures
        Texture2D border,border2;
        Texture2D Airsupportlogo;
        Texture2D bar;
        Texture2D barline;
        Texture2D AirSupportText;

        



        //Lists
        public List<SimpleSprite> Tiles;
        public List<SimpleSprite> CityBlocks;
        public List<SimpleSprite> Cars;
        public List<SimpleSprite> Menu;
        public List<SimpleSprite> Terrain;
        public List<SimpleSprite> Explosions;
        public List<SimpleSprite> PlaneExplosions;
        public List<SimpleSprite> Indicator;
        public List<SimpleSprite> FlagList;
        public List<SimpleSprite> Cursor;
        public List<Building> Factory;
        public List<Building> ResPoint;
        public List<Building> ObjectiveBuildings;
        public List<Sprite> units;
        public List<Bullet> Bullets;
        public List<SoundEffect> Sound;
        public List<Song> Soundtrack;
        private List<int> Floodtiles;
        private List<Player> Players;
        
        // SoundList
        public SoundEffect InfrantryGun;
        public SoundEffect HinfrantryGun;
        public SoundEffect TankGun;
        public SoundEffect ArtillaryGun;
        public SoundEffect Explosion;
        public SoundEffect Menu_Left;
        public SoundEffect Menu_Right;
        public SoundEffect Menu_Select;
        public SoundEffect InfrantryGun2;
        public SoundEffect HinfrantryGun2;
        public SoundEffect InfrantryGun3;

        //Music
        public Song Track1,Track2,Track3,Track4,Track5,MenuTrack;

        //Additional
        BoundingBox cursorBox,tileBox,unitBox,bombBox,hitBox;
        BoundingSphere circle;
        /// <summary>
        /// Built inline so the camera exists before the constructor body or Initialize run.
        /// </summary>
        Camera2d cam = new Camera2d();     
        int speed = 25;
        int minx =30; int maxx =  760;int miny = 20;int maxy = 570;
        /// <summary>
        /// Default MouseState values place the pointer at 0,0 with every button released.
        /// </summary>
        MouseState mouse = new MouseState();   
        MouseState Pmouse = new MouseState();

        //EditMode
        public bool EDITMODE = false;
        /// <summary>
        /// Reset to an empty rectangle at 0,0 in Initialize; the other three selection rectangles
        /// keep their struct default, which is also empty.
        /// </summary>
        Rectangle Selection;
        Rectangle Selection2;
        Rectangle Selection3;
        Rectangle Selection4;
        int Control = 0;
        public int Edit_Index = 0;
        public List<SimpleSprite> EditList;
        public string ContentRootDirectory;
        /// <summary>
        /// Filled in Initialize to cover 0,0 to 1280x720, which matches the preferred back buffer
        /// size set in the constructor.
        /// </summary>
        Viewport VP = new Viewport();

        //Menu
        private int page=1;
        float distancetimer=10.1f;
        public int WinLose;
        #endregion
        
        /// <summary>
        /// XNA requires the GraphicsDeviceManager to be created here so the device can be built
        /// before Initialize. Window and content settings are also fixed at this point, before any
        /// content is loaded.
        /// </summary>
        public Game1()
        {
            // Added to Components so that base.Initialize initializes it along with any other
            // registered components, and so it receives updates from the game loop.
            Components.Add(new GamerServicesComponent(this));
            graphics = new GraphicsDeviceManager(this);
            //Timer variables
            delay = new TimeSpan(0, 0, 0, 0, 0);
            // TimeSpan(days, hours, minutes, seconds, milliseconds): delay2 is exactly one day,
            // while delay is zero.
            delay2 = new TimeSpan(1, 0, 0, 0, 0); //dd,hh,mm,ss,ms
            //Set Conditions
           
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            // With a variable time step, Update runs once per frame with whatever time has
            // elapsed, so time-dependent logic has to scale by the elapsed time rather than assume
            // a fixed tick.
            IsFixedTimeStep = false;
            Window.Title = "BitzKrieg";
            Content.RootDirectory = "Content";
            // Shares the service provider of Content and uses the same Content root, so it
            // resolves the same asset names while tracking its own loaded assets separately.
            MenuContent = new ContentManager(Content.ServiceProvider, "Content");
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            //Viewport
            VP.X = 0;
            // Origin at the top-left corner with a 1280 by 720 area, the same size requested for
            // the back buffer.
            VP.Y = 0;
            VP.Width = 1280;
            VP.Height = 720;

            //Editor
            EditList = new List<SimpleSprite>();
            Editor = new List<SimpleSprite>();

            //Units
            tempunits = new List<Sprite>();

            //Other Lists
            Cars = new List<SimpleSprite>();
            Cursor = new List<SimpleSprite>();
            Tiles = new List<SimpleSprite>();
            Explosions = new List<SimpleSprite>();
            // Preallocates a pool of 20 explosion sprites, each named "0" and placed at
            // Vector2.Zero, so later code can reuse entries instead of allocating during play.
            for (int x = 0; x < 20; x++)
                Explosions.Add(new SimpleSprite("0", Vector2.Zero));
            PlaneExplosions = new List<SimpleSprite>();
            // tilenum is 6417 at this point, so that is the size handed to the pathfinder.
            path = new Pathfinding(tilenum);
            LEVEL = new Level();
            units = new List<Sprite>();
            // Fills a pool of 80 unit sprites at (-100,-100), which lies outside a viewport that
            // starts at 0,0, so the idle slots are placed off-screen.
            for (int x = 0; x < 80; x++)
            {
                units.Add(new Sprite(new Vector2(-100,-100)));
            }
            Factory = new List<Building>();
            ResPoint = new List<Building>();

            //Player Initialize
            player = new Player();

            //Bullets
            Bullets = new List<Bullet>();
            // Preallocates 60 Bullet objects. The number of bullets that can exist at once is
            // therefore bounded by this pool unless later code adds more.
            for (int x = 0; x < 60; x++)
            {
                Bullets.Add(new Bullet());
            }

            //Sound
            Sound = new List<SoundEffect>();

            // Each of these collections starts empty; code that runs later indexes or iterates
            // them, so they must be created before base.Initialize loads content.
            Menu = new List<SimpleSprite>();

            DrawingEngine = new Draw();
            Terrain = new List<SimpleSprite>();
            Soundtrack = new List<Song>();

            //Objectives
            ObjectiveBuildings = new List<Building>();
            // Players starts empty here, while the separate player field above already holds one
            // Player instance.
            Players = new List<Player>();

            Indicator = new List<SimpleSprite>();

            //Create OBJECTIVE
            OBJECTIVE = new Objective();

            //City Blocks
            CityBlocks = new List<SimpleSprite>();

            //Flood Tiles
            Floodtiles = new List<int>();

            FlagList = new List<SimpleSprite>();

            //Create base Select Collision
            Selection = new Rectangle(0, 0, 0, 0);
            // Records the mouse state at start-up so PrevMouseState holds a real reading instead
            // of the struct default before any update runs.
            PrevMouseState = Mouse.GetState();
            // Must stay last: XNA's base.Initialize initializes the registered components and then
            // calls LoadContent, so every list and pool created above has to exist before this
            // call.
            base.Initialize();
        }
    }
}
