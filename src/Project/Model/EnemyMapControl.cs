/*
 * Enemy behaviour states, enemy kinds, and a placement record pairing kind, level and world
 * position for map content.
 */
using UnityEngine;
namespace  Project.Model

{
    public enum EnemyState
    {
        None,
        Idle,
        Chase,
        Pause,
        Clone,
        Dash,
        Push,
        Freeze,

    }
    public enum EnemyType
    {
        None,
        Monster,
        Shield_Monster,
        Speed_Monster,
        Dash_Monster,
        Clone_Monster,
        Invisible_Monster,
        Boss_Monster,
        Strong_Monster,
        Strong_Speed_Monster,
        Strong_Boss_Monster,
        Egg,
        EggChild,
    }
    /// <summary>
    /// Value type, so assigning it copies all three fields.
    /// </summary>
    public struct MapEnemyContent
    {
        public EnemyType type;
        public int level;
        public Vector3 position;
    }

}
