/*
 * Fires pooled bullets from pivot points, with a pattern set by level and a cooldown set by
 * SetSpeed. Use starts a coroutine that exits at once while a previous shot's cooldown is running.
 * SetId must choose the bullet prefab before a shot needs a new instance. Bullets move between
 * createBullets (in flight) and destroyBullets (the pool) through each bullet's onDestroy callback
 * and through Stop.
 */
using System.Collections;
using System.Collections.Generic;
using Project.Util;
using UnityEngine;
namespace Project.Model
{
    public class Weapon : MonoBehaviour
    {
        [SerializeField] Bullet[] bullets;
        [SerializeField] Transform[] bulletPivots;
        /// <summary>
        /// Levels other than 1 to 3 fire nothing but still run the cooldown.
        /// </summary>
        int level = 1;

        /// <summary>
        /// Seconds the routine waits before allowing the next shot.
        /// </summary>
        float speed;

        List<Bullet> createBullets = new List<Bullet>();
        List<Bullet> destroyBullets = new List<Bullet>();
        Bullet bullet;
        bool isUsing;

        public void SetId(int id)
        {
            // Selects the prefab used when the pool has no inactive bullet; an id outside the
            // array throws.
            bullet = bullets[id];
        }

        public void SetLevel(int level)
        {
            this.level = level;
        }

        public void SetSpeed(float speed)
        {
            this.speed = speed;
        }

        public void Use(Vector3 direction)
        {
            StartCoroutine(Routine(direction));
        }

        public void Stop()
        {
            // Stopping the coroutines can cut a cooldown short, so isUsing is reset here, and
            // in-flight bullets are deactivated and returned to the pool.
            StopAllCoroutines();
            ClearCreateBullets();
            isUsing = false;
        }

        void ClearCreateBullets()
        {
            for (int i = 0; i < this.createBullets.Count; i++)
            {
                var bullet = this.createBullets[i];
                bullet.gameObject.SetActive(false);
                this.destroyBullets.Add(bullet);
            }
            this.createBullets.Clear();
        }

        IEnumerator Routine(Vector3 direction)
        {
            // The check sits inside the coroutine, so a Use during the cooldown is dropped, not
            // queued.
            if (isUsing) yield break;
            isUsing = true;
            Vibrator.Vibrate();
            // Level 1 fires one bullet from pivot 0. Level 2 fires two parallel bullets from
            // pivots 1 and 2, so bulletPivots needs at least three entries. Level 3 fires a spread
            // of three bullets from pivot 0.
            if (level == 1)
            {
                var bullet1 = CreateBullet();
                bullet1.transform.position = bulletPivots[0].position;
                bullet1.Shoot(direction);
            }
            else if (level == 2)
            {
                var bullet1 = CreateBullet();
                bullet1.transform.position = bulletPivots[1].position;
                bullet1.Shoot(direction);
                var bullet2 = CreateBullet();
                bullet2.transform.position = bulletPivots[2].position;
                bullet2.Shoot(direction);
            }
            else if (level == 3)
            {
                var bullet1 = CreateBullet();
                bullet1.transform.position = bulletPivots[0].position;
                // The side bullets are offset by 10 either way from the angle UtilMath computes
                // for direction: an angle of 90 gives 80, 90 and 100.
                var targetDirection = UtilMath.AngleToDirection(UtilMath.GetAngleBetween(Vector3.zero, direction) - 10);
                bullet1.Shoot(targetDirection);
                var bullet2 = CreateBullet();
                bullet2.transform.position = bulletPivots[0].position;
                bullet2.Shoot(direction);
                var bullet3 = CreateBullet();
                bullet3.transform.position = bulletPivots[0].position;
                var targetDirection2 = UtilMath.AngleToDirection(UtilMath.GetAngleBetween(Vector3.zero, direction) + 10);
                bullet3.Shoot(targetDirection2);
            }

            yield return new WaitForSeconds(speed);
            isUsing = false;
        }

        Bullet CreateBullet()
        {
            // Only pooled bullets that are inactive are reused; when none is inactive, a new one
            // is instantiated from the chosen prefab.
            var newBullet = this.destroyBullets.Find((x) => !x.gameObject.activeSelf);
            if (newBullet)
            {
                destroyBullets.Remove(newBullet);
                newBullet.gameObject.SetActive(true);
            }
            else
            {
                newBullet = Instantiate(bullet);
            }
            // The callback is reassigned on every reuse so it refers to this bullet; it moves the
            // bullet from the in-flight list back to the pool.
            newBullet.onDestroy = () =>
            {
                OnBulletDestroy(newBullet);
            };
            // The attack point is reset to 1 on every creation and reuse.
            newBullet.SetAttackPoint(1);
            this.createBullets.Add(newBullet);

            return newBullet;
        }

        void OnBulletDestroy(Bullet bullet)
        {
            this.createBullets.Remove(bullet);
            this.destroyBullets.Add(bullet);
        }
    }
}
