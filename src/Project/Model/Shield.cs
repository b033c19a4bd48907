/*
 * Absorbs bullets that enter its trigger. Each bullet gets ApplyHit and costs one point, and when
 * healthPoint reaches zero (from 20 by default) the shield destroys itself.
 */
using UnityEngine;

namespace Project.Model
{
    public class Shield : MonoBehaviour
    {
        [SerializeField] int healthPoint = 20;

        void OnTriggerEnter(Collider other)
        {
            var bullet = other.GetComponent<Bullet>();
            if (bullet)
            {
                bullet.ApplyHit();
                healthPoint = Mathf.Max(healthPoint - 1, 0);
                if (healthPoint == 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
