using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Sudoku.Managers;
/**
 * @file Animation.cs
 */

namespace Sudoku.Helpers
{
    public class Animation
    {
        #region Variables

        // Public Variables/Constants
        public Vector2 Location = Vector2.Zero; // Location of the sprite.
        public float StartScale = 1f; // Starting scale of the animation.
        public float CurrentScale = 1f; // Current scale of the animation.
        public float FinalScale = 1f; // Final scale of the animation.
        public float StartRotation = 1f; // Starting rotation of the animation.
        public float CurrentRotation = 1f; // Current rotation of the animation.
        public float FinalRotation = 1f; // Final rotation of the animation.
        public float StartFade = 1f; // Starting fade of the animation.
        public float CurrentFade = 1f; // Current fade of the animation.
        public float FinalFade = 1f; // Final fade of the animation.
        public float TransitionSpeed = 0.001f; // Speed at which the animation will transition from its current visual to the FinalVisual. (Scale, Modulation, Rotation is included).
                                               // The transmission speed have no meaning if there is no final visual.
        public float CurrentTime = 0f; // Current tiem of animation.
        public float EndTime; // Time animation will run for.
        private float StopAniFade;
        public Microsoft.Xna.Framework.Graphics.Color Color = new Microsoft.Xna.Framework.Graphics.Color(Vector4.One); // Color that animation will be shown as.
        private bool Playing; // Is the animation playing?
        public bool FadeInOut; // Does the animation fade from one visual to the final visual then back to the first.
        // Time - Cue Stuff
        public double aniTime;
        public double PlaySoundAt = 200.0; // Ms the animation reaches to play the sound.
        private double soundDelay;
        private bool isSPlayed;
        public string Cue = ""; // Name of sound that is meant to be played by the animation.
        // Spritesheet Animation
        public int CurrentFrame = 0;
        public int TotalFrames = 1; // Total number of frames in spritesheet.
        public int TextureHeight = 1000; // Total Height of Spritesheet.
        public bool isAnimated = false; // Is the animation a spritesheet animation?
        // Controller Rumble
        public int PlayerIndex;

        // Texture
        private Texture2D texture; // Texture that holds the animation.

        #endregion
        #region Constructor
        /**
         * Animation - Default Constructor
         *      Assigns member variables to the given values.
         * 
         * @param spriteBatch - Spritebatch this animation is meant to be shown on.
         * @param _texture - Texture that is meant to be shown by the animation.
         */
        public Animation(ref SpriteBatch _spriteBatch, ref Texture2D _texture)
        {
            this.texture = _texture;
        }
        #endregion


        #region Methods
        /**
         * Play
         *      Starts the animation.
         */
        public void Play()
        {
            this.Playing = true;
            this.CurrentFrame = 0;
            this.CurrentTime = 0;
            this.CurrentFade = StartFade;
            this.CurrentScale = StartScale;
            this.CurrentRotation = StartRotation;
            this.isSPlayed = false;
            soundDelay = 0;
        }

        public void Play(bool Vibrate)
        {
            this.Playing = true;
            this.CurrentFrame = 0;
            this.CurrentTime = 0;
            this.CurrentFade = StartFade;
            this.CurrentScale = StartScale;
            this.CurrentRotation = StartRotation;
            this.isSPlayed = false;
            soundDelay = 0;
        }
        /**
         * Stop
         *      Stops the animation.
         */
        public void Stop()
        {
            this.Playing = false;
        }
        /**
         * Update
         *      Updates the animation.
         */
        public void Update()
        {
            if (this.Playing) // Code will only be run if the animation is still playing.
            {
                // If an animation has finished playing stop it.
                if (this.CurrentTime >= this.EndTime)
                {
                    this.Playing = false;
                    GamePad.SetVibration((PlayerIndex)PlayerIndex, 0f, 0f);
                    StopAniFade = this.CurrentFade;
                }

                // Add to timer properties for respective uses.
                CurrentTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                aniTime += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                soundDelay += (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                // Update texture to the next frame if animated.
                if (isAnimated)
                {
                    // Frames advance every EndTime / 6 ms whatever TotalFrames is. With EndTime
                    // 1200 a frame lasts about 200 ms, so a six-frame sheet finishes at about
                    // EndTime.
                    if (aniTime > (EndTime / 6))
                    {
                        if(CurrentFrame < TotalFrames - 1)
                        {
                            ++CurrentFrame;
                        }
                        else
                        {
                            GamePad.SetVibration((PlayerIndex)PlayerIndex, 0f, 0f);
                            CurrentFrame = TotalFrames - 1;
                        }
                        aniTime = 0;
                    }
                }
                else
                {
                    CurrentFrame = 0;
                }
                // The cue plays at most once per Play call, once soundDelay passes PlaySoundAt
                // (200 ms by default). An empty Cue plays no sound and no rumble.
                if (Cue != ""&& soundDelay > PlaySoundAt && !isSPlayed)
                {
                    GamePad.SetVibration((PlayerIndex)PlayerIndex, .8f, .2f);
                    GameManager.audioManager.PlaySound(Cue);
                    isSPlayed = true;
                }

                // Update the variables for Fading in and out.
                if (this.FadeInOut)
                {
                    // For the first half of EndTime the values move toward the Final values, and
                    // for the second half back toward the Start values. TransitionSpeed must be
                    // large enough to get there in half the time. With speed 0.001 per ms, a 1.0
                    // change takes 1000 ms, so EndTime would need to be about 2000.
                    if (this.CurrentTime < (this.EndTime / 2))
                    {
                        // Scaling
                        if (this.CurrentScale < this.FinalScale)
                        {
                            CurrentScale += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentScale > this.FinalScale)
                        {
                            CurrentScale -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        // Fade
                        if (this.CurrentFade < this.FinalFade)
                        {
                            CurrentFade += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentFade > this.FinalFade)
                        {
                            CurrentFade -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        // Rotation
                        if (this.CurrentRotation < this.FinalRotation)
                        {
                            CurrentRotation += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentRotation > this.FinalRotation)
                        {
                            CurrentRotation -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                    }
                    else
                    {
                        // Scaling
                        if (this.CurrentScale < this.StartScale)
                        {
                            CurrentScale += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentScale > this.StartScale)
                        {
                            CurrentScale -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        // Fading
                        if (this.CurrentFade < this.StartFade)
                        {
                            CurrentFade += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentFade > this.StartFade)
                        {
                            CurrentFade -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        // Rotation
                        if (this.CurrentRotation < this.StartRotation)
                        {
                            CurrentRotation += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentRotation > this.StartRotation)
                        {
                            CurrentRotation -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                    }
                }
                else
                {
                    // Without FadeInOut the values only move toward the Final values, and they
                    // hold wherever they are once CurrentTime reaches EndTime.
                    if (this.CurrentTime < this.EndTime)
                    {
                        // Scaling
                        if (this.CurrentScale < this.FinalScale)
                        {
                                CurrentScale += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentScale > this.FinalScale)
                        {
                            CurrentScale -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        // Fading
                        if (this.CurrentFade < this.FinalFade)
                        {
                            CurrentFade += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentFade > this.FinalFade)
                        {
                            CurrentFade -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        // Rotation
                        if (this.CurrentRotation < this.FinalRotation)
                        {
                            CurrentRotation += TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                        if (this.CurrentRotation > this.FinalRotation)
                        {
                            CurrentRotation -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        }
                    }
                }

                

            }
        }
        /**
         * Draw
         *      Draws the animation if it's supposed to be playing.
         * 
         * @param spriteBatch - SpriteBatch to draw the animation on.
         * @param font - Font to draw the animation with.
         */
        public void Draw(GameManager.PlayerClass player, SpriteFont font, SpriteBatch spriteBatch)
        {
            if (texture != null)
            {
                if (Playing)
                {
                    // Draw a spritesheet animation if animated.
                    spriteBatch.Draw(texture, Location, new Rectangle(0, CurrentFrame * (texture.Height / TotalFrames), texture.Width, texture.Height / TotalFrames), new Color(new Vector4(Color.R / 255f, Color.G / 255f, Color.B / 255f, CurrentFade)), CurrentRotation, new Vector2(texture.Width >> 1, texture.Height / TotalFrames >> 1), CurrentScale, SpriteEffects.None, 1.0f);
                }
                else
                {
                    // After stopping, the sprite keeps drawing while StopAniFade falls by
                    // TransitionSpeed per ms from the fade it had at the end. The decrement
                    // happens in Draw, so it depends on Draw being called each frame.
                    if(StopAniFade > 0f)
                    {
                        StopAniFade -= TransitionSpeed * (float)GameManager.gameTime.ElapsedGameTime.TotalMilliseconds;
                        spriteBatch.Draw(texture, Location, new Rectangle(0, CurrentFrame * (texture.Height / TotalFrames), texture.Width, texture.Height / TotalFrames), new Color(new Vector4(Color.R / 255f, Color.G / 255f, Color.B / 255f, StopAniFade)), CurrentRotation, new Vector2(texture.Width >> 1, texture.Height / TotalFrames >> 1), CurrentScale, SpriteEffects.None, 1.0f);
                    }
                }
            }
        }
        #endregion
    }
}
