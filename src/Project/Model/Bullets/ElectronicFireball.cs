/*
 * Drives a projectile that flies in a straight line and, when fired, plays a sound and a muzzle
 * flash with a random aim offset. When it touches an enemy it stops, moves onto that enemy and
 * damages every enemy within a flat radius before destroying itself. Shoot sets the velocity and
 * triggers the muzzle effect. OnTriggerEnter chooses between the area explosion and plain
 * destruction, and in both cases ShowHitEffect detaches the trails and spawns the impact effect.
 * SetRange should be called before a hit, because attackRange sets both the damage radius and the
 * size of the impact effect.
 */
namespace Project.Model.Bullets
{
    using Project.Model.Enemies;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class ElectronicFireball : Bullet
    {
        [SerializeField]
        private GameObject muzzlePrefab;
        [SerializeField]
        private GameObject hitPrefab;
        [SerializeField]
        private List<GameObject> trails;
        [SerializeField]
        [Tooltip("From 0% to 100%")]
        private float accuracy;

        [SerializeField]
        private AudioClip sfxClip;

        /// <summary>
        /// Random tilt added to the muzzle effect's forward direction; it stays zero while accuracy
        /// is 100.
        /// </summary>
        private Vector3 offset;
        private float attackRange;


        public override void Shoot(Vector3 direction)
        {
            hasCollided = false;
            // Faces along the flight direction so the muzzle effect, which copies this forward
            // vector, points the way the bullet travels.
            transform.LookAt(transform.position + direction);

            GetComponent<Rigidbody>().velocity = direction * speed;

            ShowMuzzleEffect();
            SFXPlayer.Instance.Play(sfxClip);
        }
        public override void ApplyHit()
        {

        }
        public void SetRange(float range)
        {
            attackRange = range;
        }



        private void OnBecameInvisible()
        {
            DoDestroy();
        }
        private void OnTriggerEnter(Collider other)
        {
            // Ignores other bullets, any trigger after the first hit, and the hero, so only the
            // first other collider counts.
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
            hasCollided = true;

            Enemy _enemy = other.GetComponentInChildren<Enemy>();
            if (_enemy)
            {
                // Moves the bullet onto the enemy's X and Z but keeps its own height, so the blast
                // is centred on the enemy it struck.
                Vector3 _position = _enemy.transform.position;
                _position.y = transform.position.y;
                transform.position = _position;

                StartCoroutine(ExplosionRoutine(transform.position, attackRange));
            }
            else
            {
                DoDestroy();
            }

            ShowHitEffect();
        }
       
        private void ShowMuzzleEffect()
        {
            if (accuracy != 100)
            {
                // Turns the percentage into a deviation bound, e.g. accuracy 80 gives 0.2, so each
                // offset axis lands between -0.2 and 0.2; the first pass sets Y and the second
                // keeps that Y and sets Z.
                accuracy = 1 - accuracy / 100;
                for (int i = 0; i < 2; i++)
                {
                    float _deviation = Random.Range(-accuracy, accuracy);
                    int _direction = Random.Range(0, 2);

                    if (i == 0)
                    {
                        if (_direction == 0)
                        {
                            offset = new Vector3(0, -_deviation, 0);
                        }
                        else
                        {
                            offset = new Vector3(0, _deviation, 0);
                        }
                    }
                    else
                    {
                        if (_direction == 0)
                        {
                            offset = new Vector3(0, offset.y, -_deviation);
                        }
                        else
                        {
                            offset = new Vector3(0, offset.y, _deviation);
                        }
                    }
                }
            }

            if (muzzlePrefab != null)
            {
                var muzzleVFX = Instantiate(muzzlePrefab, transform.position, Quaternion.identity);
                muzzleVFX.transform.forward = gameObject.transform.forward + offset;
                var ps = muzzleVFX.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    // Removes the effect once its particle duration has passed; a prefab with no
                    // ParticleSystem on its root is timed by its first child's system instead.
                    Destroy(muzzleVFX, ps.main.duration);
                }
                else
                {
                    var psChild = muzzleVFX.transform.GetChild(0).GetComponent<ParticleSystem>();
                    Destroy(muzzleVFX, psChild.main.duration);
                }
            }
        }
        private void ShowHitEffect()
        {
            if (trails.Count > 0)
            {
                for (int i = 0; i < trails.Count; i++)
                {
                    if (trails[i])
                    {
                        // Detaches each trail so it outlives the bullet, then stops emission and
                        // waits the duration plus the longest start lifetime so particles already
                        // emitted can fade out.
                        trails[i].transform.parent = null;
                        var ps = trails[i].GetComponent<ParticleSystem>();
                        if (ps != null)
                        {
                            ps.Stop();
                            Destroy(ps.gameObject, ps.main.duration + ps.main.startLifetime.constantMax);
                        }
                    }
                }
            }
            if (hitPrefab != null)
            {
                var hitVFX = Instantiate(hitPrefab, transform.position, Quaternion.identity);
                // Scales the impact to half the range, e.g. attackRange 4 gives a uniform scale of
                // 2.
                hitVFX.transform.localScale = Vector3.one * (attackRange * 0.5f);
                var ps = hitVFX.GetComponent<ParticleSystem>();
                if (ps == null)
                {
                    var psChild = hitVFX.transform.GetChild(0).GetComponent<ParticleSystem>();
                    Destroy(hitVFX, psChild.main.duration);
                }
                else
                {
                    Destroy(hitVFX, ps.main.duration);
                }
            }
        }

        private IEnumerator ExplosionRoutine(Vector3 center, float range)
        {
            // Halts the bullet so it does not drift while the blast is resolved.
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            Enemy[] _enemies = EnemyManager.GetEnemies().ToArray();
            // Keeps enemies whose flat distance to the centre is within range and orders them
            // nearest first, e.g. with range 3, centre at the origin and an enemy at (2, 5, 2),
            // the distance is about 2.83, so that enemy is hit.
            _enemies = _enemies.Where(x => x != null && Detect(x.transform, center, range)).OrderBy(x => Vector3.Distance(new Vector3(center.x, 0, center.z), new Vector3(x.transform.position.x, 0, x.transform.position.z))).ToArray();

            for (int i = 0; i < _enemies.Length; i++)
            {
                var item = _enemies[i];

                if (item)
                {
                    item.ApplyAttack(attackPoint);
                }
            }

            // Waits one frame after dealing damage before the bullet is destroyed.
            yield return null;

            DoDestroy();
        }
        private bool Detect(Transform target, Vector3 center, float range)
        {
            Vector3 _targetPosition = target.position;
            // Zeroes both heights so only horizontal distance counts, matching the distance used
            // for ordering in ExplosionRoutine.
            _targetPosition.y = 0;
            center.y = 0;

            return Vector3.Distance(_targetPosition, center) <= range;
        }
    }
}
