/*
 * Static registry of the live enemies shared by the whole battle. Add tags each enemy with a
 * running index. Remove fires onEmpty whenever the list becomes empty. Clear resets the list and
 * the index but leaves onEmpty in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Model
{
    public class EnemyManager
    {
        public static Action onEmpty;

        private static List<Enemy> enemies = new List<Enemy>();

        private static int totalAmount = 0;

        public static void Clear()
        {
            enemies.Clear();
            totalAmount = 0;
        }

        public static List<Enemy> GetEnemies()
        {
            return enemies;
        }

        public static int GetCount()
        {
            return enemies.Count;
        }

        public static int GetTotalAmount()
        {
            return totalAmount;
        }

        public static void Add(Enemy enemy)
        {
            // Uses the count before incrementing, so the third enemy added, named "Foo", becomes
            // "Foo (2)".
            enemy.name = string.Format("{0} ({1})", enemy.name, totalAmount);

            enemies.Add(enemy);
            totalAmount += 1;
        }

        public static void Remove(Enemy enemy)
        {
            enemies.Remove(enemy);

            // Checked after every removal, so removing an enemy that is not listed while the list
            // is empty also fires onEmpty.
            if (enemies.Count == 0)
            {
                onEmpty?.Invoke();
            }
        }
    }
}
