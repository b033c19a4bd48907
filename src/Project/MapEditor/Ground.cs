/*
 * Holds a ground piece's id and size as inspector fields, read through getters; the defaults are 0
 * and 1 by 1.
 */
using UnityEngine;

namespace Project.MapEditor
{
    public class Ground : MonoBehaviour
    {
        [SerializeField] private int id = 0;
        [SerializeField] private Vector2 size = Vector2.one;

        public int GetId()
        {
            return id;
        }

        public Vector2 GetSize()
        {
            return size;
        }
    }
}
