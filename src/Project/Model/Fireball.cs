/*
 * A Bullet that can be fired again and again. Its projectile, muzzle and impact particles are
 * created on first need and then switched on and off. Shoot resets the collision flag, shows the
 * flight particles, aims along the direction and sets the velocity. A trigger hit damages any
 * Enemy found, shows the impact for two seconds and then calls DoDestroy. ApplyHit and going off
 * screen end the shot without the impact effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Project.DataModel;
using UnityEngine;

namespace Project.Model
{
    public class Fireball : Bullet
    {
        public Action onDestroy;

        [HideInInspector] public Vector3 impactNormal; //used to rotate impactparticle.
        [SerializeField] private GameObject projectileParticleOrigin;
        [SerializeField] private GameObject muzzleParticleOrigin;
        [SerializeField] private GameObject impactParticleOrigin;
        [SerializeField] private AudioClip sfxClip;

        private GameObject projectileParticle;
        private GameObject muzzleParticle;
        private GameObject impactParticle;
        
        public override void Shoot(Vector3 direction)
        {
            // Resetting the flag lets a reused instance collide again.
            hasCollided = false;

            if (projectileParticle)
            {
                projectileParticle.SetActive(true);
            }
            else
            {
                projectileParticle = Instantiate(projectileParticleOrigin, transform, false);
                projectileParticle.transform.localPosition = Vector3.zero;
            }

            projectileParticle.transform.rotation = transform.rotation;

            if (muzzleParticle)
            {
                muzzleParticle.SetActive(true);
            }
            else
            {
                muzzleParticle = Instantiate(muzzleParticleOrigin, transform, false);
                muzzleParticle.transform.localPosition = Vector3.zero;
            }

            muzzleParticle.transform.rotation = transform.rotation;

            // Hides an impact effect still showing from the previous shot.
            if (impactParticle)
            {
                impactParticle.SetActive(false);
            }

            // Faces the travel direction, and the velocity is the direction times speed, so a
            // non-unit direction changes how fast it flies.
            transform.LookAt(transform.position + direction);
            GetComponent<Rigidbody>().velocity = direction * speed;
            
            SFXPlayer.Instance.Play(sfxClip);
        }

        public override void ApplyHit()
        {
            // A shot that has already hit ignores further hits.
            if (hasCollided) return;
            StartCoroutine(DestroyRoutine(false));
        }

        private void OnBecameInvisible()
        {
            DoDestroy();
        }

        private void OnTriggerEnter(Collider other)
        {
            // Other bullets and the hero never stop the shot, and a shot that has already hit
            // ignores later contacts.
            if (other.GetComponent<Bullet>()) return;
            if (hasCollided) return; //It hits the enemy itself twice.
            if (other.GetComponent<HeroController>()) return;
            var enemy = other.GetComponentInChildren<Enemy>();
            if (enemy) enemy.ApplyAttack(attackPoint);
            // Anything other than an enemy, bullet or hero also ends the shot with an impact, just
            // without damage.
            StartCoroutine(DestroyRoutine(true));
        }

        private IEnumerator DestroyRoutine(bool effectable)
        {
            // Set at once so triggers arriving during the two-second wait return early instead of
            // starting a second routine.
            hasCollided = true;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            projectileParticle.SetActive(false);
            muzzleParticle.SetActive(false);

            if (effectable)
            {
                if (impactParticle)
                {
                    impactParticle.SetActive(true);
                }
                else
                {
                    impactParticle = Instantiate(impactParticleOrigin, transform, false);
                    impactParticle.transform.localPosition = Vector3.zero;
                }
                
                // Turns the impact so its up axis lines up with impactNormal.
                impactParticle.transform.rotation = Quaternion.FromToRotation(Vector3.up, impactNormal);
                yield return new WaitForSeconds(2f);
                impactParticle.SetActive(false);
                DoDestroy();
            }
            else
            {
                DoDestroy();
            }
        }
    }
}
