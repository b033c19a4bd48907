/*
 * Creates a temporary damage aura around the hero. Use shows it and runs UseRoutine: for delay
 * seconds it stays at max range and full alpha, hitting every enemy inside each frame. Over the
 * following duration seconds the range shrinks from max to min and the alpha fades from 1 to 0.1,
 * and then it stops itself. Stop cancels the routine and hides the object, and distances are
 * measured on the XZ plane only.
 */
using System.Collections;
using UnityEngine;

namespace Project.Model
{
    public class HeroShield : MonoBehaviour
    {
        [SerializeField]
        private float minRange = 2f;
        [SerializeField]
        private float maxRange = 7f;
        [SerializeField]
        private float delay = 3f;
        [SerializeField]
        private float duration = 5f;
        private ParticleSystem particleSystem;
        public bool isOn { get; private set; }

        public void Use()
        {
            isOn = true;
            // Calling Use while the aura is active restarts the whole timing from the beginning.
            StopAllCoroutines();
            // The object is activated before the coroutine starts, because coroutines cannot run
            // on an inactive object.
            gameObject.SetActive(true);
            StartCoroutine(UseRoutine());
        }

        public void Stop()
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
            isOn = false;
        }

        private void Awake()
        {
            particleSystem = GetComponent<ParticleSystem>();
            gameObject.SetActive(false);
        }

        private IEnumerator UseRoutine()
        {
            SetAlpha(1f);
            float count = delay;
            while (0f < count)
            {
                count = Mathf.Max(count - Time.deltaTime, 0f);
                SetSize(maxRange);
                // Attack
                Enemy[] enemies = EnemyManager.GetEnemies().ToArray();
                AttackEnemies(enemies, maxRange);
                yield return null;
            }
            count = duration;
            while (0f < count)
            {
                count = Mathf.Max(count - Time.deltaTime, 0f);
                // The rate falls from 1 to 0. For example, with a duration of 5, after 2.5 s the
                // rate is 0.5, which gives a range of 4.5 and an alpha of 0.55.
                float rate = count / duration;
                float range = Mathf.Lerp(minRange, maxRange, rate);
                float alpha = Mathf.Lerp(0.1f, 1f, rate);
                SetAlpha(alpha);
                SetSize(range);
                // Attack
                Enemy[] enemies = EnemyManager.GetEnemies().ToArray();
                AttackEnemies(enemies, range);
                yield return null;
            }
            Stop();
        }

        private void SetSize(float range)
        {
            transform.localScale = Vector3.one * range * 0.5f;
        }

        /// <summary>
        /// The alpha is capped at 0.3 times the rate. The gradient is a copy, so it must be written
        /// back to startColor to take effect.
        /// </summary>
        private void SetAlpha(float rate)
        {
            ParticleSystem.MainModule main = particleSystem.main;
            ParticleSystem.MinMaxGradient color = main.startColor;
            var c = main.startColor.color;
            c.a = 0.3f * rate;
            color.color = c;
            main.startColor = color;
        }

        private void AttackEnemies(Enemy[] enemies, float range)
        {
            foreach (Enemy enemy in enemies)
            {
                // Enemies destroyed earlier in the same frame compare as null and are skipped.
                if (enemy)
                {
                    Vector3 p = transform.position;
                    p.y = 0f;
                    Vector3 e = enemy.transform.position;
                    e.y = 0f;
                    float distance = Vector3.Distance(p, e);
                    // Every enemy within range takes 10000 damage on every frame it stays inside.
                    if (distance <= range) enemy.ApplyAttack(10000);
                }
            }
        }
    }
}
