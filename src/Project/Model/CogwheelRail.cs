/*
 * Marker obstacle type that Cogwheel collects to find its rail positions.
 */
namespace Project.Model
{
    public class CogwheelRail : Obstacle
    {
    }
}
