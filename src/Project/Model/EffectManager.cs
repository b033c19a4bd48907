/*
 * Pools effects by name. Instance creates the manager from the Resources prefab named
 * "EffectManager" and keeps it across scene loads. LoadEffect reuses a disabled copy whose name
 * matches, or else clones the matching prefab from the effects array. Each effect returns itself
 * to the pool when it is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Model
{
    public class EffectManager : MonoBehaviour
    {
        private static EffectManager instance;
        private List<Effect> disabledEffects = new List<Effect>();

        [SerializeField] private Effect[] effects;

        public static EffectManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Instantiate(Resources.Load<EffectManager>(typeof(EffectManager).Name));
                    DontDestroyOnLoad(instance.gameObject);
                    instance.name = typeof(EffectManager).Name;
                }

                return instance;
            }
        }

        public Effect LoadEffect(Effect effect)
        {
            // Pool lookup is by name only, so it depends on clones keeping the exact prefab name.
            Effect newEffect = disabledEffects.Find(x => x.name.Equals(effect.name));

            if (newEffect)
            {
                disabledEffects.Remove(newEffect);
                newEffect.gameObject.SetActive(true);
            }
            else
            {
                newEffect = Instantiate(Array.Find(effects, x => x.name.Equals(effect.name)));
                // Instantiate appends "(Clone)" to the name, so the requested name is put back for
                // later name matches.
                newEffect.name = effect.name;
                newEffect.transform.SetParent(transform, false);
            }

            // Reassigned on every load; it clears itself before re-pooling, so one disable adds
            // the effect to the pool only once.
            newEffect.onDisable = () =>
            {
                newEffect.onDisable = null;
                disabledEffects.Add(newEffect);
            };

            return newEffect;
        }
    }
}
