/*
 * Pulses the device's notification LEDs through the coredll NLed functions. vibrate aborts any
 * earlier pulse thread, then starts one that switches every LED on, sleeps 120 ms and switches
 * them off. The LED count is queried once during static initialization; if the query fails the
 * count is 0 and pulses do nothing.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace TeaMachine
{
    /// <summary>
    /// Sequential layout so the fields marshal in order to the native structure; as classes they
    /// are passed by reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    class NLED_SETTINGS_INFO
    {
        public uint LedNum;
        public uint OffOnBlink;
        public int TotalCycleTime;
        public int OnTime;
        public int OffTime;
        public int MetaCycleOn;
        public int MetaCycleOff;
    }

    [StructLayout(LayoutKind.Sequential)]
    class NLED_COUNT_INFO
    {
        public int cLeds;
    }

    static class Vibration
    {
        private const int NLED_COUNT_INFO_ID = 0;
        private const int NLED_SETTINGS_INFO_ID = 2;

        [DllImport("coredll.dll")]
        static extern bool NLedGetDeviceInfo(uint nID, NLED_COUNT_INFO pOutput);

        [DllImport("coredll.dll")]
        static extern bool NLedSetDevice(uint nID, NLED_SETTINGS_INFO pOutput);

        private static void SetLedStatus(Status status)
        {
            NLED_SETTINGS_INFO ledInfo = new NLED_SETTINGS_INFO();
            ledInfo.OffOnBlink = (uint)status;
            // One settings object is reused; only LedNum changes per LED.
            for (int i = 0; i < _ledCount; i++)
            {
                ledInfo.LedNum = (uint)i;
                NLedSetDevice(NLED_SETTINGS_INFO_ID, ledInfo);
            }
        }

        public static void vibThread()
        {
            SetLedStatus(Status.ON);
            Thread.Sleep(120);
            SetLedStatus(Status.OFF);
        }

        public static void vibrate()
        {
            if (!Globals.doVibration)
            {
                return;
            }

            t.Abort();
            t = new Thread(new ThreadStart(vibThread));
            t.Start();
        }

        static int _ledCount = GetLedCount();

        static int GetLedCount()
        {
            int ledCount = 0;
            NLED_COUNT_INFO countInfo = new NLED_COUNT_INFO();
            if (NLedGetDeviceInfo(NLED_COUNT_INFO_ID, countInfo))
            {
                ledCount = countInfo.cLeds;
            }
            return ledCount;
        }

        /// <summary>
        /// Created unstarted so the first vibrate call has a thread to abort.
        /// </summary>
        private static Thread t = new Thread(new ThreadStart(vibThread));
    }

    public enum Status
    {
        OFF = 0,
        ON = 1,
        BLINK = 2
    }
}
