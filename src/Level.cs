/*
 * Builds, tears down and maps the game's levels using lists that the caller owns and passes in on
 * every call. DeleteLevelAssets empties or resets those lists. setlevel refills them for a chosen
 * mode and level number: it lays an 8-pixel tile grid row by row, places factories and resource
 * points at fixed tile indices, sets each player's starting values, starts a music track, then
 * reads a text file of extra objects into Objectives. setlevel writes tile indices on the
 * assumption that the Tiles and Players lists start empty, which is how DeleteLevelAssets leaves
 * them. RecalcBlocks then marks which tiles are blocked, using the building rectangles that
 * setlevel assigns.
 */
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

namespace Neon
{
    /// <summary>
    /// Holds only the grid bounds, the selected level number and two scratch boxes, while all level
    /// content lives in the caller's lists. The same instance can therefore rebuild any level by
    /// changing levelnumber and calling the methods again.
    /// </summary>
    public class Level
    {
		
		public bool INGAME;
		/// <summary>
		/// Picks the layout inside setlevel, where values 1 to 5 are handled in both modes. Any
		/// other value adds no players, tiles or buildings and leaves the file name as the bare
		/// S1.txt.
		/// </summary>
		public int levelnumber;
        /// <summary>
        /// Grid bounds in pixels. Columns start at MinWidth and step 8 until x passes MaxWidth, so
        /// x runs 30, 38, ... 766, giving 93 columns. Rows start at MinHeight and stop before
        /// MaxHeight, so y runs 24 to 584, giving 71 rows and 6603 tiles. Tile index i therefore
        /// sits at x = 30 + 8*(i % 93), y = 24 + 8*(i / 93).
        /// </summary>
        private int MaxWidth = 770;
        private int MaxHeight = 590;
        private int MinWidth = 30;
        private int MinHeight = 24;

        /// <summary>
        /// Scratch boxes reused by every overlap test in RecalcBlocks: AA holds the obstacle and BB
        /// the tile. Each test rewrites both before using them, so no value carries from one test
        /// to the next.
        /// </summary>
        BoundingBox AA = new BoundingBox();
        BoundingBox BB = new BoundingBox();
        Random r = new Random();



		public Level()
        {
			// Makes the tracks that setlevel starts loop until the next setlevel stops them.
			MediaPlayer.IsRepeating = true;
        }

		/// <summary>
		/// Returns the shared game state to an empty level. Lists that the next level rebuilds are
		/// emptied, while units, bullets and explosions are reset in place, so those lists keep
		/// their size. Soundtrack and Single_OR_Multi are not touched. A full garbage collection
		/// runs once everything has been dropped.
		/// </summary>
		public void DeleteLevelAssets(List<Sprite> units, List<Building> Factory, List<Bullet> Bullets, List<Building> ResPoint, Player Player1, Player Enemy, List<SoundEffect> Sound, List<SimpleSprite> Tiles, List<SimpleSprite> Terrain, List<Song> Soundtrack, List<Building> Objectives
		                             , int Single_OR_Multi, List<Player> Players,List<SimpleSprite> cursor, List<SimpleSprite> Cars,List<SimpleSprite> CityBlocks,List<SimpleSprite> Explosions, List<SimpleSprite> PlaneExplosions, SpronckAI Spronck_AI, StaticAI STATIC_AI, List<SimpleSprite> EditList)

		{
			// Players must be empty because setlevel adds fresh Player objects and addresses them
			// as Players[0], Players[1] and so on; leftover entries would shift those indices onto
			// old players.
			EditList.RemoveRange (0,EditList.Count);
			Players.RemoveRange (0,Players.Count);
			// Player1 and Enemy are passed separately from the Players list and are reset to zero
			// units and their standard resource.
			Player1.unitlimit = 0;
			Player1.resource = Player1.standardResource;
			Enemy.unitlimit = 0;
			Enemy.resource = Enemy.standardResource;
			PlaneExplosions.RemoveRange (0,PlaneExplosions.Count);

			// Units are reset rather than removed, so the unit list keeps its count for the next
			// level.
			for (int i = 0;i<units.Count;i++)
			{
				units [i].reset_unit ();
			}
			for (int i = 0;i<Bullets.Count;i++)
			{
				Bullets[i].ResetBullet();
			}
			CityBlocks.RemoveRange(0,CityBlocks.Count);
			// Explosions stay in their list; each is marked not alive and shrunk to a zero-size
			// rectangle at the origin.
			for (int i = 0; i<Explosions.Count; i++)
			{
				Explosions[i].Rect.X = 0;
				Explosions[i].Rect.Y = 0;
				Explosions[i].Rect.Width = 0;
				Explosions[i].Rect.Height = 0;
				Explosions[i].alive = false;
			}
			Factory.RemoveRange(0,Factory.Count);
			Terrain.RemoveRange(0,Terrain.Count);
			Cars.RemoveRange(0,Cars.Count);
			ResPoint.RemoveRange(0,ResPoint.Count);
			Sound.RemoveRange(0,Sound.Count);
			// setlevel depends on Tiles being empty here: it writes Tiles[i].tile = i right after
			// adding tile i, and that names the new tile only when the list started at zero.
			Tiles.RemoveRange(0,Tiles.Count);
			Objectives.RemoveRange(0,Objectives.Count);
			cursor.RemoveRange(0,cursor.Count);
			// Both AI scripts and both build lists are emptied; setlevel empties them again on
			// entry, so either call alone leaves them clear.
			STATIC_AI.Script.RemoveRange(0,STATIC_AI.Script.Count);
			Spronck_AI.Script.RemoveRange(0,Spronck_AI.Script.Count);
			Spronck_AI.Units2build.RemoveRange(0,Spronck_AI.Units2build.Count);
			STATIC_AI.Units2build.RemoveRange(0,STATIC_AI.Units2build.Count);
			GC.Collect();
		}

        /// <summary>
        /// Builds the level chosen by Single_OR_Multi and levelnumber. Mode 1 always has two
        /// players and one cursor. In mode 2, M1 and M2 have four players, M3 has three, and M4 and
        /// M5 have two. Each case adds players whose faction equals their index, one cursor per
        /// player, a full tile grid, factories for players 0 to n-1 at fixed tile indices and
        /// resource points, and starts a track. Afterwards the cursors move beside their factories,
        /// unit caps are set, and the level file's entries are added to Objectives and copied into
        /// EditList.
        /// </summary>
        public void setlevel(List<SimpleSprite> s, int tilenum, List<Building> Factory, List<Building> ResPoint,
                            SimpleSprite FactoryTex, SimpleSprite ResPointTex, List<SimpleSprite> Tiles,
            SimpleSprite RockTex, List<SimpleSprite> Terrain, SimpleSprite TreeTex, SimpleSprite WaterTex,
            Player Player1, List<Song> Soundtrack, Song Track1, Song Track2,
            SimpleSprite GrassTex, SimpleSprite SnowTex, SimpleSprite DesertTex,
            SimpleSprite RoadTex, SimpleSprite CityTex, List<Building> Objectives,
            SimpleSprite PlaneTex, List<Sprite> units, SimpleSprite Infrantry,
            SimpleSprite Hinfrantry, SimpleSprite tank, SimpleSprite art, int Single_OR_Multi,
			List<Player> Players, List<SimpleSprite> Cursor, SimpleSprite CursorTex,
            SimpleSprite PlaneTex2, List<SimpleSprite> CityBlocks,
            SimpleSprite CityTex2, SimpleSprite CityTex3, SimpleSprite CityTex4, SimpleSprite CityTex5,
            SimpleSprite HydroplantTex, List<SimpleSprite> Cars, SimpleSprite CarTex, SimpleSprite TurretTex,
            SimpleSprite ChestTex, SimpleSprite LumberTex, SimpleSprite FloodCenterTex, SimpleSprite CoalTex,
            List<SimpleSprite> PlaneExplosions, SimpleSprite explosionTex, SimpleSprite LaserCannonTex,SimpleSprite GasStation,
		SimpleSprite CactusTex1,SimpleSprite CactusTex2,SimpleSprite CactusTex3,SimpleSprite Rock1,SimpleSprite Rock2, SimpleSprite lamp1,
		SimpleSprite lamp2, SimpleSprite AutumntreeTex, SimpleSprite SnowTreeTex,SimpleSprite PlaneCrash, SimpleSprite SandVerge,
		SimpleSprite GrassVerge, SimpleSprite CityTex31, SimpleSprite CityTex32, SimpleSprite BridgeSideTex, SimpleSprite BridgeTex,
		SpronckAI Spronck_AI, StaticAI STATIC_AI, SimpleSprite CraterTex, SimpleSprite TankTreadTex, SimpleSprite FenceA, SimpleSprite FenceA2,
		SimpleSprite FenceH, SimpleSprite FrozenPond, SimpleSprite MountainTex, SimpleSprite Hanger, SimpleSprite LogD, SimpleSprite LogD2, SimpleSprite LogD3,
		SimpleSprite LogD4, SimpleSprite LogH, SimpleSprite LogTruck, SimpleSprite LogV, SimpleSprite RoadSign, SimpleSprite Helipad, SimpleSprite Helipad2,
		SimpleSprite Sandbag, SimpleSprite Sandbag2, SimpleSprite Sandbag3, Boolean Testmode, List<SimpleSprite> Editor, List<SimpleSprite> EditList, string contentpath, DAL dal)
        {
			// The build and objective lists on dal and both AI script and build lists are emptied
			// before anything is added, so a repeated call does not stack entries from the
			// previous level.
			dal.Units2build.RemoveRange(0,dal.Units2build.Count);
			dal.OBJECTIVES.RemoveRange(0,dal.OBJECTIVES.Count);

			STATIC_AI.Script.RemoveRange(0,STATIC_AI.Script.Count);
			Spronck_AI.Script.RemoveRange(0,Spronck_AI.Script.Count);
			Spronck_AI.Units2build.RemoveRange(0,Spronck_AI.Units2build.Count);
			STATIC_AI.Units2build.RemoveRange(0,STATIC_AI.Units2build.Count);
			#region Set Level Textures and attributes

			// A slash is added so each case can append its file name directly; for example
			// "Content" becomes "Content/S1.txt".
			contentpath += "/";

			// Default name used only when no case below matches; it then has no directory part and
			// is opened relative to the working directory.
			string s1 = "S1.txt";
			switch (Single_OR_Multi)
			{
				
				// Mode 1: every level adds exactly two players, 0 and 1, and a single cursor.
				case 1:
					
					switch (levelnumber)
					{
					case 1: //Campaign Level 1
						
						s1 = contentpath + "S1.txt";
						
						// Players was emptied beforehand, so this first Add lands at index 0 and
						// the indexed writes below reach the new object.
						Players.Add (new Player());

						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;

						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;

						Players[1].unitlimit = 0;

						Players[1].resource = Players[1].standardResource;
						// The starting position is temporary; after the switch the cursor is moved
						// 30 pixels right of Factory[0].
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						int tempx = MinWidth; int tempy = MinHeight;

						// Every tile on this map is snow. Iterations past the last row fail the
						// tempy check and add nothing, so the grid stops at 6603 tiles even if
						// tilenum is larger.
						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								Tiles.Add (new SimpleSprite("Snow",new Vector2(tempx,tempy)));
								tempx += 8;
								
								// Valid only because Tiles started empty, so the tile just added
								// sits at index i.
								Tiles[i].tile = i;
								
								if (tempx > MaxWidth)
								{
									tempy += 8;
									tempx = MinWidth;
								}
							}
						}

						// Positions are tile indices into the grid. Tile 5315 is row 57, column
						// 14, so this factory sits at (30 + 112, 24 + 456) = (142, 480). Tile 540
						// is row 5, column 75, which places the owner-1 factory at (630, 64). Each
						// index used must be below the number of tiles actually built.
						Factory.Add(new Building(FactoryTex.tex, Tiles[5315].Pos));
						Factory[Factory.Count - 1].tile = 5315;
						Factory[Factory.Count - 1].owner = 0;
						Factory.Add(new Building(FactoryTex.tex, Tiles[540].Pos));
						Factory[Factory.Count - 1].tile = 540;
						Factory[Factory.Count - 1].owner = 1;
						
						// Only the tile index is stored for resource points; no owner is set here.
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[3202].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3202;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[469].Pos));
						ResPoint[ResPoint.Count - 1].tile = 469;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[6036].Pos));
						ResPoint[ResPoint.Count - 1].tile = 6036;
						// The previous track is stopped before the new one plays. Soundtrack must
						// contain the index each level uses, which goes up to 5 for campaign 5 and
						// M4.
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[1]);
						break;
					case 2:
						s1 = contentpath + "S2.txt";

						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;
						
						Players[1].unitlimit = 0;
						
						// Here player 1's resource is raised by 50 from whatever a new Player
						// starts with, instead of being set to standardResource as in the other
						// levels.
						Players[1].resource += 50;

						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						tempx = MinWidth; tempy = MinHeight;

						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Listed indices are forced to desert before the road test.
								// Elsewhere a road cross is laid: rows with 254 < y < 280 (y =
								// 256, 264, 272) and columns with 246 < x < 275 (x = 254, 262,
								// 270), each three tiles wide.
								if ((i == 3165) || (i == 3265) || i == 3262 || i == 3160 || i == 2454 || i == 2455
								    || i == 2456 || i == 2457 || i == 2457 || i == 3565)
									Tiles.Add (new SimpleSprite("Desert",new Vector2(tempx,tempy)));
								else 
									if ((tempy > 254 && tempy < 280) || (tempx > 246 && tempx < 275))
										Tiles.Add (new SimpleSprite("Road",new Vector2(tempx,tempy)));
									else
										Tiles.Add (new SimpleSprite("Desert",new Vector2(tempx,tempy)));
								tempx += 8;
								Tiles[i].tile = i;
								if (tempx > MaxWidth)
								{
									tempy += 8;
									tempx = MinWidth;
								}
							}
						}
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[658].Pos));
						Factory[Factory.Count - 1].tile = 658;
						Factory[Factory.Count - 1].owner = 0;
						Factory.Add(new Building(FactoryTex.tex, Tiles[5475].Pos));
						Factory[Factory.Count - 1].tile = 5475;
						Factory[Factory.Count - 1].owner = 1;
						
						// ResPoint is indexed directly as 0 to 6, which matches the new entries
						// only because the list was emptied before setlevel.
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[583].Pos));
						ResPoint[0].tile = 583;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[2420].Pos));
						ResPoint[1].tile = 2420;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[3111].Pos));
						ResPoint[2].tile = 3111;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[1097].Pos));
						ResPoint[3].tile = 1097;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[5034].Pos));
						ResPoint[4].tile = 5034;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[3987].Pos));
						ResPoint[5].tile = 3987;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[5922].Pos));
						ResPoint[6].tile = 5922;
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[2]);
						break;
					case 3:
						s1 = contentpath + "S3.txt"; // Campaign 3
						
						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;
						
						Players[1].unitlimit = 0;
						
						Players[1].resource = Players[1].standardResource;
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						tempx = MinWidth; tempy = MinHeight;
						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Columns 160 < x < 200 (x = 166, 174, 182, 190) are water on
								// every row. Roads are the rows y = 168, 176, 184 and the columns
								// x = 366, 374, 382 where y is above 190 or between 79 and 173.
								// Everything else is grass.
								if (tempx < 200 && tempx > 160) // the water
									Tiles.Add (new SimpleSprite("Water",new Vector2(tempx,tempy)));

								else if ((tempy > 165 && tempy < 192) || ((tempx > 360 && tempx < 390) && (tempy > 190))
								         || ((tempx > 360 && tempx < 390) && (tempy > 79 && tempy < 173)))					// the roads
								{
									if (tempx > 160 &&  tempx < 200)
										Tiles.Add (new SimpleSprite("Water",new Vector2(tempx,tempy)));
									else	
										Tiles.Add (new SimpleSprite("Road",new Vector2(tempx,tempy)));
								}
								else  		// grass
									Tiles.Add (new SimpleSprite("Grass",new Vector2(tempx,tempy)));

								tempx += 8;
								Tiles[i].tile = i;
								if (tempx > MaxWidth)
								{
									tempy += 8;
									tempx = MinWidth;
								}
							}
						}

						// Both factories sit on row 20 (y = 184), the lowest road row: tile 1940
						// is at x 670 and tile 1868 at x 94.
						Factory.Add(new Building(FactoryTex.tex, Tiles[1940].Pos));
						Factory[Factory.Count - 1].tile = 1940;
						Factory[Factory.Count - 1].owner = 0;
						Factory.Add(new Building(FactoryTex.tex, Tiles[1868].Pos));
						Factory[Factory.Count - 1].tile = 1868;
						Factory[Factory.Count - 1].owner = 1;

						// Resource points on this map use LumberTex. Tiles 5837, 5817, 5797 and
						// 5777 lie in the same row (62, y = 520), 20 columns apart, which spaces
						// them 160 pixels.
						ResPoint.Add(new Building(LumberTex.tex, Tiles[414].Pos));
						ResPoint[0].tile = 414;
						ResPoint.Add(new Building(LumberTex.tex, Tiles[5837].Pos));
						ResPoint[1].tile = 5837;
						ResPoint.Add(new Building(LumberTex.tex, Tiles[5817].Pos));
						ResPoint[2].tile = 5817;
						ResPoint.Add(new Building(LumberTex.tex, Tiles[5797].Pos));
						ResPoint[3].tile = 5797;
						ResPoint.Add(new Building(LumberTex.tex, Tiles[5777].Pos));
						ResPoint[4].tile = 5777;
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[3]);
						break;
					case 4:
						s1 = contentpath + "S4.txt"; // Campaign Level 4
						
						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;
						
						Players[1].unitlimit = 0;
						
						Players[1].resource = Players[1].standardResource;
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						tempx = MinWidth; tempy = MinHeight;

						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Two vertical road strips fill columns x = 238 to 358 and x = 462
								// to 582 over rows y = 56 to 504; the rest is grass.
								if ((tempy > 50 && tempy < 510 && tempx > 230 && tempx < 360) || (tempy > 50 && tempy < 510 && tempx > 460 && tempx < 590))
									Tiles.Add (new SimpleSprite("Road",new Vector2(tempx,tempy)));
								else
									Tiles.Add (new SimpleSprite("Grass",new Vector2(tempx,tempy)));
							}
							tempx += 8;
							Tiles[i].tile = i;
							if (tempx > MaxWidth)
							{
								tempy += 8;
								tempx = MinWidth;
							}
						}

						Factory.Add(new Building(FactoryTex.tex, Tiles[5313].Pos));
						Factory[Factory.Count - 1].tile = 5313;
						Factory[Factory.Count - 1].owner = 0;
						Factory.Add(new Building(FactoryTex.tex, Tiles[353].Pos));
						Factory[Factory.Count - 1].tile = 353;
						Factory[Factory.Count - 1].owner = 1;
						
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[1441].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1441;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[4138].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4138;

						// This runs before the level file is read and after Objectives was
						// emptied, so it changes only objectives already in the list when setlevel
						// starts.
						for(int i=0; i<Objectives.Count; i++)
						{
							Objectives[i].owner = 2;
						}

						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[4]);
						break;
                    case 5:
                        //Campaign Level 5
                        s1 = contentpath + "S5.txt";

                        Players.Add(new Player());

                        Players[0].faction = 0;

                        Players[0].unitlimit = 0;

                        Players[0].resource = Players[0].standardResource;

                        Players.Add(new Player());

                        Players[1].faction = 1;

                        Players[1].unitlimit = 0;

                        Players[1].resource = Players[1].standardResource;
						
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
                        tempx = MinWidth; tempy = MinHeight;

                        for (int i = 0; i < tilenum; i++)
                        {
                            if (tempy < MaxHeight)
                            {
                                // Rows from y = 136 down are road and the rows above, y = 24 to
                                // 128, are snow.
                                if (tempy > 130)
                                    Tiles.Add(new SimpleSprite("Road", new Vector2(tempx, tempy)));
                                else
                                    Tiles.Add(new SimpleSprite("Snow", new Vector2(tempx, tempy)));
                                tempx += 8;

                                Tiles[i].tile = i;

                                if (tempx > MaxWidth)
                                {
                                    tempy += 8;
                                    tempx = MinWidth;
                                }
                            }
                        }

                        Factory.Add(new Building(FactoryTex.tex, Tiles[319].Pos));
                        Factory[Factory.Count - 1].tile = 319;
                        Factory[Factory.Count - 1].owner = 0;
						Factory.Add(new Building(FactoryTex.tex, Tiles[5474].Pos));
						Factory[Factory.Count - 1].tile = 5474;
						Factory[Factory.Count - 1].owner = 1;
						// The owner-1 factory on this map gets health 1500; the other factories
						// keep the value Building gives them.
						Factory[Factory.Count - 1].health = 1500;

						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[5631].Pos));
						ResPoint[ResPoint.Count - 1].tile = 5631;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[5615].Pos));
						ResPoint[ResPoint.Count - 1].tile = 5615;
                        ResPoint.Add(new Building(HydroplantTex.tex, Tiles[3204].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3204;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[572].Pos));
						ResPoint[ResPoint.Count - 1].tile = 572;
                        ResPoint.Add(new Building(HydroplantTex.tex, Tiles[5099].Pos));
						ResPoint[ResPoint.Count - 1].tile = 5099;
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[5]);
						break;
					}
					break;
				// Mode 2: the number of players, and so of cursors, differs per map, and the
				// cursor count later selects the cursor layout.
				case 2:
					
					switch (levelnumber)
					{
					case 1:
						
						s1 = contentpath + "M1.txt";

						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;
						
						Players[1].unitlimit = 0;
						
						Players[1].resource = Players[1].standardResource;
						
						Players.Add(new Player());
						
						Players[2].faction = 2;
						
						Players[2].unitlimit = 0;
						
						Players[2].resource = Players[2].standardResource;
						
						Players.Add(new Player());
						
						Players[3].faction = 3;
						
						Players[3].unitlimit = 0;
						
						Players[3].resource = Players[3].standardResource;
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));

						// Mode 2's inner switch is a separate block from mode 1's, so tempx and
						// tempy are declared again here and reused by the cases below.
						int tempx = MinWidth; int tempy = MinHeight;
						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Every tile on this map is grass.
								Tiles.Add (new SimpleSprite("Grass",new Vector2(tempx,tempy)));
								tempx += 8;
								Tiles[i].tile = i;
								if (tempx > MaxWidth)
								{
									tempy += 8;
									tempx = MinWidth;
								}
							}
						}

						// Factory[k] is owned by player k, and the cursor placement after the
						// switch depends on that order. The four factories sit near the corners:
						// (126, 464), (606, 472), (126, 72) and (606, 72).
						Factory.Add(new Building(FactoryTex.tex, Tiles[5127].Pos));
						Factory[Factory.Count-1].owner = 0;
						Factory[Factory.Count-1].tile = 5127;

						Factory.Add(new Building(FactoryTex.tex, Tiles[5280].Pos));
						Factory[Factory.Count-1].owner = 1;
						Factory[Factory.Count-1].tile = 5280;

						Factory.Add(new Building(FactoryTex.tex, Tiles[570].Pos));
						Factory[Factory.Count-1].owner = 2;
						Factory[Factory.Count-1].tile = 570;

						Factory.Add(new Building(FactoryTex.tex, Tiles[630].Pos));
						Factory[Factory.Count-1].owner = 3;
						Factory[Factory.Count-1].tile = 630;
						
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[5996].Pos));
						ResPoint[ResPoint.Count - 1].tile = 5996;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[416].Pos));
						ResPoint[ResPoint.Count - 1].tile = 416;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[3075].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3075;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[3155].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3155;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[1792].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1792;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[1834].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1834;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[4675].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4675;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[4717].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4717;

						// Twenty-two explosion sprites are created off the grid at (-500, -500);
						// DeleteLevelAssets empties this list again.
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));
						PlaneExplosions.Add(new SimpleSprite(explosionTex.tex,new Vector2(-500f,-500f)));

						
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[1]);
						break;
						
					case 2:
						
						s1 = contentpath + "M2.txt";
						
						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;

						Players.Add (new Player());
						
						Players[1].faction = 1;

						Players[1].unitlimit = 0;
						
						Players[1].resource = Players[1].standardResource;

						Players.Add(new Player());
						
						Players[2].faction = 2;
						
						Players[2].unitlimit = 0;
						
						Players[2].resource = Players[2].standardResource;
						
						Players.Add(new Player());
						
						Players[3].faction = 3;
						
						Players[3].unitlimit = 0;
						
						Players[3].resource = Players[3].standardResource;
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						
						Random rand = new Random();
						tempx = MinWidth; tempy = MinHeight;
						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Two horizontal road bands cover y = 112 to 144 and y = 448 to
								// 488; everything else is desert.
								if ((tempy > 110 && tempy < 150) || (tempy > 440 && tempy < 490))
									Tiles.Add (new SimpleSprite("Road",new Vector2(tempx,tempy)));
								else
									Tiles.Add (new SimpleSprite("Desert",new Vector2(tempx,tempy)));
								tempx += 8;
								Tiles[i].tile = i;
								if (tempx > MaxWidth)
								{
									tempy += 8;
									tempx = MinWidth;
								}
							}
						}
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[5436].Pos));
						Factory[Factory.Count-1].owner = 0;
						Factory[Factory.Count-1].tile = 5436;
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[2962].Pos));
						Factory[Factory.Count-1].owner = 1;
						Factory[Factory.Count-1].tile = 2962;

						Factory.Add(new Building(FactoryTex.tex, Tiles[2889].Pos));
						Factory[Factory.Count-1].owner = 2;
						Factory[Factory.Count-1].tile = 2889;
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[321].Pos));
						Factory[Factory.Count-1].owner = 3;
						Factory[Factory.Count-1].tile = 321;

						// Cars start on the two road bands, at y 110 to 140 and 450 to 480,
						// several of them at negative X left of the grid. Rect.Y is set to 21, 14
						// or 7 on some cars, while the first car in each band keeps the
						// constructor's value.
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(-1000,110)));
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(750,120)));
						Cars[Cars.Count-1].Rect.Y = 21;
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(45,130)));
						Cars[Cars.Count-1].Rect.Y = 14;
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(-250,140)));
						Cars[Cars.Count-1].Rect.Y = 7;
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(-1000,450)));
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(-800,460)));
						Cars[Cars.Count-1].Rect.Y = 21;
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(300,470)));
						Cars[Cars.Count-1].Rect.Y = 21;
						Cars.Add(new SimpleSprite(CarTex.tex, new Vector2(-650,480)));
						Cars[Cars.Count-1].Rect.Y = 7;

						ResPoint.Add(new Building(ResPointTex.tex, Tiles[3105].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3105;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[3111].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3111;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[3117].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3117;
						ResPoint.Add(new Building(ResPointTex.tex, Tiles[3123].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3123;


						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[2]);
						break;
					case 3:
						
						s1 = contentpath + "M3.txt";
						
						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;
						
						Players[1].unitlimit = 0;
						
						Players[1].resource = Players[1].standardResource;
						
						Players.Add(new Player());
						
						Players[2].faction = 2;
						
						Players[2].unitlimit = 0;
						
						Players[2].resource = Players[2].standardResource;
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));

						tempx = MinWidth; tempy = MinHeight;
						int ylimit = 465; int yvalue = 305; int difference = 8; int counter2 = 0;
						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Desert is the rectangle yvalue < x < ylimit and 100 < y < 500,
								// which on the grid is x = 310 to 462 and y = 104 to 496;
								// everything around it is water.
								if (tempx < ylimit && tempx > yvalue && tempy > 100 && tempy < 500)
									Tiles.Add (new SimpleSprite("Desert",new Vector2(tempx,tempy)));
								else 
									Tiles.Add (new SimpleSprite("Water",new Vector2(tempx,tempy)));
							}
							tempx += 8;
							Tiles[i].tile = i;
							if (tempx > MaxWidth)
							{
								tempy += 8;
								tempx = MinWidth;
								counter2 += 1;
								int waitc = 0;
								if (waitc >= 1)
								{
									waitc = 0;
									if (tempy > 100 && tempy < 250)
									{
										difference += 1;
										ylimit += difference;
										yvalue -= difference;
									}
									if (tempy > 350)
									{
										difference -= 1;
										ylimit -= difference;
										yvalue += difference;
									}
								}
								waitc++;
							}
						}
						
						// Three factories, owners 0 to 2, for the three players of this map.
						Factory.Add(new Building(FactoryTex.tex, Tiles[5347].Pos));
						Factory[Factory.Count-1].owner = 0;
						Factory[Factory.Count-1].tile = 5347;
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[1316].Pos));
						Factory[Factory.Count-1].owner = 1;
						Factory[Factory.Count-1].tile = 1316;
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[1378].Pos));
						Factory[Factory.Count-1].owner = 2;
						Factory[Factory.Count-1].tile = 1378;
						
						ResPoint.Add(new Building(ChestTex.tex, Tiles[1692].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1692;
						ResPoint.Add(new Building(ChestTex.tex, Tiles[1744].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1744;
						ResPoint.Add(new Building(ChestTex.tex, Tiles[4881].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4881;

						// One extra objective is placed on tile 3115, at (398, 288) inside the
						// desert rectangle, with a 32 by 32 rectangle, building 1 and owner 7. It
						// is present before the level file is read, so a file entry with the same
						// texture and position is skipped.
						Objectives.Add(new Building(ChestTex.tex, Tiles[3115].Pos));
						Objectives[Objectives.Count-1].Rect = new Rectangle(0,0,32,32);
						Objectives[Objectives.Count-1].building = 1;
						Objectives[Objectives.Count-1].owner = 7;
						
						
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[3]);
						break;
						
					case 5:
						
						s1 = contentpath + "M5.txt";
						
						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;
						
						Players[1].unitlimit = 0;
						
						Players[1].resource = Players[1].standardResource;
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));

						tempx = MinWidth; tempy = MinHeight;
						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Mostly road, with grass only in the listed corner patches and in
								// a central box at x 330 to 450, y 275 to 315.
								if ((tempx<150 && tempy > 545) ||  (tempx<113 && tempy > 520) || (tempx > 622 && tempy < 59) || 
								    (tempx > 728 && tempy < 128) || (tempx > 670 && tempy < 75) || (tempx > 330 && tempx < 450 && tempy > 275 && tempy < 315))
								{
									Tiles.Add (new SimpleSprite("Grass",new Vector2(tempx,tempy)));
								}
								else
									Tiles.Add (new SimpleSprite("Road",new Vector2(tempx,tempy)));
							}
							tempx += 8;
							Tiles[i].tile = i;
							if (tempx > MaxWidth)
							{
								tempy += 8;
								tempx = MinWidth;
							}
						}
						
						// Tiles 2889 and 2961 lie in the same row (31, y = 272), at x 54 and x
						// 630.
						Factory.Add(new Building(FactoryTex.tex, Tiles[2889].Pos));
						Factory[Factory.Count-1].owner = 0;
						Factory[Factory.Count-1].tile = 2889;
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[2961].Pos));
						Factory[Factory.Count-1].owner = 1;
						Factory[Factory.Count-1].tile = 2961;
						
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[3113].Pos));
						ResPoint[ResPoint.Count - 1].tile = 3113;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[5809].Pos));
						ResPoint[ResPoint.Count - 1].tile = 5809;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[425].Pos));
						ResPoint[ResPoint.Count - 1].tile = 425;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[405].Pos));
						ResPoint[ResPoint.Count - 1].tile = 405;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[4155].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4155;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[4115].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4115;
						
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[4]);
						break;
					case 4:
						
						s1 = contentpath + "M4.txt";

						Players.Add(new Player());
						
						Players[0].faction = 0;
						
						Players[0].unitlimit = 0;
						
						Players[0].resource = Players[0].standardResource;
						
						Players.Add (new Player());
						
						Players[1].faction = 1;
						
						Players[1].unitlimit = 0;
						
						Players[1].resource = Players[1].standardResource;
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));
						Cursor.Add (new SimpleSprite(CursorTex.tex, new Vector2(300,200)));

						tempx = MinWidth; tempy = MinHeight;
						int RoadMinX = 377; int RoadMaxX = 394;
						Random rand2 = new Random();
						for (int i = 0; i < tilenum; i++)
						{
							if (tempy < MaxHeight)
							{
								// Rows y = 152 to 448 are road, and the bands above and below are
								// snow.
								if (tempy > 150 && tempy < 450)
									Tiles.Add (new SimpleSprite("Road",new Vector2(tempx,tempy)));
								else
									Tiles.Add (new SimpleSprite("Snow",new Vector2(tempx,tempy)));
							}
							tempx += 8;
							Tiles[i].tile = i;
							if (tempx > MaxWidth)
							{
								tempy += 8;
								tempx = MinWidth;
								if (tempy < 300)
								{
									RoadMinX -= 8;
									RoadMaxX += 8;
								}
								else
								{
									RoadMaxX -= 8;
									RoadMinX += 8;
								}
							}
						}
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[228].Pos));
						Factory[Factory.Count-1].owner = 0;
						Factory[Factory.Count-1].tile = 228;
						
						Factory.Add(new Building(FactoryTex.tex, Tiles[5529].Pos));
						Factory[Factory.Count-1].owner = 1;
						Factory[Factory.Count-1].tile = 5529;
						
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[1589].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1589;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[1662].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1662;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[4658].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4658;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[4731].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4731;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[1625].Pos));
						ResPoint[ResPoint.Count - 1].tile = 1625;
						ResPoint.Add(new Building(HydroplantTex.tex, Tiles[4694].Pos));
						ResPoint[ResPoint.Count - 1].tile = 4694;
						
						MediaPlayer.Stop();
						MediaPlayer.Play(Soundtrack[5]);
						break;
						
					}
					break;
			}
			// The cursor count picks the layout. Cursor k is placed 30 pixels right of Factory[k]
			// for even k and 30 pixels left for odd k, so Factory must hold at least as many
			// entries as Cursor. For example, a factory at (142, 480) puts cursor 0 at (172, 480).
			// With no cursors, as when no case matched, nothing moves.
			int minicount = Cursor.Count;
			switch (minicount)
			{
			case 1: 
				Cursor[0].Pos = Factory[0].Pos;
				Cursor[0].Pos.X += 30;
				break;
			case 2: 
				Cursor[0].Pos = Factory[0].Pos;
				Cursor[0].Pos.X += 30;
				Cursor[1].Pos = Factory[1].Pos;
				Cursor[1].Pos.X -= 30;
				break;
			case 3:
				Cursor[0].Pos = Factory[0].Pos;
				Cursor[0].Pos.X += 30;
				Cursor[1].Pos = Factory[1].Pos;
				Cursor[1].Pos.X -= 30;
				Cursor[2].Pos = Factory[2].Pos;
				Cursor[2].Pos.X += 30;
				break;
			case 4:
				Cursor[0].Pos = Factory[0].Pos;
				Cursor[0].Pos.X += 30;
				Cursor[1].Pos = Factory[1].Pos;
				Cursor[1].Pos.X -= 30;
				Cursor[2].Pos = Factory[2].Pos;
				Cursor[2].Pos.X += 30;
				Cursor[3].Pos = Factory[3].Pos;
				Cursor[3].Pos.X -= 30;
				break;
			}
            int charIndex, xIndex, iii;
            
            // Maps with three or four players cap each player at 20 units; maps with two or fewer
            // cap at 35.
            if (Players.Count > 2)
			{
				for (iii=0; iii < Players.Count; iii++)
				{
					Players[iii].unitcap = 20;
				}
			}
			else
			{
				for (iii=0; iii < Players.Count; iii++)
				{
					Players[iii].unitcap = 35;
				}
			}

			
            #region Load Level

			// Only DirectoryNotFoundException is caught and written to the console; other
			// exceptions while reading or parsing the file still propagate out of setlevel.
			try
            {	// Open the file
				StreamReader sr = new StreamReader (s1);			
				// Read the first line of text
				int PrototypeID = 0;

				// The id and position are kept across lines, so a line missing 'X' or 'Y' reuses
				// the previous line's values. The duplicate check below then usually skips it.
				Vector2 PositionLoad = new Vector2();

				string line;
				while ((line = sr.ReadLine()) != null)
				{
					xIndex = 0;
					// Each line has the form idXxYy. For "36X120Y200", 'X' at index 2 gives id 36;
					// at 'Y' (index 6) x is the three characters after 'X', 120, and y is
					// everything after 'Y', 200.
					for (charIndex = 0; charIndex < (line.Length); charIndex++)
					{
						switch (line[charIndex])
						{
						case 'X':
							// When 'X' is at index 0 or 1, the id is read as the first character
							// only.
							if ( charIndex > 1)
							{
								PrototypeID = int.Parse(line.Substring(0, charIndex));
							}
							else
							{
								PrototypeID = int.Parse(line.Substring(0, 1));
							}
							xIndex = charIndex;
							break;
						case 'Y':
							// x is the digits strictly between 'X' and 'Y'; y runs from just after
							// 'Y' to the end of the line.
							PositionLoad.X = int.Parse(line.Substring (xIndex+1, charIndex-(xIndex+1)));
							PositionLoad.Y = int.Parse(line.Substring(charIndex+1, (line.Length-1) - charIndex));
							break;
						}
					}

					// An entry whose texture and position match an objective already present is
					// skipped, so repeated lines and objectives added earlier in this call are not
					// duplicated.
					bool foundClone = false;
					foreach (Building k in Objectives)
					{
						// PrototypeID indexes the Editor palette, so an id outside Editor's range
						// throws.
						if (k.tex== Editor[PrototypeID].tex && k.Pos == PositionLoad)
						{
							foundClone = true;
						}
					}
					if (!foundClone)
					{
						Objectives.Add(new Building(Editor[PrototypeID].tex, PositionLoad));
						// The default rectangle covers the whole texture; ids 36, 40 and 41
						// replace it below.
						Objectives[Objectives.Count - 1].Rect = new Rectangle(0,0,Objectives[Objectives.Count - 1].tex.Width,Objectives[Objectives.Count - 1].tex.Height);


						switch(PrototypeID)
						{
						// Id 36 gets a 48 by 96 rectangle; ids 40 and 41 get 96 by 96 and are
						// flagged as animated.
						case 36:
							Objectives[Objectives.Count - 1].Rect = new Rectangle(0,0,48,96);
							break;
						case 40: 
							Objectives[Objectives.Count - 1].Rect = new Rectangle(0,0,96,96);
							Objectives[Objectives.Count - 1].Has_Anim = true;
							break;
						case 41: 
							Objectives[Objectives.Count - 1].Rect = new Rectangle(0,0,96,96);
							Objectives[Objectives.Count - 1].Has_Anim = true;
							break;
						}
					}

				}
				sr.Close ();
				sr.Dispose ();
			}
			catch(DirectoryNotFoundException e)
			{
				// Display error message
				Console.Write ("\n"+e);
			}
		#endregion


			// EditList gets one plain sprite per objective, including those added by the level
			// cases before the file was read.
			foreach (Building e in Objectives)
			{
				EditList.Add (new SimpleSprite(e.tex, e.Pos));
			}

			// Every factory rectangle is set to 58 by 64 only here, after placement; RecalcBlocks
			// uses Rect to size each factory's blocking box.
			foreach (Building e in Factory)
			{
				e.Rect = new Rectangle(0,0,58,64);
			}

			contentpath = "";
			s1 = "";

			GC.Collect ();
			#endregion
		}
		
		/// <summary>
		/// Recomputes blocked for every tile in s from scratch. Each tile is tested as a 10 by 10
		/// box at its position, so with tiles 8 pixels apart a box reaches 2 pixels into its
		/// neighbours, and an obstacle edge can block tiles on both sides of it. The passes run in
		/// this order: water and the coloured areas, plane crashes, factories, city blocks, then
		/// objectives. Objectives can clear the flag, so a passable objective overrides every
		/// earlier pass, water included.
		/// </summary>
		public void RecalcBlocks(List<SimpleSprite> s, int tnum, List<Sprite> units, Level LEVEL, int tilenum,
		                         List<Building> Factory, List<Building> ResPoint, SimpleSprite RockTex,
		                         SimpleSprite CityTex, SimpleSprite WaterTex,List<SimpleSprite> CityBlocks,
		                         SimpleSprite RespointTex,List<Building> ObjectiveBuldings,List<Player> Players, List<SimpleSprite> Terrain,SimpleSprite PlaneCrash, int singleOrMutli, SimpleSprite TankTreadTex, SimpleSprite FenceA, SimpleSprite FenceA2, SimpleSprite FenceH, SimpleSprite FrozenPond, SimpleSprite Helipad, SimpleSprite Helipad2, SimpleSprite BridgeSideTex, SimpleSprite BridgeTex, SimpleSprite red, SimpleSprite blue, SimpleSprite yellow, SimpleSprite purple, SimpleSprite crater, SimpleSprite GV1, SimpleSprite GV2, SimpleSprite GV3, SimpleSprite GV4, SimpleSprite SV1, SimpleSprite SV2, SimpleSprite SV3, SimpleSprite SV4, SimpleSprite RoadSign, SimpleSprite SNV1, SimpleSprite SNV2, SimpleSprite SNV3, SimpleSprite SNV4, SimpleSprite PlaneTex, SimpleSprite PlaneTex2, SimpleSprite Landing_Strip)

		{
			foreach(SimpleSprite w in s)
			{
				// Each tile starts open, and only the tests below set the flag, so values from a
				// previous call do not survive.
				w.blocked=false;

				if (w.Type == "Water")
				w.blocked = true;
				else
				{
					// A tile at (142, 480) gets a box covering x 142 to 152 and y 480 to 490.
					BB.Min = new Vector3(w.Pos, 0);
					BB.Max = new Vector3(w.Pos.X + 10, w.Pos.Y + 10, 0);
										
					// The blue area is always tested. Red is tested only with at least two players
					// and Single_OR_Multi not 1, purple only with three or more players, and
					// yellow only with four or more. Each area's box is its position plus its
					// texture size.
					AA.Min = new Vector3(blue.Pos, 0);
					AA.Max = new Vector3(blue.Pos.X + blue.tex.Width, blue.Pos.Y + blue.tex.Height, 0);
					if (AA.Intersects(BB))
						w.blocked = true;
					if (Players.Count > 1 && singleOrMutli != 1)
					{
						AA.Min = new Vector3(red.Pos, 0);
						AA.Max = new Vector3(red.Pos.X + red.tex.Width, red.Pos.Y + red.tex.Height, 0);
						if (AA.Intersects(BB))
							w.blocked = true;
					}
					if (Players.Count > 2)
					{
						AA.Min = new Vector3(purple.Pos, 0);
						AA.Max = new Vector3(purple.Pos.X + purple.tex.Width, purple.Pos.Y + purple.tex.Height, 0);
						if (AA.Intersects(BB))
							w.blocked = true;
					}
					if (Players.Count > 3)
					{
						AA.Min = new Vector3(yellow.Pos, 0);
						AA.Max = new Vector3(yellow.Pos.X + yellow.tex.Width, yellow.Pos.Y + yellow.tex.Height, 0);
						if (AA.Intersects(BB))
							w.blocked = true;
					}
				}
			}

			foreach (SimpleSprite TERRAIN in Terrain)
			{
				// Only terrain sprites with the plane-crash texture block tiles; other terrain is
				// ignored here.
				if (TERRAIN.tex == PlaneCrash.tex)
				{
					AA.Min = new Vector3(TERRAIN.Pos, 0);
					AA.Max = new Vector3(TERRAIN.Pos.X + TERRAIN.tex.Width, TERRAIN.Pos.Y + TERRAIN.tex.Height, 0);
					foreach(SimpleSprite w in s)
					{
						BB.Min = new Vector3(w.Pos, 0);
						BB.Max = new Vector3(w.Pos.X + 10, w.Pos.Y + 10, 0);
						if (AA.Intersects(BB))
							w.blocked = true;
					}
				}
			}
			
			foreach (Building b in ResPoint)
			{
				AA.Min = new Vector3(b.Pos, 0);
				AA.Max = new Vector3(b.Pos.X + b.Rect.Width, b.Pos.Y + b.Rect.Height, 0);
				
				foreach(SimpleSprite w in s)
				{
					BB.Min = new Vector3(w.Pos, 0);
					BB.Max = new Vector3(w.Pos.X + 10, w.Pos.Y + 10, 0);
					
					AA.Intersects(BB);
				}
			}
			
			// Factories block every tile that their 58 by 64 rectangle touches.
			foreach (Building b in Factory)
			{
				AA.Min = new Vector3(b.Pos, 0);
				AA.Max = new Vector3(b.Pos.X + b.Rect.Width, b.Pos.Y + b.Rect.Height, 0);
				
				foreach(SimpleSprite w in s)
				{
					BB.Min = new Vector3(w.Pos, 0);
					BB.Max = new Vector3(w.Pos.X + 10, w.Pos.Y + 10, 0);
					
					if (AA.Intersects(BB))
						w.blocked = true;
				}
			}
			
			// City blocks block using their own Rect size.
			foreach (SimpleSprite b in CityBlocks)
			{
				AA.Min = new Vector3(b.Pos, 0);
				AA.Max = new Vector3(b.Pos.X + b.Rect.Width, b.Pos.Y + b.Rect.Height, 0);
				foreach(SimpleSprite w in s)
				{
					BB.Min = new Vector3(w.Pos, 0);
					BB.Max = new Vector3(w.Pos.X + 10, w.Pos.Y + 10, 0);
					if (AA.Intersects(BB))
						w.blocked = true;
				}
			}
			// Objectives are processed last. Those using one of the listed ground-level textures
			// clear blocked under them, which is how a bridge opens water tiles; every other
			// objective blocks. Because a later objective can undo an earlier one, list order
			// matters where objectives overlap.
			foreach (Building b in ObjectiveBuldings)
			{
				if (b.tex == TankTreadTex.tex ||b.tex == crater.tex || b.tex == GV1.tex || b.tex == SV1.tex || b.tex == GV2.tex || b.tex == SV2.tex
				    || b.tex == GV3.tex || b.tex == SV3.tex || b.tex == GV4.tex || b.tex == SV4.tex || b.tex == FrozenPond.tex || b.tex == Helipad.tex
				    || b.tex == Helipad2.tex || b.tex == BridgeTex.tex || b.tex == BridgeSideTex.tex || b.tex == RoadSign.tex || b.tex == SNV1.tex || b.tex == SNV2.tex
				    || b.tex == SNV3.tex || b.tex == SNV4.tex || b.tex == PlaneTex.tex || b.tex == PlaneTex2.tex || b.tex == Landing_Strip.tex)
				{
					AA.Min = new Vector3(b.Pos, 0);
					AA.Max = new Vector3(b.Pos.X + b.Rect.Width, b.Pos.Y + b.Rect.Height, 0);

					// Bridges clear only a trimmed band, dropping 15 pixels from the top and 10
					// from the bottom; a 64-high bridge at y 100 opens only y 115 to 154.
					if (b.tex == BridgeTex.tex || b.tex == BridgeSideTex.tex)
					{
						AA.Min = new Vector3(b.Pos.X, b.Pos.Y+15, 0);
						AA.Max = new Vector3(b.Pos.X + b.Rect.Width, b.Pos.Y + b.Rect.Height-10, 0);
					}
					foreach(SimpleSprite w in s)
					{
						BB.Min = new Vector3(w.Pos, 0);
						BB.Max = new Vector3(w.Pos.X + 10, w.Pos.Y + 10, 0);
						if (AA.Intersects(BB))
							w.blocked = false;
					}					
				}
				else
				{	
					// Any other objective blocks every tile its rectangle touches, using the Rect
					// assigned when it was loaded.
					AA.Min = new Vector3(b.Pos, 0);
					AA.Max = new Vector3(b.Pos.X + b.Rect.Width, b.Pos.Y + b.Rect.Height, 0);
					foreach(SimpleSprite w in s)
					{
						BB.Min = new Vector3(w.Pos, 0);
						BB.Max = new Vector3(w.Pos.X + 10, w.Pos.Y + 10, 0);
						if (AA.Intersects(BB))
							w.blocked = true;
					}
				}
			}
		}
	}
}
