/*
 * Screen base class: per-frame update and render, plus touch down, move and up events with
 * positions.
 */
namespace TeaMachine
{
    abstract class Frame
    {
        public abstract void update(float dt);
        public abstract void render();
        public abstract void fingerDown(Vector2 pos);
        public abstract void fingerMove(Vector2 pos);
        public abstract void fingerUp(Vector2 pos);
    }
}
