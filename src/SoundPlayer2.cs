using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TeaMachine
{
    static class SoundPlayer2
    {
        [DllImport("aygshell.dll")]
        static extern uint SndPlaySync(string pszSoundFile, uint dwFlags);
        [DllImport("aygshell.dll")]
        static extern uint SndOpen(string pszSoundFile, out IntPtr phSound);
        [DllImport("aygshell.dll")]
        static extern uint SndPlayAsync(IntPtr hSound, uint dwFlags);
        [DllImport("aygshell.dll")]
        static extern uint SndClose(IntPtr hSound);
        [DllImport("aygshell.dll")]
        static extern uint SndStop(int SoundScope, IntPtr hSound);

        static IntPtr hSound = IntPtr.Zero;

        /// <summary>
        /// Looks up the file in a Resources folder next to the executable and starts playback
        /// without waiting, closing the sound played before. Return codes are ignored.
        /// </summary>
        public static void play(string file)
        {
            if (hSound != IntPtr.Zero)
            {
                SndClose(hSound);
            }
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\Resources\\" + file;
            SndOpen(path, out hSound);
            SndPlayAsync(hSound, 0);
        }
    }
}
