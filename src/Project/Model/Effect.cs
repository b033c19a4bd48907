/*
 * Plays one pooled visual effect. Play creates the particle child on first use, plays it with its
 * sound, waits the set duration and then deactivates the object. Deactivation runs OnDisable,
 * which stops the routine and calls onDisable so EffectManager can put the effect back into its
 * pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Model
{
    public class Effect : MonoBehaviour
    {
        [SerializeField] private ParticleSystem origin;
        [SerializeField] private float duration;
        [SerializeField] private AudioClip sfxClip;
        
        private ParticleSystem particleSystem;
        
        public Action onDisable;

        public void Play()
        {
            StartCoroutine(PlayRoutine());
        }

        private void OnDisable()
        {
            // Stopping coroutines means an effect disabled early does not later switch itself off
            // again after it has been reused.
            StopAllCoroutines();
            onDisable();
        }

        private IEnumerator PlayRoutine()
        {
            if (!particleSystem)
            {
                // Created once and kept as a child, so later plays reuse the same particle system.
                particleSystem = Instantiate(origin, transform, false);
                particleSystem.transform.localPosition = Vector3.zero;
            }
                
            particleSystem.Play(true);
            SFXPlayer.Instance.Play(sfxClip);

            yield return new WaitForSeconds(duration);
            gameObject.SetActive(false);
        }
    }
}
