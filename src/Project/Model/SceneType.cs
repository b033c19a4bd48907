using UnityEngine;
using  Project.Event;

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
