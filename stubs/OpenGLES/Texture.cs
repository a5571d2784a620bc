// Stands in for the phone's OpenGL ES wrapper: textures, decoded with System.Drawing.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace OpenGLES
{
    public class Texture
    {
        /// <summary>
        /// The GL texture name.
        /// </summary>
        public uint Name;

        public static Texture LoadStream(Stream stream, bool alpha)
        {
            using (Bitmap bitmap = new Bitmap(stream))
            {
                return Upload(bitmap, alpha);
            }
        }

        /// <summary>
        /// Uploads RGBA when alpha is set, else RGB, with linear filters and no mipmaps. The new
        /// texture is left bound.
        /// </summary>
        internal static Texture Upload(Bitmap bitmap, bool alpha)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] bgra = new byte[width * height * 4];
            Marshal.Copy(data.Scan0, bgra, 0, bgra.Length);
            bitmap.UnlockBits(data);

            int channels = alpha ? 4 : 3;
            byte[] pixels = new byte[width * height * channels];
            for (int i = 0; i < width * height; i++)
            {
                pixels[i * channels] = bgra[i * 4 + 2];
                pixels[i * channels + 1] = bgra[i * 4 + 1];
                pixels[i * channels + 2] = bgra[i * 4];
                if (alpha)
                {
                    pixels[i * channels + 3] = bgra[i * 4 + 3];
                }
            }

            int format = alpha ? GL.GL_RGBA : GL.GL_RGB;
            Texture t = new Texture();
            gl.GenTextures(1, out t.Name);
            gl.BindTexture(GL.GL_TEXTURE_2D, t.Name);
            gl.PixelStorei(GL.GL_UNPACK_ALIGNMENT, 1);
            gl.TexImage2D(GL.GL_TEXTURE_2D, 0, format, width, height, 0, format, GL.GL_UNSIGNED_BYTE, pixels);
            gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MIN_FILTER, GL.GL_LINEAR);
            gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, GL.GL_LINEAR);
            return t;
        }
    }
}
