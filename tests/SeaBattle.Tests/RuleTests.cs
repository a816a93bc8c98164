/*
 * Checks single rules on their own: GI's bearing helpers, cannonball range and heading,
 * AI.IsBroadside and AI.Update, the reload wait, hit damage, enemy spawning through to victory,
 * and GameOver's scoring. GI and Cannonball are built directly with no game running. The other
 * tests build a Play, set Game1's static ships, logic or cannonballs by hand, then call one method
 * or run a few frames. Bearings are in radians, with 0 north and π/2 east in screen coordinates
 * where y grows downward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SeaBattle;
using Xunit;

/// <summary>The rules the jobs rest on, each across its branches and edges.</summary>
public class RuleTests
{
    const double Pi = Math.PI;

    [Fact]
    public void Bearings_AreRightAcrossTheNorthWrap()
    {
        // CalcHeading gives the bearing from the second point to the first. A point up and to the
        // left comes out as 7π/4, wrapped into [0, 2π).
        var gi = new GI();
        Assert.Equal(0, gi.CalcHeading(new Vector2(0, -10), Vector2.Zero), 9);
        Assert.Equal(Pi / 2, gi.CalcHeading(new Vector2(10, 0), Vector2.Zero), 9);
        Assert.Equal(7 * Pi / 4, gi.CalcHeading(new Vector2(-10, -10), Vector2.Zero), 9);
        // Headings of 0.1 and 6.2 are 0.18 apart across north and count as front in either order.
        // Gaps of 3.9 and 2.9 count as behind.
        Assert.Equal(new[] { "F", "F", "B", "B" }, new[] { gi.FrontOrBehind(0.1, 6.2), gi.FrontOrBehind(6.2, 0.1), gi.FrontOrBehind(0.1, 4.0), gi.FrontOrBehind(0.1, 3.0) });
        // PortOrStarboard(bearing, our heading)
        Assert.Equal(new[] { "P", "S", "P", "S" }, new[] { gi.PortOrStarboard(6.2, 0.1), gi.PortOrStarboard(0.2, 6.2), gi.PortOrStarboard(0.5, 1.0), gi.PortOrStarboard(1.0, 0.5) });
        // Our heading minus the bearing is 0.5, 2.0 and 3.5 for quads 2, 3 and 4. A gap of 5.5 and
        // a gap of -0.5, both just to port of ahead, give quad 1.
        Assert.Equal(new[] { 2, 3, 4, 1, 1 }, new[] { gi.RelativeQuad(1.0, 0.5), gi.RelativeQuad(2.5, 0.5), gi.RelativeQuad(4.0, 0.5), gi.RelativeQuad(6.0, 0.5), gi.RelativeQuad(0.5, 1.0) });
    }

    [Fact]
    public void Cannonball_KeepsItsRangeInTicksAndFiresAbeam()
    {
        // A range of 240 units becomes _range = 80 ticks at 3 units a tick. The port ball heads
        // 0.1 - π/2, wrapped up by 2π, and the starboard ball heads 6.2 + π/2, wrapped down by 2π.
        var port = new Cannonball(0, "L", Vector2.Zero, 0.1, 16, 240, 0);
        var starboard = new Cannonball(0, "R", Vector2.Zero, 6.2, 16, 240, 0);
        Assert.Equal(80, port._range);
        Assert.Equal(0.1 - Pi / 2 + 2 * Pi, port._heading, 9);
        Assert.Equal(6.2 + Pi / 2 - 2 * Pi, starboard._heading, 9);
        // The ball is still moving after 80 updates and stops on the 81st, having flown 240 units
        // from the origin.
        for (int tick = 0; tick < 80; tick++) port.Update();
        Assert.True(port._isMoving);
        port.Update();
        Assert.False(port._isMoving);
        Assert.Equal(240, port._location.Length(), 2);
    }

    [Fact]
    public void IsBroadside_TrueAbeamFalsePastTheBow()
    {
        using var game = new Play();
        Play.Place(Game1.ships[2], 500, 300);  // hull from y 260 to 380
        Game1.ships[0]._tempMidShip = new Vector2(350, 340);
        // A midship level with the hull counts as a broadside and highlights the target. A midship
        // past the bow does neither.
        Assert.True(AI.IsBroadside(2, 0) && Game1.ships[0].highlight);
        Game1.ships[0]._tempMidShip = new Vector2(350, 250);
        Assert.False(AI.IsBroadside(2, 0) || Game1.ships[0].highlight);
    }

    [Fact]
    public void EnemyAI_ChasesTheNearestHumanThenTurnsItsBroadsideToIt()
    {
        // Paused, so only the AI's own Update runs here.
        using var game = new Play();  // paused: only the AI runs here
        game.Hold(Keys.K);
        Ship roger = Game1.ships[0], hunter = Game1.ships[1];
        AI ai = Game1.logic[2];
        Play.Place(Game1.ships[2], 500, 300);
        Play.Place(roger, 900, 700);
        Play.Place(hunter, 1000, 800);
        // The Jolly Roger is nearer than the Hunter, so it is chosen. The aim point is 100 units
        // ahead of it, at (900, 600).
        ai.Update(2);
        Assert.Equal(0, ai.interceptShip);
        Assert.Equal(new Vector2(900, 600), ai.headToVector);  // 100 ahead of it
        Assert.False(ai.turnPort || ai.turnStarboard);
        // Once the Hunter is nearer, in range and ahead to starboard, the AI switches to it and
        // turns to port. With the Hunter abaft the beam it turns to starboard.
        Play.Place(hunter, 600, 200);  // nearer, in range, ahead to starboard
        ai.Update(2);
        Assert.Equal(1, ai.interceptShip);
        Assert.True(ai.turnPort && !ai.turnStarboard);
        Play.Place(hunter, 600, 400);  // abaft the beam to starboard
        ai.Update(2);
        Assert.True(ai.turnStarboard && !ai.turnPort);
    }

    [Fact]
    public void ReloadWait_HoldsTheNextVolleyUntilItRunsOut()
    {
        using var game = new Play();
        game.SailNorth();
        // The reload wait counts down by frames. A three-frame click fires nothing, and the next
        // click fires all eight.
        Game1.ships[0].cannon1PWait = 3;
        game.Click(1, 3);
        Assert.Equal(0, Game1.ships[0].shots);
        game.Click(1);
        Assert.Equal(8, Game1.ships[0].shots);
    }

    [Fact]
    public void Hit_DamageFallsWithTheRangeFlownAndAGlancingAngle()
    {
        using var game = new Play();  // paused: only the target's own Update runs here
        Ship target = Game1.ships[2];
        // Each shot puts a ball at the target's midship and lets the target's Update find the hit.
        // The tick sets the range already flown, and heading π/2 strikes the north-facing hull
        // square on, while 0 runs along it.
        float Hit(int tick, double heading)
        {
            Play.Place(target, 500, 300);
            target.damage = 0;
            Game1.cannonballs[0] = new Cannonball(0, "", target._tempMidShip, heading, 16, 300, tick);
            target.Update();
            Assert.True(Game1.cannonballs[0].isHitting);
            return target.damage;
        }
        float close = Hit(1, Pi / 2), half = Hit(50, Pi / 2), glancing = Hit(1, 0);
        Assert.True(half < close);
        Assert.True(glancing < close);
        // Three hits are credited to shooter 0.
        Assert.Equal(3, Game1.ships[0].hits);
    }

    [Fact]
    public void Spawns_KeepTwoAfloatUpToSlot13ThenVictory()
    {
        using var game = new Play();
        game.Hold(Keys.I);
        game.Hold(Keys.P);
        var sunk = new List<int>();
        // Each round sinks the two enemies afloat in slots 2 to 13. The six rounds sink slots 2 to
        // 13 in order and leave no enemies counted.
        for (int round = 0; round < 6; round++)
        {
            int[] afloat = Enumerable.Range(2, 12).Where(i => Game1.ships[i] != null && !Game1.ships[i].isSinking).ToArray();
            Assert.Equal(2, afloat.Length);
            foreach (int i in afloat) (Game1.ships[i].damage, Game1.ships[i].shots) = (100, 1);
            sunk.AddRange(afloat);
            game.Frames(1);
        }
        Assert.Equal(Enumerable.Range(2, 12), sunk);
        Assert.Equal(0, Game1.enemyCounter);
        // After the last sinking frames have run, the ship counter is 13 and the game is won. Each
        // ship's single shot is counted once, for a total of 12.
        game.Frames(253);
        Assert.Equal(13, Game1.shipCounter);
        Assert.True(Game1.GAMEOVER);
        Assert.Equal(12, Game1.gameInfo.totEnemyShots);  // those still sinking counted once
        Assert.True(game.Count(Color.White, 250, 400, 95, 20) > 0);  // "Congratulations! ..."
    }

    [Fact]
    public void GameOver_AddsAccuracyAsAPercentageOnce()
    {
        using var game = new Play();
        (Game1.ships[0].shots, Game1.ships[0].hits) = (4, 3);
        (Game1.ships[2].shots, Game1.ships[2].hits) = (4, 1);
        // GameOver adds its score only once. With 3 of 4 hits against 1 of 4, the expected score
        // reads as 75 and 3 for the human, less 25 and 1 for the enemy.
        Game1.gameInfo.GameOver();
        Game1.gameInfo.GameOver();
        Assert.Equal(75 + 3 - 25 - 1, Game1.gameInfo.gamePoints);
        Assert.Equal((75.0, 25.0), (Game1.gameInfo.totHumanPercent, Game1.gameInfo.totEnemyPercent));
    }
}
