/*
 * Abstract base for game screens: the screen manager gives focus with content and graphics, then
 * each frame sends input and calls Update and Draw2D; ScreenPaused is shared state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Sudoku.Managers;

namespace Sudoku.Helpers
{
    public abstract class Screen
    {
        public int currentMenuIndex = 0;
        public bool ScreenPaused = false;

        public abstract void SetFocus(ContentManager Content,  bool focus, GraphicsDeviceManager graphics);
        public abstract void ProcessInput(InputManager inputManager);
        public abstract void Update();
        public abstract void Draw2D();
    }
}
