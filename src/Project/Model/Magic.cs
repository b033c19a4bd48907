/*
 * Drives one magic skill as a 0–1 power meter. ChargePower fills it at a rate set by the cooldown
 * level, and Use plays the item loaded by SetItem while draining the meter at a rate set by the
 * duration level. onEnd is called when the meter is empty. SetItem and the level and range setters
 * must be called before charging or use, since those steps read the item and the stored values.
 */
using System.Collections;
using UnityEngine;

namespace Project.Model
{
    public class Magic : MonoBehaviour
    {
        [SerializeField]
        Transform skillPivot;
        [SerializeField]
        MagicItem superItem;

        MagicItem item;

        public float Power { get; private set; }

        int cooldownLevel;
        int cooldownMaxLevel;
        float minCooldown;
        float maxCooldown;

        int durationLevel;
        int durationMaxLevel;
        float minDuration;
        float maxDuration;

        public void SetPower(float power)
        {
            this.Power = power;
        }
        public void SetItem(int id)
        {
            // Takes the id-th name from Enum.GetNames for MagicType and loads the prefab of that
            // name from the Magics resources folder under skillPivot.
            string itemName = System.Enum.GetNames(typeof(MagicType))[id];
            MagicItem item = Resources.Load<MagicItem>("Magics/" + itemName);
            this.item = Instantiate(item, this.skillPivot, false);
            this.item.transform.localPosition = Vector3.zero;
        }

        public void SetDurationLevel(int level, int maxLevel)
        {
            this.durationLevel = level;
            this.durationMaxLevel = maxLevel;
        }
        public void SetDuration(float min, float max)
        {
            this.minDuration = min;
            this.maxDuration = max;
        }

        public void SetCooldownLevel(int level, int maxLevel)
        {
            this.cooldownLevel = level;
            this.cooldownMaxLevel = maxLevel;
        }
        public void SetCooldown(float min, float max)
        {
            this.minCooldown = min;
            this.maxCooldown = max;
        }

        public void ChargePower()
        {
            // Level 1 uses maxCooldown and the max level uses minCooldown. With min 5, max 10 and
            // level 3 of 5, t = 2/4 = 0.5, so the cooldown is 7.5 s and an empty meter fills in
            // 7.5 s.
            float cooldown = Mathf.Lerp(this.maxCooldown, this.minCooldown, (this.cooldownLevel - 1f) / (this.cooldownMaxLevel - 1));
            this.Power = Mathf.Min(this.Power + Time.deltaTime / cooldown, 1f);
        }
        public void ForceUse()
        {
            if(this.superItem)
            {
                this.superItem.Play();
            }
        }
        public void Use(Hero hero, System.Action onEnd)
        {
            StartCoroutine(this.UseRoutine(hero, onEnd));
        }
        public void Stop()
        {
            if (this.superItem)
            {
                this.superItem.Stop();
            }
            this.item.Stop();
            StopAllCoroutines();
        }

        IEnumerator UseRoutine(Hero hero, System.Action onEnd)
        {
            this.item.Play();
            // Level 1 uses minDuration and the max level uses maxDuration. With min 3, max 6 and
            // level 5 of 5, a full meter lasts 6 s. Because the drain starts from the current
            // Power, half a meter lasts 3 s.
            float duration = Mathf.Lerp(this.minDuration, this.maxDuration, (this.durationLevel - 1f) / (this.durationMaxLevel - 1));
            while (0f < this.Power)
            {
                this.Power = Mathf.Max(this.Power - Time.deltaTime / duration, 0f);
                yield return null;
            }
            this.item.Stop();
            onEnd();
        }
    }
}
