/*
 * Collects enemies reported by particle collisions or trigger callbacks, each source switched on
 * by its own flag. Once per Update it damages the nearest attackAmount of them and forgets the
 * rest. Damage is 1000 for super bullets and otherwise comes from Config by magic type, and
 * SetAttackPoint can replace either value. Distance is measured from the Hero found in the scene
 * at Awake.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Project.Model
{
    public class MagicBullet : MonoBehaviour
    {
        [SerializeField]
        private bool super;
        [SerializeField]
        private MagicType type;
        [SerializeField]
        private bool particleCollison;
        [SerializeField]
        private bool triggerEnter;
        [SerializeField]
        private bool triggerStay;

        [SerializeField]
        private int attackAmount;
        private int attackPoint;
        private Hero hero;

        List<Enemy> enemies = new List<Enemy>();

        public void SetAttackPoint(int point)
        {
            this.attackPoint = point;
        }

        /// <summary>
        /// For a type none of these branches matches, attackPoint keeps its default of 0 unless
        /// SetAttackPoint is called later.
        /// </summary>
        void Awake()
        {
            if(this.super)
            {
                this.attackPoint = 1000;
            }
            else if(this.type == MagicType.Breath)
            {
                this.attackPoint = Config.Instance.heroBreathAttackPoint;
            }
            else if(this.type == MagicType.WaterSpells)
            {
                this.attackPoint = Config.Instance.heroWaterSpellsAttackPoint;
            }
            else if(this.type == MagicType.FireMeteors)
            {
                this.attackPoint = Config.Instance.heroFireMeteorsAttackPoint;
            }
            else if (this.type == MagicType.MagicRay)
            {
                this.attackPoint = Config.Instance.heroMagicRayAttackPoint;
            }
            else if (this.type == MagicType.Laser)
            {
                this.attackPoint = Config.Instance.heroLaserAttackPoint;
            }
            this.hero = FindObjectOfType<Hero>();
        }

        void OnParticleCollision(GameObject other)
        {
            if (!this.particleCollison) return;

            Enemy enemy = other.GetComponent<Enemy>();
            if (enemy)
            {
                this.enemies.Add(enemy);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (!this.triggerEnter) return;

            Enemy enemy = other.GetComponent<Enemy>();
            if (enemy)
            {
                this.enemies.Add(enemy);
            }
        }
        void OnTriggerStay(Collider other)
        {
            if (!this.triggerStay) return;

            Enemy enemy = other.GetComponent<Enemy>();
            if (enemy)
            {
                this.enemies.Add(enemy);
            }
        }

        void Update()
        {
            // Drops destroyed (Unity null) and inactive enemies, then removes duplicates, since
            // stay and particle callbacks can report the same enemy many times. The rest are
            // sorted by distance to the hero.
            this.enemies = this.enemies.FindAll(x => x != null && x.gameObject.activeSelf);
            this.enemies = this.enemies.Distinct().OrderBy(x => Vector3.Distance(this.hero.transform.position, x.transform.position)).ToList();

            // With attackAmount 3 and 5 collected enemies, only the 3 nearest are hit. Clearing
            // the list afterwards means an enemy must be reported again to take damage on a later
            // frame.
            int count = Mathf.Min(this.enemies.Count, this.attackAmount);
            for(int i = 0; i < count; ++i)
            {
                Enemy enemy = this.enemies[i];
                if(enemy)
                {
                    enemy.ApplyAttack(this.attackPoint);
                }
            }

            this.enemies.Clear();
        }
    }
}
