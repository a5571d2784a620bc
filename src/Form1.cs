using System;
using System.Drawing;
using System.Windows.Forms;

namespace TeaMachine
{
    /// <summary>
    /// The main window: a borderless 480x800 screen. A timer runs the frame's loop, and the mouse
    /// stands in for the finger.
    /// </summary>
    class Form1 : Form
    {
        FrameGame frame;
        Timer timer;
        int lastTick;

        public Form1()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(480, 800);

            // The frame's textures need the context, so init comes first.
            OpenGL.init(this);
            frame = new FrameGame();

            MouseDown += new MouseEventHandler(mouseDown);
            MouseMove += new MouseEventHandler(mouseMove);
            MouseUp += new MouseEventHandler(mouseUp);

            lastTick = Environment.TickCount;
            timer = new Timer();
            timer.Interval = 20;
            timer.Tick += new EventHandler(tick);
            timer.Enabled = true;
        }

        /// <summary>
        /// One pass of the loop. dt is the elapsed time in units of 0.1 s, as FrameGame counts it.
        /// </summary>
        void tick(object sender, EventArgs e)
        {
            int now = Environment.TickCount;
            frame.update((now - lastTick) / 100.0f);
            lastTick = now;
            frame.render();
            OpenGL.swapBuffers();
            if (frame.wantsToQuit)
            {
                Close();
            }
        }

        void mouseDown(object sender, MouseEventArgs e)
        {
            frame.fingerDown(new Vector2(e.X, e.Y));
        }

        /// <summary>
        /// Only a held button is a finger on the screen.
        /// </summary>
        void mouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
            {
                frame.fingerMove(new Vector2(e.X, e.Y));
            }
        }

        void mouseUp(object sender, MouseEventArgs e)
        {
            frame.fingerUp(new Vector2(e.X, e.Y));
        }

        protected override void OnClosed(EventArgs e)
        {
            timer.Enabled = false;
            OpenGL.shutdown();
            base.OnClosed(e);
        }
    }
}
