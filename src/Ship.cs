/*
 * Holds one ship's position, heading, speed, guns and damage, and advances it by one tick per
 * Update call. Update reads the flags in the ship's Game1.logic entry to change speed, fire
 * volleys into free slots of the shared Game1.cannonballs array, and turn or steer toward
 * headToVector before moving. It then recomputes the bow, stern and midship points, which AI also
 * reads, and tests each moving cannonball fired by another ship against the bow-to-stern line to
 * add damage. Once damage exceeds armor the ship is marked sinking, and after a countdown its ship
 * and logic slots are set to null.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace SeaBattle
{
    public class Ship
    {
        /// <summary>
        /// Builds the ship at full speed with no damage and no reload wait. Each side gets Cannons1
        /// long guns and Cannons2 short guns.
        /// </summary>
        public Ship(int ShipNbr, int Control, string Name, int Pic, int Cannons1, int Pounds1, int range1, int Reload1, int Firesound1, int Cannons2, int Pounds2, int range2, int Reload2, int Firesound2, int Speed, double Armor, Vector2 StartLocation, double StartHeading)
        {
            
            this._shipNbr = ShipNbr;
            this.control = Control;
            this.shipName = Name;
            this.pic = Pic;
            this.armor = Armor;
            this._topSpeed = Speed;
            this.knots = Speed;
          
            // The origin lies at half the sprite's width and 30% of its height, and it is added to
            // StartLocation, so location is offset from the start point by that amount.
            this.origin = new Vector2(Game1.shipPics[Pic].Width / 2, Game1.shipPics[Pic].Height * 0.3f);
            
            this.location = StartLocation+this.origin;
            this.heading = StartHeading;
            this.isActive = true;
            this.isSinking = false;
            // Counts down once per tick while the ship is sinking; the slot is cleared when it
            // drops below 3.
            this.sinkingDelay = 255;
            this.cannon1P = Cannons1;
            this.cannon1S = Cannons1;
            this.cannon1BallW = Pounds1;
            this.cannon1range = range1;
            this.cannon1Reload = Reload1;
            this.cannon1Sound = Firesound1;
              this.cannon1PWait= 0;
            this.cannon2P = Cannons2;
            this.cannon2S = Cannons2;
            this.cannon2BallW = Pounds2;
            this.cannon2range = range2;
            this.cannon2Reload = Reload2;
            this.cannon2Sound = Firesound2;
            this.cannon2PWait = 0;
            this.highlight = false;
            this.D_avoid = "n/a";
            this._targetVector = new Vector2(400, 400);
            this.heading360 = 0;
            this._cannonsPort = 8;
            this._cannonsStarboard = 8;
        }

        /// <summary>
        /// Index of this ship in Game1.ships and Game1.logic. Slots above 1 are the computer ships
        /// counted by enemyCounter.
        /// </summary>
        int _shipNbr;
        public Vector2 location;
        public double heading;
        /// <summary>
        /// Current speed, kept between 0 (or 1 for slots above 1) and _topSpeed.
        /// </summary>
        public float knots;
        public Vector2 origin;
        public Vector2 locPort;
        public Vector2 locStarboard;
        Vector2 _headToVector;
        public double armor;
        public int pic;
        public int cannon1P;
        public int cannon1S;
        public int cannon1BallW;
        public int cannon1range;
        int cannon1Reload;
        public int cannon1Sound;
        /// <summary>
        /// Ticks left before the port long guns can fire again; 0 means ready.
        /// </summary>
        public int cannon1PWait;
        public int cannon1SWait;
        int cannon2P;
        int cannon2S;
        int cannon2BallW;
        public int cannon2range;
        int cannon2Reload;
        public int cannon2Sound;
        public int cannon2PWait;
        public int cannon2SWait;
        public int shots;
        public int hits;
        public string debugS1;
        public int control;
        public bool _firedPort;
        public bool _firedStarboard;
        public float damage;
        public bool isActive;
        public bool isSinking;
        public byte sinkingDelay;
        /// <summary>
        /// Bow, stern and midship points: 40 ahead of location, 80 behind it and 20 behind it along
        /// the heading.
        /// </summary>
        public Vector2 _tempBow;
        public Vector2 _tempStern;
        public Vector2 _tempMidShip;
        public bool highlight;
        public string D_avoid;
        float _topSpeed;
        /// <summary>
        /// _lastTurn remembers the side turned on the previous tick, and _lastTurnDelay ramps the
        /// turn rate from 0.1 to 1 while the ship keeps turning that way.
        /// </summary>
        string _lastTurn;
        double _lastTurnDelay;
        Vector2 _targetVector;
        public Texture2D _shipPic;
        public string shipName;
        public int _cannonsPort;
        public int _cannonsStarboard;
        int randomNbr;

        public Cannonball cannonballPort;
        public Cannonball cannonballStarboard;
        System.Random randomGen = new System.Random();
        public Vector2 _volleyVector;
  

        public Vector2 position;

        public int cannonrange;

        public bool playCannonFire;
        public double radians;
        public double newHeading;
        public int heading360;
        public float debug1;
        public float debug2;
        int ballweight;
        int ballrange;

        public void LoadGraphicsContent(SpriteBatch spriteBatch, Texture2D texture2D)
        {

            
        }

        public void Update()
        {
            // Reset every tick, so the fire sound is requested only on ticks that fire a volley.
            playCannonFire = false;
            if (this.isSinking == false)
            {
                // Example: with topSpeed 10, knots 9.95 and speedChg 0.1, knots becomes 10.05 and
                // is clamped to 10. Computer ships never drop below 1 knot, while human ships can
                // stop at 0.
                this.knots += Game1.logic[this._shipNbr].speedChg;
                if (this.knots > this._topSpeed) {this.knots = this._topSpeed;}
                if (this._shipNbr >1)
                {
                    if (this.knots < 1f) { this.knots = 1f; }
                }
                else {if (this.knots < 0.0f) { this.knots = 0f; }}

                // A port volley needs the fire flag and an empty reload counter; the inner branch
                // then picks the long-gun weight and range.
                if ((Game1.logic[_shipNbr].fire1P == true)&&(this.cannon1PWait == 0))
                {
                    if (Game1.logic[_shipNbr].fire1P == true)
                    {
                        ballweight = cannon1BallW;
                        ballrange = cannon1range;
                    }
                    else
                    if (Game1.logic[_shipNbr].fire2P == true)
                    {
                        ballweight = cannon2BallW;
                        ballrange = cannon2range;
                    }
                    _volleyVector = new Vector2(this.location.X, this.location.Y);
                    int cannonCount = 0;
                    // For ship 0 the volley damage totals restart with each volley, so they
                    // reflect the latest one.
                    if (this._shipNbr == 0) { Game1.volleydamageAngle = 0; Game1.volleydamagerange = 0; }
                    // Balls fill free slots of the shared array in order, up to cannon1P; with
                    // fewer free slots the volley is smaller. Each ball starts 7 units further
                    // astern along the heading, gets a random value from -6 to 0, and a range from
                    // ballrange − 25 to ballrange + 24.
                    for (int i = 0; i < Game1.cannonballsMax; i++)
                    {
                        if (Game1.cannonballs[i]== null)
                        {
                            randomNbr = randomGen.Next(7) * -1;
                            int cannonR= this.ballrange - 25 + this.randomGen.Next(50);
                            Game1.cannonballs[i] = new Cannonball(this._shipNbr, "L", this._volleyVector, this.heading, this.ballweight, cannonR, randomNbr);
                            this._volleyVector.X -= (float)(Math.Sin(this.heading) * 7);
                            this._volleyVector.Y += (float)(Math.Cos(this.heading) * 7);
                            this.shots++;
                            cannonCount++;
                            if (cannonCount >= this.cannon1P) { break; }
                        }
                        
                    }

                    
                        // Reload starts even if no slot was free. With Reload 30, and the
                        // countdown below running in the same tick, the next volley comes exactly
                        // 30 ticks later.
                        this.cannon1PWait = this.cannon1Reload;
                        this.playCannonFire= true;
                    
                }
        
                // The starboard volley works the same way with side "R", but it uses the
                // unscattered range and is capped by cannon1P.
                if ((Game1.logic[_shipNbr].fire1S == true)&&(this.cannon1SWait ==0))
                {
                    if (Game1.logic[_shipNbr].fire1S == true)
                    {
                        ballweight = cannon1BallW;
                        ballrange = cannon1range;
                    }
                    else
                    if (Game1.logic[_shipNbr].fire2S == true)
                    {
                        ballweight = cannon2BallW;
                        ballrange = cannon2range;
                    }
                    _volleyVector = new Vector2(this.location.X, this.location.Y);
               
                    int cannonCount = 0;
                    if (this._shipNbr == 0) { Game1.volleydamageAngle = 0; Game1.volleydamagerange = 0; }
                    for (int i = 0; i < Game1.cannonballsMax; i++)
                    {
                        if (Game1.cannonballs[i] == null)
                        {
                            randomNbr = randomGen.Next(7) * -1;
                            Game1.cannonballs[i] = new Cannonball(this._shipNbr, "R", this._volleyVector, this.heading, this.ballweight, this.ballrange, randomNbr);
                            this._volleyVector.X -= (float)(Math.Sin(this.heading) * 7);
                            this._volleyVector.Y += (float)(Math.Cos(this.heading) * 7);
                            this.shots++;
                            cannonCount++;
                            if (cannonCount >= this.cannon1P) { break; }
                        }
                        
                    }
                        this.cannon1SWait = this.cannon1Reload;
                       this.playCannonFire= true;
                }
                // Reload counters count down by one per tick and stop at 0.
                if (cannon1PWait > 0) { cannon1PWait -= 1; }
                if (cannon1SWait > 0) { cannon1SWait -= 1; }
                if (cannon2PWait > 0) { cannon2PWait -= 1; }
                if (cannon2SWait > 0) { cannon2SWait -= 1; }

                // port === left, starboard === right, NSEW
                if (this.knots > 0)
                {
                    // Turning and moving only happen while knots is above 0. A held turn flag
                    // ramps the rate: at top speed the first tick turns 0.0005 rad, and the tenth
                    // and later ticks turn 0.005 rad. Switching sides restarts the ramp at 0.1.
                    if (Game1.logic[_shipNbr].turnPort == true)
                    {
                        if (_lastTurn == "P") { _lastTurnDelay += 0.1; if(_lastTurnDelay>1) {_lastTurnDelay =1;}}
                        else { _lastTurnDelay = 0.1; }
                        heading -= 0.005f * knots / _topSpeed * _lastTurnDelay;
                        _lastTurn = "P";
                    }
                    if (Game1.logic[_shipNbr].turnStarboard == true)
                    {
                        if (_lastTurn == "S") { _lastTurnDelay += 0.1; if (_lastTurnDelay > 1) { _lastTurnDelay = 1; } }
                        else { _lastTurnDelay = 0.1; }
                        heading += 0.005f * knots / _topSpeed * _lastTurnDelay;
                        _lastTurn = "S";
                    }
                    // With no turn flag set, the ship steers toward headToVector at the full rate,
                    // without the ramp.
                    if (Game1.logic[_shipNbr].turnPort == false && Game1.logic[_shipNbr].turnStarboard == false)
                    {
                       _headToVector = Game1.logic[_shipNbr].headToVector;             
                        // Atan2 measures from the +X axis with Y pointing down. Adding π/2 turns
                        // that into this code's heading, where 0 points to −Y and angles grow
                        // clockwise, matching the movement below. Example: a point straight above
                        // gives −π/2 + π/2 = 0.
                        radians = Math.Atan2(_headToVector.Y - location.Y, _headToVector.X - location.X);
                        newHeading = radians + Math.PI / 2;
                        if (newHeading < 0)
                        {
                           newHeading +=  Math.PI *2;
                        }
                        // The ship turns clockwise when the target heading lies within half a
                        // circle clockwise of the current one, or lies past 0 from a heading above
                        // π; otherwise it turns anticlockwise. Example: with heading 6.0 and
                        // target 0.5, 0.5 + π = 3.64 is below 6.0, so it turns clockwise across 0.
                        // Since it always steps by a fixed amount, the heading keeps swinging
                        // slightly around the target.
                        if((this.heading < newHeading)&&(this.heading + Math.PI > newHeading))
                        {
                            this.heading += 0.005f * this.knots / this._topSpeed;
                        }
                        else
                            if ((this.heading > Math.PI) && (newHeading + Math.PI < heading))
                            {
                                heading += 0.005f * knots / _topSpeed;
                            }
                            else
                            {
                                heading -= 0.005f * knots / _topSpeed;                          
                            }


                        
                       
                    }
                    // Keeps the heading within 0 to 2π after any turn.
                    if (heading > Math.PI * 2)
                    {
                        heading -= Math.PI * 2;
                    }
                    if (heading < 0)
                    {
                        heading += Math.PI * 2;
                    }

                    heading360 = (int)(this.heading * 180 / Math.PI);


                    // Each tick moves 0.03 units per knot, so 10 knots covers 0.3 units; heading 0
                    // moves toward −Y.
                    this.location.X += (float)(Math.Sin(this.heading) * this.knots * 0.03f);
                    this.location.Y -= (float)(Math.Cos(this.heading) * this.knots * 0.03f);
                }
                
                // These points are recomputed on every non-sinking tick, even at 0 knots, because
                // AI and the hit test below read them.
                _tempBow.X = this.location.X + (float)(Math.Sin(this.heading) * 40 );
                _tempBow.Y = this.location.Y - (float)(Math.Cos(this.heading) * 40 );
                _tempStern.X = this.location.X + (float)(Math.Sin(this.heading) * -80);
                _tempStern.Y = this.location.Y - (float)(Math.Cos(this.heading) * -80);
                _tempMidShip = (_tempBow + _tempStern) / 2;
            
              for (int i = 0; i < Game1.cannonballsMax; i++)
              {

                  // Only moving balls fired by another ship are tested.
                  if ((Game1.cannonballs[i] != null) && (Game1.cannonballs[i]._isMoving == true) && (Game1.cannonballs[i]._shooter != this._shipNbr))
                   {
                       
                       // Seen from the ball, the bow and stern lie in roughly opposite directions
                       // only when the ball is on or near the line between them, so a gap within
                       // 0.22 rad of π counts as a hit. The ball is then stopped, so later checks
                       // skip it.
                       double ballToBow = Math.Atan2(_tempBow.Y - Game1.cannonballs[i]._location.Y, _tempBow.X - Game1.cannonballs[i]._location.X);
                       double ballToStern = Math.Atan2(_tempStern.Y - Game1.cannonballs[i]._location.Y, _tempStern.X - Game1.cannonballs[i]._location.X);

                       if ((Math.Abs(Math.PI - Math.Abs(ballToBow - ballToStern)) < 0.22))
                       {
                           Game1.cannonballs[i]._isMoving = false;
                           Game1.cannonballs[i].isHitting = true;
                           Game1.cannonballs[i].playHitSound = true;
                           // The shooter's slot may already be null after sinking, so its hit
                           // count is only increased when the slot still holds a ship.
                           if (Game1.ships[Game1.cannonballs[i]._shooter] != null)
                           {
                               Game1.ships[Game1.cannonballs[i]._shooter].hits += 1;
                           }


                           // Angle damage starts from the gap between ball and ship headings,
                           // folded into 0 to π. That gap is scaled to 1 for a square-on strike
                           // and 0 for a ball running parallel, then cubed. Example: weight 24 at
                           // a right angle gives 24 × 0.0139 ≈ 0.33, while at 45° the factor is
                           // about 0.5, giving about 0.04.
                           double hitAngle = Math.Max(Game1.cannonballs[i]._heading, Game1.ships[this._shipNbr].heading) - Math.Min(Game1.cannonballs[i]._heading, Game1.ships[this._shipNbr].heading);

                           if (hitAngle > Math.PI)
                           {
                               hitAngle = hitAngle - Math.PI;
                           }
                           double hitAngleDegree = Math.Abs(1.57 - hitAngle);

                           hitAngle = 1 - (hitAngleDegree / 1.57);

                           double damageAngle = Math.Round(Game1.cannonballs[i]._weight * Math.Pow(hitAngle, 3) * 0.0139f, 2);

                           // Range damage falls with the square of shotTick over _range: weight 24
                           // at half range gives 24 × 0.75 × 0.0105 ≈ 0.19. Each part is rounded
                           // again to one decimal when added, so 0.33 and 0.19 add 0.3 and 0.2.
                           double firedD = 1 - Math.Pow((double)Game1.cannonballs[i].shotTick / Game1.cannonballs[i]._range, 2);
                           double damageRange = Math.Round(Game1.cannonballs[i]._weight * firedD * 0.0105f, 2);
                           this.damage += (float)Math.Round(damageAngle, 1);
                           this.damage += (float)Math.Round(damageRange, 1);
                           // Hits from ship 0 also accumulate, at two decimals, into the volley
                           // totals that reset when it fires.
                           if (Game1.cannonballs[i]._shooter == 0)
                           {
                               Game1.volleydamageAngle += damageAngle;
                               Game1.volleydamagerange += damageRange;
                           }

                       }
                   }
              }
                // Sinking is triggered once, on the tick when damage first exceeds armor. Sinking
                // a computer ship lowers enemyCounter and adds armor × 10 points, for example 50
                // for armor 5.
                if (this.damage > Game1.ships[_shipNbr].armor)
                {
                    this.isSinking = true;
                    Game1.gameInfo.AddShipStats(_shipNbr);
                    Game1.playSinking = true;
                    if (this._shipNbr > 1) { Game1.enemyCounter -= 1; Game1.gameInfo.gamePoints += (float)Game1.ships[_shipNbr].armor * 10f; }
                }
            }
            else
            {
                // Starting from 255, the counter drops below 3 after 253 ticks, and then both the
                // ship and its logic entry are removed.
                this.sinkingDelay -= 1;
                if (this.sinkingDelay < 3)
                {
                    Game1.ships[this._shipNbr] = null;
                    Game1.logic[this._shipNbr] = null;
                }
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            
        }
        

    }

    
}
