/*
 * A meteor effect whose particle system is detached from this object in Awake, scaled up three
 * times and hidden. Every frame it is moved to this object's position. Play shows and starts it,
 * Stop hides it, and OnDestroy removes the detached object, which is no longer a child of this
 * one.
 */
using UnityEngine;

namespace Project.Model.Magics
{
    public class FireMeteors : MagicItem
    {
        [SerializeField] private ParticleSystem particleSystem = null;

        public override void Play()
        {
            particleSystem.gameObject.SetActive(true);
            particleSystem.Play(true);
        }

        public override void Stop()
        {
            particleSystem.gameObject.SetActive(false);
            particleSystem.Stop(true);
        }

        void Awake()
        {
            // Once unparented, the effect no longer inherits this object's rotation or scale.
            // Update copies only the position.
            particleSystem.transform.SetParent(null);
            particleSystem.transform.localScale = Vector3.one * 3;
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
