/*
 * Runs a full-screen pairs-matching card game from a single Main method. It starts SDL and its
 * image, font and audio libraries, loads the images, reads the board size and other options from
 * App.dat, then shuffles card indices into a grid. Each loop pass polls events, redraws the whole
 * window, handles clicks on cards and buttons, and resolves a revealed pair once the reveal timer
 * runs out. Selection state lives in lastx/lasty (newest card) and last2x/last2y (previous card),
 * with -1 meaning none, while the per-cell SimpleSDLImage objects only animate the flips. Matched
 * cells are set to -1 in data, and when every cell is -1 a win panel offers restart or exit.
 */
using System;
using Simple_SDL;
using SDL2;
using System.Reflection;
using System.IO;
using System.Diagnostics;

namespace PexesoHra
{
    class Program
    {
        static void Main(string[] args)
        {
            SimpleSDL sdl = new SimpleSDL();
            string Text = "skuska";
            string Title = "Vyhral si";
            bool HasWon = false;
            UInt32 ShowTime = 0;
            int RevealTime = 500;
            int MaxSize = 150;


            // The flag makes the window take the desktop's size, so 1280x768 is not the size used
            // for layout; the real size is read back with SDL_GetWindowSize before the loop. The
            // window must exist before any OptimizeImage call, because those calls convert to its
            // pixel format.
            IntPtr MainWindow = sdl.CreateWindow("Pexeso", 100, 100, 1280, 768, SDL.SDL_WindowFlags.SDL_WINDOW_FULLSCREEN_DESKTOP);
            SDL.SDL_Color Color = sdl.Color(255,255,255,255);
            // Paints the window white and presents it once, so the screen is not left blank while
            // assets and settings load.
            sdl.FillRect(sdl.GetThisWindowSurface(), IntPtr.Zero, sdl.ColorToUInt(Color));
            sdl.UpdateScreen();


            IntPtr font;
            IntPtr buttonfont;
            SimpleSDLTimer Timer = new SimpleSDLTimer();

            

            
            // These initialisations come before every font, image and music call below.
            SDL_image.IMG_Init(0);
            SDL_ttf.TTF_Init();
            SDL_mixer.Mix_Init(SDL_mixer.MIX_InitFlags.MIX_INIT_MP3);

            ///Load assets
            font = SDL_ttf.TTF_OpenFont("ProgramRes/fontdefault.ttf", 30);
            // A larger copy of the same font, used for the win title; the 30-point font draws the
            // timer and the other win texts.
            buttonfont = SDL_ttf.TTF_OpenFont("ProgramRes/fontdefault.ttf", 42);
            
           
            IntPtr IconWindow = sdl.LoadImage("ProgramRes/icon.png");
            SDL.SDL_SetWindowIcon(MainWindow, IconWindow);

            // Opens audio at 22050 Hz, stereo, with 1024-sample buffers; this has to happen before
            // Mix_LoadMUS and Mix_PlayMusic further down.
            SDL_mixer.Mix_OpenAudio(22050, SDL_mixer.MIX_DEFAULT_FORMAT, 2, 1024);


            IntPtr Closebutton = sdl.LoadImage("ProgramRes/quit.png");
            IntPtr Closebuttonhover = sdl.LoadImage("ProgramRes/quithover.png");
            // CardBack, the card faces and the background are converted to the window's pixel
            // format; the button and overlay images are blitted as loaded.
            IntPtr CardBack = sdl.OptimizeImage(sdl.LoadImage("Resources/zadnastrana.png"));
            IntPtr HoverEffect = sdl.LoadImage("ProgramRes/hovereffect.png");
            IntPtr Good = sdl.LoadImage("ProgramRes/good.png"); 
            IntPtr Window = sdl.LoadImage("ProgramRes/window.png");
            IntPtr Smile = sdl.LoadImage("ProgramRes/smile.png");
            IntPtr Star = sdl.LoadImage("ProgramRes/star.png");
            IntPtr Exit = sdl.LoadImage("ProgramRes/exit.png");
            IntPtr Restart = sdl.LoadImage("ProgramRes/restart.png");
            IntPtr Exithover = sdl.LoadImage("ProgramRes/exithover.png");
            IntPtr Restarthover = sdl.LoadImage("ProgramRes/restarthover.png");



            ///Settings
            int x = 4;
            int y = 2;

            // App.dat is looked up beside the executable, whereas every image and the music use
            // paths relative to the current working directory.
            StreamReader reader = new StreamReader(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/App.dat");
            string str = reader.ReadToEnd();
            reader.Close();
            // The fields come in a fixed order: columns, rows, card size in pixels, music flag,
            // background flag, background red, green and blue, win title, win text, and reveal
            // time in seconds. Fewer than eleven fields, or a field that does not parse, throws
            // here and ends the program before the game loop.
            string[] savedvalues = str.Split(new Char[] { '$' });
            x = Int32.Parse(savedvalues[0]);
            y = Int32.Parse(savedvalues[1]);
            MaxSize = Int32.Parse(savedvalues[2]);
            bool MusicOn = Boolean.Parse(savedvalues[3]);
            bool BackgrOn = Boolean.Parse(savedvalues[4]);
            // Color takes alpha first, so the background is always opaque and fields 5 to 7 supply
            // red, green and blue.
            Color = sdl.Color(255, Int16.Parse(savedvalues[5]), Int16.Parse(savedvalues[6]), Int16.Parse(savedvalues[7]));
            Title = savedvalues[8];
            Text = savedvalues[9];
            // float.Parse uses the current culture's decimal separator; a value of 1.5 gives a
            // RevealTime of 1500 ms.
            float Time = float.Parse(savedvalues[10]);
            RevealTime = (int)(Time*1000);

           

             
            ///end of settings

            short size = (short)(x * y);
            // Slots 2k and 2k+1 hold the two faces of pair k, so a card's value in data is its
            // image index and its partner's index differs only in the lowest bit.
            IntPtr[] images = new IntPtr[size];
            // data[column,row] holds the image index the cell shows, or -1 for a free or matched
            // cell.
            int[,] data = new int[x, y];

            IntPtr Backgr = IntPtr.Zero;

            if (BackgrOn)
            {
                Backgr = sdl.OptimizeImage(sdl.LoadImage("Resources/background.png"));
            }


            IntPtr Music = IntPtr.Zero;
            if (MusicOn)
            {
                Music = SDL_mixer.Mix_LoadMUS("Resources/music.mp3");
                // A loop count of -1 repeats the track until the program ends.
                SDL_mixer.Mix_PlayMusic(Music, -1);
            }


           

            int imgnum = 1;
            // Each pass loads one pair; for example, imgnum 3 fills images[4] from karta3A and
            // images[5] from karta3B. Only the A file is checked for .png, and when it is absent
            // both faces are taken from .jpg files.
            for (int i = 0; i < size; i += 2)
            {
                if (File.Exists("Resources/karta" + imgnum + "A.png"))
                {
                images[i] = sdl.OptimizeImage(sdl.LoadImage("Resources/karta" + imgnum + "A.png"));
                images[i + 1] = sdl.OptimizeImage(sdl.LoadImage("Resources/karta" + imgnum + "B.png"));
                }
                else
                {
                    images[i] = sdl.OptimizeImage(sdl.LoadImage("Resources/karta" + imgnum + "A.jpg"));
                    images[i + 1] = sdl.OptimizeImage(sdl.LoadImage("Resources/karta" + imgnum + "B.jpg"));
                }
                imgnum++;
            }

            SimpleSDLImage[,] animation;
            animation = new SimpleSDLImage[x, y];
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    animation[i, j] = new SimpleSDLImage(sdl);
                    // A step of 30 against a width of MaxSize makes each half of a flip last
                    // ceil(MaxSize/30) animation steps, which is 5 for MaxSize 150.
                    animation[i, j].SetAnimationParameters(30, MaxSize);
                    // -1 marks the cell as free for the shuffle below.
                    data[i, j] = -1;
                }
            }
            
            Random rn = new Random();
            // Puts each index from 0 to size-1 into a random free cell, retrying until one is
            // found. The loop always ends because the grid has exactly size cells, though the
            // retries grow as it fills.
            for (int i = 0; i < size; i++)
            {
                bool set = false;
                while (!set)
                {
                    int xx = rn.Next(0, x);
                    int yy = rn.Next(0, y);
                    if (data[xx, yy] == -1)
                    {
                        data[xx, yy] = i;
                        set = true;
                    }
                }
            }

            sdl.UpdateScreen();
            bool quit = false;
            int xa = 0;
            int ya = 0;
            int mx = 0;
            int my = 0;
            int lastx = -1;
            int lasty = -1;
            int last2x = -1;
            int last2y = -1;
            // Each column is x1 wide and each row y1 high, with the top 80 pixels kept for the
            // timer and match icon. For example, a 1280-pixel-wide window with 4 columns gives
            // 320-pixel columns.
            SDL.SDL_GetWindowSize(MainWindow, out xa, out ya);
            int x1 = xa / x;
            int y1 = (ya - 80) / y;



            while (!quit)
            {
                // Records the frame start that SetMaximumFrameRate measures against at the end of
                // the pass.
                sdl.CalcMaximumFrameRate();
                SDL.SDL_Event sdl_eve;
                while (SDL.SDL_PollEvent(out sdl_eve) != 0)
                {
                    if (sdl_eve.type == SDL.SDL_EventType.SDL_QUIT) quit = true; ///Quit button on window was pressed

                    ///Pressed on key
                    if (sdl_eve.type == SDL.SDL_EventType.SDL_KEYDOWN) ///Pressed key
                    {
                        // The key is matched by its enum name, so Escape is the only key that ends
                        // the game.
                        switch (sdl_eve.key.keysym.sym.ToString())
                        {
                            case "SDLK_ESCAPE":
                                quit = true;
                                break;
                        }

                    }



                }
                // Hover and click checks below use the polled mouse state, not the events drained
                // above.
                sdl.GetMousePosition(out mx, out my);
                // The whole window is cleared and redrawn every frame; the background image is
                // stretched to fill the window.
                sdl.FillRect(sdl.GetThisWindowSurface(), IntPtr.Zero, sdl.ColorToUInt(Color));
                if (BackgrOn) sdl.DrawImage(Backgr,0,0,xa,ya);
                

                // The close control sits in the top-right corner; its hover area is 30 pixels
                // square, while the image drawn there is 32.
                if (sdl.OnHover(mx, my, sdl.Rect(xa - 30, 0, 30, 30)))
                {
                    // IsMouseClicked reports whether the left button is down right now, not
                    // whether it was freshly pressed, and it returns false while the mouse pause
                    // set after card clicks is running.
                    if (sdl.IsMouseClicked(MouseButtonSDL.MOUSE_BUTTON_LEFT))
                    {
                        quit = true;
                    }
                    sdl.BlitSurface(Closebuttonhover, sdl.Rect(0, 0, 32, 32), sdl.GetThisWindowSurface(), sdl.Rect(xa-32, 0,0,0));
                }
                else
                    sdl.BlitSurface(Closebutton, sdl.Rect(0, 0, 32, 32), sdl.GetThisWindowSurface(), sdl.Rect(xa - 32, 0, 0, 0));

                IntPtr tempTX;
                // Shows whole seconds since SDL started; for example, 65432 ticks shows 65. The
                // surface is rendered and freed every frame, even after the win, when it is no
                // longer drawn.
                tempTX = SDL_ttf.TTF_RenderUNICODE_Blended(font, "Čas: " + SDL.SDL_GetTicks() / 1000, sdl.Color(255, 0, 0, 0));
                if(!HasWon)
                    sdl.BlitSurface(tempTX, sdl.RectNULL(), sdl.GetThisWindowSurface(), sdl.Rect(10, 10, 0, 0));
                SDL.SDL_FreeSurface(tempTX);


                // While two cards are up, the match icon appears at top centre if they form a
                // pair. An even index k matches k+1 and an odd index k matches k-1, so 4 and 5
                // match but 5 and 6 do not.
                if (last2x != -1)
                {
                    if (data[last2x, last2y] % 2 == 0)
                    {
                        if (data[last2x, last2y] == data[lastx, lasty] - 1)
                        {
                            sdl.DrawImage(Good, xa/2 - 32, 10, 64, 64);
                        }
                    }
                    else
                    {
                        if (data[last2x, last2y] == data[lastx, lasty] + 1)
                        {
                            sdl.DrawImage(Good, xa / 2 - 32, 10, 64, 64);
                        }
                    }

                }

                    for (int i = 0; i < x; i++)
                    {
                        for (int j = 0; j < y; j++)
                        {
                            // Cells at -1 have been matched; they are neither drawn nor clickable.
                            if (data[i, j] != -1)
                            {
                                if (lastx == i && lasty == j)
                                {
                                    // A selected card passes its face as Image1 and the back as
                                    // Image2, the opposite of an unselected card. A reverse
                                    // animation therefore turns a selected card from back to face
                                    // and a deselected one from face to back, and when it ends the
                                    // card rests on Image1. Cards are centred in their column;
                                    // with x1 320 and MaxSize 150, column 1 starts at 85 + 320 =
                                    // 405.
                                    animation[i, j].DrawImage(SimpleSDLImageAnimation.FLIPIMAGE, images[data[i, j]], CardBack, ((x1 - MaxSize) / 2) + (i * x1), 80 + (j * y1), MaxSize, MaxSize);
                                }
                                else if (last2x == i && last2y == j)
                                {
                                    animation[i, j].DrawImage(SimpleSDLImageAnimation.FLIPIMAGE, images[data[i, j]], CardBack, ((x1 - MaxSize) / 2) + (i * x1), 80 + (j * y1), MaxSize, MaxSize);
                                }
                                else
                                {
                                     animation[i, j].DrawImage(SimpleSDLImageAnimation.FLIPIMAGE, CardBack, images[data[i, j]], ((x1 - MaxSize) / 2) + (i * x1), 80 + (j * y1), MaxSize, MaxSize);
                                }

                                    // The hover test uses the same rectangle the card is drawn in.
                                    if (sdl.OnHover(mx, my, sdl.Rect(((x1 - MaxSize) / 2) + (i * x1), 80 + (j * y1), MaxSize, MaxSize)))
                                    {
                                        
                                        // The overlay's 150x150 source is scaled to the card size
                                        // and is left out while the card is flipping.
                                        if(!animation[i,j].isPlaying())
                                            sdl.BlitScaled(HoverEffect,sdl.Rect(0,0,150,150), sdl.GetThisWindowSurface(), sdl.Rect(((x1 - MaxSize) / 2) + (i * x1), 80 + (j * y1), MaxSize, MaxSize));
                                        if (sdl.IsMouseClicked(MouseButtonSDL.MOUSE_BUTTON_LEFT))
                                        {
                                            // Clicking the card that is already the newest
                                            // selection does nothing, so a held button cannot pick
                                            // one card as both halves of a pair.
                                            if ((lastx != i) || (lasty != j))
                                            {
                                                // The previous newest card becomes the older one.
                                                // After the first click of a pair, last2x is still
                                                // -1, which is how the code tells the first card
                                                // from the second.
                                                last2x = lastx;
                                                last2y = lasty;
                                                lastx = i;
                                                lasty = j;
                                                animation[i, j].DisableAnimation();
                                                animation[i, j].StartReverseAnimation();
                                                // After the second card, clicks stay blocked 50 ms
                                                // longer than the reveal timer, so no third card can
                                                // be picked before the pair is resolved. After the
                                                // first card, the 200 ms pause only keeps a held
                                                // button from counting as further clicks straight
                                                // away.
                                                if (last2x != -1)
                                                    sdl.SetMousePause(true, RevealTime+50);
                                                else
                                                    sdl.SetMousePause(true, 200);

                                                // The reveal countdown starts only once two cards
                                                // are up.
                                                if (last2x != -1)
                                                    Timer.SetTimer(RevealTime);
                                            }
                                        }

                                    }

                            }
                            // Every cell's flip advances one step per frame, removed cells
                            // included.
                            animation[i, j].DoAnimation();

                        }
                    }

                    // Fires once per reveal: TimePassed turns true after the time given to
                    // SetTimer has been counted down, and DisableTimer clears it again. Both cards
                    // flip face down, or, if they match by the parity rule, both are set to -1 and
                    // vanish; the selection is then cleared.
                    if (Timer.TimePassed())
                    {
                        animation[lastx, lasty].DisableAnimation();
                        animation[lastx, lasty].StartReverseAnimation();
                        animation[last2x, last2y].DisableAnimation();
                        animation[last2x, last2y].StartReverseAnimation();
                            if (data[last2x, last2y] % 2 == 0)
                            {
                                if (data[last2x, last2y] == data[lastx, lasty] - 1)
                                {
                                    data[last2x, last2y] = -1;
                                    data[lastx, lasty] = -1;
                                }
                            }
                            else
                            {
                                if (data[last2x, last2y] == data[lastx, lasty] + 1)
                                {
                                    data[last2x, last2y] = -1;
                                    data[lastx, lasty] = -1;
                                }
                            }
                            last2x = -1;
                            last2y = -1;
                            lastx = -1;
                            lasty = -1;
                        Timer.DisableTimer();
                    }

                        // The board is cleared when the count of cells at -1 reaches the number of
                        // cells.
                        int removed = 0;
                        for (int i = 0; i < x; i++)
                        {
                            for (int j = 0; j < y; j++)
                            {
                                if (data[i, j] == -1)
                                    removed++;
                            }
                        }

                        if (removed >= size)
                        {

                            // The finish time is taken only on the first winning frame, so the
                            // time shown stays fixed while the panel is displayed.
                            if (!HasWon)
                                ShowTime = SDL.SDL_GetTicks() / 1000;
                            HasWon = true;
                            sdl.DrawImage(Window,xa/2 - 400, ya/2 - 300, 800, 600);
                            sdl.DrawImage(Smile, xa / 2 - 32, ya / 2 - 320,64,64);
                            sdl.DrawImage(Star, xa / 2 - 120, ya / 2 - 280, 64, 64);
                            sdl.DrawImage(Star, xa / 2 + 56, ya / 2 - 280, 64, 64);
                            sdl.DrawImage(Star, xa / 2 + 156, ya / 2 - 310, 64, 64);
                            sdl.DrawImage(Star, xa / 2 - 220, ya / 2 - 310, 64, 64);
                            // The title is centred by subtracting half its rendered width from the
                            // window's centre.
                            sdl.DrawText(buttonfont, Title, sdl.Color(255, 0, 0, 0), (xa/2 - sdl.GetSizeOfTextWidth(buttonfont, Title)/2),ya/2 - 180);
                            sdl.DrawText(font, "Tvoj čas: " + ShowTime + " sekúnd",sdl.Color(255, 0, 0, 0),xa/2 - 250,ya/2 - 100);
                            sdl.DrawText(font, Text, sdl.Color(255, 0, 0, 0), xa / 2 - 250, ya / 2 - 50);

                            // The restart control is a 128-pixel square left of centre; the exit
                            // control mirrors it right of centre.
                            if (sdl.OnHover(mx, my, sdl.Rect(xa / 2 - 300, ya / 2 +120, 128, 128)))
                            {
                                sdl.DrawImage(Restarthover, xa / 2 - 300, ya / 2 + 120);
                                if (sdl.IsMouseClicked(MouseButtonSDL.MOUSE_BUTTON_LEFT))
                                {
                                    // Launches a new copy of the program's own executable and ends
                                    // this one through the normal quit path.
                                    Process.Start(Assembly.GetEntryAssembly().Location);
                                    quit = true;
                            }
                            }
                            else
                                sdl.DrawImage(Restart, xa/2 - 300, ya/2 + 120);


                            if (sdl.OnHover(mx, my, sdl.Rect(xa / 2 + 172, ya / 2 + 120, 128, 128)))
                            {
                                sdl.DrawImage(Exithover, xa / 2 + 172, ya / 2 + 120);
                                if (sdl.IsMouseClicked(MouseButtonSDL.MOUSE_BUTTON_LEFT))
                                {
                                quit = true;
                            }
                            }
                            else
                                sdl.DrawImage(Exit, xa/2 + 172, ya/2 + 120);

                        }
                // The order here matters. CalculateTime measures from its previous call, so the
                // elapsed time includes the last frame's cap delay. That time is taken off the
                // mouse pause and the reveal timer, and then the loop sleeps out the rest of the
                // 33 ms budget that integer division gives for 30 FPS.
                sdl.UpdateScreen();
                sdl.CalculateTime();

                sdl.TakeMousePauseTime(sdl.TimeFromLastFrameInt());
                Timer.TakeTime(sdl.TimeFromLastFrameInt());
                sdl.SetMaximumFrameRate(30);
            }

            // Music is freed only when MusicOn is set, because only then was it loaded; Quit then
            // destroys the window and shuts down the libraries.
            if(MusicOn)
                SDL_mixer.Mix_FreeMusic(Music);
            sdl.Quit(MainWindow);



        }
    }
}
