/*
 * Instantiates the Hero prefab from Resources at the map's hero spawn point and returns its
 * controller.
 */
using UnityEngine;

namespace Project.Model
{
    public class HeroLoader
    {
        public HeroController LoadHero(Map map)
        {
            HeroController prefab = Resources.Load<HeroController>("Hero");
            Vector3 position = map.GetHeroPosition();
            return GameObject.Instantiate(prefab, position, Quaternion.identity);
        }
    }
}
