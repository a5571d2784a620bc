// Stands in for the phone's OpenGL ES wrapper: OpenGL ES 1, handed on to Mesa's libGLESv1_CM.so.1.
using System;
using System.Runtime.InteropServices;

namespace OpenGLES
{
    public static class GL
    {
        public const int GL_TRIANGLE_STRIP = 0x0005;
        public const int GL_DEPTH_BUFFER_BIT = 0x0100;
        public const int GL_LEQUAL = 0x0203;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_DEPTH_TEST = 0x0B71;
        public const int GL_BLEND = 0x0BE2;
        public const int GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
        public const int GL_UNPACK_ALIGNMENT = 0x0CF5;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_NICEST = 0x1102;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_FLOAT = 0x1406;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_RGB = 0x1907;
        public const int GL_RGBA = 0x1908;
        public const int GL_SMOOTH = 0x1D01;
        public const int GL_LINEAR = 0x2601;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_TEXTURE_WRAP_S = 0x2802;
        public const int GL_TEXTURE_WRAP_T = 0x2803;
        public const int GL_REPEAT = 0x2901;
        public const int GL_COLOR_BUFFER_BIT = 0x4000;
        public const int GL_VERTEX_ARRAY = 0x8074;
        public const int GL_TEXTURE_COORD_ARRAY = 0x8078;
    }

    public static class gl
    {
        const string Lib = "libGLESv1_CM.so.1";

        [DllImport(Lib, EntryPoint = "glClearColor")]
        public static extern void ClearColor(float red, float green, float blue, float alpha);

        [DllImport(Lib, EntryPoint = "glClear")]
        public static extern void Clear(int mask);

        [DllImport(Lib, EntryPoint = "glClearDepthf")]
        public static extern void ClearDepthf(float depth);

        [DllImport(Lib, EntryPoint = "glShadeModel")]
        public static extern void ShadeModel(int mode);

        [DllImport(Lib, EntryPoint = "glEnable")]
        public static extern void Enable(int cap);

        [DllImport(Lib, EntryPoint = "glDisable")]
        public static extern void Disable(int cap);

        [DllImport(Lib, EntryPoint = "glBlendFunc")]
        public static extern void BlendFunc(int sfactor, int dfactor);

        [DllImport(Lib, EntryPoint = "glDepthFunc")]
        public static extern void DepthFunc(int func);

        [DllImport(Lib, EntryPoint = "glHint")]
        public static extern void Hint(int target, int mode);

        [DllImport(Lib, EntryPoint = "glViewport")]
        public static extern void Viewport(int x, int y, int width, int height);

        [DllImport(Lib, EntryPoint = "glMatrixMode")]
        public static extern void MatrixMode(int mode);

        [DllImport(Lib, EntryPoint = "glLoadIdentity")]
        public static extern void LoadIdentity();

        [DllImport(Lib, EntryPoint = "glOrthof")]
        public static extern void Orthof(float left, float right, float bottom, float top, float zNear, float zFar);

        [DllImport(Lib, EntryPoint = "glTranslatef")]
        public static extern void Translatef(float x, float y, float z);

        [DllImport(Lib, EntryPoint = "glRotatef")]
        public static extern void Rotatef(float angle, float x, float y, float z);

        [DllImport(Lib, EntryPoint = "glColor4f")]
        public static extern void Color4f(float red, float green, float blue, float alpha);

        [DllImport(Lib, EntryPoint = "glBindTexture")]
        public static extern void BindTexture(int target, uint texture);

        [DllImport(Lib, EntryPoint = "glTexParameteri")]
        public static extern void TexParameteri(int target, int pname, int param);

        [DllImport(Lib, EntryPoint = "glEnableClientState")]
        public static extern void EnableClientState(int array);

        [DllImport(Lib, EntryPoint = "glDisableClientState")]
        public static extern void DisableClientState(int array);

        [DllImport(Lib, EntryPoint = "glVertexPointer")]
        public static extern void VertexPointer(int size, int type, int stride, IntPtr pointer);

        [DllImport(Lib, EntryPoint = "glTexCoordPointer")]
        public static extern void TexCoordPointer(int size, int type, int stride, IntPtr pointer);

        [DllImport(Lib, EntryPoint = "glDrawArrays")]
        public static extern void DrawArrays(int mode, int first, int count);

        [DllImport(Lib, EntryPoint = "glFlush")]
        public static extern void Flush();

        // Used by Texture and GlyphRun only.

        [DllImport(Lib, EntryPoint = "glGenTextures")]
        internal static extern void GenTextures(int n, out uint textures);

        [DllImport(Lib, EntryPoint = "glDeleteTextures")]
        internal static extern void DeleteTextures(int n, ref uint textures);

        [DllImport(Lib, EntryPoint = "glPixelStorei")]
        internal static extern void PixelStorei(int pname, int param);

        [DllImport(Lib, EntryPoint = "glTexImage2D")]
        internal static extern void TexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, byte[] pixels);
    }
}
