/*
 * Drives whole games through the Play harness and checks each numbered job against Game1's static
 * state and against pixel counts of the last frame drawn. Input goes in three ways: Play.Hold for
 * keys through MonoGame's keyboard state, Play.Click for mouse buttons through xdotool, and
 * Mouse.SetPosition for the crosshairs. Each test builds its own Play and disposes it, except the
 * exit test, which runs the program's entry point itself. Ships, logic, cannonballs and gameInfo
 * are static and shared by every game, so Play's assembly attribute turns off parallel test runs.
 * A Play starts paused, so most tests press P before anything moves.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SeaBattle;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, named by its number there.</summary>
public class JobTests
{
    [Fact]
    public void Job01_Start_OpensPausedWithSplashInstructionsAndThreeShips()
    {
        // The splash flag sets screenStatus to "start". Play's constructor has already run two
        // frames.
        using var game = new Play(splash: true);
        Assert.Equal(new Rectangle(0, 0, 1024, 768), game.Window.ClientBounds);
        // Slot 1 is empty at the start. Job06 shows K filling it with the keyboard ship.
        Assert.Equal(new[] { "Jolly Roger", null, "Hungry Parrot", "San Martino" }, Game1.ships.Take(4).Select(s => s?.shipName));
        Assert.All(Game1.ships.Skip(4), Assert.Null);
        Assert.True(Game1.PAUSED && Game1.INSTRUCTIONS);
        // The pixel rectangles are chosen to cover particular drawn text, so each count only
        // checks that something of that colour was drawn there.
        Assert.True(game.Count(Color.White, 155, 40, 200, 15) > 0);   // the first line of the instructions
        Assert.True(game.Count(Color.White, 155, 620, 200, 15) > 0);  // and the 31st
        Assert.True(game.Count(Color.White, 450, 450, 70, 20) > 0);   // "Paused"
        Assert.True(game.Count(Color.Red, 0, 0, 1024, 768) > 0);      // the crosshairs
        Vector2[] at = Game1.ships.Where(s => s != null).Select(s => s.location).ToArray();
        // Together with the constructor's two frames, 118 more makes 120 frames. That is the last
        // frame with the splash, and one more clears it.
        game.Frames(118);
        Assert.True(game.Count(Color.Navy, 270, 150, 480, 320) > 10000);  // the splash, 120 frames
        game.Frames(1);
        Assert.Equal(0, game.Count(Color.Navy, 270, 150, 480, 320));
        // Even with the splash gone the game is still paused, so no ship has moved.
        Assert.Equal(at, Game1.ships.Where(s => s != null).Select(s => s.location));
    }

    [Fact]
    public void Job02_PauseAndInstructions_ToggleOncePerPress()
    {
        using var game = new Play();
        // These coordinates put the crosshairs dead ahead of the Jolly Roger, as SailNorth does.
        Mouse.SetPosition(615, 100);
        Vector2 at = Game1.ships[0].location;
        // P is held for five frames but toggles the pause only once, so the game ends unpaused.
        game.Hold(Keys.P, 5);
        Assert.False(Game1.PAUSED);
        // The left button fires a port volley, so there are cannonballs to check while paused.
        game.Click(1);
        game.Frames(10);
        Assert.NotEqual(at, Game1.ships[0].location);
        game.Hold(Keys.P, 5);
        Assert.True(Game1.PAUSED);
        Vector2[] ships = Game1.ships.Where(s => s != null).Select(s => s.location).ToArray();
        Vector2[] balls = Game1.cannonballs.Where(b => b != null).Select(b => b._location).ToArray();
        Assert.NotEmpty(balls);
        // While paused, neither the ships nor the balls move over ten frames.
        game.Frames(10);
        Assert.Equal(ships, Game1.ships.Where(s => s != null).Select(s => s.location));
        Assert.Equal(balls, Game1.cannonballs.Where(b => b != null).Select(b => b._location));
        game.Hold(Keys.I);
        Assert.False(Game1.INSTRUCTIONS);
        Assert.Equal(0, game.Count(Color.White, 155, 40, 200, 15));
        game.Hold(Keys.I);
        Assert.True(game.Count(Color.White, 155, 40, 200, 15) > 0);
    }

    [Fact]
    public void Job03_Exit_EscEndsTheProgram()
    {
        // Clearing ships lets the helper thread tell when Program.Main's game has built its first
        // ship. The sound device is reopened because an earlier disposed game closed it.
        Game1.ships = null;
        Play.ReopenSound();
        bool ended = false, forced = false;
        var player = new Thread(() =>
        {
            // The thread waits up to 30 s for the game to start, then presses Esc through the
            // shared key list.
            SpinWait.SpinUntil(() => Game1.ships?[0] != null, 30000);
            Play.KeysDown.Add(Keys.Escape);
            // Esc has 10 s to end Main. If it does not, the thread exits the running game through
            // the platform's hidden instance, and the test fails on forced.
            if (!SpinWait.SpinUntil(() => ended, 10000))
            {
                forced = true;  // a program that Esc did not end is ended here, and the test fails
                ((Game)typeof(Game).GetField("_instance", Play.Hidden).GetValue(null)).Exit();
            }
            // The key is taken out of the static list so later games do not start with Esc down.
            Play.KeysDown.Remove(Keys.Escape);
        });
        player.Start();
        // This blocks the test thread until the game loop ends.
        typeof(Game1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });  // Program.Main
        ended = true;
        player.Join();
        Assert.False(forced);
    }

    [Fact]
    public void Job04_MouseShip_TurnsTheShortWayToTheCrosshairsAndChangesSpeed()
    {
        using var game = new Play();
        // The ship heads north (0), so a target to the west lies at 3π/2. The short way there is a
        // negative, port turn, which is why the heading checked below falls between -0.1 and
        // -0.05.
        Mouse.SetPosition(100, 639);  // due west of the ship, which heads north
        game.Hold(Keys.P);
        game.Frames(10);
        Assert.Equal(new Vector2(100, 639), Game1.logic[0].headToVector);
        Assert.InRange(Play.Turn(0, Game1.ships[0].heading), -0.1, -0.05);
        // Ten frames of Down take one knot off. Twenty frames of Up end at 15 rather than 16, so
        // speed is held at 15. The 160 frames of Down end at exactly 0, so speed does not go below
        // zero.
        game.Hold(Keys.Down, 10);
        Assert.Equal(14f, Game1.ships[0].knots, 2);
        game.Hold(Keys.Up, 20);
        Assert.Equal(15f, Game1.ships[0].knots, 2);
        game.Hold(Keys.Down, 160);
        Assert.Equal(0f, Game1.ships[0].knots);
    }

    [Fact]
    public void Job05_MouseShip_ButtonsFirePortAndStarboardVolleys()
    {
        using var game = new Play();
        game.SailNorth();
        Ship ship = Game1.ships[0];
        // Button 1 fires eight balls to port. The ship's shot count rises by eight and the port
        // reload wait is set.
        game.Click(1);
        Cannonball[] port = Play.Balls(0);
        Assert.Equal(8, port.Length);
        Assert.Equal(8, ship.shots);
        Assert.True(ship.playCannonFire);
        Assert.Equal(239, ship.cannon1PWait);
        // Each port ball heads a quarter turn to port of the ship, -π/2 as measured by Play.Turn.
        Assert.All(port, b => Assert.Equal(-Math.PI / 2, Play.Turn(ship.heading, b._heading), 1));
        // Adding π/2 to a port ball's heading gives back the ship's heading h. In screen
        // coordinates with y down, (-sin h, cos h) points astern, so each ball lies 7 units astern
        // of the one before it.
        double heading = port[0]._heading + Math.PI / 2;
        Vector2 astern = new Vector2(-(float)Math.Sin(heading), (float)Math.Cos(heading)) * 7;
        for (int k = 1; k < 8; k++)
            Assert.True(Vector2.Distance(port[k - 1]._location + astern, port[k]._location) < 0.01f);
        // Button 3 fires the starboard volley. Except(port) keeps only the eight new balls.
        game.Click(3);
        Cannonball[] starboard = Play.Balls(0).Except(port).ToArray();
        Assert.Equal(8, starboard.Length);
        Assert.All(starboard, b => Assert.Equal(Math.PI / 2, Play.Turn(ship.heading, b._heading), 1));
        Assert.Equal(16, ship.shots);
    }

    [Fact]
    public void Job06_KeyboardShip_MadeOnceHoldsCourseTurnsChartsAndFires()
    {
        using var game = new Play();
        game.SailNorth();
        // K makes the keyboard ship in slot 1. A second K leaves the same object in place rather
        // than making a new one.
        game.Hold(Keys.K);
        Ship hunter = Game1.ships[1];
        Assert.Equal("Happy Hunter", hunter.shipName);
        game.Hold(Keys.K);
        Assert.Same(hunter, Game1.ships[1]);

        double course = hunter.heading;
        game.Frames(30);
        // With no key held, its heading drifts less than 0.01 over 30 frames.
        Assert.InRange(Play.Turn(course, hunter.heading), -0.01, 0.01);
        // A turns it to port (negative) and D to starboard (positive).
        game.Hold(Keys.A, 10);
        Assert.True(Play.Turn(course, hunter.heading) < -0.02);
        course = hunter.heading;
        game.Hold(Keys.D, 10);
        Assert.True(Play.Turn(course, hunter.heading) > 0.02);

        // C charts a course to the screen centre, (512, 384), which is half of 1024 × 768.
        game.Hold(Keys.C, 1);
        course = hunter.heading;
        game.Frames(30);
        Assert.Equal(new Vector2(512, 384), Game1.logic[1].headToVector);
        Assert.True(Play.Turn(course, hunter.heading) > 0.1);  // toward the centre, to starboard
        // A steering key drops the charted course.
        game.Hold(Keys.A, 1);
        Assert.False(Game1.logic[1].returnToScreen);

        // S and W change speed the way Down and Up do for the mouse ship.
        game.Hold(Keys.S, 10);
        Assert.Equal(14f, hunter.knots, 2);
        game.Hold(Keys.W, 20);
        Assert.Equal(15f, hunter.knots, 2);

        // J and L each fire a volley of eight, one to each side, so both signs of turn appear
        // among its balls.
        game.Hold(Keys.J, 1);
        game.Hold(Keys.L, 1);
        Assert.Equal(16, hunter.shots);
        Assert.Equal(new[] { -1, 1 }, Play.Balls(1).Select(b => Math.Sign(Play.Turn(hunter.heading, b._heading))).Distinct());
    }

    [Fact]
    public void Job07_Repairs_HomeAndREachOncePerRun()
    {
        using var game = new Play();
        // K brings in slot 1 so that R has a ship to repair.
        game.Hold(Keys.K);
        foreach (var (key, slot) in new[] { (Keys.Home, 0), (Keys.R, 1) })
        {
            // The first press repairs the ship to 0. A second press in the same run leaves the new
            // damage of 5 alone.
            Game1.ships[slot].damage = 5;
            game.Hold(key);
            Assert.Equal(0, Game1.ships[slot].damage);
            Game1.ships[slot].damage = 5;
            game.Hold(key);
            Assert.Equal(5, Game1.ships[slot].damage);
        }
    }

    [Fact]
    public void Job08_EnemyAI_FiresItsBroadsideAtAShipAbeamAndKeepsOneKnot()
    {
        using var game = new Play();
        // The mouse is moved away, so the Jolly Roger's crosshairs stay out of this test's way.
        Mouse.SetPosition(350, 0);
        game.Hold(Keys.P);
        Ship enemy = Game1.ships[2];
        // Both ships head north. The Jolly Roger's midship, at y 340, falls within the enemy's
        // hull span of y 260 to 380, so it lies abeam to port.
        Play.Place(enemy, 500, 300);
        Play.Place(Game1.ships[0], 350, 320);  // 150 to the enemy's port, level with its hull
        enemy.knots = 0;
        game.Frames(1);
        // In a single frame the enemy picks ship 0, fires its port guns only, turns to port, and
        // raises its speed from 0 to 1 knot. Its volley is seven balls heading due west, 3π/2.
        AI ai = Game1.logic[2];
        Assert.Equal(0, ai.interceptShip);
        Assert.True(ai.fire1P && !ai.fire1S && ai.turnPort);
        Assert.Equal(7, enemy.shots);
        Assert.All(Play.Balls(2), b => Assert.Equal(3 * Math.PI / 2, b._heading, 6));
        Assert.Equal(1f, enemy.knots);
        // Without the right of way it slows and turns away from an enemy close on its port bow.
        Play.Place(enemy, 500, 300);
        enemy.heading = 0.2;
        Play.Place(Game1.ships[3], 430, 210);
        Game1.ships[3].heading = 0.8;
        Play.Place(Game1.ships[0], 330, 330);  // abaft its port beam, nearer the other enemy
        game.Frames(2);
        // Ship 3 holds the right of way, so ship 2 turns to starboard, not port, and sets its
        // speed change to -0.2.
        Assert.True(Game1.logic[3].rightOfWay && !ai.rightOfWay);
        Assert.True(ai.turnStarboard && !ai.turnPort);
        Assert.Equal(-0.2f, ai.speedChg);
    }

    [Fact]
    public void Job09_Cannonballs_AnimateThenFlyThreeUnitsATickToTheGunRange()
    {
        using var game = new Play();
        game.SailNorth();
        game.Click(1);
        Cannonball ball = Play.Balls(0)[0];
        Vector2 muzzle = ball._location;
        // Orange firing frames show during the first frames after the shot and are gone after 20
        // more.
        game.Frames(7);
        Assert.True(game.Count(Color.Orange, 0, 0, 1024, 768) > 0);  // firepics while shotTick is 0 to 18
        game.Frames(20);
        Assert.Equal(0, game.Count(Color.Orange, 0, 0, 1024, 768));
        // After 110 more frames the ball has been taken off the list. It flew 3 units a tick for
        // _range ticks, which is how RuleTests gets 80 ticks from a range of 240.
        game.Frames(110);
        Assert.DoesNotContain(ball, Game1.cannonballs);
        Assert.Equal(3 * ball._range, Vector2.Distance(muzzle, ball._location), 1);
    }

    [Fact]
    public void Job09_Cannonballs_HitAShipsHullCountForTheShooterAndLeave()
    {
        using var game = new Play();
        game.SailNorth();
        // The Parrot is moved across the path of the port volley fired from the Jolly Roger's
        // course north.
        Play.Place(Game1.ships[2], 465, 600);  // its hull crosses the path of the port volley
        game.Click(1);
        Cannonball[] volley = Play.Balls(0);
        game.Frames(70);
        // Every ball that hits adds one to the shooter's hits. A ball that has hit has cleared its
        // sound flag and has left the list.
        Cannonball[] hit = volley.Where(b => b.isHitting).ToArray();
        Assert.NotEmpty(hit);
        Assert.Equal(hit.Length, Game1.ships[0].hits);
        Assert.True(Game1.ships[2].damage > 0);
        Assert.All(hit, b => Assert.False(b.playHitSound || Game1.cannonballs.Contains(b)));
    }

    [Fact]
    public void Job10_Sinking_ScoresFadesClearsAndBringsInAReplacement()
    {
        using var game = new Play();
        game.Hold(Keys.P);
        Ship parrot = Game1.ships[2];
        // One frame after the damage passes its armor, the ship is sinking and a replacement is
        // brought in.
        parrot.damage = 7;  // past its armor of 6
        game.Frames(1);
        Assert.True(parrot.isSinking);
        Assert.Equal(6 * 10 + 7 * 10 + 6 * 10, Game1.gameInfo.gamePoints);
        // The replacement keeps two enemies afloat. It enters slot 4 at x = 1100 + origin.X, to
        // the right of the 1024-pixel screen.
        Assert.Equal(2, Game1.enemyCounter);
        Assert.Equal("Sally Jane", Game1.ships[4].shipName);
        Assert.Equal(1100 + Game1.ships[4].origin.X, Game1.ships[4].location.X);
        // The sinking ship stays in slot 2 for 252 more frames, and both its ship and its AI are
        // cleared on the next one.
        game.Frames(252);
        Assert.Same(parrot, Game1.ships[2]);
        game.Frames(1);
        Assert.Null(Game1.ships[2]);
        Assert.Null(Game1.logic[2]);
    }

    [Fact]
    public void Job11_InfoBoxes_OnePerLiveShipNumberedWithoutGaps()
    {
        using var game = new Play();
        // Boxes are 170 pixels apart. Each one is found by the Wheat pixel at x 100, 167 pixels
        // into its place.
        bool[] Boxes(int n) => Enumerable.Range(0, n).Select(k => game.Pixel(100, 170 * k + 167) == Color.Wheat).ToArray();
        // At the start the three live ships (slots 0, 2 and 3) get three boxes with no gap for the
        // empty slot 1. The first box's heading is drawn black, the second's green.
        Assert.Equal(new[] { true, true, true, false }, Boxes(4));
        Assert.True(game.Count(Color.Black, 10, 0, 140, 20) > 0);
        Assert.True(game.Count(Color.Green, 10, 170, 140, 20) > 0);
        Assert.Equal(0, game.Count(Color.Black, 10, 170, 140, 20));
        Assert.Equal(0, game.Count(Color.Green, 115, 125, 50, 16));  // percent blank with no shots
        game.SailNorth();
        game.Click(1);
        // The damage figure shows one decimal place, so 1.26 is shown as 1.3.
        Game1.ships[0].damage = 1.26f;
        game.Frames(1);
        Assert.True(game.Count(Color.Green, 115, 125, 50, 16) > 0);
        Assert.Equal(1.3f, Game1.showDamage[0]);
        // A hit rate of 2 of 7 is about 28.6 and prints as 29. The check is that nothing green is
        // drawn past x 170.
        Game1.ships[0].hits = 2;  // 2 of 7 prints 29, inside the box
        Game1.ships[0].shots = 7;
        game.Frames(1);
        Assert.Equal(0, game.Count(Color.Green, 170, 125, 100, 16));
        // With slot 2 cleared, ship 3's box moves up into the second place and keeps its green
        // heading.
        Game1.ships[2] = null;  // slot 2 cleared, as after a sinking
        Game1.logic[2] = null;
        game.Frames(1);
        Assert.Equal(new[] { true, true, false }, Boxes(3));
        Assert.True(game.Count(Color.Green, 10, 170, 140, 20) > 0);
    }

    [Fact]
    public void Job12_GameOver_DefeatIsCountedOnceAndStopsK()
    {
        using var game = new Play();
        // The instructions are hidden first so that only the game-over text is left in the pixel
        // areas checked below.
        game.Hold(Keys.I);
        game.Hold(Keys.P);
        Game1.ships[2].hits = 2;  // an enemy at 2 of 7 prints 29
        Game1.ships[2].shots = 7;
        // The Jolly Roger is the only human ship, so sinking it ends the game in one frame.
        Game1.ships[0].damage = 12;  // past its armor of 11
        Game1.ships[0].shots = 8;
        game.Frames(1);
        Assert.True(Game1.GAMEOVER);
        Assert.Equal(8, Game1.gameInfo.totHumanShots);  // the sunk ship counted once
        float points = Game1.gameInfo.gamePoints;
        Assert.Equal(-(11 * 10 + 8 * 16) - 200 / 7.0 - 2, points, 0.001);
        // After the game is over, K makes no ship and leaves the score as it was.
        game.Hold(Keys.K);
        Assert.Null(Game1.ships[1]);
        Assert.Equal(points, Game1.gameInfo.gamePoints);
        Assert.True(game.Count(Color.White, 350, 400, 250, 20) > 0);  // "Drats! You have been defeated."
        Assert.Equal(0, game.Count(Color.White, 250, 400, 95, 20));
        Assert.True(game.Count(Color.White, 390, 475, 80, 15) > 0);   // "Friendly" and its figures
        Assert.Equal(0, game.Count(Color.White, 660, 500, 100, 15));  // nothing right of the "%" column
    }

    [Fact]
    public void Job13_Ocean_CoversTheScreenWithThreeLayersPulsingOutOfPhase()
    {
        using var game = new Play();
        Mouse.SetPosition(500, 300);
        // The three wave values are read from private fields of Background by reflection.
        float[] Layers() => new[] { "A", "B", "C" }.Select(n => (float)typeof(Background).GetField($"ocean{n}WaveVariable", Play.Hidden).GetValue(Game1.background)).ToArray();
        Assert.Equal(3, Layers().Distinct().Count());
        // The bottom-right tile pixel is not the clear colour, so the tiles reach the screen's
        // corner.
        Color first = game.Pixel(1010, 760);  // the last of the tiles
        float[][] seen = Enumerable.Range(0, 250).Select(_ => { game.Frames(1); return Layers(); }).ToArray();
        Assert.NotEqual(Color.CornflowerBlue, first);
        Assert.NotEqual(first, game.Pixel(1010, 760));
        // Over 250 frames every layer stays within about 0 to 0.7, and each one reaches above
        // 0.69.
        Assert.All(seen.SelectMany(f => f), o => Assert.InRange(o, -0.004f, 0.704f));
        Assert.All(Enumerable.Range(0, 3), layer => Assert.True(seen.Max(f => f[layer]) > 0.69f));
    }
}
