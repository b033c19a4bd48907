/*
 * Laser magic. Play starts the particles, enables the optional collider and plays the audio. Stop
 * shrinks the particle scale to zero over 0.2 s, then stops the particles, disables the collider
 * and stops the audio. Play cancels a pending shrink and restores the scale captured in Awake, so
 * a quick Play after Stop isn't undone by the shrink.
 */
using System.Collections;
using UnityEngine;

namespace Project.Model.Magics
{
    public class Laser : MagicItem
    {
        [SerializeField] private ParticleSystem particleSystem = null;
        /// <summary>
        /// Optional: each use is null-checked.
        /// </summary>
        [SerializeField] private new Collider collider = null;
        [SerializeField] private AudioSource audioSource = null;
        Vector3 baseScale;

        public override void Play()
        {
            StopAllCoroutines();
            particleSystem.transform.localScale = baseScale;
            particleSystem.Play(true);
            if (collider)
            {
                collider.enabled = true;
            }
            audioSource.Play();
        }

        public override void Stop()
        {
            StopAllCoroutines();
            StartCoroutine(StopRoutine());
        }

        void Awake()
        {
            particleSystem.Stop(true);
            if (collider)
            {
                collider.enabled = false;
            }
            // Captured once at startup. StopRoutine scales down from this value and Play restores
            // it.
            baseScale = particleSystem.transform.localScale;
        }

        IEnumerator StopRoutine()
        {
            // Scale falls linearly with the time left. After 0.1 s, t is 0.5 and the scale is half
            // of baseScale.
            float max = 0.2f;
            float count = max;
            while (0 < count)
            {
                count -= Time.deltaTime;
                float t = count / max;
                particleSystem.transform.localScale = baseScale * t;
                yield return null;
            }
            particleSystem.Stop(true);
            if (collider)
            {
                collider.enabled = false;
            }
            audioSource.Stop();
        }
    }
}
