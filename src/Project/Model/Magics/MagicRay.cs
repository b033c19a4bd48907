/*
 * A ray effect whose particle system is detached and hidden in Awake and then follows this
 * object's position every frame. Play shows the system and starts it along with the audio. Stop
 * hides it and stops both. OnDestroy removes the detached object.
 */
using UnityEngine;

namespace Project.Model.Magics
{
    public class MagicRay : MagicItem
    {
        [SerializeField] private ParticleSystem particleSystem = null;
        [SerializeField] private AudioSource audioSource = null;

        public override void Play()
        {
            particleSystem.gameObject.SetActive(true);
            particleSystem.Play(true);
            audioSource.Play();
        }

        public override void Stop()
        {
            particleSystem.gameObject.SetActive(false);
            particleSystem.Stop(true);
            audioSource.Stop();
        }

        void Awake()
        {
            particleSystem.transform.SetParent(null);
            // Reset to unit scale after detaching, since it no longer takes scale from a parent.
            particleSystem.transform.localScale = Vector3.one;
            particleSystem.gameObject.SetActive(false);
        }

        void Update()
        {
            particleSystem.transform.position =  transform.position;
        }

        void OnDestroy()
        {
            if (particleSystem)
            {
                Destroy(particleSystem.gameObject);
            }
        }
    }
}
