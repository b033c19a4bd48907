/*
 * Base obstacle component. StartBattle runs the overridable BattleRoutine coroutine, which by
 * default ends at once, StopBattle stops every coroutine on this component, and Init is an empty
 * hook for subclasses.
 */
using UnityEngine;

namespace Project.Model
{
    public class Obstacle : MonoBehaviour
    {
        [SerializeField]
        bool attackble = true;

        public virtual void Init()
        {
        }

        public void StartBattle()
        {
            StartCoroutine(this.BattleRoutine());
        }
        public void StopBattle()
        {
            StopAllCoroutines();
        }

        protected virtual System.Collections.IEnumerator BattleRoutine()
        {
            yield break;
        }

        void OnTriggerEnter(Collider other)
        {
        }
    }
}
