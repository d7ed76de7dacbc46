/*
 * Holds a lower-left X, a lower-left Y and a height, all doubles.
 */
namespace GURU2.Rendering
{
    public class RenderCoordinates
    {
        public double LLX;
        public double LLY;
        public double Height;
    }
}
