/*
 * Reads the keyboard once per call and writes the results into the Game1.logic entries of two ship
 * slots, one passed as the mouse ship and one as the keyboard ship, and also sets the global
 * pause, instructions and exit flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace SeaBattle
{
    public class myKeyboard
    {
        public void Update(int Mouser, int Keyboarder)
        {

            KeyboardState currentKeyboardState = Keyboard.GetState();

            if (Game1.logic[Mouser] != null)
            {
                // The speed change is cleared on every call, so it only applies while a key is
                // held; when both arrows are down, Down wins because it is assigned last.
                Game1.logic[Mouser].speedChg = 0;
                if (currentKeyboardState.IsKeyDown(Keys.Up) == true){Game1.logic[Mouser].speedChg = 0.1f; }
                if(currentKeyboardState.IsKeyDown(Keys.Down) == true){ Game1.logic[Mouser].speedChg = -0.1f; }
                // Home and K each work only once for the life of this object, since their flags
                // are never cleared.
                if (currentKeyboardState.IsKeyDown(Keys.Home) == true && _useOnceHome == false) { Game1.ships[Mouser].damage = 0; _useOnceHome = true; }
                if (currentKeyboardState.IsKeyDown(Keys.K) == true && _useOnceK == false && Game1.GAMEOVER == false) { Game1.create.Ship(1, 2, new Vector2(424f, 600f), 0f); _useOnceK = true; }
            }

            // For the keyboard ship, W and S set the speed change, R clears damage once, and A and
            // D set the turn flags. A and D also clear returnToScreen, so AI.Update's
            // mouse-control branch resumes placing the aim point ahead.
            if (Game1.logic[Keyboarder] != null)
            {
                Game1.logic[Keyboarder].speedChg = 0;
                if (currentKeyboardState.IsKeyDown(Keys.W) == true) { Game1.logic[Keyboarder].speedChg = 0.1f; }
                if (currentKeyboardState.IsKeyDown(Keys.S) == true) { Game1.logic[Keyboarder].speedChg = -0.1f; }
                if (currentKeyboardState.IsKeyDown(Keys.R) == true && _useOnceR == false) { Game1.ships[Keyboarder].damage = 0; _useOnceR = true; }
                if (currentKeyboardState.IsKeyDown(Keys.A) == true)
                {
                    Game1.logic[Keyboarder].turnPort = true;
                    Game1.logic[Keyboarder].returnToScreen = false;
                }
                else { Game1.logic[Keyboarder].turnPort = false; }
                if (currentKeyboardState.IsKeyDown(Keys.D) == true)
                {
                    Game1.logic[Keyboarder].turnStarboard = true;
                    Game1.logic[Keyboarder].returnToScreen = false;

                }
                else { Game1.logic[Keyboarder].turnStarboard = false; }

                // C fixes the aim point at (512, 384) and sets returnToScreen, which stops
                // AI.Update's mouse branch from replacing it.
                if (currentKeyboardState.IsKeyDown(Keys.C) == true) { Game1.logic[Keyboarder].headToVector = new Vector2(512f, 384f); Game1.logic[Keyboarder].returnToScreen = true; }
                // The fire flags follow the key state on every call; Ship.Update limits the actual
                // volleys through its reload counters.
                if (currentKeyboardState.IsKeyDown(Keys.J) == true) { Game1.logic[Keyboarder].fire1P = true; } else Game1.logic[Keyboarder].fire1P = false;
                if (currentKeyboardState.IsKeyDown(Keys.L) == true) { Game1.logic[Keyboarder].fire1S = true; } else  Game1.logic[Keyboarder].fire1S = false;
            }

            // Pause and instructions toggle once per press, because the _keyDown flag blocks
            // repeats until the key is released.
            if (currentKeyboardState.IsKeyDown(Keys.P) == true && _keyDownP == false) {Game1.PAUSED = !Game1.PAUSED;  _keyDownP = true; }
            else {if( currentKeyboardState.IsKeyUp(Keys.P) == true){ _keyDownP = false; }}
            if (currentKeyboardState.IsKeyDown(Keys.I) == true && _keyDownI == false) { Game1.INSTRUCTIONS = !Game1.INSTRUCTIONS; _keyDownI = true; }
            else { if (currentKeyboardState.IsKeyUp(Keys.I) == true) { _keyDownI = false; } }
            if (currentKeyboardState.IsKeyDown(Keys.Escape) == true) { Game1.EXIT = true; }
        }
        bool _useOnceHome = false;
        bool _useOnceR = false;
        bool _useOnceK = false;
        bool _keyDownP = false;
        bool _keyDownI = false;
    }
    
}
