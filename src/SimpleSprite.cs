/*
 * Holds a map sprite and steps its source rectangle each frame. Anim animates 48x48 four-frame
 * sheets for land tiles and slides an 8x8 window over water, reading counters on the sprite passed
 * in. AnimCars drives a car back and forth along X while cycling its frames and rows.
 */
using System.Collections.Generic;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Neon
{
    public class SimpleSprite
    {
        public bool alive;
        public Vector2 Pos;
        public Texture2D tex;
        public int anim;
        public int tile;
        public bool blocked;
        public bool sideways;
        public float rot;
        public bool Checked;

        /// <summary>
        /// 8x8 matches the water window that Anim sets.
        /// </summary>
        public Rectangle Rect = new Rectangle(0, 0, 8, 8);
        public int speed = 1;
        public int parent = -1;


        public String Type = "";
        public SimpleSprite(Texture2D loadedTexture, Vector2 a) // for terrain
        {
            tex = loadedTexture;
            Pos = a;
        }

        public SimpleSprite(String type, Vector2 a)
        {
            Type = type;
            Pos = a;
        }
        /// <summary>
        /// Non-water sheets animate only when wider than 48. a.anim is the counter advanced and
        /// reset after 12, while the frame thresholds read this sprite's anim.
        /// </summary>
        public void Anim(SimpleSprite a, SimpleSprite water)
        {
            if (a.tex != water.tex)
            {
                if (anim == 0)
                {
                    Rect.X = 0;
                    Rect.Y = 0;
                    Rect.Width = 48;
                    Rect.Height = 48;
                }
                if (a.tex.Width > 48)
                {
                    a.anim++;
                    if (anim > 3)
                    {
                        Rect.X = 48;
                        Rect.Y = 0;
                        Rect.Width = 48;
                        Rect.Height = 48;
                    }
                    if (anim > 6)
                    {
                        Rect.X = 48 + 48;
                        Rect.Y = 0;
                        Rect.Width = 48;
                        Rect.Height = 48;
                    }
                    if (anim > 9)
                    {
                        Rect.X = 48 + 48 + 48;
                        Rect.Y = 0;
                        Rect.Width = 48;
                        Rect.Height = 48;
                    }
                    if (a.anim > 12)
                    {
                        a.anim = 0;

                    }
                }
            }
            else
            {
                if (!sideways)
                {
                    a.anim--;
                    Rect.X = 0;
                    // The window moves one pixel every 4 ticks. Integer division keeps Y in 0 to
                    // 4, since -1 / 4 is 0 just before the reset to 16.
                    Rect.Y = a.anim / 4;
                    Rect.Width = 8;
                    Rect.Height = 8;
                    if (a.anim < 0)
                    {
                        a.anim = 16;
                    }
                }
                else
                {
                    a.anim++;
                    // Sideways water runs X from 0 to 4 the same way, with 17 / 4 giving 4 before
                    // the reset.
                    Rect.X = a.anim / 4;
                    Rect.Y = 0;
                    Rect.Width = 8;
                    Rect.Height = 8;
                    if (a.anim > 16)
                    {
                        a.anim = 0;
                    }
                }

            }
        }

        /// <summary>
        /// Frames are 12x7, six of them along X up to 60. A frame steps when anim exceeds 6, so
        /// every 7 ticks after a reset.
        /// </summary>
        public void AnimCars(SimpleSprite a, List<Sprite> units, List<SimpleSprite> Explosions, SimpleSprite ExplosionTex)
        {
            a.Rect.Width = 12;
            a.Rect.Height = 7;
            if (a.anim > 6)
            {
                a.Rect.X += 12;
                if (a.Rect.X > 60)
                {
                    a.Rect.X = 0;
                }
                a.anim = 0;
            }
            a.anim++;
            // Left of 0 the car is sent right at speed 1 and moves to the next of four rows at Y
            // 0, 7, 14 and 21.
            if (a.Pos.X < 0)
            {
                a.speed = 1;
                a.Rect.Y += 7;
                if (a.Rect.Y > 21)
                {
                    a.Rect.Y = 0;
                }
            }
            // Past 800, speed drops by one each tick, going 1 to 0 to -1 and turning the car back,
            // and the row advances on each of those ticks.
            if (a.Pos.X > 800)
            {
                a.speed--;
                a.Rect.Y += 7;
                if (a.Rect.Y > 21)
                {
                    a.Rect.Y = 0;
                }
            }
            a.Pos.X += a.speed;
        }
    }
}
