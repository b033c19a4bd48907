/*
 * Breath magic. Play and Stop start and end the particle effect, including child systems, together
 * with its audio. SetAttackPoint passes damage on to the MagicBullet child found in Awake.
 */
using UnityEngine;

namespace Project.Model.Magics
{
    public class Breath : MagicItem
    {
        [SerializeField] private ParticleSystem particleSystem = null;
        [SerializeField] private AudioSource audioSource = null;
        MagicBullet magicBullet;

        public override void Play()
        {
            particleSystem.Play(true);
            audioSource.Play();
        }

        public override void Stop()
        {
            particleSystem.Stop(true);
            audioSource.Stop();
        }

        public void SetAttackPoint(int point)
        {
            magicBullet.SetAttackPoint(point);
        }

        void Awake()
        {
            // magicBullet stays null until Awake runs, so SetAttackPoint can only be used after
            // it.
            magicBullet = GetComponentInChildren<MagicBullet>();
        }
    }
}
