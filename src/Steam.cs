/*
 * Draws a drifting smoke layer: the smoke texture fills a fixed screen rectangle and update shifts
 * its texture coordinates, with repeat wrapping making the image tile as it moves. render uses
 * absolute pixel coordinates and no transform of its own, so it relies on the modelview matrix
 * being at identity.
 */
using System;
using OpenGLES;

namespace TeaMachine
{
    class Steam
    {
        Texture texSteam;
        float offsetX = 0;
        float offsetY = 0;

        float[] quad;
        float[] texis;

        public Steam()
        {
            texSteam = OpenGL.loadTexture("smoke.png", true);
            unsafe
            {
                // Applies repeat wrapping to whichever texture is bound to GL_TEXTURE_2D at this
                // point, so coordinates above 1 tile instead of clamping.
                gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_WRAP_S, GL.GL_REPEAT);
                gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_WRAP_T, GL.GL_REPEAT);
            }

            // Rectangle from x 118 to 373 and y 89 to 344 in screen pixels.
            int x1 = 118;
            int x2 = x1 + 255;
            int y1 = 275 - 186;
            int y2 = 275 + 69;
            quad = new float[12];
            quad[0] = x1;
            quad[1] = y1;
            quad[3] = x2;
            quad[4] = y1;
            quad[6] = x1;
            quad[7] = y2;
            quad[9] = x2;
            quad[10] = y2;
            // render overwrites all eight entries before drawing, so these starting values never
            // reach the screen.
            texis = new float[8] { 0.0f, 0.0f, 1.6f, 0.0f, 0.0f, 1.0f, 1.6f, 1.0f };
        }

        public void update(float dt)
        {
            offsetX += dt * 0.01f;
            offsetY += dt * 0.007f;

            // Subtracting 1 wraps without a visible jump because the texture repeats, e.g. 1.004
            // becomes 0.004.
            if (offsetX > 1)
            {
                offsetX -= 1;
            }
            if (offsetY > 1)
            {
                offsetY -= 1;
            }
        }

        public void render()
        {
            gl.BindTexture(GL.GL_TEXTURE_2D, texSteam.Name);

            texis[0] = 0.0f + offsetX;
            texis[1] = 0.0f + offsetY;
            texis[2] = 1.0f + offsetX;
            texis[3] = 0.0f + offsetY;
            texis[4] = 0.0f + offsetX;
            texis[5] = 1.0f + offsetY;
            texis[6] = 1.0f + offsetX;
            texis[7] = 1.0f + offsetY;
            unsafe
            {
                fixed (float* p = &quad[0], p2 = &texis[0])
                {
                    gl.EnableClientState(GL.GL_VERTEX_ARRAY);
                    gl.VertexPointer(3, GL.GL_FLOAT, 0, (IntPtr)p);
                    gl.EnableClientState(GL.GL_TEXTURE_COORD_ARRAY);
                    gl.TexCoordPointer(2, GL.GL_FLOAT, 0, (IntPtr)p2);
                    gl.DrawArrays(GL.GL_TRIANGLE_STRIP, 0, 4);
                    gl.DisableClientState(GL.GL_VERTEX_ARRAY);
                    gl.DisableClientState(GL.GL_TEXTURE_COORD_ARRAY);
                    gl.Flush();
                }
            }
        }
    }
}
