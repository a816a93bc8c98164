/*
 * Draws an animated ocean as a grid of 400-pixel tiles over the back buffer, with three texture
 * layers drawn on top of one another at each tile position. Initialize sets the tile counts and
 * each layer's starting phase, and LoadContent loads the three textures; both must run before
 * Draw. Each Draw call advances every layer's phase, turns the phase into a tint strength, and
 * opens and closes its own SpriteBatch batch. Update does nothing, so the animation moves one step
 * per drawn frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace SeaBattle
{
  public class Background
  {
    private Texture2D oceanA;
    private Texture2D oceanB;
    private Texture2D oceanC;
    /// <summary>
    /// Phase of each layer, kept roughly between 0 and 70 and stepped by 0.3 per frame; divided by
    /// 100 it becomes the layer's tint strength.
    /// </summary>
    private float oceanAWaveFrequency;
    private float oceanBWaveFrequency;
    private float oceanCWaveFrequency;
    private float oceanAWaveVariable;
    private float oceanBWaveVariable;
    private float oceanCWaveVariable;
    /// <summary>
    /// True while the matching phase rises, false while it falls.
    /// </summary>
    private bool oceanAWaveDirection;
    private bool oceanBWaveDirection;
    private bool oceanCWaveDirection;
    /// <summary>
    /// Top-left corner of each layer's current tile; Draw resets these to the origin at the start
    /// of every frame.
    /// </summary>
    private Vector2 oceanStartA;
    private Vector2 oceanStartB;
    private Vector2 oceanStartC;
    /// <summary>
    /// Number of tile columns and rows drawn.
    /// </summary>
    private int xTimes;
    private int yTimes;
    private Random randomGen = new Random();

    public Background() { }
    public void Initialize()
    {
      this.oceanStartA = new Vector2(0, 0);
      this.oceanStartB = new Vector2(0, 0);
      this.oceanStartC = new Vector2(0, 0);
      this.oceanAWaveFrequency = 0;
      // Starting the layers at 0, 33 and 66 keeps them out of step, so their brightness peaks on
      // different frames.
      this.oceanBWaveFrequency = 33;
      this.oceanCWaveFrequency = 66;
      this.oceanAWaveDirection = true;
      this.oceanBWaveDirection = true;
      this.oceanCWaveDirection = true;
      // Integer division plus one gives enough 400-pixel tiles to cover the screen; for example, a
      // width of 1024 gives 2 + 1 = 3 columns covering 1200 pixels.
      this.xTimes = Game1.graphics.PreferredBackBufferWidth / 400 + 1;
      this.yTimes = Game1.graphics.PreferredBackBufferHeight / 400 + 1;
    }
    ///<summary>
    /// Ocean images are located in SeaWolf1Content/Graphics/
    ///</summary>''' 
    public void LoadContent()
    {
      oceanA = Game1.content.Load<Texture2D>(@"Graphics\2D_ocean_A_400");
      oceanB = Game1.content.Load<Texture2D>(@"Graphics\2D_ocean_B_400");
      oceanC = Game1.content.Load<Texture2D>(@"Graphics\2D_ocean_C_400");
    }

    public void Update()
    {
    }


    ///<summary>
    ///   A GENERAL TILED SCENE AS PART OF VIEWPORT BECAUSE IMAGING WRAPPING AROUND MAP
    ///</summary>''' 
    public virtual void Draw()
    {

      Game1.spriteBatch.Begin();

      // The tiling loop below leaves the positions advanced, so they must go back to the origin
      // before each frame's grid is drawn.
      this.oceanStartA.X = 0;
      this.oceanStartA.Y = 0;
      this.oceanStartB.X = 0;
      this.oceanStartB.Y = 0;
      this.oceanStartC.X = 0;
      this.oceanStartC.Y = 0;

      int xTimesDrawn = 1;
      Color color = new Color(255, 255, 255);
      if (this.oceanAWaveDirection == true)
      {
        this.oceanAWaveFrequency += .3f;
      }
      else
      {
        this.oceanAWaveFrequency -= .3f;
      }

      if (this.oceanBWaveDirection == true)
      {
        this.oceanBWaveFrequency += .3f;
      }
      else
      {
        this.oceanBWaveFrequency -= .3f;
      }

      if (this.oceanCWaveDirection == true)
      {
        this.oceanCWaveFrequency += .3f;
      }
      else
      {
        this.oceanCWaveFrequency -= .3f;
      }

      // The direction flips only after the phase has passed the bound, so the phase can overshoot
      // a little: 69.9 + 0.3 = 70.2 turns the direction, and the next frame brings it back to
      // 69.9.
      if (this.oceanAWaveFrequency > 70)
      {
        this.oceanAWaveDirection = !this.oceanAWaveDirection;
      }
      if (this.oceanAWaveFrequency < 0)
      {
        this.oceanAWaveDirection = !this.oceanAWaveDirection;
      }
      // Scaling white by this factor, about 0 to 0.7, fades the layer in and out.
      this.oceanAWaveVariable = this.oceanAWaveFrequency * .01f;

      if (this.oceanBWaveFrequency > 70)
      {
        this.oceanBWaveDirection = !this.oceanBWaveDirection;
      }
      if (this.oceanBWaveFrequency < 0)
      {
        this.oceanBWaveDirection = !this.oceanBWaveDirection;
      }
      this.oceanBWaveVariable = this.oceanBWaveFrequency * .01f;


      if (this.oceanCWaveFrequency > 70)
      {
        this.oceanCWaveDirection = !this.oceanCWaveDirection;
      }
      if (this.oceanCWaveFrequency < 0)
      {
        this.oceanCWaveDirection = !this.oceanCWaveDirection;
      }
      this.oceanCWaveVariable = this.oceanCWaveFrequency * .01f;

      // The counters start at 1 and the tests include the limit, so exactly xTimes columns of
      // yTimes rows are drawn.
      for (; this.xTimes >= xTimesDrawn; xTimesDrawn++)
      {
        int yTimesDrawn = 1;
        for (; this.yTimes >= yTimesDrawn; yTimesDrawn++)
        {
          Game1.spriteBatch.Draw(this.oceanA, this.oceanStartA, color * this.oceanAWaveVariable);
          Game1.spriteBatch.Draw(this.oceanB, this.oceanStartB, color * this.oceanBWaveVariable);
          Game1.spriteBatch.Draw(this.oceanC, this.oceanStartC, color * this.oceanCWaveVariable);
          this.oceanStartA.Y += 400;
          this.oceanStartB.Y += 400;
          this.oceanStartC.Y += 400;
        }
        // Once a column is finished, move one tile to the right and back to the top.
        this.oceanStartA.X += 400;
        this.oceanStartA.Y = 0;
        this.oceanStartB.X += 400;
        this.oceanStartB.Y = 0;
        this.oceanStartC.X += 400;
        this.oceanStartC.Y = 0;

      }
      Game1.spriteBatch.End();
    }
  }
}
