/*
 * Static helpers for distance, angle conversion, time formatting and a logistic easing curve.
 */
using System;

namespace TeaMachine
{
    static class MathHelper
    {
        public static float dist(Vector2 v1, Vector2 v2)
        {
            return (float)Math.Sqrt((v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y));
        }

        public static float deg2rad(float deg)
        {
            return deg * (float)Math.PI / 180.0f;
        }

        public static float rad2deg(float rad)
        {
            return rad * 180.0f / (float)Math.PI;
        }

        /// <summary>
        /// Zero-padded MM:SS, e.g. 125 gives 02:05; 100 minutes or more print with extra digits.
        /// </summary>
        public static string secondsToTime(int seconds)
        {

            int min = seconds / 60;
            int sec = seconds % 60;
            string res = "";

            if (min < 10)
            {
                res += "0";
            }
            res += min.ToString() + ":";

            if (sec < 10)
            {
                res += "0";
            }
            res += sec.ToString();

            return res;
        }

        /// <summary>
        /// Rises from near 0 to near max as t goes from 0 to max, e.g. max 480, t 240 gives
        /// 480/(1+e^0) = 240.
        /// </summary>
        public static float sigmoidFunction(float max, float t)
        {
            float xx = max / 20;
            return max / (1.0f + (float)Math.Exp(10.0 - t / xx));
        }
    }
}
