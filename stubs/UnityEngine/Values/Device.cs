// Stand-in for the Unity engine: the screen, the device id and camera frustum tests (Screen, SystemInfo, GeometryUtility).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    // A phone held upright: 1080 x 1920 pixels, no notch.
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static ScreenOrientation orientation { get; private set; } = ScreenOrientation.Portrait;
        public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }
    }

    public static class SystemInfo
    {
        static string id;

        // Stable for this machine and user: a hash of their names.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    var hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return id;
            }
        }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near, far; normals point into the view volume.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            var t = camera.transform;
            Vector3 p = t.position, f = t.rotation * Vector3.forward, r = t.rotation * Vector3.right, u = t.rotation * Vector3.up;
            float tanV = (float)Math.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tanH = tanV * camera.aspect;
            return new[]
            {
                new Plane(r + f * tanH, p),
                new Plane(-r + f * tanH, p),
                new Plane(u + f * tanV, p),
                new Plane(-u + f * tanV, p),
                new Plane(f, p + f * camera.nearClipPlane),
                new Plane(-f, p + f * camera.farClipPlane),
            };
        }

        // True unless the box lies wholly behind one plane.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var plane in planes)
            {
                Vector3 n = plane.normal, c = bounds.center, e = bounds.extents;
                var far = new Vector3(c.x + (n.x >= 0f ? e.x : -e.x), c.y + (n.y >= 0f ? e.y : -e.y), c.z + (n.z >= 0f ? e.z : -e.z));
                if (plane.GetDistanceToPoint(far) < 0f) return false;
            }
            return true;
        }
    }
}
