namespace TeaMachine
{
    /// <summary>
    /// A point in screen pixels.
    /// </summary>
    struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
