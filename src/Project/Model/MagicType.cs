/*
 * Five magic kinds, numbered from zero in declaration order.
 */
namespace  Project.Model
{
    public enum MagicType
    {
        Breath,
        WaterSpells,
        Laser,
        MagicRay,
        FireMeteors,
    }
}
