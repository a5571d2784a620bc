/*
 * Shared enums and mutable static settings used across the game; Vibration.vibrate reads
 * doVibration before doing anything.
 */
namespace TeaMachine
{
    enum ObjectType
    {
        UFO,
        ROCK
    }

    enum LevelDoneMode
    {
        NONE,
        DONE,
        NEXT
    }

    enum AnimationState
    {
        MOVING_IN,
        MOVING_OUT,
        IN,
        OUT
    }

    enum FadeState
    {
        FADING_IN,
        FADING_OUT,
        IN,
        OUT
    }

    enum SlideDir
    {
        NONE,
        LEFT,
        RIGHT,
        UP,
        DOWN
    }

    /// <summary>
    /// Chooses among the three fonts in OpenGL.drawText; any value other than SMALL or MEDIUM gets
    /// the large font.
    /// </summary>
    enum TextSize
    {
        SMALL,
        MEDIUM,
        LARGE
    }

    static class Globals
    {
        public static int pukSize = 56;
        public static int batSize = 86;
        public static bool doVibration = true;
        public static bool doSound = true;
	
	public static int tempCtr = 0;

        public static bool isDemo = true;
        public static string userCode = "00000";

    }
}
