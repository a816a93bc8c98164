/*
 * Decides, for one ship slot per call, the steering, speed and firing flags that Ship.Update reads
 * from Game1.logic. A manually controlled ship gets no changes, and a mouse-controlled ship only
 * gets an aim point straight ahead. Every other ship runs a computer routine. It takes the nearest
 * live ship in slots 0 and 1 as its target and the nearest other live ship in slots 2 to 13 as the
 * ship to avoid. It then requests a broadside when the target is abeam and within long-gun range,
 * turns or closes relative to the target, and lets collision avoidance override the turns and
 * speed.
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
    public class AI
    {
        /// <summary>
        /// Distance to the chosen target in slot 0 or 1. It starts each run at
        /// gameInfo.distanceFar, and if it keeps that value no target was found.
        /// </summary>
        public double distanceHuman;
        /// <summary>
        /// Slot of the target; it keeps its previous value when no closer live ship is found in
        /// slots 0 and 1.
        /// </summary>
        public int interceptShip;
        public double closestAI;
        /// <summary>
        /// Slot of the nearest other computer ship. It is not reset, so it only means something
        /// when closestAI is below distanceFar.
        /// </summary>
        public int avoidanceShip;
        /// <summary>
        /// Point the ship steers toward when neither turn flag is set; Ship.Update turns it into a
        /// heading.
        /// </summary>
        public Vector2 headToVector;
        public bool fire1P;
        public bool fire1S;
        public bool fire2P;
        public bool fire2S;
        public bool turnPort;
        public bool turnStarboard;
        public bool speedup;
        public bool speeddown;
        /// <summary>
        /// Distances from the ship being updated, indexed by ship slot 0 to 13; only live slots are
        /// refreshed on each call.
        /// </summary>
        double[] _distance = new double[14];
        double _tmpRadians1;
        double _tmpRadians2;
        double _broadsideHdg;
        double closestAIHdg;
        bool _enemyport;
        bool _enemystarboard;
        bool _enemyfront;
        bool _enemybehind;
        /// <summary>
        /// When true, the avoidance step is skipped.
        /// </summary>
        public bool rightOfWay;
        public string showFront;
        public string showBehind;
        /// <summary>
        /// Added to the ship's knots by Ship.Update. For computer ships it is +0.1 or -0.2 from the
        /// avoidance step, and 0 otherwise.
        /// </summary>
        public float speedChg = 0.0f;
        double _rangeFar;
        double _rangeClose;
        /// <summary>
        /// Far ends of the broadside range lines, projected from the ship's location and from its
        /// stern point; only updated while the target is within cannon1range.
        /// </summary>
        public Vector2 _rangeTriangleStern;
        public Vector2 _rangeTriangleBow;
        public string D_whereIsAI = "not set";
        /// <summary>
        /// When true, a mouse-controlled ship keeps its current headToVector instead of having it
        /// reset to a point ahead; myKeyboard sets it with C and clears it with A or D.
        /// </summary>
        public bool returnToScreen;
        public double _interceptHdg;
        public double _tmpDiff;
        public double _fireHdg;

        public void Update(int shipNbr)
        {
            // Control 1 gets no changes from this method.
            if (Game1.ships[shipNbr].control == 1)
            {
                // manual
            }
            else
                if (Game1.ships[shipNbr].control == 2) // mouse
                {

                    // An aim point 100 units ahead on the current heading makes Ship.Update's
                    // steering hold course. This is skipped while returnToScreen keeps a fixed aim
                    // point.
                    if (returnToScreen == false)
                    {
                        this.headToVector.X = Game1.ships[shipNbr].location.X + (float)(Math.Sin(Game1.ships[shipNbr].heading) * 100);
                        this.headToVector.Y = Game1.ships[shipNbr].location.Y - (float)(Math.Cos(Game1.ships[shipNbr].heading) * 100);
                    }
                }
                else
                {
                    // All flags are cleared first so that each call decides them afresh; any flag
                    // not set below means no action this tick.
                    fire1P = false;
                    fire1S = false;
                    fire2P = false;
                    fire2S = false;
                    turnPort = false;
                    turnStarboard = false;
                    speedChg = 0;
                    Game1.ships[shipNbr].D_avoid = "n/a";

                    // A sinking ship keeps the cleared flags and does nothing else.
                    if (Game1.ships[shipNbr].isSinking == true) { return; }

                    // 1 what is closest ship (is it human, or AI)
                    double distanceInit = Game1.gameInfo.distanceFar;
                    distanceHuman = distanceInit;
                    // Only slots 0 and 1 are targets. Example: with ships 0 and 1 at 300 and 200
                    // units, distanceHuman ends at 200 and interceptShip at 1.
                    for (int i = 0; i < 2; i++)
                    {
                        if ((Game1.ships[i] != null) && (Game1.ships[i].isSinking == false))
                        {
                            _distance[i] = Vector2.Distance(Game1.ships[shipNbr].location, Game1.ships[i].location);

                            if (_distance[i] < distanceHuman)
                            {
                                distanceHuman = _distance[i];
                                interceptShip = i;
                            }
                        }

                    }
                    // If no live target is closer than distanceFar, the game ends.
                    if (distanceHuman == distanceInit)
                    {
                        Game1.GAMEOVER = true;
                        return;
                    }

                    // 2 Which Ship is closest AI to avoid
                    closestAI = distanceInit;

                    // The ship's own slot is skipped, so a ship never avoids itself.
                    for (int i = 2; i < 14; i++)
                    {
                        if ((Game1.ships[i] != null) && (i != shipNbr) && (Game1.ships[i].isSinking == false))
                        {
                            _distance[i] = Vector2.Distance(Game1.ships[shipNbr].location, Game1.ships[i].location);

                            if (_distance[i] < closestAI)
                            {
                                closestAI = _distance[i];
                                avoidanceShip = i;
                            }
                        }

                    }

                    // Bearing from this ship to the target's midship. It is classified as port or
                    // starboard, and as ahead or behind, relative to the ship's heading.
                    _fireHdg = Game1.gameInfo.CalcHeading(Game1.ships[interceptShip]._tempMidShip, Game1.ships[shipNbr].location);
                    // calc P or S
                    if (Game1.gameInfo.PortOrStarboard(_fireHdg, Game1.ships[shipNbr].heading) == "P")
                    { _enemyport = true; _enemystarboard = false; }
                    else { _enemystarboard = true; _enemyport = false; }
                    _enemyfront = false;
                    _enemybehind = false;
                    // Calc front or back
                    if (Game1.gameInfo.FrontOrBehind(Game1.ships[shipNbr].heading, _fireHdg) == "F")
                    { _enemyfront = true; }
                    else { _enemybehind = true; }
                    
                    _rangeFar = Game1.ships[shipNbr].cannon1range;
                    _rangeClose = Game1.ships[shipNbr].cannon2range;
                    // The broadside heading is the ship's heading turned a quarter circle toward
                    // the target's side, wrapped into 0 to 2π. For example, heading 6.0 to
                    // starboard gives 7.57, which wraps to about 1.29.
                    if (_rangeFar > distanceHuman)  // putting cannons on broadside
                        {
                        if (_enemystarboard == true)
                        {
                            _broadsideHdg = Game1.ships[shipNbr].heading + Math.PI / 2;
                            if (_broadsideHdg > Math.PI * 2) { _broadsideHdg -= Math.PI * 2; }
                        }
                        else
                        {
                            _broadsideHdg = Game1.ships[shipNbr].heading - Math.PI / 2;
                            if (_broadsideHdg < 0) { _broadsideHdg += Math.PI * 2; }
                        }
                        _rangeTriangleBow.X = Game1.ships[shipNbr].location.X + (float)(Math.Sin(_broadsideHdg) * _rangeFar);
                        _rangeTriangleBow.Y = Game1.ships[shipNbr].location.Y - (float)(Math.Cos(_broadsideHdg) * _rangeFar);

                        _rangeTriangleStern.X = Game1.ships[shipNbr]._tempStern.X + (float)(Math.Sin(_broadsideHdg) * _rangeFar);
                        _rangeTriangleStern.Y = Game1.ships[shipNbr]._tempStern.Y - (float)(Math.Cos(_broadsideHdg) * _rangeFar);


                        // A port or starboard volley is requested only when IsBroadside finds the
                        // target's midship abeam; each call also updates the target's highlight.
                        if (_enemyport == true && IsBroadside(shipNbr, interceptShip) == true) { fire1P = true; }
                        if (_enemystarboard == true && IsBroadside(shipNbr, interceptShip) == true) { fire1S = true; }

                    }
                           
                    // Inside gun range, a target ahead makes the ship turn away from the target's
                    // side, and a target behind makes it turn toward that side.
                    if(distanceHuman < Game1.ships[shipNbr].cannon1range) // putting nose at them, turning away
                    {
                        if (_enemyfront == true)
                        {
                            
                            {if (_enemystarboard == true) { turnPort = true; } else { turnStarboard = true; }}
                                
                            }
                        if (_enemybehind == true)
                        {
                            if (_enemystarboard == true) { turnStarboard = true; } else { turnPort = true; }}}
                    else // Going to them
                    {
                        // Out of range, steering aims at a point 100 units ahead of the target
                        // along the target's heading, leading it rather than chasing its current
                        // position.
                        turnPort = false; turnStarboard = false;
                        this.headToVector.X = Game1.ships[interceptShip].location.X + (float)(Math.Sin(Game1.ships[interceptShip].heading) * 100);
                        this.headToVector.Y = Game1.ships[interceptShip].location.Y - (float)(Math.Cos(Game1.ships[interceptShip].heading) * 100);
                    }

                    // 3 which direction is closest ship
                    if ((closestAI < Game1.gameInfo.distanceAvoid) && (this.rightOfWay == false) && (shipNbr > 1))
                    {
                  
                        
                        // Avoidance applies only to a computer ship without right of way that lies
                        // within distanceAvoid of another computer ship. It uses the bearing to
                        // that ship's midship, the side it lies on, and the quadrant RelativeQuad
                        // returns for the two headings.
                        closestAIHdg = Game1.gameInfo.CalcHeading(Game1.ships[avoidanceShip]._tempMidShip, Game1.ships[shipNbr].location);
                        int aQuad = Game1.gameInfo.RelativeQuad(Game1.ships[shipNbr].heading, Game1.ships[avoidanceShip].heading);
                        string aPorS = Game1.gameInfo.PortOrStarboard(closestAIHdg, Game1.ships[shipNbr].heading);
                           

                        
                        // With the other ship ahead, this ship slows by 0.2 inside distCritical
                        // and otherwise speeds up by 0.1. The attack turns are replaced by a turn
                        // chosen from side and quadrant; other side and quadrant pairs leave both
                        // turn flags clear, so steering falls back to headToVector.
                        if (Game1.gameInfo.FrontOrBehind(Game1.ships[shipNbr].heading, closestAIHdg) == "F")
                        {
                            showFront = "Front";
                            D_whereIsAI = "They in Front";
                            if (closestAI < Game1.gameInfo.distCritical)
                            {this.speedChg = -0.2f;}
                            else{this.speedChg = 0.1f;}
                            this.turnPort = false; this.turnStarboard = false;
                           
                           
                            if(aPorS=="P")
                            {
                                if(aQuad ==1 )
                                    {this.turnStarboard = true;}
                                if(aQuad ==4 )
                                    {this.turnPort = true;} 
                               

                            }
                            else // starboard
                            {
                                if(aQuad == 2)
                                    {this.turnPort = true;} 
                                if(aQuad == 3)
                                    { this.turnStarboard = true; }
                            }
                        }
                        else // Ship is behind them
                        {
                            // With the other ship behind, turns change only inside distCritical,
                            // and then by quadrant alone: quadrants 1 and 3 turn starboard and 2
                            // and 4 turn port on either side. Outside distCritical the attack
                            // turns stand and speedChg stays 0.
                            D_whereIsAI = "They Behind";
                            showBehind = "Behind";
                            if (closestAI < Game1.gameInfo.distCritical)
                            {
                                
                        
                                if(aPorS =="P")
                                {
                                    if (aQuad == 1)
                                    { this.turnStarboard = true; }
                                    if (aQuad == 2)
                                    { this.turnPort = true; }
                                    if (aQuad == 3)
                                    { this.turnStarboard = true; }
                                    if (aQuad == 4)
                                    { this.turnPort = true; }
                                }
                                else
                                {
                                    if (aQuad == 1)
                                    { this.turnStarboard = true; }
                                    if (aQuad == 2)
                                    { this.turnPort = true; }
                                    if (aQuad == 3)
                                    { this.turnStarboard = true; }
                                    if (aQuad == 4)
                                    { this.turnPort = true; }
                                }
                            }
                        }
                    }
                    else
                    { D_whereIsAI = "RoW or Too Far"; this.speedChg = 0.1f; }


                }
        }

        /// <summary>
        /// Treats ship me as the segment from its location to its stern point and tests whether
        /// ship them's midship lies abeam of it. The angle at the segment end farther from the
        /// midship is always acute, so the sign of the cosine at the nearer end decides whether the
        /// midship projects onto the segment.
        /// </summary>
        public static bool IsBroadside(int me, int them)
        {

            double a = Vector2.Distance(Game1.ships[me].location, Game1.ships[me]._tempStern);//stern
            double b = Vector2.Distance(Game1.ships[them]._tempMidShip, Game1.ships[me].location);//tri v
            double c = Vector2.Distance(Game1.ships[them]._tempMidShip, Game1.ships[me]._tempStern); //tri n

            // Only the sign is used, so dividing by 2·b·c instead of 2·a·short gives the same
            // answer. Example: with a = 80 and the midship 100 out from the segment's centre, b =
            // c ≈ 107.7 and num = 6400 > 0, so the result is true. With the midship 100 ahead of
            // the location, b = 100, c = 180 and num = −16000, so the result is false.
            double num = Math.Pow(a, 2) + Math.Pow(Math.Min(b, c), 2) - Math.Pow(Math.Max(b, c), 2);
            double den = 2 * b * c;
            if (num / den > 0) { Game1.ships[them].highlight = true; return true; }
            else
            { Game1.ships[them].highlight = false; return false; }

           

        }
        


       
    }
   
}
