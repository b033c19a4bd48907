/*
 * Returns the first serialized prop whose name contains the given text, or null when none matches.
 */
using UnityEngine;

namespace Project.Model
{
    public class PropsLoader : MonoBehaviour
    {
        [SerializeField] private GameObject[] propses;

        /// <summary>
        /// 프롭스를 불러옵니다.
        /// </summary>
        public GameObject Load(string name)
        {
            return System.Array.Find(propses, (x) => x.name.Contains(name));
        }
    }
}
