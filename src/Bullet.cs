/*
 * Runs one frame of combat and bullet flight. MPFire walks every unit, advances its cooldown and
 * lets each ready, living unit fire at most one pooled bullet at the first target found. It tries
 * enemy buildings in BASE first, then living enemy units, then plane objectives in single-player
 * level 4. Damage comes off the target's health at the moment of firing, so the bullet's flight
 * only carries it toward Target. A closing loop moves every live bullet and returns finished ones
 * to the pool through ResetBullet. The reused spheres, RAND and the growing Sound list are shared
 * by all units in a call.
 */
using System.Collections.Generic;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Neon
{
    /// <summary>
    /// A pooled projectile: alive marks it in flight, and MPFire claims only bullets whose alive is
    /// false. The instance MPFire runs on acts as the controller: its RAND, spheres, move_Speed and
    /// FirstContact are used, while the list b holds the projectiles.
    /// </summary>
    public class Bullet
    {
        public Vector2 Pos;
        /// <summary>
        /// Defaults to false, so a newly built bullet is free for the pool at once.
        /// </summary>
        public bool alive;
        public int owner = 5;
        public Texture2D tex;
        public Rectangle Rect;
        public Vector2 Target;
        public int time = 0;
        public float WeaponSpeed = 1.0f;
        /// <summary>
        /// Used both as the fraction of the remaining distance covered per flight step and as the
        /// progress added per step. The flight loop applies the calling instance's value to every
        /// bullet.
        /// </summary>
        private float move_Speed = 0.1f;
        /// <summary>
        /// Accumulated flight progress. Once it reaches 1.0, the next step resets the bullet.
        /// </summary>
        private float move_progress;
        public int strength = 0;
        public float rotation;
        /// <summary>
        /// Draw scale. MPFire sets it to 3 for types 3 and 4.
        /// </summary>
        public int scale = 2;
        public Color COLOR = Color.Black;
        public int type;
        private Color TRACE = Color.Red;
        /// <summary>
        /// Set at firing to shooter position minus target position, times WeaponSpeed, so it points
        /// from the target back to the shooter.
        /// </summary>
        public Vector2 Traj;
        /// <summary>
        /// Becomes true on the controlling instance whenever any unit fires at another unit.
        /// </summary>
        public bool FirstContact = false;
        Random RAND = new Random();
        bool isblocked;
        /// <summary>
        /// rangeSphere is the shooter's reach and targ each candidate target in turn. Both are
        /// overwritten for every unit and candidate, with only X, Y and Radius written.
        /// </summary>
        BoundingSphere rangeSphere = new BoundingSphere();
        BoundingSphere targ = new BoundingSphere();
        BoundingBox terrain = new BoundingBox();
        Ray raycast = new Ray();

        /// <summary>
        /// Sets only the texture and start position; alive stays false until MPFire claims the
        /// bullet.
        /// </summary>
        public Bullet(Texture2D loadedTexture, Vector2 a)
        {
            tex = loadedTexture;
            Pos = a;
        }

        /// <summary>
        /// Starts at the origin with no texture.
        /// </summary>
        public Bullet()
        {
            Pos = Vector2.Zero;
        }

        /// <summary>
        /// Returns a bullet to the pool. alive false lets MPFire's search pick it again, and
        /// move_progress 0 gives the next flight a full run. The bullet is also moved to (-100,
        /// -100).
        /// </summary>
        public void ResetBullet()
        {
            rotation = 0;
            move_progress = 0;
            Pos.X = -100;
            Pos.Y = -100;
            alive = false;
        }
        /// <summary>
        /// me holds the units of every faction; it is the list of shooters and, in the second
        /// search, the list of targets. b is the bullet pool. If every bullet is alive, no shot can
        /// be fired, and the unit ends its attempt with firing false.
        /// </summary>
        public void MPFire(List<Sprite> me, List<Bullet> b, Bullet B, List<Building> BASE, List<SoundEffect> Sound, SoundEffect Inf, SoundEffect HInf, SoundEffect Tank, SoundEffect Art,
        List<SimpleSprite> Explosions, SimpleSprite explosionTex, SoundEffect explosion, SimpleSprite ART_EXP_TEX, SimpleSprite TANK_EXP_TEX, SimpleSprite INF_EXP_TEX,
        SimpleSprite HINF_EXP_TEX, bool TestMode, List<Building> Objectives, SimpleSprite Plane, SimpleSprite Plane2, SoundEffect HInf2, SoundEffect Inf2, SoundEffect Inf3, bool singleplayer, int level, List<Building> ObjectiveBuildings)
        {
            foreach (Sprite M in me)
            {
                // cooldown grows every frame, even for dead units, and a shot needs it to exceed
                // firingspeed. Example: with firingspeed 10, cooldown restarts at 0 and reaches 11
                // on the eleventh frame, so there is one attempt every 11 frames.
                M.cooldown++;
                if (M.alive)
                {
                    if (M.cooldown > M.firingspeed)
                    {
                        // && binds tighter than ||, so every type other than 4 passes, and type 4
                        // passes only while its TargetTile equals its tile.
                        if (M.type != 4 || M.type == 4 && M.TargetTile == M.tile)
                        {
                            // The cooldown restarts before any target is sought, so a unit that
                            // finds nothing still waits a full interval before its next attempt.
                            M.cooldown = 0;
                            M.reload = false;

                            rangeSphere.Center.X = M.Pos.X;
                            rangeSphere.Center.Y = M.Pos.Y;
                            // Target spheres get radius 50, so a target counts when its centre is
                            // within range plus 50. Example: range 100 reaches targets 150 away.
                            rangeSphere.Radius = M.range;

                            bool shooting = false;
                            foreach (Building B1 in BASE)
                            {
                                targ.Center.X = B1.Pos.X;
                                targ.Center.Y = B1.Pos.Y;
                                targ.Radius = 50;
                                // A building qualifies while its owner differs from the shooter's
                                // faction and its health is 0 or more, so a building at exactly 0
                                // is still attacked.
                                if (B1.owner != M.faction && B1.health >= 0 && rangeSphere.Intersects(targ))
                                {
                                    // shooting turns true after the first shot, so later buildings
                                    // in BASE are passed over for the rest of this unit's attempt.
                                    if (!shooting)
                                    {
                                        if (singleplayer)
                                        {
                                            // In single player, a faction 1 unit that finds a
                                            // target halts: TargetTile becomes its current tile,
                                            // its path is cleared and task is set to 0.
                                            if (M.faction == 1)
                                            {
                                                M.TargetTile = M.tile;
                                                M.Path.Clear();
                                                M.task = 0;
                                            }
                                        }
                                        // Takes the first bullet whose alive is false. The break
                                        // after firing ends the search, so exactly one bullet is
                                        // used per shot.
                                        for (int i = 0; i < b.Count; i++)
                                        {
                                            if (!b[i].alive)
                                            {
                                                b[i].alive = true;
                                                b[i].Pos = M.Pos;
                                                // Aims at the centre of the building's Rect using
                                                // integer halves. Example: a 23x20 Rect adds 11 and
                                                // 10 to Pos.
                                                b[i].Target.X = B1.Pos.X + B1.Rect.Width / 2;
                                                b[i].Target.Y = B1.Pos.Y + B1.Rect.Height / 2;
                                                b[i].rotation = 360 + (float)Math.Atan2(b[i].Target.Y - b[i].Pos.Y, b[i].Target.X - b[i].Pos.X);
                                                M.Gunrotation = b[i].rotation;
                                                M.Gunrotation = 360 + (float)Math.Atan2(B1.Pos.Y - M.Pos.Y, B1.Pos.X - M.Pos.X);

                                                M.firing = true;
                                                // Against buildings: type 1 gets strength 1 and
                                                // speed .2, type 2 strength 4 and speed .3, type 3
                                                // strength 8 and speed .3, and type 4 strength 8 and
                                                // speed .6. Types 3 and 4 also get scale 3.
                                                // WeaponSpeed only scales Traj here; flight speed
                                                // comes from move_Speed.
                                                switch (M.type)
                                                {
                                                    case 1:
                                                        b[i].strength = 1;
                                                        b[i].WeaponSpeed = .2f;
                                                        b[i].owner = M.faction;
                                                        b[i].type = M.type;
                                                        // RAND.Next(3) returns 0, 1 or 2, choosing one of
                                                        // the three sounds.
                                                        int RND = RAND.Next(3);
                                                        switch (RND)
                                                        {
                                                            case 0:
                                                                Sound.Add(Inf);
                                                                break;
                                                            case 1:
                                                                Sound.Add(Inf2);
                                                                break;
                                                            case 2:
                                                                Sound.Add(Inf3);
                                                                break;
                                                        }
                                                        // Every shot appends its sound to Sound and plays
                                                        // the last entry, so Sound grows by one per shot.
                                                        // The pitch argument of 1.0 raises the sound one
                                                        // octave.
                                                        Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);
                                                        break;
                                                    case 2:
                                                        b[i].strength = 4;
                                                        b[i].WeaponSpeed = .3f;
                                                        b[i].owner = M.faction;
                                                        b[i].type = M.type;
                                                        // Next(2) returns 0 or 1, so each of the two sounds
                                                        // is picked about half the time.
                                                        if (RAND.Next(2) > 0)
                                                        {
                                                            Sound.Add(HInf);
                                                        }
                                                        else
                                                        {
                                                            Sound.Add(HInf2);
                                                        }
                                                        Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);

                                                        break;
                                                    case 3:
                                                        b[i].strength = 8;
                                                        b[i].WeaponSpeed = .3f;
                                                        b[i].owner = M.faction;
                                                        b[i].type = M.type;
                                                        b[i].scale = 3;
                                                        Sound.Add(Tank);
                                                        Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);
                                                        break;
                                                    case 4:
                                                        b[i].strength = 8;
                                                        b[i].WeaponSpeed = .6f;
                                                        b[i].owner = M.faction;
                                                        b[i].type = M.type;
                                                        b[i].scale = 3;
                                                        Sound.Add(Art);
                                                        Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);
                                                        break;
                                                }
                                                shooting = true;
                                                // Damage lands now, not when the bullet arrives.
                                                // Example: a building at 500 health drops to 4 after
                                                // 62 type 3 shots and to -4 on the 63rd, after which
                                                // it no longer qualifies as a target.
                                                B1.health -= b[i].strength;
                                                // Example: a shooter at (100, 0) firing a type 1
                                                // bullet at a building at (0, 0) gets Traj (20, 0).
                                                b[i].Traj = (b[i].Pos - B1.Pos) * b[i].WeaponSpeed;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // Units are searched only when no building was shot.
                            if (!shooting)
                            {
                                foreach (Sprite S in me)
                                {
                                    // The shooter itself and its allies fail this faction test.
                                    if (S.faction != M.faction)
                                    {
                                        if (S.alive)
                                        {
                                            // Units are tested with the same radius 50 as bases
                                            // and objectives.
                                            targ.Center.X = S.Pos.X;
                                            targ.Center.Y = S.Pos.Y;
                                            targ.Radius = 50;
                                            if (rangeSphere.Intersects(targ))
                                            {
                                                if (!shooting)
                                                {
                                                    if (singleplayer)
                                                    {
                                                        // The same single-player halt as in the building
                                                        // branch.
                                                        if (M.faction == 1)
                                                        {
                                                            M.TargetTile = M.tile;
                                                            M.Path.Clear();
                                                            M.task = 0;
                                                        }
                                                    }
                                                    for (int i = 0; i < b.Count; i++)
                                                    {
                                                        if (!b[i].alive)
                                                        {
                                                            b[i].alive = true;
                                                            b[i].Pos = M.Pos;
                                                            // Units are aimed at their Pos directly, with no
                                                            // centre offset.
                                                            b[i].Target = S.Pos;
                                                            M.firing = true;
                                                            // FirstContact is written on the instance MPFire
                                                            // runs on, not on b[i].
                                                            FirstContact = true;
                                                            b[i].rotation = 360 + (float)Math.Atan2(b[i].Target.Y - b[i].Pos.Y, b[i].Target.X - b[i].Pos.X);
                                                            M.Gunrotation = b[i].rotation;

                                                            // The table against units differs from the building
                                                            // branch: type 2 has strength 1, and type 4 has
                                                            // strength 10 with speed .3.
                                                            switch (M.type)
                                                            {
                                                                case 1:
                                                                    b[i].strength = 1;
                                                                    b[i].WeaponSpeed = .2f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    int RND = RAND.Next(3);
                                                                    switch (RND)
                                                                    {
                                                                        case 0:
                                                                            Sound.Add(Inf);
                                                                            break;
                                                                        case 1:
                                                                            Sound.Add(Inf2);
                                                                            break;
                                                                        case 2:
                                                                            Sound.Add(Inf3);
                                                                            break;
                                                                    }
                                                                    Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);
                                                                    break;
                                                                case 2:
                                                                    b[i].strength = 1;
                                                                    b[i].WeaponSpeed = .3f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    if (RAND.Next(2) > 0)
                                                                    {
                                                                        Sound.Add(HInf);
                                                                    }
                                                                    else
                                                                    {
                                                                        Sound.Add(HInf2);
                                                                    }
                                                                    Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);
                                                                    break;
                                                                case 3:
                                                                    b[i].strength = 8;
                                                                    b[i].WeaponSpeed = .3f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    b[i].scale = 3;
                                                                    Sound.Add(Tank);
                                                                    Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);
                                                                    break;
                                                                case 4:
                                                                    b[i].strength = 10;
                                                                    b[i].WeaponSpeed = .3f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    b[i].scale = 3;
                                                                    Sound.Add(Art);
                                                                    Sound[Sound.Count - 1].Play(.5f, 1.0f, 0.0f);
                                                                    break;
                                                            }
                                                            shooting = true;

                                                            // Only vulnerable targets take damage, and type 1
                                                            // bullets never hurt type 3 units. Otherwise the
                                                            // damage is as follows. Type 2 on type 3 deals 16
                                                            // times strength, which is 16. Type 3 on other types
                                                            // deals double, 16. Type 3 on type 3 deals half by
                                                            // integer division, 4. Type 4 on other types deals
                                                            // double, 20. Every other pair deals plain strength,
                                                            // such as 10 for type 4 on type 3 or 1 for type 1 on
                                                            // type 2.
                                                            if (S.vunerable)
                                                            {
                                                                if (!(S.type == 3 && b[i].type == 1))
                                                                {
                                                                    if (S.type == 3 && b[i].type == 2)
                                                                    {
                                                                        S.health -= b[i].strength * 16;
                                                                    }
                                                                    else if (b[i].type == 3 && S.type != 3)
                                                                    {
                                                                        S.health -= b[i].strength * 2;
                                                                    }
                                                                    else if (b[i].type == 3 && S.type == 3)
                                                                    {

                                                                        // Integer division: 8 / 2 is 4, and an odd strength
                                                                        // would drop its remainder.
                                                                        S.health -= b[i].strength / 2;
                                                                    }
                                                                    else if (b[i].type == 4 && S.type != 3)
                                                                    {
                                                                        S.health -= b[i].strength * 2;
                                                                    }
                                                                    else
                                                                    {
                                                                        S.health -= b[i].strength;
                                                                    }


                                                                }
                                                            }

                                                            // Again points from the target unit back to the
                                                            // shooter, scaled by WeaponSpeed.
                                                            b[i].Traj = (b[i].Pos - S.Pos) * b[i].WeaponSpeed;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Objectives are tried only on level 4 in single player, and only when
                            // no building or unit was shot.
                            if (!shooting && level == 4)
                            {
                                if (singleplayer)
                                {
                                    foreach (Building O in Objectives)
                                    {
                                        // Only objectives drawn with one of the two plane textures
                                        // are considered.
                                        if (O.tex == Plane.tex || O.tex == Plane2.tex)
                                        {
                                            if (level == 4)
                                            {
                                                // A faction 1 unit leaves the whole objective loop
                                                // at the first plane it meets, so it never fires at
                                                // objectives.
                                                if (M.faction == 1)
                                                {
                                                    break;
                                                }
                                            }
                                            // The aim point is the centre of the whole texture
                                            // rather than of Rect.
                                            targ.Center.X = O.Pos.X + O.tex.Width / 2;
                                            targ.Center.Y = O.Pos.Y + O.tex.Height / 2;
                                            targ.Radius = 50;
                                            if (O.health >= 0 && rangeSphere.Intersects(targ))
                                            {

                                                if (!shooting)
                                                {
                                                    // The same pool search as above: the first free
                                                    // bullet is taken and the break ends the search.
                                                    for (int i = 0; i < b.Count; i++)
                                                    {
                                                        if (!b[i].alive)
                                                        {
                                                            b[i].alive = true;
                                                            b[i].Pos = M.Pos;
                                                            b[i].Target.X = O.Pos.X + O.tex.Width / 2; ;
                                                            b[i].Target.Y = O.Pos.Y + O.tex.Height / 2;
                                                            b[i].rotation = 360 + (float)Math.Atan2(b[i].Target.Y - b[i].Pos.Y, b[i].Target.X - b[i].Pos.X);
                                                            M.Gunrotation = b[i].rotation;

                                                            M.firing = true;
                                                            // Uses the same strength, speed and scale table as
                                                            // the building branch.
                                                            switch (M.type)
                                                            {
                                                                case 1:
                                                                    b[i].strength = 1;
                                                                    b[i].WeaponSpeed = .2f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    int RND = RAND.Next(3);
                                                                    switch (RND)
                                                                    {
                                                                        case 0:
                                                                            // These sounds play directly at pitch 0 and are not
                                                                            // added to Sound.
                                                                            Inf.Play(.5f, 0.0f, 0.0f);
                                                                            break;
                                                                        case 1:
                                                                            Inf2.Play(.5f, 0.0f, 0.0f);
                                                                            break;
                                                                        case 2:
                                                                            Inf3.Play(.5f, 0.0f, 0.0f);
                                                                            break;
                                                                    }

                                                                    break;
                                                                case 2:
                                                                    b[i].strength = 4;
                                                                    b[i].WeaponSpeed = .3f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    if (RAND.Next(2) > 0)
                                                                    {
                                                                        HInf.Play(.5f, 0.0f, 0.0f);
                                                                    }
                                                                    else
                                                                    {
                                                                        HInf2.Play(.5f, 0.0f, 0.0f);
                                                                    }
                                                                    break;
                                                                case 3:
                                                                    b[i].strength = 8;
                                                                    b[i].WeaponSpeed = .3f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    b[i].scale = 3;
                                                                    Tank.Play(.5f, 0.0f, 0.0f);
                                                                    break;
                                                                case 4:
                                                                    b[i].strength = 8;
                                                                    b[i].WeaponSpeed = .6f;
                                                                    b[i].owner = M.faction;
                                                                    b[i].type = M.type;
                                                                    b[i].scale = 3;
                                                                    Art.Play(.5f, 0.0f, 0.0f);
                                                                    break;
                                                            }
                                                            shooting = true;
                                                            // Objective damage is plain strength, for example 8
                                                            // per type 3 shot.
                                                            O.health -= b[i].strength;

                                                            b[i].Traj = (b[i].Pos - O.Pos) * b[i].WeaponSpeed;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // A ready unit that fired nothing resets its gun rotation and firing
                            // flag. A unit still cooling down keeps whatever state it had.
                            if (!shooting)
                            {
                                M.Gunrotation = 0;
                                M.firing = false;
                            }
                        }
                    }
                }
            }



            //BULLETS
            for (int i = 0; i < b.Count; i++)
            {
                // Bullet flight. Each alive bullet moves 10% of its remaining distance per step,
                // so 100 px becomes 90, then 81. Each bullet counts its own move_progress and is
                // reset after about 11 steps of its own flight.
                if (b[i].alive)
                {
                    // The check comes before the move, so a bullet whose progress reaches 1.0 is
                    // reset on its next step instead of moving again.
                    if (b[i].move_progress >= 1.0f)
                    {
                        b[i].ResetBullet();
                    }
                    else
                    {
                        // move_Speed is read from the calling instance, so every bullet advances
                        // by the same fraction.
                        b[i].move_progress += move_Speed;
                        b[i].Pos = b[i].Pos + (b[i].Target - b[i].Pos) * move_Speed;
                    }
                }
            }
        }
    }
}
