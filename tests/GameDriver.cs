using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Neon;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the real Game1, as Program does, on one thread kept for every game of the test run (the
/// display needs DISPLAY, e.g. Xvfb). A script steers it from a component: it yields a Keys to tap
/// that key through SDL's own event queue, an int to wait that many frames, or a Func&lt;bool&gt; to
/// wait until it holds; Snap keeps the mean colour of the next frame drawn in LastFrame.
/// </summary>
static class GameDriver
{
    [DllImport("libSDL2-2.0.so.0")]
    static extern int SDL_PushEvent(byte[] ev);

    public static readonly object Snap = new object();
    public static Vector3 LastFrame;

    [DllImport("libSDL2-2.0.so.0")]
    static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
    [DllImport("libSDL2-2.0.so.0")]
    static extern IntPtr SDL_JoystickOpen(int deviceIndex);
    [DllImport("libSDL2-2.0.so.0")]
    static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

    /// <summary>
    /// Attaches an SDL virtual game controller (SDL's stand-in for a pad, no game code involved),
    /// which MonoGame's GamePad reports as the next free player's pad. Axes: 0/1 left stick
    /// (y down), 4/5 left/right trigger.
    /// </summary>
    public static IntPtr AttachPad()
    {
        int index = SDL_JoystickAttachVirtual(1, 6, 15, 0);
        IntPtr pad = SDL_JoystickOpen(index);
        if (index < 0 || pad == IntPtr.Zero) { throw new InvalidOperationException("no SDL virtual joystick"); }
        return pad;
    }

    [DllImport("libSDL2-2.0.so.0")]
    static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

    public static void Button(IntPtr pad, int button, bool down)
    {
        SDL_JoystickSetVirtualButton(pad, button, (byte)(down ? 1 : 0));
    }

    public static void Axis(IntPtr pad, int axis, short value)
    {
        SDL_JoystickSetVirtualAxis(pad, axis, value);
    }

    static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

    static GameDriver()
    {
        var thread = new Thread(() => { foreach (var job in Work.GetConsumingEnumerable()) job(); });
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>Runs the script; trial false buys the full game for this run only.</summary>
    public static void Run(Func<Game1, IEnumerable<object>> script, bool trial = true)
    {
        Exception error = null;
        var done = new ManualResetEventSlim();
        Guide.IsTrialMode = trial;
        Work.Add(() =>
        {
            try
            {
                using (Game1 game = new Game1())
                {
                    var feeder = new Feeder(game, script(game));
                    game.Components.Add(feeder);
                    game.Run();
                    error = feeder.Error ?? (feeder.Finished ? null : new Exception("the game stopped before its script ended"));
                }
                // A disposed GraphicsDevice leaves its GL context for the next device to delete,
                // after SDL has already closed that context's display: forget it instead.
                ((IList)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            }
            catch (Exception e) { error = e; }
            done.Set();
        });
        done.Wait();
        Guide.IsTrialMode = true;
        if (error != null) { throw new Exception("game script failed: " + error.Message, error); }
    }

    public static T Get<T>(object o, string field)
    {
        return (T)Field(o, field).GetValue(o);
    }

    public static void Set(object o, string field, object value)
    {
        Field(o, field).SetValue(o, value);
    }

    static FieldInfo Field(object o, string field)
    {
        return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    public static void Push(Keys key, bool down)
    {
        int sym, scan;
        if (key >= Keys.A && key <= Keys.Z) { sym = 'a' + (key - Keys.A); scan = 4 + (key - Keys.A); }
        else if (key >= Keys.NumPad1 && key <= Keys.NumPad9) { sym = 0x40000059 + (key - Keys.NumPad1); scan = 89 + (key - Keys.NumPad1); }
        else
        {
            switch (key)
            {
                case Keys.Space: sym = 32; scan = 44; break;
                case Keys.Enter: sym = 13; scan = 40; break;
                case Keys.Back: sym = 8; scan = 42; break;
                case Keys.Right: sym = 0x4000004F; scan = 79; break;
                case Keys.Left: sym = 0x40000050; scan = 80; break;
                case Keys.Down: sym = 0x40000051; scan = 81; break;
                case Keys.Up: sym = 0x40000052; scan = 82; break;
                default: throw new ArgumentException("no SDL key for " + key);
            }
        }
        var ev = new byte[56];
        BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(ev, 0);
        ev[12] = (byte)(down ? 1 : 0);
        BitConverter.GetBytes(scan).CopyTo(ev, 16);
        BitConverter.GetBytes(sym).CopyTo(ev, 20);
        if (SDL_PushEvent(ev) < 0) { throw new InvalidOperationException("SDL_PushEvent failed"); }
    }

    class Feeder : DrawableGameComponent
    {
        bool snap;
        readonly IEnumerator<object> steps;
        int wait;
        Keys? held;
        Func<bool> until;
        readonly Stopwatch clock = new Stopwatch();
        public Exception Error;
        public bool Finished;

        public Feeder(Game game, IEnumerable<object> script) : base(game)
        {
            steps = script.GetEnumerator();
        }

        public override void Update(GameTime gameTime)
        {
            if (Finished || Error != null) { return; }
            try
            {
                if (wait > 0) { wait--; return; }
                if (held.HasValue) { Push(held.Value, false); held = null; wait = 2; return; }
                if (until != null)
                {
                    if (!until())
                    {
                        if (clock.Elapsed > TimeSpan.FromSeconds(90)) { throw new TimeoutException("condition not met in 90 s"); }
                        return;
                    }
                    until = null;
                }
                if (!steps.MoveNext()) { Finished = true; Game.Exit(); return; }
                switch (steps.Current)
                {
                    case Keys key: Push(key, true); held = key; wait = 2; break;
                    case int frames: wait = frames; break;
                    case Func<bool> condition: until = condition; clock.Restart(); break;
                    default: if (steps.Current == Snap) { snap = true; wait = 1; } break;
                }
            }
            catch (Exception e) { Error = e; Game.Exit(); }
        }

        public override void Draw(GameTime gameTime)
        {
            if (!snap) { return; }
            snap = false;
            var pixels = new Color[GraphicsDevice.PresentationParameters.BackBufferWidth * GraphicsDevice.PresentationParameters.BackBufferHeight];
            GraphicsDevice.GetBackBufferData(pixels);
            Vector3 sum = Vector3.Zero;
            foreach (Color c in pixels) { sum += c.ToVector3(); }
            LastFrame = sum / pixels.Length;
        }
    }
}
