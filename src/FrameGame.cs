/*
 * Runs a tea timer screen. Before starting, the two arrow buttons set whole minutes from 1 to 9
 * and OK starts the countdown; presses are tracked through fingerDown and fingerMove and acted on
 * in fingerUp. After the start, update counts down, plays tea.wav and turns red at zero, then
 * counts up. Meanwhile scroll drives a sigmoid slide that moves the controls out to the left and
 * brings the clock in from the right. A touch in the top-right corner sets wantsToQuit.
 */
using OpenGLES;

namespace TeaMachine
{
    class FrameGame : Frame
    {
        Texture texBg;
        Texture texCover;
        Texture texArrow;
        Texture texArrow2;
        Texture texOK;

        Texture texArrowOn;
        Texture texArrow2On;
        Texture texOKOn;

        Steam steam;

        /// <summary>
        /// Pressed flags for OK, minus and plus, in that order; each is true while a finger is
        /// inside that button's box.
        /// </summary>
        bool btn1Down;
        bool btn2Down;
        bool btn3Down;

        /// <summary>
        /// Slide progress from 0 to 480, fed to the sigmoid in render; it advances only after go is
        /// set.
        /// </summary>
        float scroll;

        bool go;
        /// <summary>
        /// Seconds left once started (dtime * 60); after reaching zero it counts up instead.
        /// </summary>
        float time = 180;
        int dtime = 3;

        public bool wantsToQuit = false;

        /// <summary>
        /// Set when the countdown reaches zero; switches update to counting up and the clock text
        /// to red.
        /// </summary>
        bool red;

        public FrameGame()
        {
            texBg = OpenGL.loadTexture("bg.jpg", false);
            texCover = OpenGL.loadTexture("cover.png", true);
            texArrow = OpenGL.loadTexture("arrow.png", true);
            texArrow2 = OpenGL.loadTexture("Arrow2.png", true);
            texOK = OpenGL.loadTexture("ok.png", true);

            texArrowOn = OpenGL.loadTexture("arrowOn.png", true);
            texArrow2On = OpenGL.loadTexture("Arrow2On.png", true);
            texOKOn = OpenGL.loadTexture("okOn.png", true);

            steam = new Steam();
        }

        public override void update(float dt)
        {
            steam.update(dt);
            if (go)
            {
                if (!red)
                {
                    time -= dt * 0.1f;
                    // Clamp to zero before turning red so the count-up starts from 0:00, not from
                    // a negative value.
                    if (time <= 0)
                    {
                        SoundPlayer2.play("tea.wav");
                        time = 0;
                        red = true;
                    }
                }
                else
                {
                    time += dt * 0.1f;
                }
                // Advance and clamp at 480, where the controls sit fully past the left edge.
                if (scroll < 480)
                {
                    scroll += dt * 50;
                    if (scroll > 480)
                    {
                        scroll = 480;
                    }
                }
            }
        }

        public override void render()
        {
            OpenGL.drawImage(texBg, new Vector2(240, 400), 480, 800, 0);
            steam.render();
            OpenGL.drawImage(texCover, new Vector2(246, 216), 256, 256, 0);

            // With max 480, scroll 0 gives about 0.02, 240 gives exactly 240 and 480 about 479.98,
            // so the clock text at x 635 ends near 155.
            float scrollOffset = MathHelper.sigmoidFunction(480, scroll);



            if (btn2Down)
            {
                OpenGL.drawImage(texArrow2On, new Vector2(70 - scrollOffset, 630), 100, 100, 0);
            }
            else
            {
                OpenGL.drawImage(texArrow2, new Vector2(70 - scrollOffset, 630), 100, 100, 0);
            }

            if (btn3Down)
            {
                OpenGL.drawImage(texArrowOn, new Vector2(405 - scrollOffset, 630), 100, 100, 0);
            }
            else
            {
                OpenGL.drawImage(texArrow, new Vector2(405 - scrollOffset, 630), 100, 100, 0);
            }

            OpenGL.drawText(1, 1, 0.7f, 1, dtime.ToString(), new Vector2(215 - scrollOffset, 575), 0, TextSize.LARGE);

            if (btn1Down)
            {
                OpenGL.drawImage(texOKOn, new Vector2(250 - scrollOffset, 740), 140, 70, 0);
            }
            else
            {
                OpenGL.drawImage(texOK, new Vector2(250 - scrollOffset, 740), 140, 70, 0);
            }

            // Whole minutes and zero-padded seconds from the truncated time, e.g. 185.7 gives
            // 3:05.
            string tt = ((int)time / 60).ToString() + ":";
            int s = ((int)time % 60);
            if (s < 10)
            {
                tt += "0";
            }
            tt += s.ToString();

            if (!red)
            {
                OpenGL.drawText(1, 1, 0.7f, 1, tt, new Vector2(635 - scrollOffset, 600), 0, TextSize.LARGE);
            }
            else
            {
                OpenGL.drawText(1, 0, 0, 0.7f, tt, new Vector2(635 - scrollOffset, 600), 0, TextSize.LARGE);
            }
        }

        public override void fingerDown(Vector2 pos)
        {
            // Checked regardless of go, so quitting works before and during the countdown.
            if (pos.x > 420 && pos.y < 60)
            {
                wantsToQuit = true;
            }
            if (!go)
            {
                if (pos.x > 170 && pos.x < 300 && pos.y > 700 && pos.y < 760)
                {
                    btn1Down = true;
                }
                if (pos.x > 50 && pos.x < 135 && pos.y > 580 && pos.y < 660)
                {
                    btn2Down = true;
                }
                if (pos.x > 340 && pos.x < 420 && pos.y > 580 && pos.y < 660)
                {
                    btn3Down = true;
                }
            }
        }

        public override void fingerMove(Vector2 pos)
        {
            // Clear and re-test on every move so sliding off a button releases it; once go is set,
            // all flags stay cleared.
            btn1Down = false;
            btn2Down = false;
            btn3Down = false;
            if (!go)
            {
                if (pos.x > 170 && pos.x < 300 && pos.y > 700 && pos.y < 760)
                {
                    btn1Down = true;
                }
                if (pos.x > 50 && pos.x < 135 && pos.y > 580 && pos.y < 660)
                {
                    btn2Down = true;
                }
                if (pos.x > 340 && pos.x < 420 && pos.y > 580 && pos.y < 660)
                {
                    btn3Down = true;
                }
            }
        }

        public override void fingerUp(Vector2 pos)
        {
            // Only buttons still pressed at release take effect, so a press that slid off does
            // nothing.
            if (!go)
            {
                if (btn1Down)
                {
                    go = true;
                    time = dtime * 60;
                }
                if (btn2Down)
                {
                    // Pre-decrement then clamp keeps dtime at 1 or more; the plus branch caps it
                    // at 9 the same way.
                    if (--dtime < 1)
                    {
                        dtime = 1;
                    }
                }
                if (btn3Down)
                {
                    if (++dtime > 9)
                    {
                        dtime = 9;
                    }
                }
            }
            btn1Down = false;
            btn2Down = false;
            btn3Down = false;
        }
    }
}
