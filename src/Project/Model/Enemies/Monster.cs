/*
 * Runs a basic enemy that waits in Idle until it detects the hero, or chases from the start when
 * forceChase is set. While in Chase it moves toward the hero on every update.
 */
namespace Project.Model.Enemies
{
    using UnityEngine;

    public class Monster : Enemy
    {
        public override void Init(bool forceChase)
        {
            hero = FindObjectOfType<Hero>();

            if (forceChase)
            {
                stateType = EnemyState.Chase;
                return;
            }

            stateType = EnemyState.Idle;
        }
        public override void OnUpdate()
        {
            if (stateType == EnemyState.Idle)
            {
                if (Detect())
                {
                    stateType = EnemyState.Chase;
                }
            }
            else if (stateType == EnemyState.Chase)
            {
                MoveTo(hero.transform.position);
            }
        }
        public override void Pause()
        {
            stateType = EnemyState.Pause;

            Stand();
        }
        public override void Resume()
        {
            // Resume always returns to Idle, so even a monster that was forced to chase must
            // detect the hero again before it moves.
            stateType = EnemyState.Idle;

            ResetMoveSpeed();
        }
        public override void ApplyAttack(int point)
        {
            // Dead is called only when the remaining health returned equals 0.
            if (RemoveHealthPoint(point) == 0)
            {
                Dead(true);
            }
        }


        public override void Freeze(float duration)
        {
            // Freezing is ignored while the monster is paused or already in the Freeze state.
            if (stateType == EnemyState.Pause || stateType == EnemyState.Freeze)
            {
                return;
            }

            StartCoroutine(FreezeRoutine(duration));
        }
    }
}
