// Stand-in for the SDL2 C# bindings (namespace SDL2), which NuGet serves only for net6.0.
// It holds only the members that the project calls, as P/Invoke declarations into the real
// native libraries of Debian's SDL2 packages, with types and values from SDL's C headers.
using System;
using System.Runtime.InteropServices;

namespace SDL2
{
    public static class SDL
    {
        private const string nativeLibName = "libSDL2-2.0.so.0";

        /// <summary>
        /// Only the fullscreen-desktop flag is declared here, whereas SDL2-CS declares every SDL
        /// window flag; any other flag has to be cast from a uint.
        /// </summary>
        [Flags]
        public enum SDL_WindowFlags : uint
        {
            SDL_WINDOW_FULLSCREEN_DESKTOP = 0x00001001
        }

        /// <summary>
        /// Only quit and key-down are named here, unlike SDL2-CS, which names every SDL event type;
        /// other polled events still arrive, but as unnamed values.
        /// </summary>
        public enum SDL_EventType : uint
        {
            SDL_QUIT = 0x100,
            SDL_KEYDOWN = 0x300
        }

        /// <summary>
        /// Only Escape is named, whereas SDL2-CS names every SDL keycode.
        /// </summary>
        public enum SDL_Keycode
        {
            SDLK_ESCAPE = 27
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SDL_Rect
        {
            public int x;
            public int y;
            public int w;
            public int h;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SDL_Color
        {
            public byte r;
            public byte g;
            public byte b;
            public byte a;
        }

        /// <summary>
        /// Only sym is declared; SDL2-CS also declares scancode at offset 0 and mod after sym, so
        /// here the first four bytes are left unnamed.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct SDL_Keysym
        {
            [FieldOffset(4)]
            public SDL_Keycode sym;
        }

        [StructLayout(LayoutKind.Explicit)]
        public struct SDL_KeyboardEvent
        {
            [FieldOffset(16)]
            public SDL_Keysym keysym;
        }

        // SDL_Event is a union of 56 bytes; only the members the project reads are named.
        [StructLayout(LayoutKind.Explicit, Size = 56)]
        public struct SDL_Event
        {
            [FieldOffset(0)]
            public SDL_EventType type;
            [FieldOffset(0)]
            public SDL_KeyboardEvent key;
        }

        [DllImport(nativeLibName)]
        public static extern IntPtr SDL_CreateWindow(string title, int x, int y, int w, int h, SDL_WindowFlags flags);

        [DllImport(nativeLibName)]
        public static extern void SDL_DestroyWindow(IntPtr window);

        [DllImport(nativeLibName)]
        public static extern void SDL_SetWindowIcon(IntPtr window, IntPtr icon);

        [DllImport(nativeLibName)]
        public static extern void SDL_GetWindowSize(IntPtr window, out int w, out int h);

        [DllImport(nativeLibName)]
        public static extern uint SDL_GetWindowPixelFormat(IntPtr window);

        [DllImport(nativeLibName)]
        public static extern IntPtr SDL_GetWindowSurface(IntPtr window);

        [DllImport(nativeLibName)]
        public static extern int SDL_UpdateWindowSurface(IntPtr window);

        [DllImport(nativeLibName)]
        public static extern int SDL_FillRect(IntPtr dst, ref SDL_Rect rect, uint color);

        [DllImport(nativeLibName)]
        public static extern int SDL_FillRect(IntPtr dst, IntPtr rect, uint color);

        [DllImport(nativeLibName)]
        public static extern void SDL_GetClipRect(IntPtr surface, ref SDL_Rect rect);

        // SDL_BlitSurface and SDL_BlitScaled are macros in C over these exported functions.
        [DllImport(nativeLibName, EntryPoint = "SDL_UpperBlit")]
        public static extern int SDL_BlitSurface(IntPtr src, ref SDL_Rect srcrect, IntPtr dst, ref SDL_Rect dstrect);

        [DllImport(nativeLibName, EntryPoint = "SDL_UpperBlitScaled")]
        public static extern int SDL_BlitScaled(IntPtr src, ref SDL_Rect srcrect, IntPtr dst, ref SDL_Rect dstrect);

        [DllImport(nativeLibName)]
        public static extern IntPtr SDL_ConvertSurfaceFormat(IntPtr src, uint pixel_format, uint flags);

        [DllImport(nativeLibName)]
        public static extern void SDL_FreeSurface(IntPtr surface);

        [DllImport(nativeLibName)]
        public static extern int SDL_PollEvent(out SDL_Event e);

        [DllImport(nativeLibName)]
        public static extern void SDL_PumpEvents();

        [DllImport(nativeLibName)]
        public static extern uint SDL_GetMouseState(out int x, out int y);

        [DllImport(nativeLibName)]
        public static extern uint SDL_GetTicks();

        [DllImport(nativeLibName)]
        public static extern void SDL_Delay(uint ms);

        [DllImport(nativeLibName)]
        public static extern void SDL_Quit();
    }

    public static class SDL_image
    {
        private const string nativeLibName = "libSDL2_image-2.0.so.0";

        [DllImport(nativeLibName)]
        public static extern int IMG_Init(int flags);

        [DllImport(nativeLibName)]
        public static extern IntPtr IMG_Load(string file);

        [DllImport(nativeLibName)]
        public static extern void IMG_Quit();
    }

    public static class SDL_ttf
    {
        private const string nativeLibName = "libSDL2_ttf-2.0.so.0";

        [DllImport(nativeLibName)]
        public static extern int TTF_Init();

        [DllImport(nativeLibName)]
        public static extern IntPtr TTF_OpenFont(string file, int ptsize);

        [DllImport(nativeLibName)]
        public static extern int TTF_SizeText(IntPtr font, string text, out int w, out int h);

        // The UNICODE functions take UTF-16 text.
        [DllImport(nativeLibName)]
        public static extern IntPtr TTF_RenderUNICODE_Blended(IntPtr font, [MarshalAs(UnmanagedType.LPWStr)] string text, SDL.SDL_Color fg);

        [DllImport(nativeLibName)]
        public static extern void TTF_Quit();
    }

    public static class SDL_mixer
    {
        private const string nativeLibName = "libSDL2_mixer-2.0.so.0";

        // AUDIO_S16LSB, SDL's 16-bit format on a little-endian machine.
        public const ushort MIX_DEFAULT_FORMAT = 0x8010;

        /// <summary>
        /// Only the MP3 flag is declared, whereas SDL2-CS also declares the other decoder flags.
        /// </summary>
        [Flags]
        public enum MIX_InitFlags
        {
            MIX_INIT_MP3 = 0x00000008
        }

        [DllImport(nativeLibName)]
        public static extern int Mix_Init(MIX_InitFlags flags);

        [DllImport(nativeLibName)]
        public static extern int Mix_OpenAudio(int frequency, ushort format, int channels, int chunksize);

        [DllImport(nativeLibName)]
        public static extern IntPtr Mix_LoadMUS(string file);

        [DllImport(nativeLibName)]
        public static extern int Mix_PlayMusic(IntPtr music, int loops);

        [DllImport(nativeLibName)]
        public static extern void Mix_FreeMusic(IntPtr music);

        [DllImport(nativeLibName)]
        public static extern void Mix_Quit();
    }
}
