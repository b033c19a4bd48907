/*
 * Forwards particle and trigger contacts to the onCollision callback.
 */
using UnityEngine;
using System;
namespace Project.Model
{
    public class ParticleCollisionDispatcher : MonoBehaviour
    {
        public Action<GameObject> onCollision;

        float timeCount = 0;

        void OnParticleCollision(GameObject other)
        {
            onCollision.Invoke(other);
        }

        void OnTriggerStay(Collider other)
        {
            // While a collider stays in the trigger, the callback fires when timeCount is zero. It
            // fires again only after timeCount passes 0.05 seconds and resets, so repeated contact
            // is reported about every 0.05 s and not on every physics step.
            if (timeCount == 0)
            {
                onCollision?.Invoke(other.gameObject);
            }
            this.timeCount += Time.deltaTime;
            if (0.05f < timeCount)
            {
                timeCount = 0;
            }
        }
    }
}
