/*
 * Places the object at a start point, then tweens its world position to a target over one second
 * with DOTween.
 */
using DG.Tweening;
using UnityEngine;

namespace Project.UI
{
    public class Gold : MonoBehaviour
    {
        public void MoveTo(Vector3 from, Vector3 to)
        {
            transform.position = from;
            transform.DOMove(to, 1f);
        }

    }
}
