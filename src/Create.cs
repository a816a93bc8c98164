/*
 * Builds one ship of the fleet from a fixed table of stats chosen by its slot number, and stores
 * it in Game1.ships at that slot. It also gives the same slot a fresh AI in Game1.logic. The slot
 * number is passed to the Ship constructor as well, and control, location and heading go through
 * unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace SeaBattle
{
  public class Create
  {
    /// <summary>
    /// Slots 0 to 13 each have their own name and stats. Any other slot number stores no ship but
    /// still assigns an AI. Calling this again for a slot replaces both the ship and its AI.
    /// </summary>
    public void Ship(int shipNbr, int control, Vector2 location, double heading)
    {
      switch (shipNbr)
      {
        // GI counts slots 0 and 1 as the human fleet and every higher slot as an enemy.
        case 0:
          //Hvy Cruiser, 360 Heading, 240"Range"
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Jolly Roger", 6, 8, 16, 360, 240, 0, 0, 0, 0, 0, 0, 15, 11, location, heading);
          break;
        case 1:
          //Hvy Cruiser
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Happy Hunter", 2, 8, 16, 360, 240, 0, 0, 0, 0, 0, 0, 15, 11, location, heading);
          break;
        // Within a ship class the values usually repeat except for the name and the second-to-last
        // argument; for example, slot 2 passes 12 where slot 3 passes 11. The two frigates differ
        // in more places.
        case 2:
          //Light Cruiser, 250 Heading, 300 Range
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Hungry Parrot", 0, 7, 10, 250, 300, 1, 0, 0, 0, 0, 0, 12, 6, location, heading);
          break;
        case 3:
          //Light Cruiser, 250 Heading
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "San Martino", 0, 7, 10, 250, 300, 1, 0, 0, 0, 0, 0, 11, 6, location, heading);
          break;
        case 4:
          //Gunboat, 300 Heading, 300 Range
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Sally Jane", 1, 7, 12, 300, 300, 2, 0, 0, 0, 0, 0, 10, 7, location, heading);
          break;
        case 5:
          //Gunboat
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Crimson Rose", 1, 7, 12, 300, 300, 2, 0, 0, 0, 0, 0, 9, 7, location, heading);
          break;
        case 6:
          //Sloop, 320 Heading, 240 Range
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Santana", 3, 8, 12, 320, 240, 3, 0, 0, 0, 0, 0, 9, 8, location, heading);
          break;
        case 7:
          //Sloop
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Revenge", 3, 8, 12, 320, 240, 3, 0, 0, 0, 0, 0, 8, 8, location, heading);
          break;
        case 8:
          //Sloop
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Boney Gull", 3, 8, 12, 320, 240, 3, 0, 0, 0, 0, 0, 8, 8, location, heading);
          break;
        case 9:
          //Sloop
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Phantom", 3, 8, 12, 320, 240, 3, 0, 0, 0, 0, 0, 9, 8, location, heading);
          break;
        case 10:
          //Frigate, 320 Heading, 240 Range
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Dark Winds", 4, 8, 12, 320, 240, 4, 0, 0, 0, 0, 0, 8, 8, location, heading);
          break;
        case 11:
          //Frigate
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Black Pearl", 4, 10, 12, 320, 240, 5, 0, 0, 0, 0, 0, 9, 8, location, heading);
          break;
        case 12:
          //Destroyer, 330 Heading, 240 Range
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Yamamoto", 5, 10, 12, 330, 240, 6, 0, 0, 0, 0, 0, 8, 9, location, heading);
          break;
        case 13:
          //Destroyer Bismarck
          Game1.ships[shipNbr] = new Ship(shipNbr, control, "Bismarck", 5, 10, 12, 330, 240, 6, 0, 0, 0, 0, 0, 10, 9, location, heading);
          break;
      }
      // This runs for every slot number, including numbers the switch does not match.
      Game1.logic[shipNbr] = new AI();
    }
    public Create() { }
  }
}
