/*
 * A water spell effect. The particle object is unparented and hidden in Awake, then tracks pivot's
 * position every frame. Play shows it at its original scale with audio. Stop runs a linear shrink
 * over 0.2 s, then hides the object, stops the particles and silences the audio. Play and Stop
 * both cancel a running shrink first, so the most recent call decides the outcome.
 */
using System.Collections;
using UnityEngine;

namespace Project.Model.Magics
{
    public class WaterSpell : MagicItem
    {
        [SerializeField] private Transform pivot = null;
        [SerializeField] private ParticleSystem particle;
        [SerializeField] private AudioSource audioSource = null;
        Vector3 baseScale;

        public override void Play()
        {
            StopAllCoroutines();
            particle.gameObject.SetActive(true);
            particle.transform.localScale = baseScale;
            particle.Play(true);
            audioSource.Play();
        }

        public override void Stop()
        {
            StopAllCoroutines();
            StartCoroutine(StopRoutine());
        }

        void Awake()
        {
            particle.transform.SetParent(null);
            particle.gameObject.SetActive(false);
            // Read after unparenting, so this is the local scale the detached object keeps. Play
            // restores it after a shrink.
            baseScale = particle.transform.localScale;
        }

        void Update()
        {
            particle.transform.position = pivot.position;
        }

        /// <summary>
        /// The particle object is no longer a child of this one, so it must be destroyed
        /// explicitly.
        /// </summary>
        void OnDestroy()
        {
            if (particle)
            {
                Destroy(particle.gameObject);
            }
        }

        /// <summary>
        /// With the 0.2 s window, t is 0.5 after 0.1 s and the particle is at half of baseScale.
        /// </summary>
        IEnumerator StopRoutine()
        {
            float max = 0.2f;
            float count = max;
            while (0 < count)
            {
                count -= Time.deltaTime;
                float t = count / max;
                particle.transform.localScale = baseScale * t;
                yield return null;
            }
            particle.gameObject.SetActive(false);
            particle.Stop(true);
            audioSource.Stop();
        }
    }
}
