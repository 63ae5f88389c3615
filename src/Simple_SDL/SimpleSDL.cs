using System;
using System.Linq;
using SDL2;
using System.Timers;

namespace Simple_SDL
{
    public static class MouseButtonSDL
    {
        public static readonly short MOUSE_BUTTON_LEFT = 0x0;
        public static readonly short MOUSE_BUTTON_RIGHT = 0x1;
        public static readonly short MOUSE_BUTTON_MIDDLE = 0x2;
        public static readonly short MOUSE_BUTTON_MIDDLE_PLUS_LEFT = 0x3;
        public static readonly short MOUSE_BUTTON_MIDDLE_PLUS_RIGHT = 0x4;
        public static readonly short MOUSE_BUTTON_LEFT_PLUS_RIGHT = 0x5;
        public static readonly short MOUSE_BUTTON_LEFT_PLUS_RIGHT_PLUS_MIDDLE = 0x6;
        public static readonly short MOUSE_BUTTON_ALL = 0x7;
    }

    public class SimpleSDL
    {
        private IntPtr ThisWindow;
        private bool MousePause = false;
        private int MousePauseTime = 0;
        private UInt32 LastTick = 0;
        private UInt32 CurrentTick = 100;
        private UInt32 FrameStartTick = 0;
        private UInt32 FpsSamples=0;
        private UInt32 FpsSum=0;
        /// <summary>
        /// Creates window and saves window as public object
        /// </summary>
        /// <param name="Title">Title of the window</param>
        /// <param name="x">Windows position on desktop in horizontal pixels on desktop</param>
        /// <param name="y">Windows position on desktop in vertical pixels on desktop</param>
        /// <param name="w">Width of the window in pixels</param>
        /// <param name="h">Height of the window in pixels</param>
        /// <param name="sdl_windowflags">Flag of the window</param>
        /// <returns></returns>
        public IntPtr CreateWindow(string Title, int x, int y, int w, int h, SDL.SDL_WindowFlags sdl_windowflags)
        {
            this.ThisWindow = SDL.SDL_CreateWindow(Title, x, y, w, h, sdl_windowflags);
            return this.ThisWindow;
        }


        /// <summary>
        /// Draws rectangle
        /// </summary>
        /// <param name="Surface">Surface of the window (can be window)</param>
        /// <param name="Rect">Object of rectangle (use Rect method to create it)</param>
        /// <param name="color">Color of the rectangle</param>
        public void DrawRectangle(IntPtr Surface, SDL.SDL_Rect Rect, UInt32 color)
        {
            SDL.SDL_FillRect(Surface, ref Rect, color);
        }


        /// <summary>
        /// Fills selected rect with selected color
        /// </summary>
        /// <param name="WindowSurface">Surface of the window</param>
        /// <param name="Rect">Object of the rectangle NULL = all window</param>
        /// <param name="color">Color of rectangle</param>
        public void FillRect(IntPtr WindowSurface, IntPtr Rect, UInt32 color)
        {
            SDL.SDL_FillRect(WindowSurface, Rect, color);
        }

        /// <summary>
        /// Gets object of color from numbers
        /// </summary>
        /// <param name="Alpha">Alpha 0-255</param>
        /// <param name="Red">Red 0-255</param>
        /// <param name="Green">Green 0-255</param>
        /// <param name="Blue">Blue 0-255</param>
        /// <returns>SDL_Color object</returns>
        public SDL.SDL_Color Color(short Alpha, short Red, short Green, short Blue)
        {
            SDL.SDL_Color color;
            color.r = (byte)Red;
            color.b = (byte)Blue;
            color.g = (byte)Green;
            color.a = (byte)Alpha;
            return color;
        }

        /// <summary>
        /// Converts color object from method Color to uint value
        /// </summary>
        /// <param name="color">Color object - use Color method to get object</param>
        /// <returns></returns>
        public UInt32 ColorToUInt(SDL.SDL_Color color)
        {
            // Packs as 0xAARRGGBB, e.g. a=255, r=16, g=32, b=48 gives 0xFF102030. This only
            // matches surfaces with an ARGB8888 layout.
            return (UInt32)((color.a << 24) | (color.r << 16) | (color.g << 8) | color.b);
        }

        /// <summary>
        /// Updates the screen for main window.
        /// </summary>
        public void UpdateScreen()
        {
            SDL.SDL_UpdateWindowSurface(this.ThisWindow);
        }

        /// <summary>
        /// Updates the screen for selected window
        /// </summary>
        /// <param name="Window"></param>
        public void UpdateSpecificScreen(IntPtr Window)
        {
            SDL.SDL_UpdateWindowSurface(Window);
        }

        /// <summary>
        /// Loads image from path and returns IntPtr object
        /// </summary>
        /// <param name="Path">path to image</param>
        /// <returns>IntPtr</returns>
        public IntPtr LoadImage(string Path)
        {
            return SDL_image.IMG_Load(Path);
        }

        /// <summary>
        /// Optimize image for current window settings
        /// </summary>
        /// <param name="Image">Image to optimize IntPtr</param>
        /// <returns>Optimized image IntPtr object</returns>
        public IntPtr OptimizeImage(IntPtr Image)
        {
            // Converting to the window's format once saves a per-pixel conversion on every later
            // blit.
            Image = SDL.SDL_ConvertSurfaceFormat(Image, SDL.SDL_GetWindowPixelFormat(this.ThisWindow), 0);
            return Image;
        }

        /// <summary>
        /// Soft delay in SDL
        /// </summary>
        /// <param name="TimeInMs">time in miliseconds - soft -meaning added +-1 time of cpu tick</param>
        public void Delay(UInt32 TimeInMs)
        {
            SDL.SDL_Delay(TimeInMs);
        }

        /// <summary>
        /// Create an object for selected coordinates
        /// </summary>
        /// <param name="x">Horizontal position</param>
        /// <param name="y">Vertical position</param>
        /// <param name="w">Width</param>
        /// <param name="h">Height</param>
        /// <returns>new rect object</returns>
        public SDL.SDL_Rect Rect(int x, int y, int w, int h)
        {
            SDL.SDL_Rect rect;
            rect.x = x;
            rect.y = y;
            rect.w = w;
            rect.h = h;
            return rect;
        }

        /// <summary>
        /// Creates an object for unlimited coordinates (10000 x 10000 pixels)
        /// </summary>
        /// <returns>new rect object</returns>
        public SDL.SDL_Rect RectNULL()
        {
            SDL.SDL_Rect rect;
            rect.x = 0;
            rect.y = 0;
            // Large enough that blitting clips it to the real size of the source surface.
            rect.w = 10000;
            rect.h = 10000;
            return rect;
        }

        /// <summary>
        /// Gets clip rectangle of selected surface
        /// </summary>
        /// <param name="Surface"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public void GetSurfaceSize(IntPtr Surface, out int x, out int y, out int w, out int h)
        {
            SDL.SDL_Rect rect = Rect(0, 0, 0, 0);
            // The clip rect of a new surface covers the whole surface, so its size is the image
            // size.
            SDL.SDL_GetClipRect(Surface, ref rect);
            x = rect.x;
            y = rect.y;
            w = rect.w;
            h = rect.h;
        }

        /// <summary>
        /// Gets width of selected surface
        /// </summary>
        /// <param name="Surface">Surface = IntPtr</param>
        /// <returns>width int</returns>
        public int GetSurfaceSizeWidth(IntPtr Surface)
        {
            SDL.SDL_Rect rect = Rect(0, 0, 0, 0);
            SDL.SDL_GetClipRect(Surface, ref rect);
            return rect.w;
        }

        /// <summary>
        /// Gets height of selected surface
        /// </summary>
        /// <param name="Surface">Surface = IntPtr</param>
        /// <returns>height int</returns>
        public int GetSurfaceSizeHeight(IntPtr Surface)
        {
            SDL.SDL_Rect rect = Rect(0, 0, 0, 0);
            SDL.SDL_GetClipRect(Surface, ref rect);
            return rect.h;
        }

        /// <summary>
        /// Gets string of rect object info
        /// </summary>
        /// <param name="Rect">Rect object</param>
        /// <returns>string information</returns>
        public string RectSize(SDL.SDL_Rect Rect)
        {
            return "x: " + Rect.x + " y: " + Rect.y + " w: " + Rect.w + " h: " + Rect.h;
        }

        /// <summary>
        /// Gest Object of main window
        /// </summary>
        /// <returns>IntPtr</returns>
        public IntPtr GetThisWindow()
        {
            return this.ThisWindow;
        }

        /// <summary>
        /// Get Surface of this window
        /// </summary>
        /// <returns>IntPtr</returns>
        public IntPtr GetThisWindowSurface()
        {
            return SDL.SDL_GetWindowSurface(this.ThisWindow);
        }


        /// <summary>
        /// Blits image to surface
        /// </summary>
        /// <param name="Image">image to blit - IntPtr</param>
        /// <param name="ImageRect">part from image to blit - use Rect method or RectNULL</param>
        /// <param name="Surface">destination surface - IntPtr</param>
        /// <param name="PositionRect">where the image will be blitted - use Rect method</param>
        public void BlitSurface(IntPtr Image, SDL.SDL_Rect ImageRect, IntPtr Surface, SDL.SDL_Rect PositionRect)
        {
            SDL.SDL_BlitSurface(Image, ref ImageRect, Surface, ref PositionRect);
        }

        /// <summary>
        /// Blits image to surface and wil be scaled to PositionRect
        /// </summary>
        /// <param name="Image">image to blit - IntPtr</param>
        /// <param name="ImageRect">part from image to blit - use Rect method or RectNULL</param>
        /// <param name="Surface">destination surface - IntPtr</param>
        /// <param name="PositionRect">where the image will be blitted - use Rect method</param>
        public void BlitScaled(IntPtr Image, SDL.SDL_Rect ImageRect, IntPtr Surface, SDL.SDL_Rect PositionRect)
        {
            SDL.SDL_BlitScaled(Image, ref ImageRect, Surface, ref PositionRect);
        }

        /// <summary>
        /// Draws image on this Window
        /// </summary>
        /// <param name="Image">Image IntPtr object</param>
        /// <param name="Positionx">X position on window</param>
        /// <param name="Positiony">Y position on window</param>
        /// <param name="Width">Width - if higher or lower image is scaled</param>
        /// <param name="Height">Height - if higher or lower image is scaled</param>
        public void DrawImage(IntPtr Image, int Positionx, int Positiony, int Width, int Height)
        {
            int xo, yo, wo, ho;
            GetSurfaceSize(Image, out xo, out yo, out wo, out ho);
            SDL.SDL_Rect ImageRect = Rect(0, 0, wo, ho);
            SDL.SDL_Rect PositionRect = Rect(Positionx, Positiony, Width, Height);
            SDL.SDL_BlitScaled(Image, ref ImageRect, this.GetThisWindowSurface(), ref PositionRect);
        }

        /// <summary>
        /// Draws image on this Window
        /// </summary>
        /// <param name="Image">Image IntPtr object</param>
        /// <param name="Positionx">X position on window</param>
        /// <param name="Positiony">Y position on window</param>
        public void DrawImage(IntPtr Image, int Positionx, int Positiony)
        {
            int xo, yo, wo, ho;
            GetSurfaceSize(Image, out xo, out yo, out wo, out ho);
            SDL.SDL_Rect ImageRect = Rect(0, 0, wo, ho);
            SDL.SDL_Rect PositionRect = Rect(Positionx, Positiony, wo, ho);
            SDL.SDL_BlitScaled(Image, ref ImageRect, this.GetThisWindowSurface(), ref PositionRect);
        }

        /// <summary>
        /// Closes your application
        /// </summary>
        /// <param name="Window">use GetThisWindow()</param>
        public void Quit(IntPtr Window)
        {
            SDL.SDL_DestroyWindow(Window);
            SDL_image.IMG_Quit();
            SDL_mixer.Mix_Quit();
            SDL_ttf.TTF_Quit();
            SDL.SDL_Quit();
        }

        /// <summary>
        /// Gets mouse position on window
        /// NOTE: Use this method first
        /// </summary>
        /// <param name="x">Mouse position on x - out int</param>
        /// <param name="y">Mouse position on y - out int</param>
        public void GetMousePosition(out int x, out int y)
        {
            x = 0;
            y = 0;
            // Pumping refreshes SDL's mouse state, which otherwise only updates when events are
            // polled.
            SDL.SDL_PumpEvents();
            int xd, yd;
            // The button mask is never 100, so the position is always copied.
            if (SDL.SDL_GetMouseState(out xd, out yd) != 100)
            {
                x = xd;
                y = yd;
            }
        }

       /// <summary>
       /// Specify input on mouse
       /// </summary>
       /// <param name="MouseButton">Mouse button (SDL MOUSE_BUTTON_SPECIFY values)</param>
       /// <remarks>
       /// 1=left, 2=middle, 4=right and combinations
       /// </remarks>
       /// <returns></returns>
        public bool IsMouseClickedSpecify(UInt32 MouseButton)
        {
            if (!this.MousePause)
            {
                int xd = 0;
                int yd = 0;
                SDL.SDL_PumpEvents();
                // Compares the whole button mask, so extra held buttons make an exact match fail.
                if (SDL.SDL_GetMouseState(out xd, out yd) == MouseButton)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks mouse buttons
        /// </summary>
        /// <param name="MOUSE_BUTTON">Use MouseButtonsSDL object</param>
        /// <returns>Returns true if mouse button is clicked</returns>
        public bool IsMouseClicked(short MOUSE_BUTTON)
        {
                // While the pause is active every button reads as not pressed. This debounces one
                // click into one action.
                if (!this.MousePause)
                {
                    if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_LEFT)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        // SDL masks are 1 left, 2 middle, 4 right; they differ from the
                        // MouseButtonSDL codes.
                        if (SDL.SDL_GetMouseState(out xd, out yd) == 1)
                        {
                            return true;
                        }
                    }
                    else if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_RIGHT)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        if (SDL.SDL_GetMouseState(out xd, out yd) == 4)
                        {
                            return true;
                        }
                    }
                    else if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_MIDDLE)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        if (SDL.SDL_GetMouseState(out xd, out yd) == 2)
                        {
                            return true;
                        }
                    }
                    else if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_MIDDLE_PLUS_LEFT)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        if (SDL.SDL_GetMouseState(out xd, out yd) == 3)
                        {
                            return true;
                        }
                    }
                    else if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_MIDDLE_PLUS_RIGHT)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        if (SDL.SDL_GetMouseState(out xd, out yd) == 6)
                        {
                            return true;
                        }
                    }
                    else if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_LEFT_PLUS_RIGHT)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        if (SDL.SDL_GetMouseState(out xd, out yd) == 5)
                        {
                            return true;
                        }
                    }
                    else if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_LEFT_PLUS_RIGHT_PLUS_MIDDLE)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        if (SDL.SDL_GetMouseState(out xd, out yd) == 7)
                        {
                            return true;
                        }
                    }
                    else if (MOUSE_BUTTON == MouseButtonSDL.MOUSE_BUTTON_ALL)
                    {
                        int xd = 0;
                        int yd = 0;
                        SDL.SDL_PumpEvents();
                        // True for any pressed button, unlike the other branches, which need an
                        // exact match.
                        if (SDL.SDL_GetMouseState(out xd, out yd) != 0)
                        {
                            return true;
                        }
                    }
                }
            return false;
        }

        public void DrawText(IntPtr Font, string Text, SDL.SDL_Color Color, int PositionX, int PositionY)
        {
            IntPtr text;
            text = SDL_ttf.TTF_RenderUNICODE_Blended(Font, Text, Color);
            this.DrawImage(text, PositionX, PositionY);
            // The rendered text surface is freed right after the blit, so nothing is kept between
            // frames.
            SDL.SDL_FreeSurface(text);
        }

        public bool OnHover(int mousex, int mousey, SDL.SDL_Rect Rect)
        {
            // The first pixel of the rect belongs to it; x + w and y + h lie outside.
            if (mousex >= Rect.x && mousex < Rect.x + Rect.w)
            {
                if (mousey >= Rect.y && mousey < Rect.y + Rect.h)
                {
                    return true;
                }

            }
            return false;
        }

        public int GetSizeInPercent(int percent, int Size)
        {
            // Multiplying first keeps the precision: percent 50 of size 199 gives 99.
            return ((Size * percent) / 100);
        }

        public int GetSizeInPercent(int percent, bool ScreenWidth)
        {
            int x = 0;
            int y = 0;
            SDL.SDL_GetWindowSize(this.ThisWindow, out x, out y);
            // Multiplied first as above, e.g. width 1366 at 10 percent gives 136.
            if (ScreenWidth) ///Width
                return ((x * percent) / 100);
            else ///Height
                return ((y * percent) / 100);
        }

        public void GetSizeOfText(IntPtr Font, string text, out int w, out int h)
        {
            w = 0;
            h = 0;
            SDL_ttf.TTF_SizeText(Font, text, out w,out h);
        }

        public int GetSizeOfTextWidth(IntPtr Font, string text)
        {
            int w;
            int h;
            SDL_ttf.TTF_SizeText(Font, text, out w, out h);
            return w;
        }


        public int GetSizeOfTextHeight(IntPtr Font, string text)
        {
            int w;
            int h;
            SDL_ttf.TTF_SizeText(Font, text, out w, out h);
            return h;
        }

        public void SetMousePause(bool Pause, int TimeInMs)
        {
            this.MousePause = Pause;
            this.MousePauseTime = TimeInMs;
        }

        public void TakeMousePauseTime(int TimeInMs)
        {
            this.MousePauseTime -= TimeInMs;
            // The pause ends once the accumulated frame time reaches the pause length.
            if (this.MousePauseTime < 1)
            {
                this.MousePause = false;
            }
        }


        public int RemainingMousePauseTime()
        {
            return this.MousePauseTime;
        }

        public bool IsMousePause()
        {
            return this.MousePause;
        }

        public void CalculateTime()
        {
            // CurrentTick starts at 100 so that the FPS methods never divide by zero before the
            // first frame is measured.
            this.CurrentTick = SDL.SDL_GetTicks() - this.LastTick;
            this.LastTick = SDL.SDL_GetTicks();
        }

        public UInt32 TimeFromLastFrame()
        {
            return this.CurrentTick;
        }

        public int TimeFromLastFrameInt()
        {
            return (int)this.CurrentTick;
        }

        public UInt32 CurrentFPS()
        {
            // A frame taking 0 ms counts as 1 ms, so this never divides by zero.
            return (1000 / Math.Max(CurrentTick, 1u));
        }

        public UInt32 CurrentAverageFPS()
        {
            this.FpsSamples++;
            this.FpsSum += 1000 / Math.Max(this.CurrentTick, 1u);
            // After 5000 samples the sum is folded into a single average sample. This bounds the
            // unsigned sum and weights older frames as one value.
            if (FpsSamples > 5000)
            {
                this.FpsSum /= this.FpsSamples;
                this.FpsSamples = 1;
            }
            return this.FpsSum / this.FpsSamples; 
        }

        public void CalcMaximumFrameRate()
        {
            // Marks the start of the frame that SetMaximumFrameRate measures against.
            this.FrameStartTick = SDL.SDL_GetTicks();
        }

        public void SetMaximumFrameRate(int MaxFPS)
        {

            // Sleeps for what is left of the 1000/MaxFPS budget, e.g. at 30 FPS a 20 ms frame
            // sleeps 13 ms. MaxFPS of zero divides by zero. The ticks are read once, so the time
            // checked is the time subtracted.
            UInt32 Elapsed = SDL.SDL_GetTicks() - this.FrameStartTick;
            if ((1000 / MaxFPS) > Elapsed)
            {
                SDL.SDL_Delay(((UInt32)(1000 / MaxFPS)) - Elapsed);
            }
        }
    }
}
