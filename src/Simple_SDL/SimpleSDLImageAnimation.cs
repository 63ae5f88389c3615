/*
 * Animates a card-style flip between two images: the first narrows to zero width about its centre,
 * then the second widens back to full width. Each SimpleSDLImage holds the progress of one
 * on-screen image. StartAnimation or StartReverseAnimation arms it, DoAnimation advances it one
 * step per call, and DrawImage draws its current state through the shared SimpleSDL, so a caller
 * draws and then steps once per frame. Reverse mode swaps which image shrinks and which grows.
 */
using System;
using SDL2;

namespace Simple_SDL
{
    public static class SimpleSDLImageAnimation
    {
        public static readonly short NONE = 0x0;
        public static readonly short FLIPIMAGE = 0x1;
        
    }

    public class SimpleSDLImage
    {
        private SimpleSDL sdl;
        private SDL.SDL_Color shadowcolor;
        /// <summary>
        /// Pixels of width removed or restored on each DoAnimation call.
        /// </summary>
        private int speed = 10;
        /// <summary>
        /// Width taken away in each phase; when it equals the drawn width, the image shrinks to
        /// nothing before the switch.
        /// </summary>
        private int size = 150;
        private int shadx = 0;
        private int shady = 0;
        /// <summary>
        /// Progress within the current phase, in pixels.
        /// </summary>
        private int anim = 0;
        /// <summary>
        /// 0 while the first image shrinks, 1 while the second grows.
        /// </summary>
        private int phase = 0;
        private bool animation = false;
        private bool reverse = false;
        private bool shadow = false;
        public SimpleSDLImage(SimpleSDL SimpleSDLClass)
        {
            this.sdl = SimpleSDLClass;
        }

        public void SetAnimationParameters(int Speed, int Size)
        {
            this.speed = Speed;
            this.size = Size;
        }

        public void SetShadows(bool Shadows, int Shadowx, int Shadowy, SDL.SDL_Color ShadowColor)
        {
            this.shadow = Shadows;
            this.shadx = Shadowx;
            this.shady = Shadowy;
            this.shadowcolor = ShadowColor;
        }

        public void SetShadows(bool Shadows, int Shadowx, int Shadowy)
        {
            this.shadow = Shadows;
            this.shadx = Shadowx;
            this.shady = Shadowy;
            this.shadowcolor = sdl.Color(100,0,0,0);
        }

        public void StartAnimation()
        {
            // Progress is reset, so starting during a flip restarts it from the beginning.
            this.DisableAnimation();
            this.reverse = false;
            this.animation = true;
        }

        public void StartReverseAnimation()
        {
            this.DisableAnimation();
            this.reverse = true;
            this.animation = true;
        }

        public void DisableAnimation()
        {
            this.anim = 0;
            this.phase = 0;
            this.animation = false;
            this.reverse = false;
        }

        public bool isPlaying()
        {
            return this.animation;
        }


        /// <summary>
        /// With speed 30 and size 150, phase 0 ends on the fifth call, when anim reaches 150, and
        /// phase 1 ends five calls later. The image then rests in phase 1 at anim = size, drawn at
        /// full width, and reverse keeps its value.
        /// </summary>
        public void DoAnimation()
        {

            if (this.animation)
            {
                this.anim += this.speed;
                if (this.anim >= this.size)
                {
                    if (this.phase == 0)
                    {
                        this.anim = 0;
                        this.phase = 1;
                    }
                    else if (this.phase == 1)
                    {
                        this.anim = this.size;
                        this.animation = false;
                    }

                }

            }
        }

        public void DrawImage(short Animation, IntPtr Image1, IntPtr Image2, int Positionx, int Positiony, int Width, int Height)
        {
            if (this.shadow)
            {
                // The shadow is filled first, so the image covers it; it is shifted by shadx/shady
                // and grown by the same amounts.
                SDL.SDL_Rect ShadowPlace = sdl.Rect(Positionx + this.shadx, Positiony + this.shady, Width + this.shadx, Height + this.shady);
                SDL.SDL_FillRect(this.sdl.GetThisWindowSurface(), ref ShadowPlace, this.sdl.ColorToUInt(this.shadowcolor));
            }

            // With Width and size both 150 and anim at 60, phase 0 draws at x+30 with width 90,
            // and phase 1 draws at x+45 with width 60; both stay centred on x+75.
            if (!this.reverse)
            {
                if (this.phase == 0)
                    this.sdl.DrawImage(Image1, Positionx + (this.anim / 2), Positiony, Width - this.anim, Height);
                else
                    this.sdl.DrawImage(Image2, Positionx + (this.size / 2) - (this.anim / 2), Positiony, Width - this.size + this.anim, Height);
            }
            else
            {
                if (this.phase == 0)
                    this.sdl.DrawImage(Image2, Positionx + (this.anim / 2), Positiony, Width - this.anim, Height);
                else
                    this.sdl.DrawImage(Image1, Positionx + (this.size / 2) - (this.anim / 2), Positiony, Width - this.size + this.anim, Height);
            }




        }
    }
}
