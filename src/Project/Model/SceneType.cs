/*
 * Scene kinds; GamePlay is zero, so it is the default value.
 */
using UnityEngine;

namespace  Project.Model
{
    public enum SceneType
    {
        GamePlay,
        UpgradeSkill,
        UpgradeDragon,
        UpgradeBreath,
    }
}
