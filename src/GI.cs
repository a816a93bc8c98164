using System;
using Microsoft.Xna.Framework;

namespace SeaBattle
{ 
  /// <summary>
  /// Game statistics and AI coordination; indices 0 and 1 of Game1.ships are the human ships, 2 to
  /// 13 the enemy fleet.
  /// </summary>
  public class GI
  {
    public float gamePoints;
    public int[] rightOfWay;
    private double[] shortestDistance;
    public double totHumanShots = 0;
    public double totHumanHits = 0;
    public double totHumanPercent = 0;
    public double totEnemyShots = 0;
    public double totEnemyHits = 0;
    public double totEnemyPercent = 0;
    public double distanceFar = 1500;
    public double distanceAvoid = 300;
    public double distCritical = 150;
    /// <summary>
    /// Guards GameOver so repeated calls do not add the fleet totals and points a second time.
    /// </summary>
    private bool _useOnceGameOver = false;
    
    ///<Summary>    
    ///   CONSTRUCTOR
    ///</Summary>''' 
    public GI()
    {
      // One slot per ship index, but only slots 0 and 1 are written: the enemy that currently has
      // right of way against each human ship.
      this.rightOfWay = new int[14];
      this.shortestDistance = new double[2];
      this.gamePoints = 0;
    }
    
    /// <summary>
    /// Calcs human and enemy fleets damage and shooting statistics when a game ends
    /// </summary>
    public void GameOver()
    {
      //Calc human hits/shots ratio
      if (!this._useOnceGameOver)
      {
        for (int shipNbr = 0; shipNbr < 2; shipNbr++)
        {
          if (Game1.ships[shipNbr] != null)
          {
            // A sinking ship's shots and hits are already in the totals from AddShipStats.
            this.totHumanShots += Game1.ships[shipNbr].isSinking ? 0 : Game1.ships[shipNbr].shots;
            this.totHumanHits += Game1.ships[shipNbr].isSinking ? 0 : Game1.ships[shipNbr].hits;
            if (Game1.ships[shipNbr].hits > 0)
            {
              // Accuracy counts as a percentage; e.g. 3 hits of 4 shots adds 75 here, then 3 below.
              this.gamePoints += (((float)Game1.ships[shipNbr].hits / Game1.ships[shipNbr].shots) * 100);
              this.gamePoints += Game1.ships[shipNbr].hits;
            }
          }
        }
        // Without this guard a fleet that never fired would give NaN.
        if (this.totHumanShots > 0)
        {
          // Rounded to two decimals before scaling, so 2 hits of 3 shots gives 67 rather than
          // 66.67.
          this.totHumanPercent = Math.Round(this.totHumanHits / this.totHumanShots, 2) * 100;
        }
        //Calc enemy hits/shots ratio
        for (int shipNbr = 2; shipNbr < 14; shipNbr++)
        {
          if (Game1.ships[shipNbr] != null)
          {
            this.totEnemyShots += Game1.ships[shipNbr].isSinking ? 0 : Game1.ships[shipNbr].shots;
            this.totEnemyHits += Game1.ships[shipNbr].isSinking ? 0 : Game1.ships[shipNbr].hits;
            if (Game1.ships[shipNbr].hits > 0)
            {
              // Enemy accuracy and hits are subtracted, so points can go negative.
              this.gamePoints -= (((float)Game1.ships[shipNbr].hits / Game1.ships[shipNbr].shots) * 100);
              this.gamePoints -= Game1.ships[shipNbr].hits;
            }
          }
        }
        if (this.totEnemyShots > 0)
        {
          this.totEnemyPercent = Math.Round(this.totEnemyHits / this.totEnemyShots, 2) * 100;
        }
        this._useOnceGameOver = true;
      }
    }
    /// <summary>
    /// Folds a ship's shot counts into the totals and scores its value: a lost human ship costs
    /// armor*10 plus cannon1P*cannon1BallW points, a lost enemy ship earns the same.
    /// </summary>
    public void AddShipStats(int _shipNbr)
    {
      if (_shipNbr < 2)
      {
        this.totHumanShots += Game1.ships[_shipNbr].shots;
        this.totHumanHits += Game1.ships[_shipNbr].hits;
        this.gamePoints -= ((float)Game1.ships[_shipNbr].armor * 10);
        this.gamePoints -= (Game1.ships[_shipNbr].cannon1P * Game1.ships[_shipNbr].cannon1BallW);
      }
      if (_shipNbr > 1)
      {
        this.totEnemyShots += Game1.ships[_shipNbr].shots;
        this.totEnemyHits += Game1.ships[_shipNbr].hits;
        this.gamePoints += ((float)Game1.ships[_shipNbr].armor * 10);
        this.gamePoints += (Game1.ships[_shipNbr].cannon1P * Game1.ships[_shipNbr].cannon1BallW);
      }
    }
    /// <summary>
    /// Each human ship is given the single nearest non-sinking enemy that is intercepting it; all
    /// other enemies lose right of way.
    /// </summary>
    public void RightOfWay()
    {
      //(PROTOTYPE)Determine which ships have right of way - 
      //otherwise all ship would do ''FollowEvade'' active AI
      this.shortestDistance[0] = this.distanceFar;
      // Starting at distanceFar means an enemy 1500 or more away never qualifies.
      this.shortestDistance[1] = this.distanceFar;
      for (int a = 2; a < 14; a++)
      {
        if (Game1.ships[a] != null && Game1.ships[a].isSinking == false)
        {
          int q;
          // interceptShip indexes shortestDistance, so it must be 0 or 1.
          q = Game1.logic[a].interceptShip;
          if (Game1.logic[a].distanceHuman < this.shortestDistance[q])
          {
            this.shortestDistance[q] = Game1.logic[a].distanceHuman;
            this.rightOfWay[q] = a;
          }
          Game1.logic[a].rightOfWay = false;
        }
      }
      // Unchanged distanceFar means no enemy qualified, so rightOfWay[0] may still hold a stale
      // index and must not be used.
      if (Game1.ships[0] != null && this.shortestDistance[0] != this.distanceFar)
      {
        Game1.logic[this.rightOfWay[0]].rightOfWay = true;
      }
      if (Game1.ships[1] != null && this.shortestDistance[1] != this.distanceFar)
      {
        Game1.logic[this.rightOfWay[1]].rightOfWay = true;
      }
    }
    /// <summary>
    /// "F" when the angle between our heading and the bearing to them is under 90 degrees, else
    /// "B"; both inputs in radians within 0 to 2π.
    /// </summary>
    public string FrontOrBehind(double ourHdg, double toThem)
    {
      //Are 'we' are ahead or behind 'them'?
      double angleA;
      double angleB = Math.Max(ourHdg, toThem);
      double angleC = Math.Min(ourHdg, toThem);

      // Takes the short way round the circle, e.g. 350° and 10° differ by 20°, not 340°.
      if (angleB - angleC > Math.PI)
      {
        angleC += (Math.PI * 2);
        angleA = angleC - angleB;
      }
      else
      {
        angleA = angleB - angleC;
      }
      if (angleA < (Math.PI / 2))
      {
        return "F";
      }
      else
      {
        return "B";
      }
    }
    public double CalcHeading(Vector2 TheirLoc, Vector2 OurLoc)
    {
      // Atan2 measures from +X with Y down; adding π/2 makes 0 point up the screen and angles grow
      // clockwise, then wraps into 0 to 2π.
      double hdg = Math.Atan2((TheirLoc.Y - OurLoc.Y), (TheirLoc.X - OurLoc.X));
      hdg += (Math.PI / 2);
      if (hdg < 0) hdg += (Math.PI * 2);
      return hdg;
    }
    
    /// <summary>
    /// Is the other ship to port or starboard?
    /// </summary>
    /// <param name="FireHdg">Enemy heading towards human ship</param>
    /// <param name="OurHdg">Our ship's heading</param>
    /// <returns>
    /// "P" for port, "S" for starboard
    /// </returns>
    public string PortOrStarboard(double FireHdg, double OurHdg)
    {
      string portOrStarboard;
      // "P" when our heading is up to π ahead of FireHdg clockwise; the second test covers the
      // same case across the 0/2π wrap.
      if (OurHdg - FireHdg > 0 && (OurHdg - FireHdg < Math.PI))
      {
        portOrStarboard = "P";
      }
      else if (OurHdg + Math.PI < FireHdg)
      {
        portOrStarboard = "P";
      }
      else
      {
        portOrStarboard = "S";
      }
      return portOrStarboard;
    }
    /// <summary>
    /// Returns a quadrant number of the difference between prime and other headings.
    /// </summary>
    public int RelativeQuad(double PrimeHdg, double OtherHdg)
    {
      int quad;
      // Adds 2π when OtherHdg is larger, so the difference is the wrapped angle in 0 to 2π.
      if (PrimeHdg - OtherHdg < 0)
      {
        PrimeHdg += Math.PI * 2;
      }
      // Stays 1 only when the difference is 3π/2 or more.
      quad = 1;
      if (PrimeHdg - OtherHdg < (Math.PI / 2))
      {
        quad = 2;
      }
      else if (PrimeHdg - OtherHdg < (Math.PI))
      {
        quad = 3;
      }
      else if (PrimeHdg - OtherHdg < (Math.PI + (Math.PI / 2)))
      {
        quad = 4;
      }
      return quad;
    }
  }
}
