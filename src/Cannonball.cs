using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace SeaBattle
{
  public class Cannonball
  {
    public int _shooter;
    public Vector2 _location;
    public double _heading;
    public int _weight;
    public int _range;
    public int shotTick; //Record number of ticks while ball is in the air.  Ball stops when _range reached.
    public bool _isMoving;
    public bool isHitting;
    public bool playHitSound;
    public Vector2 origin;
    private Color _ballColor = Color.Black;

    ///<summary>
    /// Constructors
    ///</summary>'''
    public Cannonball()
    {
      _isMoving = false;
    }
    public Cannonball(int shooter, string battery, Vector2 location, double heading, int weight, int range, int randomfire)
    {
      _shooter = shooter;
      _location = location;
      _heading = heading;
      _weight = weight;
      // Range is stored in ticks; the ball moves 3 units a tick, so a range of 240 gives 80 ticks,
      // or 240 units of travel.
      _range = range / 3;  
      _isMoving = true;
      // A negative start value delays movement: Update only moves the ball once shotTick is above
      // zero, though the delay counts against range.
      shotTick = randomfire; //Shots are random to avoid all ships firing at the same second.
      origin = new Vector2(8, 30);
      // "L" and "R" fire perpendicular to the ship's heading; any other battery keeps the ship's
      // heading.
      if (battery == "L")
      {
        this._heading -= Math.PI/2;  //Set heading 90 degrees to port for ball trajectory;
        if (this._heading < 0)
        {
          this._heading += (Math.PI * 2);  //Correct cirlical heading if less than zero.
        }
      }
      if (battery == "R")
      {
        this._heading += Math.PI/2;  //Set heading 90 degrees to starboard for ball trajectory;
        if (this._heading > (Math.PI * 2))
        {
          this._heading -= (Math.PI * 2);  //Correct cirlical heading if greater than 360.
        }
      }  
    }

    public void Initialize()
    {
      // Fills the whole pool with idle balls.
      for (int i = 0; i < Game1.cannonballsMax; i++)
      {
        Game1.cannonballs[i] = new Cannonball();
      }
    }
    ///<summary>
    /// Update ball, move it on heading as Update updates are requested.
    ///</summary>

    public virtual void Update()
    {
      this.shotTick++;
      if (this.shotTick > this._range)
      {  //If the ball reaches its _range then it must strike 
        this._isMoving = false;
      }
          //Move ball unless it's been in the air so many ticks that it falls and strikes.
      if (this._isMoving==true && this.shotTick>0)
      {
        // Heading 0 points up the screen, hence Sin for X and minus Cos for Y.
        this._location.X += (float)(Math.Sin(this._heading) * 3);
        this._location.Y -= (float)(Math.Cos(this._heading) * 3);
      }
      // Keeps creeping at a tenth of full speed even after _isMoving is cleared.
      if (this.isHitting == true)   
      {
        //slow down to avoid overshooting target by too far or long.  Improves target acquistion.
        this._location.X += (float)(Math.Sin(this._heading) * .3);
        this._location.Y -= (float)(Math.Cos(this._heading) * .3);
      }
    }
        
    ///<summary>
    /// Drawing
    ///</summary>
    public virtual void Draw()
    {
      //This is done with a static function elsewhere 
      //because we are dealing with multiple cannon balls.
    }
  }
}
