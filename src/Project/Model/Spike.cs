/*
 * Obstacle type that adds no behaviour to its base class.
 */
namespace Project.Model
{
    public class Spike : Obstacle
    {

    }
}
