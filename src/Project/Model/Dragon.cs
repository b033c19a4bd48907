/*
 * Drives a dragon's Animator speed, which starts at the minimum on Awake and can then be scaled or
 * stopped.
 */
using UnityEngine;

namespace Project.Model
{
    public class Dragon : MonoBehaviour
    {
        public float minAnimationSpeed { get; private set; } = 0.5f;
        public float maxAnimationSpeed { get; private set; } = 1.75f;

        private Animator animator;

        public void StopAnimation()
        {
            animator.speed = 0;
        }

        public void SetAnimationSpeed(float rate)
        {
            // Mathf.Lerp clamps rate to 0–1, so rate 0.5 gives 0.5 + 0.5 × 1.25 = 1.125, and
            // anything above 1 gives 1.75.
            animator.speed = Mathf.Lerp(minAnimationSpeed, maxAnimationSpeed, rate);
        }

        private void Awake()
        {
            animator = GetComponent<Animator>();
            animator.speed = minAnimationSpeed;
        }
    }
}
