/*
 * Base for projectiles: subclasses implement Shoot and ApplyHit and end through DoDestroy, which
 * deactivates the object before invoking onDestroy, so listeners see it already inactive.
 */
using System;
using UnityEngine;

namespace Project.Model
{
    public abstract class Bullet : MonoBehaviour
    {
        public Action onDestroy;

        [SerializeField] protected float speed = 30f;
        protected int attackPoint = 1;
        protected bool hasCollided;

        public void SetAttackPoint(int point)
        {
            attackPoint = point;
        }

        public abstract void Shoot(Vector3 direction);
        public abstract void ApplyHit();

        protected void DoDestroy()
        {
            // 풀에 돌려놓기
            gameObject.SetActive(false);
            onDestroy?.Invoke();
        }
    }
}
