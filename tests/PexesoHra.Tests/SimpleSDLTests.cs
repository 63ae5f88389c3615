/*
 * Checks the window-free helpers of Simple_SDL: the countdown timer, the mouse pause, hover hit
 * testing, the percentage and colour helpers, the card flip animation and the frame-rate counters.
 * Each test builds its own objects and feeds them explicit millisecond amounts, so the results do
 * not depend on the clock. The exception is the last test, which loops until a real frame measures
 * zero milliseconds.
 */
using Simple_SDL;
using Xunit;

namespace PexesoHra.Tests
{
    public class SimpleSDLTests
    {
        [Fact]
        public void TimerEndsOnceItsTimeIsTakenAndStaysEndedUntilReset()
        {
            SimpleSDLTimer Timer = new SimpleSDLTimer();
            Timer.SetTimer(100);
            // 60 and then 40 reach exactly 100, so the timer is expected to end when the taken
            // time equals the set time, not only after it passes it.
            Timer.TakeTime(60);
            Assert.False(Timer.TimePassed());
            Timer.TakeTime(40);
            Assert.True(Timer.TimePassed());
            Assert.True(Timer.TimePassed());
            // Setting the timer again restarts the count from the full 100, even though the timer
            // had ended.
            Timer.SetTimer(100);
            Assert.False(Timer.TimePassed());
            Timer.TakeTime(100);
            Assert.True(Timer.TimePassed());
            Timer.DisableTimer();
            Assert.False(Timer.TimePassed());
        }

        [Fact]
        public void TimerNeverSetNeverEndsAndTakesTimeOnlyWhileWorking()
        {
            SimpleSDLTimer Timer = new SimpleSDLTimer();
            // Time taken before any SetTimer is ignored, so the remaining time stays 0 and
            // TimePassed stays false.
            Timer.TakeTime(50);
            Assert.False(Timer.TimePassed());
            Assert.Equal(0, Timer.RemainingTime());
        }

        [Fact]
        public void MousePauseFollowsItsArgumentAndEndsWhenItsLengthIsTaken()
        {
            SimpleSDL sdl = new SimpleSDL();
            sdl.SetMousePause(false, 200);
            Assert.False(sdl.IsMousePause());
            sdl.SetMousePause(true, 200);
            Assert.True(sdl.IsMousePause());
            sdl.TakeMousePauseTime(150);
            Assert.True(sdl.IsMousePause());
            sdl.TakeMousePauseTime(50);
            Assert.False(sdl.IsMousePause());
        }

        [Fact]
        public void OnHoverHoldsTheFirstPixelAndLeavesXPlusWOut()
        {
            SimpleSDL sdl = new SimpleSDL();
            // The rect at 10, 20 with size 30 by 40 covers x from 10 to 39 and y from 20 to 59, so
            // 40 and 60 are the first pixels outside it.
            Assert.True(sdl.OnHover(10, 20, sdl.Rect(10, 20, 30, 40)));
            Assert.True(sdl.OnHover(39, 59, sdl.Rect(10, 20, 30, 40)));
            Assert.False(sdl.OnHover(9, 20, sdl.Rect(10, 20, 30, 40)));
            Assert.False(sdl.OnHover(40, 20, sdl.Rect(10, 20, 30, 40)));
            Assert.False(sdl.OnHover(10, 60, sdl.Rect(10, 20, 30, 40)));
        }

        [Fact]
        public void SizeInPercentMultipliesBeforeItDivides()
        {
            // 50 * 199 = 9950, and integer division by 100 gives 99; dividing first would give 199
            // / 100 = 1, times 50 = 50.
            Assert.Equal(99, new SimpleSDL().GetSizeInPercent(50, 199));
        }

        [Fact]
        public void ColorToUIntPacksAlphaRedGreenBlue()
        {
            SimpleSDL sdl = new SimpleSDL();
            // The first argument of Color is expected in the top byte, followed by the other three
            // in order.
            Assert.Equal(0xFF102030u, sdl.ColorToUInt(sdl.Color(255, 16, 32, 48)));
        }

        [Fact]
        public void FlipPlaysTwoPhasesAndStartsOverOnDisableOrAnyStart()
        {
            SimpleSDLImage image = new SimpleSDLImage(new SimpleSDL());
            // With these parameters, a whole flip is expected to take ten DoAnimation calls: nine
            // leave it playing and the tenth ends it.
            image.SetAnimationParameters(30, 150);
            image.StartAnimation();
            for (int i = 0; i < 9; i++)
                image.DoAnimation();
            Assert.True(image.isPlaying());
            image.DoAnimation();
            Assert.False(image.isPlaying());

            image.StartAnimation();
            image.DoAnimation();
            // DisableAnimation stops a flip at once, part way through.
            image.DisableAnimation();
            Assert.False(image.isPlaying());
            image.StartReverseAnimation();
            for (int i = 0; i < 9; i++)
                image.DoAnimation();
            Assert.True(image.isPlaying());
            image.DoAnimation();

            // Starting again part way through a run begins a fresh run, so one step later it is
            // still playing.
            image.StartReverseAnimation();
            image.DoAnimation();
            Assert.True(image.isPlaying());
        }

        [Fact]
        public void FpsOfAFrameMeasuredAtZeroMillisecondsCountsItAsOne()
        {
            SimpleSDL sdl = new SimpleSDL();
            // CalculateTime is repeated until a frame measures 0 ms; such a frame is expected to
            // count as 1 ms, giving 1000 FPS instead of a division by zero.
            do
                sdl.CalculateTime();
            while (sdl.TimeFromLastFrame() != 0);
            Assert.Equal(1000u, sdl.CurrentFPS());
            Assert.Equal(1000u, sdl.CurrentAverageFPS());
        }
    }
}
