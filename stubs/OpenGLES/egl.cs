// Stands in for the phone's OpenGL ES wrapper: EGL, handed on to Mesa's libEGL.so.1.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OpenGLES
{
    public struct EGLDisplay
    {
        public IntPtr Handle;
    }

    public struct EGLSurface
    {
        public IntPtr Handle;
    }

    public struct EGLConfig
    {
        public IntPtr Handle;
    }

    public struct EGLContext
    {
        public IntPtr Handle;

        /// <summary>
        /// EGL_NO_CONTEXT: the new context shares with none.
        /// </summary>
        public static readonly EGLContext None;
    }

    public struct EGLNativeDisplayType
    {
        public IntPtr Handle;

        /// <summary>
        /// EGL's default display, which is the X display that DISPLAY names.
        /// </summary>
        public EGLNativeDisplayType(Control control)
        {
            Handle = IntPtr.Zero;
        }
    }

    public static class EGL
    {
        public const int EGL_BUFFER_SIZE = 0x3020;
        public const int EGL_BLUE_SIZE = 0x3022;
        public const int EGL_GREEN_SIZE = 0x3023;
        public const int EGL_RED_SIZE = 0x3024;
        public const int EGL_DEPTH_SIZE = 0x3025;
        public const int EGL_NONE = 0x3038;
    }

    public static class egl
    {
        const string Lib = "libEGL.so.1";

        [DllImport(Lib, EntryPoint = "eglGetDisplay")]
        public static extern EGLDisplay GetDisplay(EGLNativeDisplayType display);

        [DllImport(Lib, EntryPoint = "eglInitialize")]
        public static extern bool Initialize(EGLDisplay dpy, out int major, out int minor);

        [DllImport(Lib, EntryPoint = "eglChooseConfig")]
        public static extern bool ChooseConfig(EGLDisplay dpy, int[] attrib_list, EGLConfig[] configs, int config_size, out int num_config);

        [DllImport(Lib, EntryPoint = "eglCreateWindowSurface")]
        public static extern EGLSurface CreateWindowSurface(EGLDisplay dpy, EGLConfig config, IntPtr win, int[] attrib_list);

        [DllImport(Lib, EntryPoint = "eglCreateContext")]
        public static extern EGLContext CreateContext(EGLDisplay dpy, EGLConfig config, EGLContext share_context, int[] attrib_list);

        [DllImport(Lib, EntryPoint = "eglMakeCurrent")]
        public static extern bool MakeCurrent(EGLDisplay dpy, EGLSurface draw, EGLSurface read, EGLContext ctx);

        [DllImport(Lib, EntryPoint = "eglSwapBuffers")]
        public static extern bool SwapBuffers(EGLDisplay dpy, EGLSurface surface);

        [DllImport(Lib, EntryPoint = "eglDestroySurface")]
        public static extern bool DestroySurface(EGLDisplay dpy, EGLSurface surface);

        [DllImport(Lib, EntryPoint = "eglDestroyContext")]
        public static extern bool DestroyContext(EGLDisplay dpy, EGLContext ctx);

        [DllImport(Lib, EntryPoint = "eglTerminate")]
        public static extern bool Terminate(EGLDisplay dpy);
    }
}
