/*
 * Converts between XZ-plane directions and angles in degrees, measured from +X toward +Z.
 */
using UnityEngine;

namespace Project.Util
{
    public class UtilMath
    {
        public static float GetAngleBetween(Vector3 from, Vector3 to)
        {
            Vector3 direction = to - from;
            // Adding 360 moves Atan2's negative half into range; for example, (0,0,-1) gives -90,
            // which becomes 270.
            return (Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg + 360.0f) % 360.0f;
        }

        public static Vector3 AngleToDirection(float angle)
        {
            float theta = angle * Mathf.Deg2Rad;
            return new Vector3(Mathf.Cos(theta), 0, Mathf.Sin(theta));
        }
    }
}
