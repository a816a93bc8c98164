using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SeaBattle;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Game1 as Program makes it, stepped as the platform's own loop steps it: its SDL events, then one
/// frame. Keys reach it through MonoGame's keyboard state, mouse buttons through the X server; it
/// keeps the pixels of the last frame drawn.
/// </summary>
public class Play : Game1
{
    public const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
    public readonly Color[] Pixels = new Color[1024 * 768];
    readonly object platform;
    readonly MethodInfo pumpEvents;

    /// <param name="splash">Show the start splash as a new program does; otherwise start past it.</param>
    public Play(bool splash = false)
    {
        typeof(Game1).GetField("screenStatus", Hidden).SetValue(null, splash ? "start" : "run");
        ReopenSound();
        IsFixedTimeStep = false;
        InactiveSleepTime = TimeSpan.Zero;
        platform = typeof(Game).GetField("Platform", Hidden).GetValue(this);
        pumpEvents = platform.GetType().GetMethod("SdlRunLoop", Hidden);
        Frames(2);  // the first frame is drawn before the window takes its size
    }

    /// <summary>MonoGame closes the sound device with a disposed game and never opens it again.</summary>
    public static void ReopenSound()
    {
        FieldInfo sound = typeof(SoundEffect).GetField("_systemState", Hidden);
        sound.SetValue(null, Enum.ToObject(sound.FieldType, 0));
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // The GL context left for the run loop to delete went with SDL, which the game has closed.
        ((List<IntPtr>)typeof(GraphicsDevice).GetField("_disposeContexts", Hidden).GetValue(null)).Clear();
    }

    protected override void EndDraw()
    {
        GraphicsDevice.GetBackBufferData(Pixels);
        base.EndDraw();
    }

    public void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            pumpEvents.Invoke(platform, null);
            RunOneFrame();
        }
    }

    /// <summary>Holds a key down for some frames, then lets it go for one.</summary>
    public void Hold(Keys key, int frames = 3)
    {
        KeysDown.Add(key);
        Frames(frames);
        KeysDown.Remove(key);
        Frames(1);
    }

    /// <summary>Unpauses with the crosshairs dead ahead of the Jolly Roger, which then holds its course north.</summary>
    public void SailNorth()
    {
        Mouse.SetPosition(615, 100);
        Hold(Keys.P);
    }

    /// <summary>Holds a mouse button (1 left, 3 right) down for some frames.</summary>
    public void Click(int button, int frames = 1)
    {
        Xdotool("mousedown " + button);
        Frames(frames);
        Xdotool("mouseup " + button);
    }

    /// <summary>The keys down in MonoGame's keyboard state, which its platform fills from SDL.</summary>
    public static List<Keys> KeysDown => (List<Keys>)typeof(Keyboard).GetField("_keys", Hidden).GetValue(null);

    public static void Xdotool(string args) => Process.Start("xdotool", args).WaitForExit();

    public Color Pixel(int x, int y) => Pixels[y * 1024 + x];

    /// <summary>Pixels of the last frame in a rectangle that have this colour.</summary>
    public int Count(Color color, int x, int y, int width, int height) =>
        Enumerable.Range(y, height).Sum(row => new ArraySegment<Color>(Pixels, row * 1024 + x, width).Count(p => p == color));

    public static Cannonball[] Balls(int shooter) => cannonballs.Where(b => b != null && b._shooter == shooter).ToArray();

    /// <summary>Puts a ship heading north with its pivot here and its hull line where Ship.Update puts it.</summary>
    public static void Place(Ship ship, float x, float y)
    {
        ship.heading = 0;
        ship.location = new Vector2(x, y);
        ship._tempBow = new Vector2(x, y - 40);
        ship._tempStern = new Vector2(x, y + 80);
        ship._tempMidShip = new Vector2(x, y + 20);
    }

    /// <summary>The signed turn from one heading to another, the short way round.</summary>
    public static double Turn(double from, double to) => Math.IEEERemainder(to - from, 2 * Math.PI);
}
