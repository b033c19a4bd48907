/*
 * Runs the player's dragon hero: loading the config, spawning the dragon model and purchased pets,
 * moving, turning, auto-attacking and handling death. Awake loads the Config asset, and Init
 * builds the dragon model under dragonPivot and places the pets in a ring. StartBattle then caches
 * the NavMeshAgent, Weapon and Magic components and configures them from the hero record and the
 * chart, so Move, Stand and Attack need StartBattle to have run first. ApplyAttack marks the hero
 * dead once, freezes pets, stops shield, weapon and magic, and reports through onAttacked until
 * ResumeBattle clears the flag.
 */
using DG.Tweening;
using Project.DataModel;
using Project.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

namespace Project.Model
{
    public class Hero : MonoBehaviour
    {
        public bool isDead { get; private set; }
        [SerializeField]
        private Transform dragonPivot;
        [SerializeField]
        private HeroShield shield;
        public Action onAttacked;
        public Action onUseShield;

        public Vector3 Forward { get { return dragonPivot.forward; } }
        public Vector3 MoveDirection { get; private set; }
        public float AttackRange { get { return config.heroAttackRange; } }
        public int AttackAmount { get { return Database.GetHeroRecord().Weapon_Level; } }
        public float AttackSpeed { get { return config.heroAttackSpeed; } }
        public float ResumeDuration { get; private set; } = 3f;
        /// <summary>
        /// Maps the cooldown level onto a t from 0 to 1 and lerps from the max to the min cooldown.
        /// For example, with a max level of 5, level 1 gives the max cooldown, level 3 gives the
        /// midpoint, and level 5 gives the min cooldown.
        /// </summary>
        public float SkillCooldown
        {
            get
            {
                return Mathf.Lerp(config.heroBreathMaxCooldown, config.heroBreathMinCooldown, (Database.GetHeroRecord().Breath_Cooldown_Level - 1f) / (Chart.GetBreathCooldownMaxLevel() - 1f));
            }
        }
        public int BreathId { get { return Database.GetHeroRecord().Breath_Id; } }
        public Config Config { get { return config; } }

        private Dragon dragon;
        private NavMeshAgent agent;
        private float agentRadius;
        private Weapon weapon;
        private Magic magic;
        private Tweener lookAtTweener;
        private Config config;
        private List<Pet> pets = new List<Pet>();

        public void Init()
        {
            // The dragon prefab is chosen by the record's Dragon_Id and parented to the pivot
            // without keeping world pose, so it inherits the pivot's rotation used by LookAt.
            Dragon prefab = Resources.Load<Dragon>(string.Format("Dragons/Dragon_{0}", Database.GetHeroRecord().Dragon_Id));
            dragon = Instantiate(prefab, Vector3.zero, Quaternion.identity);
            dragon.transform.SetParent(dragonPivot, false);
            // Spawn Pet
            int count = Enum.GetNames(typeof(PetLabel)).Length;
            // The purchase level is looked up by each name's position i in the enum, and a level
            // of 0 means the pet is not owned and is skipped.
            for (int i = 0; i < count; i++)
            {
                string label = Enum.GetNames(typeof(PetLabel))[i];
                int level = Database.GetPurchasePetLevel(i);
                if (0 < level)
                {
                    Pet pet = Instantiate(Resources.Load<Pet>(string.Format("Pets/{0}_Lv_{1}", label, level)), transform.position, Quaternion.identity);
                    pets.Add(pet);
                }
            }
            AlignPetsPosition();
        }

        /// <summary>
        /// Unlike Attack, this has no range limit: it returns the nearest attackable enemy anywhere
        /// on the field, or null if there is none.
        /// </summary>
        public Enemy DetectNearEnemy()
        {
            // 필드에서 공격가능한 적들 수집
            Enemy[] enemies = EnemyManager.GetEnemies().ToArray().Where(x => x.Attackable == true).OrderBy(x => Vector3.Distance(transform.position, x.transform.position)).ToArray();
            if (0 < enemies.Length) return enemies.First();
            return null;
        }

        /// <summary>
        /// Scales the radius captured in StartBattle rather than the current one, so repeated calls
        /// do not compound; for example, base 1 with rate 0.5 gives 0.5. It does nothing before
        /// StartBattle.
        /// </summary>
        public void SetAgentRadius(float rate)
        {
            if (agent)
            {
                agent.radius = agentRadius * rate;
            }
        }

        /// <summary>
        /// The clone shares the current dragon instance and uses Dragon_Id as its bullet, and it
        /// joins the pet ring, which is then re-spaced.
        /// </summary>
        public void SpawnCloneDragon()
        {
            Pet prefab = Resources.Load<Pet>("Pets/CloneDragon");
            Pet pet = Instantiate(prefab, transform.position, Quaternion.identity);
            pet.GetComponent<Pets.CloneDragon>().SetDragon(dragon);
            pet.GetComponent<Pets.CloneDragon>().SetBullet(Database.GetHeroRecord().Dragon_Id);
            pets.Add(pet);
            AlignPetsPosition();
        }

        public void StartBattle()
        {
            // Pets get the hero and its move speed so they can follow at the same pace.
            foreach (Pet pet in pets)
            {
                pet.Init(this, config.heroMoveSpeed);
                pet.InputFollow();
            }
            agent = GetComponent<NavMeshAgent>();
            // The starting radius is stored as the baseline that SetAgentRadius scales.
            agentRadius = agent.radius;
            weapon = GetComponent<Weapon>();
            weapon.SetId(Database.GetHeroRecord().Dragon_Id);
            weapon.SetLevel(Database.GetHeroRecord().Weapon_Level);
            weapon.SetSpeed(config.heroAttackSpeed);
            magic = GetComponent<Magic>();
            magic.SetItem(Database.GetHeroRecord().Breath_Id);
            magic.SetDurationLevel(Database.GetHeroRecord().Breath_Duration_Level, Chart.GetBreathDurationMaxLevel());
            magic.SetDuration(config.heroBreathMinDuration, config.heroBreathMaxDuration);
            magic.SetCooldownLevel(Database.GetHeroRecord().Breath_Cooldown_Level, Chart.GetBreathCooldownMaxLevel());
            magic.SetCooldown(config.heroBreathMinCooldown, config.heroBreathMaxCooldown);
        }

        /// <summary>
        /// Clearing isDead lets ApplyAttack fire again after a revive.
        /// </summary>
        public void ResumeBattle()
        {
            dragon.SetAnimationSpeed(0f);
            isDead = false;
        }

        public void MeltPet()
        {
            foreach (Pet pet in pets)
            {
                pet.InputMelt();
            }
        }

        public void Stand()
        {
            // Targeting the agent's own position halts any path it was following.
            agent.SetDestination(transform.position);
            foreach (Pet pet in pets)
            {
                pet.InputFreeze();
            }
        }

        /// <summary>
        /// The direction's length drives both animation speed and distance moved. For example,
        /// (0.6,0,0.8) plays at rate 1 and moves the full heroMoveSpeed per second, while
        /// (0.3,0,0.4) plays at 0.5 and moves half as far.
        /// </summary>
        public void Move(Vector3 direction, bool lookAt)
        {
            // 캐릭터 애니메이션
            float speedRate = Vector3.Distance(Vector2.zero, direction);
            dragon.SetAnimationSpeed(speedRate);

            // 캐릭터 이동
            agent.Move(direction * config.heroMoveSpeed * Time.deltaTime);

            // 캐릭터 방향 바라보기
            if (lookAt)
            {
                LookAt(direction);
            }
            MoveDirection = direction;
        }

        /// <summary>
        /// Fires only at the nearest attackable enemy within heroAttackRange, and only if the first
        /// thing the ray hits is that enemy. Returns true when a shot was fired.
        /// </summary>
        public bool Attack()
        {
            Enemy[] enemies = EnemyManager.GetEnemies().ToArray().Where(x => x.Attackable == true && Vector3.Distance(transform.position, x.transform.position) <= config.heroAttackRange).OrderBy(x => Vector3.Distance(transform.position, x.transform.position)).ToArray();
            if (0 < enemies.Length)
            {
                Enemy enemy = enemies.First();
                // 타깃방향과 벽사이의 레이캐스트 체크
                Vector3 direction = (enemy.transform.position - transform.position).normalized;
                direction.y = 0f;
                // 레이캐스트
                Vector3 position = transform.position;
                // The ray starts 1 unit above the hero's position.
                position.y = 1f;
                Ray ray = new Ray(position, direction);
                // The layer index is shifted into a bitmask so the raycast only considers the
                // Collision layer. The target therefore needs a collider on that layer on its own
                // GameObject, and a wall hit first blocks the shot.
                int collisionMask = 1 << LayerMask.NameToLayer("Collision");
                if (Physics.Raycast(ray, out RaycastHit hit, config.heroAttackRange, collisionMask))
                {
                    // 타깃 방향으로 공격하고 회전
                    if (hit.collider.gameObject == enemy.gameObject)
                    {
                        weapon.Use(direction);
                        LookAt(direction);
                        return true;
                    }
                }
            }
            return false;
        }

        public void ApplyAttack()
        {
            // 공격받음
            if (!isDead)
            {
                isDead = true;
                dragon.StopAnimation();
                foreach (Pet pet in pets)
                {
                    pet.InputFreeze();
                }
                shield.Stop();
                weapon.Stop();
                magic.Stop();
                // 사망
                onAttacked?.Invoke();
            }
        }


        public Magic GetMagic()
        {
            return magic;
        }

        public void UseMagic(Action onEnd)
        {
            magic.Use(this, onEnd);
        }

        public void UseShield()
        {
            shield.Use();
        }

        public Transform GetDragonPivot()
        {
            return dragonPivot;
        }

        public void LookAt(Vector3 direction)
        {
            // A zero direction is ignored so there is no undefined facing.
            if (!direction.Equals(Vector3.zero))
            {
                // Any running turn is killed so two tweens never fight over the pivot.
                if (lookAtTweener != null) lookAtTweener.Kill();
                float degree = Quaternion.Angle(Quaternion.LookRotation(dragonPivot.transform.forward, Vector3.up), Quaternion.LookRotation(direction, Vector3.up));
                // heroTurnSpeed is the time for a 180-degree turn, scaled by the actual angle; a
                // 90-degree turn takes half of it.
                float duration = config.heroTurnSpeed * (degree / 180f);
                Vector3 pos = dragonPivot.transform.position + direction;
                lookAtTweener = dragonPivot.transform.DOLookAt(pos, duration);
            }
        }

        private void Awake()
        {
            // Awake runs on instantiation, so config is ready before Init or StartBattle read it.
            config = Resources.Load<Config>("Config");
        }

        private void AlignPetsPosition()
        {
            // Spaces the pets evenly on a circle of radius 5 around the hero, starting at -90
            // degrees. For example, 4 pets get the angles -90, 0, 90 and 180. With no pets the
            // loop does not run.
            float angle = 360f / pets.Count;
            for (int i = 0; i < pets.Count; i++)
            {
                Pet pet = pets[i];
                float rotate = (i * angle) - 90f;
                Vector3 position = transform.position + (UtilMath.AngleToDirection(rotate) * 5f);
                pet.SetPosition(position);
                // Each pet faces world +Z regardless of its slot.
                pet.transform.LookAt(pet.transform.position + Vector3.forward);
                Debug.Log(string.Format("{0} {1}", pet, position));
            }
        }
    }
}
