/*
 * Drives the FrameGame inside a real Form1. Each test builds the form, which opens the OpenGL ES
 * context, and pulls out its private frame field by reflection. Presses go through Control's
 * protected OnMouseDown, OnMouseMove and OnMouseUp, which raise the events Form1 turns into
 * fingerDown, fingerMove and fingerUp. Time moves either by calling frame.update with a dt in
 * tenths of a second or by invoking Form1's private tick, which also renders, swaps and closes on
 * quit. Checks read private fields by name and pixels by glReadPixels, so a renamed field fails at
 * run time, not at compile time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace TeaMachine.Tests
{
    /// <summary>
    /// Each test drives the FrameGame that Form1 creates, with the mouse events Form1 turns into
    /// touches. Run under an X display: Form1 opens the OpenGL ES context.
    /// </summary>
    public class FrameGameTests
    {
        /// <summary>
        /// Finds only a non-public instance field declared on the object's runtime type, and
        /// returns its value boxed, so an assert against an int or float literal compares by Equals
        /// and needs the field to have exactly that type.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Mouse(Form1 form, string handler, int x, int y, MouseButtons button)
        {
            // Calling the protected On method raises the matching event, so Form1's handler runs
            // as it would for a real mouse event; the click count is 1 and the wheel delta 0.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>
        /// A press and a release at one point, with no move between, as a finger tapping the
        /// screen.
        /// </summary>
        static void Tap(Form1 form, int x, int y)
        {
            Mouse(form, "OnMouseDown", x, y, MouseButtons.Left);
            Mouse(form, "OnMouseUp", x, y, MouseButtons.Left);
        }

        static void Tick(Form1 form)
        {
            // Runs one loop pass outside the timer; dt comes from Environment.TickCount minus the
            // form's lastTick, so it is about the real time since the previous pass.
            typeof(Form1).GetMethod("tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [DllImport("libGLESv1_CM.so.1")]
        static extern void glReadPixels(int x, int y, int width, int height, int format, int type, byte[] pixels);

        /// <summary>
        /// The drawn RGBA at a screen pixel, read back from the frame being drawn.
        /// </summary>
        static byte[] Pixel(int x, int y)
        {
            byte[] p = new byte[4];
            // GL counts rows from the bottom of the 800-pixel window, so screen y 630 is row 169;
            // the format and type are GL_RGBA and GL_UNSIGNED_BYTE, as gl.cs defines them.
            glReadPixels(x, 799 - y, 1, 1, 0x1908, 0x1401, p);
            return p;
        }

        [Fact]
        public void StartShowsTheScreenAndArmedArrowsLightUp()
        {
            using (Form1 form = new Form1())
            {
                FrameGame frame = (FrameGame)Field(form, "frame");
                Assert.Equal(480, form.Width);
                Assert.Equal(800, form.Height);
                Tick(form);

                // Pixel reads the buffer being drawn, so the frame is rendered again, without a
                // swap, before each read.
                frame.render();
                // Byte 2 is blue and byte 0 red: the plain arrow must have more blue than red, the
                // armed one more red than blue.
                byte[] arrow = Pixel(70, 630);
                Assert.True(arrow[2] > arrow[0], "the left arrow is drawn in its plain colour");
                // A press alone, with no release, is enough to arm the arrow.
                Mouse(form, "OnMouseDown", 90, 620, MouseButtons.Left);
                frame.render();
                byte[] armed = Pixel(70, 630);
                Assert.True(armed[0] > armed[2], "the armed left arrow shows its On image");
            }
        }

        [Fact]
        public void ArrowsStepMinutesWithinOneToNine()
        {
            using (Form1 form = new Form1())
            {
                FrameGame frame = (FrameGame)Field(form, "frame");
                Tap(form, 90, 620);
                // The first left tap gives 2, so the count starts at 3; three more taps give 1, 1
                // and 1, as it never goes below 1.
                Assert.Equal(2, Field(frame, "dtime"));
                for (int i = 0; i < 3; i++)
                {
                    Tap(form, 90, 620);
                }
                Assert.Equal(1, Field(frame, "dtime"));
                for (int i = 0; i < 10; i++)
                {
                    // From 1, eight taps reach 9 and the last two leave it there.
                    Tap(form, 380, 620);
                }
                Assert.Equal(9, Field(frame, "dtime"));

                // Sliding off an armed arrow disarms it.
                Mouse(form, "OnMouseDown", 90, 620, MouseButtons.Left);
                Mouse(form, "OnMouseMove", 240, 400, MouseButtons.Left);
                Mouse(form, "OnMouseUp", 240, 400, MouseButtons.Left);
                Assert.Equal(9, Field(frame, "dtime"));

                // A move with no button held is no finger, so the arrow stays armed.
                Mouse(form, "OnMouseDown", 90, 620, MouseButtons.Left);
                Mouse(form, "OnMouseMove", 240, 400, MouseButtons.None);
                Mouse(form, "OnMouseUp", 240, 400, MouseButtons.Left);
                // Form1 drops the buttonless move, so the release, though at 240,400, still steps
                // the armed arrow: 9 becomes 8.
                Assert.Equal(8, Field(frame, "dtime"));
            }
        }

        [Fact]
        public void OkCountsDownInRealSeconds()
        {
            using (Form1 form = new Form1())
            {
                FrameGame frame = (FrameGame)Field(form, "frame");
                Tap(form, 380, 620);
                Tap(form, 235, 730);
                // The right tap takes 3 to 4, so OK starts 4 × 60 = 240 seconds.
                Assert.Equal(240f, Field(frame, "time"));

                // dt is in tenths of a second, so 10 takes one second off: 240 becomes 239.
                frame.update(10);
                Assert.Equal(239f, (float)Field(frame, "time"), 3);
                Assert.Equal(480f, Field(frame, "scroll"));

                // Form1's loop turns elapsed milliseconds into dt: a second of waiting is a second off.
                typeof(Form1).GetField("lastTick", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Environment.TickCount - 1000);
                // lastTick set 1000 ms back gives dt = 1000 / 100 = 10, one more second off, so
                // time is near 238; precision 0 allows for the milliseconds that pass meanwhile.
                Tick(form);
                Assert.Equal(238f, (float)Field(frame, "time"), 0);

                // The buttons no longer arm.
                Tap(form, 90, 620);
                // dtime keeps the 4 it had when counting began, and btn2Down stays false after the
                // tap.
                Assert.Equal(4, Field(frame, "dtime"));
                Assert.False((bool)Field(frame, "btn2Down"));
            }
        }

        [Fact]
        public void ZeroPlaysTheAlarmOnceThenCountsUpInRed()
        {
            using (Form1 form = new Form1())
            {
                FrameGame frame = (FrameGame)Field(form, "frame");
                Tap(form, 90, 620);
                Tap(form, 90, 620);
                Tap(form, 235, 730);
                // Two left taps take 3 to 1, so OK starts one minute: 60 seconds.
                Assert.Equal(60f, Field(frame, "time"));

                // 599 tenths leave 0.1 s, not yet red; 2 more cross zero, and time then reads 0
                // rather than -0.1, with red set.
                frame.update(599);
                Assert.False((bool)Field(frame, "red"));
                frame.update(2);
                Assert.True((bool)Field(frame, "red"));
                Assert.Equal(0f, Field(frame, "time"));
                frame.update(10);
                // Past zero the count goes up: ten tenths make it 1.
                Assert.Equal(1f, (float)Field(frame, "time"), 3);

                // Another play closes the sound before it, so open sounds don't pile up.
                int open = Directory.GetFiles("/proc/self/fd").Length;
                SoundPlayer2.play("tea.wav");
                Assert.Equal(open, Directory.GetFiles("/proc/self/fd").Length);
            }
        }

        [Fact]
        public void TopRightTapClosesTheProgramEvenWhileCounting()
        {
            // Not wrapped in using, since the test checks that closing disposes the form; Show is
            // needed because Close disposes a form shown modelessly.
            Form1 form = new Form1();
            bool closed = false;
            form.FormClosed += delegate { closed = true; };
            form.Show();
            Tap(form, 235, 730);
            // The OK tap starts the count first; the tap at 450,30, near the top-right corner,
            // asks to quit.
            Tap(form, 450, 30);
            // tick calls Close once wantsToQuit is set, after drawing; Close raises FormClosed,
            // and Form1.OnClosed stops the timer and shuts OpenGL down.
            Tick(form);
            Assert.True(closed);
            Assert.True(form.IsDisposed);
        }
    }
}
