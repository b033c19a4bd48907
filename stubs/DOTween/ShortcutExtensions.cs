// Stand-in for DOTween's shortcut extensions (DOMove, DORotate, DOScale, DOColor, DOAnchorPos, DOJump, DOLookAt...).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default;
            // The snapping argument is ignored here, whereas DOTween rounds the tweened values to
            // whole numbers when it is true.
            return new Tweener(target, duration, () => from = target.position, p => target.position = Lerp(from, endValue, p));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.localScale, p => target.localScale = Lerp(from, endValue, p));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = default, change = default;
            return new Tweener(target, duration,
                () => { from = target.rotation.eulerAngles; change = ShortestChange(from, endValue); },
                p => target.rotation = Quaternion.Euler(Offset(from, change, p)));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = default, change = default;
            return new Tweener(target, duration,
                () => { from = target.localRotation.eulerAngles; change = ShortestChange(from, endValue); },
                p => target.localRotation = Quaternion.Euler(Offset(from, change, p)));
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Vector3 from = default, change = default;
            return new Tweener(target, duration,
                () =>
                {
                    from = target.rotation.eulerAngles;
                    change = ShortestChange(from, Quaternion.LookRotation(towards - target.position, Vector3.up).eulerAngles);
                },
                p => target.rotation = Quaternion.Euler(Offset(from, change, p)));
        }

        /// <summary>
        /// DOTween's DOJump returns a Sequence with the jumps as a separate Y tween; this stub
        /// returns a single Tweener, and it also ignores snapping.
        /// </summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.position, p =>
            {
                float hop = p * numJumps - (int)(p * numJumps);
                Vector3 pos = Lerp(from, endValue, p);
                target.position = new Vector3(pos.x, pos.y + jumpPower * 4f * hop * (1f - hop), pos.z);
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = default;
            return new Tweener(target, duration, () => from = target.anchoredPosition,
                p => target.anchoredPosition = new Vector2(from.x + (endValue.x - from.x) * p, from.y + (endValue.y - from.y) * p));
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = default;
            return new Tweener(target, duration, () => from = target.color, p => target.color = Lerp(from, endValue, p));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color from = default;
            return new Tweener(target, duration, () => from = target.color, p => target.color = Lerp(from, endValue, p));
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        private static Color Lerp(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }

        private static Vector3 Offset(Vector3 from, Vector3 change, float p)
        {
            return new Vector3(from.x + change.x * p, from.y + change.y * p, from.z + change.z * p);
        }

        // The per-axis turn from one set of Euler angles to another that never goes past half a turn.
        private static Vector3 ShortestChange(Vector3 from, Vector3 to)
        {
            return new Vector3(Wrap(to.x - from.x), Wrap(to.y - from.y), Wrap(to.z - from.z));
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            else if (angle < -180f) angle += 360f;
            return angle;
        }
    }
}
