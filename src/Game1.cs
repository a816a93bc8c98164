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
    /// <summary>
    /// This is the main type for your game
    /// </summary>

    // Description: 
    //       1 - display function 
    //               The sprites for the ship, crosshairs, the cannonball, water and background images
    //               the cannon fire animation and their locations is called from in here.
    //       2 - Much of game's functions are called in here. Important objects are defined as global.
    //               See the variables below. Public access anywhere.
    //               The mouse object, the cannonball object, the ship object who owns the cannonballs.
    //               The keyboard ship object and its cannon ball. The background object. The variables
    //               that belong to the game control stuff. And the Ai logic as the ship objects property.
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        // keep instance variables real simple
        #region instance variables
        // Grabbed a library to handle all of the graphics needs.
        public static GraphicsDeviceManager graphics;
        // Holds the instance of the graphics library
        public static ContentManager content;

        // The sprite batch is used to draw, modify color, size, rotation, set properties and display the sprites, or images.
        public static SpriteBatch spriteBatch;

        // Some sprites are built with forms. I considered this a text graphic instead of a picture
        private static Forms ShowForm;
        private static Instructions ShowInstructs;

        public static Texture2D infoboxA1;

        // Ship knots and damage are rounded to one decimal place here for display.
        public static float[] showKnots;
        public static float[] showDamage;

        // One of the special abilities of the SPriteBatch is that you can control which way the Sprite 
        // is facing. The image is flipped in the horizontal, vertically or in both directions depending on
        // the effects parameter.
        public static SpriteEffects effects;

        // _xfont10 and _xfont14 are the fonts for writing out the instructions and game over information
        public static SpriteFont _xfont10;
        public static SpriteFont _xfont14;

        public Vector2 mouseVector;

        private Image crossHairs;
        // Starting location of the mouse.
        private Vector2 mouseloc;
        // The crosshairs texture drawn at the mouse position.
        Texture2D texture2DMouse;

        // The myMouse object locates the position of the mouse and handles the mouse button calls.
        // It works with the keyboard object just below it.
        public static myMouse mouseguy;
        public static myKeyboard keyguy;

        // See Draw below. These textures are kept loaded.
        Texture2D texture2DBall;
        Texture2D texture2DYellowBall;
        // Temporary ball texture used for the debug bow marker.
        Texture2D tmpBall;

        // This is what the screen looks like before a game is started.
        public static Texture2D startSplash;

        // Used to countdown when we display the starting splash.
        private static int splashTicks;

        // Sound usage  - soundBank.PlayCue("imported sound"); see the Sound class at the bottom of the page.
        public AudioEngine audioEngine;
        public WaveBank waveBank;
        public SoundBank soundBank;

        // When a ship has sunk this sound is played.
        public static bool playSinking;

        // The Create class holds all of the ship creations and is used throughout the game.
        public static Create create;
        
        // The brains of the enemy ships are made up of these arrays.
        public static AI[] logic;
        public static Ship[] ships;
        public static Texture2D[] shipPics; // ships - Here you have the ship sprites to draw.
        public static Cannonball[] cannonballs;

        public static int cannonballsMax;

        // Describes the different cannon firing animation sprites to draw.
        // These images are like old style movie reels, one per frame of the animation.
        public static Texture2D[] firepics;

        // The object responsible for updating the score and the time for the game.
        public static GI gameInfo;

        public static Background background;
        public static Texture2D spriteTexture;

        public static Vector2 ballRVector;
        public static Vector2 ballLVector;

        public static float hits;
        public static float shots;
        public static double percent;

        public static double enemydamage;
        public static double playerdamage;

        public static double debug1;
        public static double debug2;

        private int randomNbr;
        /// <summary>
        /// One generator is kept for the game's life. Creating new ones in quick succession can
        /// repeat the same time-based seed and give the same spawn rows.
        /// </summary>
        System.Random randomGen = new System.Random();

        public static string[] shipNames;
        public static int shipCounter;
        public static int enemyCounter;

        public static bool GAMEOVER;
        public static bool PAUSED;
        public static bool INSTRUCTIONS;
        public static bool EXIT;

        private bool drawDebugs;

        public static double volleydamagerange;
        public static double volleydamageAngle;

        static string screenStatus = "start"; // must be lower case to work with Draw string compare

        public static SoundEffect[] shoot;
        public static SoundEffect hit1;
        public static SoundEffect sinkBubbles;
        #endregion instance variables
        #region constructor/initialize
        public Game1()
        {
            // Set to true to draw the debug markers around the ships.
            drawDebugs = false;

            graphics = new GraphicsDeviceManager(this);
            // The spawn code reads the height for its Y range, but its off-screen X 1100 is a
            // literal, so change them together.
            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 768;
            graphics.PreferMultiSampling = false;

            // Assets are loaded through this manager rather than the game's own Content, with
            // paths relative to the Content folder.
            content = new ContentManager(base.Services);
            content.RootDirectory = "Content";

            ShowForm = new Forms();
            ShowInstructs = new Instructions();

            // Size of the cannonball pool allocated in Initialize and bound of every loop over it.
            cannonballsMax = 96;

            mouseloc.X = 700;
            mouseloc.Y = 500;

            crossHairs = new Image();
            mouseguy = new myMouse();  // the mouse controlled ship
            keyguy = new myKeyboard(); // the AI boat that the keyboard works on

            create = new Create(); // handles the logic creations and initialization

            background = new Background(); // the wave animation handling

            // The game ends when all the ships are defeated.
            GAMEOVER = false;
            // The game opens paused with instructions on screen, so no ship or cannonball moves
            // until unpaused.
            PAUSED = true;
            INSTRUCTIONS = true; // Display some instructions for the start of the program
            EXIT = false;

            // game statistics
            gameInfo = new GI();

            volleydamageAngle = 0;
            volleydamagerange = 0;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            debug1 = 0;
            debug2 = 0;

            // All per-ship arrays hold 14 entries, matching the hard-coded 14 in the Update and
            // Draw loops and the top spawn index 13.
            showKnots = new float[14];
            showDamage = new float[14]; 

            splashTicks = 0;


            ShowInstructs.Initialize();
            background.Initialize();

            cannonballs = new Cannonball[cannonballsMax];
            playSinking = false; // no ship sink sound yet

            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);

            logic = new AI[14]; // The logic holds calculations for the AI enemy ships.
            ships = new Ship[14];

            // base.Initialize runs LoadContent, which creates ships into logic and ships. Those
            // arrays must be allocated above this call, not after it.
            base.Initialize();
        }
        #endregion constructor/initialize
        #region Content methods
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            _xfont14 = content.Load<SpriteFont>("Graphics/zfont14");
            _xfont10 = content.Load<SpriteFont>("Graphics/zfont10");

            ShowForm.LoadContentGraphics();
            ShowInstructs.LoadContentGraphics();

            texture2DMouse = Game1.content.Load<Texture2D>(@"Graphics\crosshairs");

            background.LoadContent();

            texture2DYellowBall = Game1.content.Load<Texture2D>(@"Graphics\yellowball");
            texture2DBall = Game1.content.Load<Texture2D>(@"Graphics\cannonball7x7");
            tmpBall = texture2DBall;

            //-ship displays
            shipPics = new Texture2D[7];
            shipPics[0] = Game1.content.Load<Texture2D>(@"Graphics\sloop1");
            shipPics[1] = Game1.content.Load<Texture2D>(@"Graphics\sloop2");
            shipPics[2] = Game1.content.Load<Texture2D>(@"Graphics\frigate1");
            shipPics[3] = Game1.content.Load<Texture2D>(@"Graphics\frigate2");
            shipPics[4] = Game1.content.Load<Texture2D>(@"Graphics\galleon1");
            shipPics[5] = Game1.content.Load<Texture2D>(@"Graphics\galleon2");
            shipPics[6] = Game1.content.Load<Texture2D>(@"Graphics\frigate0");

            //-Loading of 19 cannon fire animation frames
           
            firepics = new Texture2D[19];
            // Each picture is loaded into two to four consecutive slots so that frame index =
            // shotTick holds one picture for several ticks. The last picture holds for four ticks.
            // ContentManager returns the cached texture for a repeated asset name, so the repeats
            // cost no extra memory.
            firepics[0] = Game1.content.Load<Texture2D>(@"Graphics\firepic1");
            firepics[1] = Game1.content.Load<Texture2D>(@"Graphics\firepic1");

            firepics[2] = Game1.content.Load<Texture2D>(@"Graphics\firepic2");
            firepics[3] = Game1.content.Load<Texture2D>(@"Graphics\firepic2");

            firepics[4] = Game1.content.Load<Texture2D>(@"Graphics\firepic3");
            firepics[5] = Game1.content.Load<Texture2D>(@"Graphics\firepic3");


            firepics[6] = Game1.content.Load<Texture2D>(@"Graphics\firepic4");
            firepics[7] = Game1.content.Load<Texture2D>(@"Graphics\firepic4");

            firepics[8] = Game1.content.Load<Texture2D>(@"Graphics\firepic5");
            firepics[9] = Game1.content.Load<Texture2D>(@"Graphics\firepic5");

            firepics[10] = Game1.content.Load<Texture2D>(@"Graphics\firepic6");
            firepics[11] = Game1.content.Load<Texture2D>(@"Graphics\firepic6");

            firepics[12] = Game1.content.Load<Texture2D>(@"Graphics\firepic7");
            firepics[13] = Game1.content.Load<Texture2D>(@"Graphics\firepic7");
            firepics[14] = Game1.content.Load<Texture2D>(@"Graphics\firepic7");
             
            firepics[15] = Game1.content.Load<Texture2D>(@"Graphics\firepic8");
            firepics[16] = Game1.content.Load<Texture2D>(@"Graphics\firepic8");
            firepics[17] = Game1.content.Load<Texture2D>(@"Graphics\firepic8");
            firepics[18] = Game1.content.Load<Texture2D>(@"Graphics\firepic8");

            // Sounds
            shoot = new SoundEffect[8];
            shoot[0] = content.Load<SoundEffect>(@"Sounds\shoot0");
            shoot[1] = content.Load<SoundEffect>(@"Sounds\shoot1");
            shoot[2] = content.Load<SoundEffect>(@"Sounds\shoot2");
            shoot[3] = content.Load<SoundEffect>(@"Sounds\shoot3");
            shoot[4] = content.Load<SoundEffect>(@"Sounds\shoot4");
            shoot[5] = content.Load<SoundEffect>(@"Sounds\shoot5");
            shoot[6] = content.Load<SoundEffect>(@"Sounds\shoot6");
            shoot[7] = content.Load<SoundEffect>(@"Sounds\shoot7");

            sinkBubbles = content.Load<SoundEffect>(@"Sounds\sinkbubbles");
            hit1 = content.Load<SoundEffect>(@"Sounds\hit1");

            //  AND now because we have loaded the textures we can load the ships ***************

            // The line below creates our ship that we control with the mouse
            create.Ship(0, 1, new Vector2(600, 600), 0);

            // These are the starting enemy ships of the game
            create.Ship(2, 0, new Vector2(150, 150), 3);
            create.Ship(3, 0, new Vector2(800, 150), 3.8);

            // Must equal the highest index created above, because the next spawn uses shipCounter
            // + 1.
            shipCounter = 3;  // index of the last created ship
            enemyCounter = 2; // two computer controlled ships to start
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }
        #endregion Content methods
        #region Update methods
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {

            // Allows the game to exit
            GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);
            if (gamepadState.Buttons.Back == ButtonState.Pressed)
                         this.Exit();


            mouseguy.Update(0); // Get position and mouse buttons 
            keyguy.Update(0, 1); // update gets keyboard ship position and calls its properties


            if (EXIT == true)
                this.Exit();

            // Input is read above this check, so the input handlers still run while paused.
            // Nothing below, including base.Update, runs until PAUSED is false.
            if (PAUSED == false)
            {
                for (int i = 0; i < cannonballsMax; i++)
                {
                    if (cannonballs[i] != null)
                    {
                        if (cannonballs[i]._isMoving == true) // if moving we keep updating "else" removes it from process
                        {
                            cannonballs[i].Update();
                        }
                        else
                        {
                            // The hit sound plays once, on the frame the ball stops. The slot is
                            // then emptied so a new ball can use it.
                            if (cannonballs[i].playHitSound == true)
                            {
                                hit1.Play();
                                cannonballs[i].playHitSound = false;
                            }
                            cannonballs[i] = null; // clear it out
                        }
                    }
                }

                for (int i = 0; i < 14; i++) { // 14 ships with AI

                    if (ships[i] != null)
                    {
                        // Assumes logic[i] is filled whenever ships[i] is, so ships must always be
                        // created together with their AI entry.
                        logic[i].Update(i);       // use math to find out what the brains are doing.

                        ships[i].Update();
                        // Checked again because the slot can be cleared by the calls above.
                        // Reading knots from an empty slot would throw.
                        if (ships[i] != null)
                        {
                            // Rounds to one decimal for display, for example knots 4.37 shows as
                            // 4.4.
                            showKnots[i] = (float)Math.Round(ships[i].knots, 1); // ship.knots is speed.
                            showDamage[i] = (float)Math.Round(ships[i].damage, 1);
                            if (ships[i].playCannonFire == true)
                            {
                                shoot[ships[i].cannon1Sound].Play();
                            }
                        }

                        // Played and cleared at once, so one sinking gives one sound even though
                        // the check repeats for every live ship.
                        if (playSinking == true)
                        {
                            sinkBubbles.Play();
                            playSinking = false;
                        }
                    }
                    else // Ok, so a ship has sunk. Now we need to replace it with a new one.
                    {
                        if (i > 1)
                        {

                            // Only tested on slots above 1, so the mouse ship in slot 0 and the
                            // keyboard ship in slot 1 never trigger a replacement enemy. Slots 4
                            // to 13 stay empty until used, so this branch keeps being reached
                            // while enemies remain to be spawned.
                            if ((shipCounter > 12) && (enemyCounter == 0)) // shipCounter never decrements
                            {
                                GAMEOVER = true;
                            } // We seem to have defeated the enemy. Game is completed.

                            // At most two enemies are afloat at once, and new enemies take indexes
                            // up to 13, the last slot of the 14-entry arrays. Starting from
                            // shipCounter 3, slots 4 to 13 are filled in turn, which gives 2
                            // starting enemies plus 10 replacements.
                            if ((shipCounter < 13) && (enemyCounter < 2))
                            {
                                shipCounter++;
                                enemyCounter++;


                                // Next(768) returns 0 to 767, so the spawn row always falls within
                                // the screen height.
                                randomNbr = randomGen.Next(graphics.PreferredBackBufferHeight); // spawn a ship at random Y location because border is 1024X768

                                // A new enemy computer controlled ai ship replaces the old, sunken enemy ship
                                create.Ship(shipCounter, 0, new Vector2(1100f, randomNbr), 4.71);
                            }
                        }
                    }
                }

                // When all of the ships are defeated the game ends.
                if (GAMEOVER==true)
                    gameInfo.GameOver();
                else gameInfo.RightOfWay();

                base.Update(gameTime);
            }
        }
        #endregion Update Methods
        #region Display methods
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            base.Draw(gameTime);
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);
            background.Draw();

            // Now sprite draws are being made for the splash startup or for the games progress. 
            spriteBatch.Begin();

            // The screenStatus is part of prepping the game for the interval of instruction display.
            if ((screenStatus == "start" && splashTicks < 120))
            {
                ShowForm.StartSplash();
                ShowInstructs.ShowInstructions();
                splashTicks++;
            } 
            else
            {
                // Once set to "run", the splash branch is skipped for the rest of the game.
                screenStatus = "run";
            }


            // Begin() with no arguments uses deferred sorting, so the layer depth arguments in
            // these draws do not change the order. Later calls draw on top: ships cover
            // cannonballs, and the text and instructions cover everything.
            spriteBatch.Draw(texture2DMouse, mouseguy.position, null, Color.White, 0, new Vector2(11, 11), 1.0f, Game1.effects, 0);

            int tempCounter; // counts the ships shown for the info boxes
            for (int i = 0; i < cannonballsMax; i++)
            {
                //-we draw the cannon ball fire animation
                if ((cannonballs[i] != null && cannonballs[i]._isMoving == true) || (cannonballs[i] != null && cannonballs[i].isHitting == true))
                {
                    // shotTick 0 to 18 indexes the 19 firepics entries directly. Any value outside
                    // that range would run past the array.
                    if (cannonballs[i].shotTick >= 0 && cannonballs[i].shotTick <= 18)
                    {

                        spriteBatch.Draw(firepics[cannonballs[i].shotTick], cannonballs[i]._location, null, Color.White, (float)cannonballs[i]._heading, cannonballs[i].origin, 1, Game1.effects, 0.1f);
                    }

                    // The ball itself only appears once the muzzle animation has passed its last
                    // frame.
                    if (cannonballs[i].shotTick >= 19 && cannonballs[i]._isMoving == true)
                    {

                        // The cannonball is scaled by its weight.
                        float scale = cannonballs[i]._weight * 0.04f;


                        // This is the cannonball
                        spriteBatch.Draw(texture2DBall, cannonballs[i]._location, null, Color.CornflowerBlue, (float)cannonballs[i]._heading, cannonballs[i].origin, scale, Game1.effects, 0.1f);
                    }

                    // The yellow impact ball overlaps the last frames of the fire animation, from
                    // tick 14 on.
                    if (cannonballs[i].shotTick >= 14 && cannonballs[i].isHitting == true)
                    {
                        spriteBatch.Draw(texture2DYellowBall, cannonballs[i]._location, Color.CornflowerBlue);
                    }
                }
            }


            tempCounter = 0;
            for (int i = 0; i < 14; i++)
            { // 14 ships with AI
                if (ships[i] != null)
                {
                    // Counts only live ships, so info boxes are numbered 1, 2, 3… with no gaps
                    // left by sunk slots.
                    tempCounter++;
                    ShowForm.Infobox(tempCounter, i); // The info box images are drawn on the spriteBatch

                    // fade ship - sinking delay - as the ship nears its final sink.
                    Color actual_color = new Color(255, 255, 255);

                    // sinkingDelay is scaled by about 1/255 to make the alpha, so values from 0 to
                    // 255 map to transparent through opaque. For example, 255 gives about 1.0
                    // (full colour) and 128 gives about 0.5, so the ship fades as the delay counts
                    // down.
                    spriteBatch.Draw(shipPics[ships[i].pic], ships[i].location, null, actual_color * (ships[i].sinkingDelay * 0.003921f), (float)ships[i].heading, ships[i].origin, 1.0f, Game1.effects, 1);

                    if (drawDebugs == true)
                    {
                        // Draw a marker at the ship location
                        spriteBatch.Draw(texture2DBall, ships[i].location, null, Color.White, (float)ships[i].heading, new Vector2(3, 3), 1.0f, Game1.effects, 0);

                        if (ships[i].highlight == true)
                        {
                            // Swapped in for this one draw and reset right after, so the highlight
                            // does not carry over to the next ship's bow marker.
                            tmpBall = texture2DYellowBall;
                        }
                        spriteBatch.Draw(tmpBall, ships[i]._tempBow, null, Color.White, (float)ships[i].heading, new Vector2(3, 3), 1.0f, Game1.effects, 0);
                        tmpBall = texture2DBall;
                  

                        spriteBatch.Draw(texture2DYellowBall, ships[i]._tempMidShip, null, Color.White, (float)ships[i].heading, new Vector2(3, 3), 1.0f, Game1.effects, 0);
                        spriteBatch.Draw(texture2DBall, ships[i]._tempStern, null, Color.CornflowerBlue, (float)ships[i].heading, new Vector2(3, 3), 1.0f, Game1.effects, 0);
 
                        // The bow firing box
                        spriteBatch.Draw(texture2DBall, logic[i]._rangeTriangleBow, Color.CornflowerBlue);
                        // The stern firing box
                        spriteBatch.Draw(texture2DBall, logic[i]._rangeTriangleStern, Color.CornflowerBlue);
                        // Ship 0 heads for the mouse, whose point is already drawn as the
                        // crosshairs.
                        if (i > 0)
                        {
                            // marks the point the ship is heading to
                            spriteBatch.Draw(firepics[3], logic[i].headToVector, Color.CornflowerBlue);
                        }

                    }
                }
            }

            //-Game over messages
            if (GAMEOVER == true && enemyCounter > 0)
            {
                spriteBatch.DrawString(Game1._xfont14, "Drats! You have been defeated.", new Vector2(350.0f, 400.0f), Color.White);

            }
            else if (GAMEOVER == true)
            {
                spriteBatch.DrawString(Game1._xfont14, "Congratulations! You have defeated all enemy ships.", new Vector2(250.0f, 400.0f), Color.White);
            }
            // Game over statistics
            if (GAMEOVER == true)
            {
                spriteBatch.DrawString(Game1._xfont10, "Shots     Hits     Percent", new Vector2(480f, 450f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, "Friendly", new Vector2(390f, 475f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, gameInfo.totHumanShots.ToString(), new Vector2(485f, 475f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, gameInfo.totHumanHits.ToString(), new Vector2(555f, 475f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, gameInfo.totHumanPercent.ToString("G15"), new Vector2(625f, 475f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, "%", new Vector2(645f, 475f), Color.White);

                spriteBatch.DrawString(Game1._xfont10, "Enemy", new Vector2(390f, 500f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, gameInfo.totEnemyShots.ToString(), new Vector2(485f, 500f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, gameInfo.totEnemyHits.ToString(), new Vector2(555f, 500f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, gameInfo.totEnemyPercent.ToString("G15"), new Vector2(625f, 500f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, "%", new Vector2(645f, 500f), Color.White);

                spriteBatch.DrawString(Game1._xfont10, "Points", new Vector2(485f, 550f), Color.White);
                spriteBatch.DrawString(Game1._xfont10, gameInfo.gamePoints.ToString(), new Vector2(535f, 550f), Color.White);
            }

            if (PAUSED == true)
            {
                spriteBatch.DrawString(Game1._xfont14, "Paused", new Vector2(450f, 450f), Color.White);
            }

            if (INSTRUCTIONS == true)
                ShowInstructs.ShowInstructions();

            spriteBatch.End();
        }
        #endregion Display methods
    }
    #region Sound methods
    class Sound : Game1
    {
        //Returns the sound cue to act on it if need be
        public Cue Play(string Name)
        {
            Cue soundCue = soundBank.GetCue(Name);
            soundCue.Play();
            return soundCue;
        }

        
    }
    #endregion Sound methods
    #region Instructions
    class Instructions
    {
        private int _line = 0; // vertical position of the current line
        /// <summary>
        /// Sizes words and bounds the ShowInstructions loop.
        /// </summary>
        private int _lineLimit = 31; // how many lines we will draw.

        SpriteFont _font10; // from the library fonts
        SpriteFont _font14;

        private string[] words; // the instruction lines
        public void Initialize()
        {
            words = new string[_lineLimit];

            words[0] = "";
            words[1] = "Sea Battle Instructions";
            words[2] = "";
            words[3] = "Object: Sink all of the enemy ships before they sink you.";
            words[4] = "";
            words[5] = "Movement";
            words[6] = "Your ship will move toward the crosshairs cursor.";
            words[7] = "The Up/Down Arrow Keys increase/decrease your speed.";
            words[8] = "";
            words[9] = "Cannon Fire";
            words[10] = "The left/right mouse buttons will fire your port/starboard cannons.";
            words[11] = "There is a delay for your crew to reload. Delay times vary with crews.";
            words[12] = "Maximum damage occurs at the shortest range and when your cannonballs hit at 90 degrees from the ship centerline.";
            words[13] = "When a ship has damage that is greater than its armor rating it will sink.";
            words[14] = "";
            words[15] = "The Friendly Fleet";
            words[16] = "You have another ship available that will be controlled by the keyboard.";
            words[17] = "The <K> key will create the ship.";
            words[18] = "The keyboard ship speed keys are <W>, <S>, the turn keys are <A>, <D>, and the fire keys are <J>, <L>.";
            words[19] = "The <C> key will chart its course to the center of the screen, pressing either turn key will cancel that command.";
            words[20] = "";
            words[21] = "Repairs";
            words[22] = "You may repair each of your ships once.";
            words[23] = "The <Home> key repairs the mouse ship.";
            words[24] = "The <R> key repairs the keyboard ship.";
            words[25] = "";
            words[26] = "General";
            words[27] = "<P> will pause the game and will also resume it. <I> toggles these instructions. <Esc> will end the game.";
            words[28] = "";
            words[29] = "Scoring";
            words[30] = "You score points by hits, percentages of hits, and rating of the ships sunk. You lose points in similar fashion.";
        }

        public void LoadContentGraphics()
        {
            _font14 = Game1.content.Load<SpriteFont>("Graphics/zfont14");
            _font10 = Game1.content.Load<SpriteFont>("Graphics/zfont10");
        }

        public void ShowInstructions()
        {
            _line = 0;
            for (int i = 0; i < _lineLimit; i++) // 31 lines of instruction strings
            {
                // The first line is drawn at y 20 and the 31st at y 620. Long lines are not
                // wrapped and run toward the right edge.
                _line += 20; // each line is 20 pixels below the last
                Game1.spriteBatch.DrawString(_font10, words[i], new Vector2(155.0f, _line), Color.White);
            }
        }
    }
    #endregion Instructions
    #region Drawable Images
    class Image
    {
        SpriteBatch spriteBatch;
        Texture2D texture2D; // the texture to draw
        Vector2 position; // where you want it on the screen
        Rectangle source; // portion of the texture to draw
        Color color; // For changes in color . 
        float rotation;
        Vector2 origin;
        Vector2 scale;
        SpriteEffects effects;
        float layer; // layer depth

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public void LoadGraphicsContent(SpriteBatch spriteBatch, Texture2D texture2D)
        {
            this.spriteBatch = spriteBatch;
            this.texture2D = texture2D;
        }

        public void Initialize()
        {
            position = new Vector2(100, 100);
            source = new Rectangle(0, 0, 128, 128);
            color = Color.White;
            rotation = 0;
            // Centres rotation and placement: a 128x128 source gives origin (64, 64).
            origin = new Vector2(source.Width / 2, source.Height / 2);
            scale = Vector2.One;
            effects = SpriteEffects.None;
            layer = .5f;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
            texture2D,
            position,
            source,
            color,
            rotation,
            origin,
            scale,
            effects,
            layer);
        }
    }
    #endregion Drawable Images
    #region Mouse and Keyboard Objects and Update methods
    public class myMouse
    {
        public Vector2 position;
        Rectangle source;
        Color color;
        float rotation;
        Vector2 origin;
        Vector2 scale;
        SpriteEffects effects;
        float layer;
        MouseState mouseState;

        Texture2D cursor;

        public void Initialize()
        {
            position = new Vector2(500, 500);
            source = new Rectangle(0, 0, 128, 128);
            color = Color.White;
            rotation = 0;
            origin = new Vector2(source.Width / 2, source.Height / 2);
            scale = Vector2.One;
            effects = SpriteEffects.None;
            layer = .5f;
        }

        /// <summary>
        /// shipNbr selects the AI slot this mouse drives. Game1.logic must already be allocated,
        /// which Initialize does before any Update.
        /// </summary>
        public void Update(int shipNbr) // This gets called by the update method up top
        {
            mouseState = Mouse.GetState();  // Get the mouse state from the library functions.

            position = new Vector2(mouseState.X, mouseState.Y);

            if (Game1.logic[shipNbr] != null) // the mouse ship may not exist
            {
                // Reset to the cursor every frame, so the ship keeps steering toward wherever the
                // mouse is now.
                Game1.logic[shipNbr].headToVector = position;
                // The fire flags follow the buttons each frame. Holding a button keeps the flag
                // true, and releasing it clears the flag.
                if (mouseState.LeftButton == ButtonState.Pressed)
                {
                    Game1.logic[shipNbr].fire1P = true;
                }
                else
                {
                    Game1.logic[shipNbr].fire1P = false;
                }

                if (mouseState.RightButton == ButtonState.Pressed)
                {
                    Game1.logic[shipNbr].fire1S = true;
                }
                else
                {
                    Game1.logic[shipNbr].fire1S = false;
                }
            }

        }
    }
    #endregion Mouse Object and update method
}
