/*
 * Fires a projectile that moves in a straight line with a sound. On touching anything other than a
 * bullet or the hero, it damages the enemy it hit, if there is one, spawns an optional impact
 * effect and destroys itself.
 */
namespace Project.Model.Bullets
{
    using Project.Model.Enemies;
    using UnityEngine;

    public class SmallFireball : Bullet
    {
        [SerializeField]
        private AudioClip sfxClip;

        [SerializeField]
        private GameObject hitEffectOrigin;

        public override void Shoot(Vector3 direction)
        {
            hasCollided = false;
            transform.LookAt(transform.position + direction);

            // Velocity is the direction times speed, so a direction that is not unit length
            // changes the actual speed.
            GetComponent<Rigidbody>().velocity = direction * speed;

            SFXPlayer.Instance.Play(sfxClip);
        }
        public override void ApplyHit()
        {

        }


        private void OnBecameInvisible()
        {
            DoDestroy();
        }
        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<Bullet>())
            {
                return;
            }
            if (hasCollided)
            {
                return;
            }
            if (other.GetComponent<HeroController>())
            {
                return;
            }


            // Searches the collider's children too, so a hit on a parent object still finds its
            // Enemy.
            Enemy _enemy = other.GetComponentInChildren<Enemy>();
            if (_enemy)
            {
                _enemy.ApplyAttack(attackPoint);
            }
            if (hitEffectOrigin)
            {
                Instantiate(hitEffectOrigin, transform.position, Quaternion.identity);
            }

            DoDestroy();
        }
    }
}
