/*
 * Holds a placed enemy's type, level and size as inspector fields, read back through getters. The
 * defaults are Monster, level 1 and a 1 by 1 size.
 */
using Project.Model;
using UnityEngine;

namespace Project.MapEditor
{
    public class Enemy : MonoBehaviour
    {
        [SerializeField] private EnemyType type = EnemyType.Monster;
        [SerializeField] private int level = 1;
        [SerializeField] private Vector2 size = Vector2.one;

        public EnemyType GetEnemyType()
        {
            return type;
        }

        public int GetLevel()
        {
            return level;
        }

        // size.x * size.y 마리
        public Vector2 GetSize()
        {
            return size;
        }
    }
}
