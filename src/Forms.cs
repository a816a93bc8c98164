/*
 * Draws the left-hand info panels, each showing one ship's live statistics, and draws the start
 * splash image. LoadContentGraphics must run before either draw method. Neither draw method begins
 * or ends the SpriteBatch, so the caller must call them inside an open batch. Fonts come from
 * Game1, ship data from Game1.ships, and the speed and damage text from Game1.showKnots and
 * Game1.showDamage.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace SeaBattle
{
  class Forms
  {
    /// <summary>
    /// These textures stay null until LoadContentGraphics runs.
    /// </summary>
    private Texture2D startSplash;
    private Texture2D infoboxA1;
    /// <summary>
    /// Y coordinate of the next text row inside the current box; it grows as each row is drawn.
    /// </summary>
    private int _line;
    private Color _color1;
    private Color _color2;
    private SpriteFont _font10;
    private SpriteFont _font14;

    ///<summary>
    ///  CONSTRUCTOR
    ///</summary>'''
    public Forms()
    {
      this._font10 = Game1._xfont10;
      this._font14 = Game1._xfont14;
    }

    ///<summary>
    ///  '''======== METHODS =========
    ///</summary>'''
    public void LoadContentGraphics()
    {
      infoboxA1 = Game1.content.Load<Texture2D>(@"Graphics\infobox_A");
      startSplash = Game1.content.Load<Texture2D>(@"Graphics\startSplash");
    }
   
   ///<summary>
   ///  INFOBOXES ARE DISPLAY BOXES ON THE LEFT SIDE OF SCREEN (boxNbr)
   ///</summary> '''
   
    public void Infobox(int boxNbr, int shipNbr)
    {
      // Reading the fonts again on every call picks up whatever Game1 holds at draw time, not what
      // it held when this object was built.
      this._font10 = Game1._xfont10;
      this._font14 = Game1._xfont14;
      // Boxes are stacked 170 pixels apart, so box 1 starts at y 0 and box 3 at y 340. The rows
      // below use 25 + 6 × 20 = 145 pixels of each box.
      this._line = (boxNbr - 1) * 170;
      Game1.spriteBatch.Draw(infoboxA1, new Vector2(0, this._line), null, Color.White, 0f, new Vector2(0, 0), 1f, Game1.effects, 0.5f); 
      // Ships 0 and 1 get a black name; every other ship gets a green one.
      if (shipNbr <= 1)
      {
        this._color1 = Color.Black;
      }
      else
      {
        this._color1 = Color.Green;
      }
      this._color2 = Color.Green;
      Game1.spriteBatch.DrawString(this._font14, Game1.ships[shipNbr].shipName, new Vector2(10, this._line), this._color1);
      this._line += 25;
      Game1.spriteBatch.DrawString(this._font10, "Cannons:Armor", new Vector2(10, this._line), this._color2);
      string cannon1_armor;
      cannon1_armor = Game1.ships[shipNbr].cannon1P.ToString();
      cannon1_armor += ":";
      cannon1_armor += Game1.ships[shipNbr].armor.ToString();
      Game1.spriteBatch.DrawString(this._font10, cannon1_armor, new Vector2(115, this._line), this._color2);
      this._line += 20;
      Game1.spriteBatch.DrawString(this._font10, "Heading", new Vector2(10, this._line), this._color2);
      Game1.spriteBatch.DrawString(this._font10, Game1.ships[shipNbr].heading360.ToString(), new Vector2(115, this._line), this._color2);
      this._line += 20;
      Game1.spriteBatch.DrawString(this._font10, "Knots", new Vector2(10, this._line), this._color2);
      Game1.spriteBatch.DrawString(this._font10, Game1.showKnots[shipNbr].ToString(), new Vector2(115, this._line), this._color2);
      this._line += 20;
      Game1.spriteBatch.DrawString(this._font10, "Shots", new Vector2(10, this._line), this._color2);
      Game1.spriteBatch.DrawString(this._font10, Game1.ships[shipNbr].shots.ToString(), new Vector2(115, this._line), this._color2);
      this._line += 20;
      Game1.spriteBatch.DrawString(this._font10, "Hits", new Vector2(10, this._line), this._color2);
      Game1.spriteBatch.DrawString(this._font10, Game1.ships[shipNbr].hits.ToString(), new Vector2(115, this._line), this._color2);
      this._line += 20;
      Game1.spriteBatch.DrawString(this._font10, "Percent", new Vector2(10, this._line), this._color2);
      if (Game1.ships[shipNbr] != null)
      {
        if (Game1.ships[shipNbr].shots > 0)  //Avoid divide by zero
        {
          // The cast avoids integer division; rounding first gives whole percentages, e.g. 1 of 3
          // shows 33.
          double hitpercent = Math.Round((double)Game1.ships[shipNbr].hits / Game1.ships[shipNbr].shots, 2) * 100;
          // G15 hides floating-point noise in the last digits. For example, 4 hits of 7 shots
          // rounds to 0.57, and 0.57 × 100 comes out as 56.99999999999999, which prints as 57.
          Game1.spriteBatch.DrawString(this._font10, hitpercent.ToString("G15"), new Vector2(115, this._line), this._color2);
          // The percent sign sits at a fixed x of 135, whatever the width of the number before it.
          Game1.spriteBatch.DrawString(this._font10, "%", new Vector2(135, this._line), this._color2);
        }
      }
      this._line += 20;
      Game1.spriteBatch.DrawString(this._font10, "Damage", new Vector2(10, this._line), this._color2);
      Game1.spriteBatch.DrawString(this._font10, Game1.showDamage[shipNbr].ToString(), new Vector2(115, this._line), this._color2);
    }

    /// <summary>
    /// Draws the splash at a fixed screen position, unscaled and untinted.
    /// </summary>
    public void StartSplash()
    {
      Game1.spriteBatch.Draw(this.startSplash, new Vector2(270, 150), null, Color.White, 0, 
          new Vector2(0, 0), 1f, Game1.effects, 0.5f);
    }
  }
}
