/*
 * Wraps EGL and OpenGL ES for a Windows Forms window. init binds a 16-bit color surface and
 * context to the form, sets an orthographic projection with a top-left origin and creates three
 * fonts, and it must run before any draw call. Each draw method translates and rotates the
 * modelview matrix, draws one quad or glyph run, then applies the inverse rotate and translate to
 * undo them for the next call. swapBuffers presents the frame and clears for the next one, and
 * shutdown releases the EGL objects.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;
using OpenGLES;
using System.Windows.Forms;

using DWORD = System.UInt32;

namespace TeaMachine
{
    static class OpenGL
    {
        static EGLDisplay myDisplay;
        static EGLSurface mySurface;
        static EGLContext myContext;

        static int width;
        static int height;

        public static OpenGLFont fontMedium, fontSmall, fontLarge;

        /// <summary>
        /// Scratch vertices shared by drawImage and drawQuad: four x,y,z triples whose z entries
        /// stay 0 because only x and y are written.
        /// </summary>
        static float[] quad;
        /// <summary>
        /// Texture coordinates in the same vertex order as quad, top-left, top-right, bottom-left,
        /// bottom-right, covering the whole texture.
        /// </summary>
        static float[] texis;

        public static void init(Form1 f)
        {
            width = f.Width;
            height = f.Height;

            quad = new float[12];
            texis = new float[8]{ 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f };

            myDisplay = egl.GetDisplay(new EGLNativeDisplayType(f));
            
            int version_major;
            int version_minor;
            egl.Initialize(myDisplay, out version_major, out version_minor);
            
            // Requested config: 5-6-5 color bits in a 16-bit buffer with at least 4 depth bits,
            // the list ending in an EGL_NONE pair.
            int red = 5;
            int green = 6;
            int blue = 5;
            int buffer_size = 16;
            int depth = 4;
            
            EGLConfig[] ca = new EGLConfig[10];
            int l;


            int[] config_list = new int[] {
                EGL.EGL_RED_SIZE     , red         ,
                EGL.EGL_GREEN_SIZE   , green       ,
                EGL.EGL_BLUE_SIZE    , blue        ,
                EGL.EGL_BUFFER_SIZE  , buffer_size ,
                EGL.EGL_DEPTH_SIZE   , depth       ,
                EGL.EGL_NONE         , EGL.EGL_NONE 
            };

            // Throws InvalidOperationException when no config matches; otherwise the first one
            // returned is used.
            if (!egl.ChooseConfig(myDisplay, config_list, ca, ca.Length, out l) || l < 1) {
                throw new InvalidOperationException("Unable to choose config.");
            }

            EGLConfig myConfig = ca[0];

            mySurface = egl.CreateWindowSurface(myDisplay, myConfig, f.Handle, null);
           
            myContext = egl.CreateContext(myDisplay, myConfig, EGLContext.None, null);
            egl.MakeCurrent(myDisplay, mySurface, mySurface, myContext);

            // InitGL sets the clear color again, to opaque black, and that later value is the one
            // in effect.
            gl.ClearColor(0.0f, 0.0f, 0.0f, 0.0f);

            InitGL();

            fontSmall = new OpenGLFont(new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 12.0f, System.Drawing.FontStyle.Regular));
            fontMedium = new OpenGLFont(new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 22.0f, System.Drawing.FontStyle.Regular));
            fontLarge = new OpenGLFont(new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 32.0f, System.Drawing.FontStyle.Regular));
        }

        public static void swapBuffers()
        {
            egl.SwapBuffers(myDisplay, mySurface);
            // Clearing right after the swap leaves an empty back buffer for the next frame's
            // draws.
            gl.Clear(GL.GL_COLOR_BUFFER_BIT | GL.GL_DEPTH_BUFFER_BIT);
        }

        public static void shutdown()
        {
            egl.DestroySurface(myDisplay, mySurface);
            egl.DestroyContext(myDisplay, myContext);
            egl.Terminate(myDisplay);
        }

        public static Texture loadTexture(string name, bool alpha)
        {
            // Textures come from embedded resources named TeaMachine.Resources. followed by the
            // file name.
            return Texture.LoadStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("TeaMachine.Resources." + name), alpha);
        }

        static void InitGL()
        {
            gl.ShadeModel(GL.GL_SMOOTH);
            gl.ClearColor(0.0f, 0.0f, 0.0f, 1.0f);
            gl.ClearDepthf(1.0f);
            // With LEQUAL and every vertex at z 0, each later draw passes the depth test over
            // earlier ones, so draw order decides what is on top.
            gl.Enable(GL.GL_DEPTH_TEST);
            gl.Enable(GL.GL_TEXTURE_2D);
            gl.Enable(GL.GL_BLEND);
            gl.BlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);
            gl.DepthFunc(GL.GL_LEQUAL);
            gl.Hint(GL.GL_PERSPECTIVE_CORRECTION_HINT, GL.GL_NICEST);
            gl.Viewport(0, 0, width, height);
            gl.MatrixMode(GL.GL_PROJECTION);
            gl.LoadIdentity();
            // Top and bottom are swapped so y grows downward from the top-left corner, one unit
            // per window pixel.
            gl.Orthof(0, width, height, 0, -1.0f, 1.0f);
            gl.MatrixMode(GL.GL_MODELVIEW);
            gl.LoadIdentity();
            gl.Enable(GL.GL_BLEND);
            gl.BlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);
        }

        public static void drawImage(Texture t, Vector2 pos, float width, float height, float angle)
        {
            gl.BindTexture(GL.GL_TEXTURE_2D, t.Name);

            // Centered on the origin so the translate and rotate below place the quad at pos and
            // spin it about it; angle is in degrees.
            quad[0] = -width * 0.5f;
            quad[1] = -height * 0.5f;
            quad[3] = width * 0.5f;
            quad[4] = -height * 0.5f;
            quad[6] = -width * 0.5f;
            quad[7] = height * 0.5f;
            quad[9] = width * 0.5f;
            quad[10] = height * 0.5f;
            gl.Translatef(pos.x, pos.y, 0.0f);
            gl.Rotatef(angle, 0.0f, 0.0f, 1.0f);
            unsafe
            {
                // fixed pins both arrays so the pointers handed to GL stay valid while DrawArrays
                // reads them.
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
            // Undo in reverse order, rotation first, so the modelview matrix is back where it was
            // before the call.
            gl.Rotatef(-angle, 0.0f, 0.0f, 1.0f);
            gl.Translatef(-pos.x, -pos.y, 0.0f);
        }

        public static void drawQuad(float r, float g, float b, float a, Vector2 pos, float width, float height, float angle)
        {
            // Untextured fill: texture coordinates are still supplied but ignored while
            // GL_TEXTURE_2D is off.
            gl.Disable(GL.GL_TEXTURE_2D);
            gl.Color4f(r, g, b, a);

            quad[0] = -width * 0.5f;
            quad[1] = -height * 0.5f;
            quad[3] = width * 0.5f;
            quad[4] = -height * 0.5f;
            quad[6] = -width * 0.5f;
            quad[7] = height * 0.5f;
            quad[9] = width * 0.5f;
            quad[10] = height * 0.5f;
            gl.Translatef(pos.x, pos.y, 0.0f);
            gl.Rotatef(angle, 0.0f, 0.0f, 1.0f);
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
            gl.Rotatef(-angle, 0.0f, 0.0f, 1.0f);
            gl.Translatef(-pos.x, -pos.y, 0.0f);
            // Restore white and texturing so later textured draws are not tinted by this color.
            gl.Color4f(1.0f, 1.0f, 1.0f, 1.0f);
            gl.Enable(GL.GL_TEXTURE_2D);
        }

        public static void drawText(float r, float g, float b, float a, string text, Vector2 pos, float angle, TextSize size)
        {
            // Empty text draws nothing and leaves GL state untouched.
            if (text == "")
            {
                return;
            }
            gl.Color4f(r, g, b, a);

            OpenGLFont font;

            if (size == TextSize.SMALL)
            {
                font = fontSmall;
            }
            else if (size == TextSize.MEDIUM)
            {
                font = fontMedium;
            }
            else
            {
                font = fontLarge;
            }

            gl.Translatef(pos.x, pos.y, 0);
            gl.Rotatef(angle, 0, 0, 1);
            new GlyphRun(font, text).Draw();
            gl.Rotatef(-angle, 0, 0, 1);
            gl.Translatef(-pos.x, -pos.y, 0);
            // After the glyph run, re-enable texturing and blending and reset the color to the
            // state the other draw methods expect.
            gl.Enable(GL.GL_TEXTURE_2D);
            gl.Enable(GL.GL_BLEND);
            gl.BlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);

            gl.Color4f(1.0f, 1.0f, 1.0f, 1.0f);
        }

        [DllImport("coredll")]
        private static extern IntPtr GetDC(IntPtr hwnd);
    }
}
