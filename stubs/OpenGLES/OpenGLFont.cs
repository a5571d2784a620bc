// Stands in for the phone's OpenGL ES wrapper: text, drawn with System.Drawing and shown as one
// textured quad.
using System;
using System.Drawing;

namespace OpenGLES
{
    public class OpenGLFont
    {
        internal Font Font;

        public OpenGLFont(Font font)
        {
            Font = font;
        }
    }

    public class GlyphRun
    {
        OpenGLFont font;
        string text;

        public GlyphRun(OpenGLFont font, string text)
        {
            this.font = font;
            this.text = text;
        }

        /// <summary>
        /// Draws the text with its top-left at the current origin, in the current colour: white
        /// glyphs on a transparent texture, which the colour tints.
        /// </summary>
        public void Draw()
        {
            Size size;
            using (Bitmap one = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(one))
            {
                size = Size.Ceiling(g.MeasureString(text, font.Font));
            }

            Texture t;
            using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Transparent);
                    g.DrawString(text, font.Font, Brushes.White, 0, 0);
                }
                t = Texture.Upload(bitmap, true);
            }

            float[] quad = new float[] { 0, 0, 0, size.Width, 0, 0, 0, size.Height, 0, size.Width, size.Height, 0 };
            float[] texis = new float[] { 0, 0, 1, 0, 0, 1, 1, 1 };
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
                }
            }
            gl.DeleteTextures(1, ref t.Name);
        }
    }
}
