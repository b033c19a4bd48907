/*
 * Base for magic effects that Magic starts and stops through Play and Stop.
 */
using UnityEngine;

namespace Project.Model
{
    public abstract class MagicItem : MonoBehaviour
    {
        public abstract void Play();
        public abstract void Stop();
    }
}
