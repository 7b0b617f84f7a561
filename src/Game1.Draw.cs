/*
 * Renders each frame in one of two modes chosen by the menu flag: the menu screen, or the running
 * game with its buildings, units, map and stats. Each mode is handed to DrawingEngine together
 * with the shared camera, whose zoom is set for that mode first. A fade is drawn after either
 * mode, and the base Draw runs last.
 */
namespace Neon
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        protected override void Draw(GameTime gameTime)
        {
            if (menu == true)
            {
                // Zoom is written on every frame, so whichever mode is active sets the camera's
                // values; the menu uses 1.45 by 1.2, a little less than gameplay's 1.57 by 1.28.
                cam._xzoom = 1.45f;
                cam._yzoom = 1.2f;
                //menu
                 DrawingEngine.DrawMenu(graphics.GraphicsDevice, spriteBatch, Menu, Text, LEVEL, splash, Single_OR_Multi, level, page, CharacterCreation, Hairtex, BeardTex, FaceTex, BodyTex, player, redtex, bluetex, yellowtex, purpletex, false, 0, TutScreen, AIRandomList,false,Players,MenuArrow,cam,P1,P2,P3,P4,P1_is_P4,Playerindexinorder);
            }
            else
            {
                cam._xzoom = 1.57f;
                cam._yzoom = 1.28f;
                // Pins the four colour textures to the screen corners every frame: blue
                // bottom-left, red bottom-right, purple top-left and yellow top-right, with Y
                // growing downward.
                bluetex.Pos.X = 30;
                bluetex.Pos.Y = 486;
                redtex.Pos.X = 700;
                redtex.Pos.Y = 486;
                purpletex.Pos.X = 30;
                purpletex.Pos.Y = 24;
                yellowtex.Pos.X = 700;
                yellowtex.Pos.Y = 24;
                //core game
                BUILDING.Anim(CityBlocks,ResPoint, Factory,HydroPlantTex,ChestTex,LumberTex,FloodCenterTex,CoalTex);
            
                //--DRAW--//
                DrawingEngine.DRAW(graphics.GraphicsDevice, spriteBatch, Tiles, units, Factory, Bullets, ResPoint, Text, player, gameTime, Terrain, paused, Text, OBJECTIVE, Explosions, ObjectiveBuildings, Cursor, Single_OR_Multi, Players, WaterTex, volume,TreeTex,clearmenu,Single_OR_Multi,distancetimer, LEVEL.levelnumber, Indicator,ArtillaryexplosionTex, TankexplosionTex, InfrantryexplosionTex, HInfrantryexplosionTex, CityBlocks, Cars,explosionTex,PlaneExplosions, FlagTex, ResPointTex,TurretTex, TurretBaseTex, LaserCannonTex,GasStationTex, LaserTex, LaserTex2,LaserTex3, FACE,BridgeTex,BridgeSideTex,Hairtex,BeardTex,FaceTex,BodyTex,player,redtex,bluetex,yellowtex,purpletex,EDITMODE,Editor,Edit_Index,new Vector2(mouse.X,mouse.Y), EditList,cam,false, AIRandomList, WinLose,Base_Damage,Cash_1,Cash_2,Cash_3,Cash_4,Cash_5,Infantry_Select,HInfantry_Select,Tank_Select,Art_Select,LaserCanonStand,BULLET,InfrantryTex,InfGunTex,HeavyInfTex,HinfGunTex,ArtillaryTex,ArtGunTex,TankTex,TankGunTex,GrassTex,SnowTex,DesertTex,RoadTex,RockTex,WaterTex,SandVergeV,OBJECTIVE.Stats,Menu,P1_Circle,P2_Circle,P3_Circle,P4_Circle,PlaneTex,PlaneTex2,pauseoption,border,border2,Airsupportlogo,bar,barline,AirSupportText);

                // DrawStats is passed Players[1], the second entry, so it needs two players.
                if (Players.Count > 1) 
                { 
                    DrawingEngine.DrawStats(graphics.GraphicsDevice, spriteBatch,Text,OBJECTIVE.wingame,player,Players[1],Single_OR_Multi,Factory,OBJECTIVE,Menu,level);
                }
            }
            // Drawn after both branches, so the fade sits on top of whichever screen was rendered.
            DrawingEngine.Fading(graphics.GraphicsDevice, spriteBatch,Menu,LaptopMode);
            // Called last, so the base Game can draw any registered drawable components.
            base.Draw(gameTime);
        }
    }
}
