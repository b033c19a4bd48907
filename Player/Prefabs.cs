// The prefabs the game loads with Resources.Load, as blank placeholders: components, children, references, colliders, agents, layers.
using System;
using Project.Model;
using Project.Model.Bullets;
using Project.Model.Enemies;
using Project.Model.Magics;
using Project.Model.Pets;
using Project.UI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using B = Player.Build;
using Dragon = Project.Model.Dragon;

namespace Player
{
    /// <summary>
    /// Register gives EngineHost a factory delegate for each resource path. Building happens inside
    /// those delegates, and every builder below makes a fresh object tree on each call.
    /// </summary>
    static class Prefabs
    {
        /// <summary>
        /// These are public so other code can load the popups by the same paths that Register uses.
        /// </summary>
        public const string VictoryPopup = "Popups/VictoryPopup";
        public const string DefeatPopup = "Popups/DefeatPopup";
        /// <summary>
        /// StageCount yields Stage_1 to Stage_100. PetLevels and EnemyLevels cap the level suffixes
        /// that get registered, and GroundCount gives ground ids 0 to 3. EnemyLevels also caps the
        /// enemy level that Stage computes.
        /// </summary>
        const int StageCount = 100, PetLevels = 10, EnemyLevels = 3, GroundCount = 4;
        /// <summary>
        /// Stage places the hero's mark here, raised by 0.5, and MapEnemy measures every enemy
        /// position from it.
        /// </summary>
        static readonly Vector3 HeroMark = new Vector3(7.5f, 0f, 0f);

        public static void Register()
        {
            EngineHost.RegisterPrefab("Hero", Hero);
            for (int id = 0; id < Constant.DRAGON_AMOUNT; id++)
            {
                // The counter is copied into a local so each lambda captures its own id. The
                // single for variable is shared by every closure, so without the copy every path
                // would build Dragon(DRAGON_AMOUNT).
                int dragon = id;
                EngineHost.RegisterPrefab("Dragons/Dragon_" + id, () => Dragon(dragon).gameObject);
            }
            foreach (EnemyType type in Enum.GetValues(typeof(EnemyType)))
                for (int level = 1; level <= EnemyLevels && type != EnemyType.None; level++)
                {
                    // Copies the loop values for the closure, for the same reason as the dragon
                    // id.
                    var (t, l) = (type, level);
                    EngineHost.RegisterPrefab(string.Format("Enemies/{0}_Lv{1}", type, level), () => Enemy(t, l).gameObject);
                }
            for (int n = 1; n <= StageCount; n++)
            {
                int stage = n;
                EngineHost.RegisterPrefab("Stages/Stage_" + n, () => Stage(stage));
            }
            // The id is not used inside the factory, so all four ground paths build the same
            // ground.
            for (int id = 0; id < GroundCount; id++)
                EngineHost.RegisterPrefab("Grounds/" + id, () => Ground().gameObject);
            EngineHost.RegisterPrefab("Props/Rock", () => Prop("Rock").gameObject);
            EngineHost.RegisterPrefab("Props/Wall", () => Prop("Wall").gameObject);
            // The radius chooses the trigger size. Cogwheel_Rail gets 0, which Obstacle takes to
            // mean no collider at all.
            EngineHost.RegisterPrefab("Obstacles/" + ObstacleType.Spike, () => Obstacle<Spike>("Spike", 1.5f).gameObject);
            EngineHost.RegisterPrefab("Obstacles/" + ObstacleType.Cogwheel, () => Obstacle<Cogwheel>("Cogwheel", 1f).gameObject);
            EngineHost.RegisterPrefab("Obstacles/" + ObstacleType.Cogwheel_Rail, () => Obstacle<CogwheelRail>("Cogwheel_Rail", 0f).gameObject);
            // A foreach variable is fresh on each pass, so each lambda keeps its own type without
            // a copy.
            foreach (MagicType type in Enum.GetValues(typeof(MagicType)))
            {
                EngineHost.RegisterPrefab("Magics/" + type, () => Magic(type, false).gameObject);
            }
            foreach (PetLabel label in Enum.GetValues(typeof(PetLabel)))
                for (int level = 1; level <= PetLevels; level++)
                {
                    var (p, l) = (label, level);
                    // Pet paths use "Lv_" with an underscore, for example Pets/Wolf_Lv_10, while
                    // enemy paths use "Lv" without one.
                    EngineHost.RegisterPrefab(string.Format("Pets/{0}_Lv_{1}", label, level), () => Pet(p, l).gameObject);
                }
            EngineHost.RegisterPrefab("Pets/CloneDragon", CloneDragon);
            EngineHost.RegisterPrefab("SFXPlayer", SFXPlayer);
            EngineHost.RegisterPrefab("EffectManager", EffectManager);
            EngineHost.RegisterPrefab(VictoryPopup, Victory);
            EngineHost.RegisterPrefab(DefeatPopup, Defeat);
        }

        #region Hero
        /// <summary>
        /// Each part is made before the B.Set that stores it, and the controller is wired last,
        /// once hero, progress and breath all exist.
        /// </summary>
        static GameObject Hero()
        {
            var go = B.Obj("Hero");
            var controller = B.Add<HeroController>(go);
            var hero = B.Add<Hero>(go);
            B.Add<NavMeshAgent>(go).radius = 1f;
            // The hero's body is a solid sphere of radius 1 centred at height 1. Enemies pass
            // trigger true instead.
            Body(go, 1f, 2f, false);

            // The weapon's muzzles and the skill pivot hang under DragonPivot, so they move with
            // it.
            var pivot = B.Obj("DragonPivot", go.transform);
            var shield = B.Add<HeroShield>("Shield", go.transform);
            B.Add<ParticleSystem>(shield.gameObject);
            B.Set(hero, "dragonPivot", pivot.transform);
            B.Set(hero, "shield", shield);

            var weapon = B.Add<Weapon>(go);
            Weapon(weapon, pivot.transform);

            var magic = B.Add<Magic>(go);
            var skillPivot = B.Obj("SkillPivot", pivot.transform);
            // One unit up from the pivot and one unit ahead of it.
            skillPivot.transform.localPosition = new Vector3(0f, 1f, 1f);
            // A MagicRay built with super set to true, so its MagicBullet is flagged super. It is
            // a child of the hero, not a separate prefab.
            var super = Magic(MagicType.MagicRay, true);
            super.name = "SuperMagic";
            super.transform.SetParent(skillPivot.transform, false);
            B.Set(magic, "skillPivot", skillPivot.transform);
            B.Set(magic, "superItem", super);

            var canvas = B.Obj("HeroCanvas", go.transform);
            B.Add<RectTransform>(canvas);
            B.Add<Canvas>(canvas);
            var progress = B.Add<HeroSkillPowerProgress>("HeroSkillPowerProgress", canvas.transform);
            B.Set(progress, "fillImage", B.Add<Image>("FillImage", progress.transform));
            B.Set(progress, "lightImage", B.Add<Image>("LightImage", progress.transform));
            B.Set(progress, "fullImage", B.Add<Image>("FullImage", progress.transform));
            var button = B.Button("BreathButton", canvas.transform);
            var breath = B.Add<BreathButton>(button.gameObject);
            // The breath button's click goes straight to BreathButton.OnDown, and the controller
            // receives the same BreathButton.
            button.onClick.AddListener(breath.OnDown);
            B.Set(breath, "circleImage", B.Add<Image>("CircleImage", button.transform));
            B.Set(controller, "hero", hero);
            B.Set(controller, "skillPowerProgress", progress);
            B.Set(controller, "breathButton", breath);
            return go;
        }

        /// <summary>A weapon's bullets, one per dragon id, and its three muzzles (centre, left, right).</summary>
        static void Weapon(Weapon weapon, Transform pivot)
        {
            // The bullets are built at the scene root, not under the weapon. The weapon only holds
            // them in its array.
            var bullets = new Bullet[Constant.DRAGON_AMOUNT];
            for (int id = 0; id < bullets.Length; id++) bullets[id] = Bullet(id);
            var pivots = new Transform[3];
            for (int i = 0; i < pivots.Length; i++)
            {
                pivots[i] = B.Obj("BulletPivot" + i, pivot).transform;
                // Example: i = 0 gives x 0, i = 1 gives -0.5 and i = 2 gives 0.5, all at height 1
                // and one unit ahead of the pivot.
                pivots[i].localPosition = new Vector3(i == 0 ? 0f : i == 1 ? -0.5f : 0.5f, 1f, 1f);
            }
            B.Set(weapon, "bullets", bullets);
            B.Set(weapon, "bulletPivots", pivots);
        }

        /// <summary>Dragon ids take the three bullet kinds in turn.</summary>
        static Bullet Bullet(int id)
        {
            var go = B.Obj("Bullet_" + id);
            // Physics raycasts with the default mask skip the Ignore Raycast layer.
            go.layer = LayerMask.NameToLayer("Ignore Raycast");
            // Gravity is off but the body is not kinematic. The sphere is a trigger, so bullets
            // pass through things and only raise trigger events.
            var body = B.Add<Rigidbody>(go);
            body.useGravity = false;
            B.Add<SphereCollider>(go).isTrigger = true;
            B.Add<MeshRenderer>(go);
            // Example: id 4 gives 4 % 3 = 1, a SmallFireball. Ids 0, 3 and 6 give Fireballs, and
            // ids 2 and 5 give ElectronicFireballs.
            switch (id % 3)
            {
                case 0:
                    var fireball = B.Add<Fireball>(go);
                    B.Set(fireball, "projectileParticleOrigin", Particle("Projectile").gameObject);
                    B.Set(fireball, "muzzleParticleOrigin", Particle("Muzzle").gameObject);
                    B.Set(fireball, "impactParticleOrigin", Particle("Impact").gameObject);
                    B.Set(fireball, "sfxClip", Clip("Fireball"));
                    return fireball;
                case 1:
                    var small = B.Add<SmallFireball>(go);
                    B.Set(small, "sfxClip", Clip("SmallFireball"));
                    return small;
                default:
                    var electronic = B.Add<ElectronicFireball>(go);
                    B.Set(electronic, "trails", new System.Collections.Generic.List<GameObject>());
                    // ElectronicFireball is the only kind that gets an empty trail list and an
                    // accuracy value.
                    B.Set(electronic, "accuracy", 100f);
                    B.Set(electronic, "sfxClip", Clip("ElectronicFireball"));
                    return electronic;
            }
        }

        /// <summary>
        /// A dragon is just a Dragon component plus an Animator. Register builds one for each id.
        /// </summary>
        static Dragon Dragon(int id)
        {
            var dragon = B.Add<Dragon>("Dragon_" + id);
            B.Add<Animator>(dragon.gameObject);
            return dragon;
        }
        #endregion

        #region Magic
        /// <summary>
        /// A magic item with its particle and the MagicBullet that hurts the enemies it touches. Breath hurts by particle
        /// collision; the others by a trigger that is on only while the magic plays.
        /// </summary>
        static MagicItem Magic(MagicType type, bool super)
        {
            // The root takes the type's name, so Magics/Laser builds an object named Laser.
            var go = B.Obj(type.ToString());
            // The particle is built at the root and then reparented with zero local offset, so the
            // magic's hit shape starts at the item's origin.
            var particle = Particle("Particle");
            particle.transform.SetParent(go.transform, false);
            // MagicBullet sits on the particle child, not on the item root, so its colliders and
            // collision messages belong to that child.
            var bullet = B.Add<MagicBullet>(particle.gameObject);
            B.Set(bullet, "super", super);
            B.Set(bullet, "type", type);
            B.Set(bullet, "attackAmount", 10);
            MagicItem item;
            switch (type)
            {
                case MagicType.Breath:
                    item = B.Add<Breath>(go);
                    B.Set(bullet, "particleCollison", true);
                    // Set finds ParticleSystem's own playOnAwake property here, because the
                    // particle has no field of that name.
                    B.Set(particle, "playOnAwake", false);
                    // Config.Instance must already exist whenever a Breath is built, including for
                    // the FireDragon pet.
                    Reach(B.Add<BoxCollider>(particle.gameObject), Config.Instance.heroBreathRange);
                    break;
                case MagicType.WaterSpells:
                    item = B.Add<WaterSpell>(go);
                    // A WaterSpell's pivot is its own root transform.
                    B.Set(item, "pivot", go.transform);
                    B.Set(item, "particle", particle);
                    Trigger(particle.gameObject, 8f);
                    break;
                case MagicType.Laser:
                    item = B.Add<Laser>(go);
                    var box = B.Add<BoxCollider>(particle.gameObject);
                    box.isTrigger = true;
                    // The box runs 20 units straight ahead of the particle: centred at z 10 with
                    // depth 20, 2 wide and 2 high.
                    box.center = new Vector3(0f, 0f, 10f);
                    box.size = new Vector3(2f, 2f, 20f);
                    B.Set(item, "collider", box);
                    break;
                case MagicType.MagicRay:
                    item = B.Add<MagicRay>(go);
                    Trigger(particle.gameObject, 10f);
                    break;
                default:
                    item = B.Add<FireMeteors>(go);
                    Trigger(particle.gameObject, 4f);
                    break;
            }
            // Every type except Breath hurts through its trigger while an enemy stays inside it.
            if (type != MagicType.Breath) B.Set(bullet, "triggerStay", true);
            // WaterSpell already received the particle under the name "particle", so only the
            // other items get it as "particleSystem".
            if (type != MagicType.WaterSpells) B.Set(item, "particleSystem", particle);
            // FireMeteors is the only item built without an AudioSource.
            if (type != MagicType.FireMeteors) B.Set(item, "audioSource", B.Add<AudioSource>(go));
            return item;
        }

        /// <summary>
        /// A breath's particle reach: a box `length` long straight ahead, Config.heroBreathWidth wide, 2 high; disabled, so it is
        /// only the particles' shape for OnParticleCollision and raises no trigger events.
        /// </summary>
        static void Reach(BoxCollider box, float length)
        {
            // Example: FireDragon's length 30 gives a centre at z 15 and a size of heroBreathWidth
            // x 2 x 30.
            box.enabled = false;
            box.center = new Vector3(0f, 0f, length * 0.5f);
            box.size = new Vector3(Config.Instance.heroBreathWidth, 2f, length);
        }

        /// <summary>
        /// A trigger sphere of the given radius, centred on the object's origin.
        /// </summary>
        static void Trigger(GameObject go, float radius)
        {
            var sphere = B.Add<SphereCollider>(go);
            sphere.isTrigger = true;
            sphere.radius = radius;
        }
        #endregion

        #region Enemies
        /// <summary>Each enemy type on its class: Dash, Clone and the Boss kinds on theirs, the rest plain monsters; Shield_Monster carries a shield.</summary>
        static Enemy Enemy(EnemyType type, int level)
        {
            // The object name matches the tail of its registered path, for example
            // Shield_Monster_Lv2.
            var go = B.Obj(string.Format("{0}_Lv{1}", type, level));
            go.layer = LayerMask.NameToLayer("Collision");
            B.Add<NavMeshAgent>(go).radius = 0.8f;
            // Enemy bodies are trigger spheres of radius 1 at height 1, slightly larger than the
            // 0.8 agent radius.
            Body(go, 1f, 2f, true);
            B.Add<Animator>(go);
            Enemy enemy;
            switch (type)
            {
                case EnemyType.Dash_Monster:
                    var dash = B.Add<DashMonster>(go);
                    var range = B.Obj("DashRange", go.transform);
                    B.Add<MeshRenderer>(B.Obj("Mesh", range.transform));
                    B.Set(dash, "dashRangeObj", range);
                    B.Set(dash, "dashRange", 10f);
                    B.Set(dash, "dashDuration", 0.5f);
                    B.Set(dash, "dashDelay", 1f);
                    enemy = dash;
                    break;
                case EnemyType.Clone_Monster:
                    var clone = B.Add<CloneMonster>(go);
                    // The child is a whole level 1 Monster built at the scene root. The clone
                    // holds it by reference; it is not in the clone's hierarchy.
                    B.Set(clone, "childMonster", Enemy(EnemyType.Monster, 1));
                    B.Set(clone, "explosionEffect", Particle("Explosion"));
                    B.Set(clone, "shadow", B.Obj("Shadow", go.transform));
                    enemy = clone;
                    break;
                case EnemyType.Boss_Monster:
                case EnemyType.Strong_Boss_Monster:
                    var boss = B.Add<BossMonster>(go);
                    // Boss_Monster spawns plain Monsters and Strong_Boss_Monster spawns
                    // Strong_Monsters, both at level 1 whatever the boss's own level.
                    B.Set(boss, "child", Enemy(type == EnemyType.Boss_Monster ? EnemyType.Monster : EnemyType.Strong_Monster, 1));
                    // The spawn point is a separate root object, so it is not scaled or moved with
                    // the boss.
                    var point = B.Add<SpawnPoint>("SpawnPoint");
                    B.Set(point, "renderer", B.Add<MeshRenderer>(point.gameObject));
                    B.Set(boss, "spawnPoint", point);
                    // The scale doubles the body too, giving a sphere of world radius 2 centred 2
                    // units up.
                    go.transform.localScale = Vector3.one * 2f;
                    enemy = boss;
                    break;
                default:
                    enemy = B.Add<Monster>(go);
                    break;
            }
            // Shield_Monster itself falls to the plain Monster case above. Only the child trigger
            // is added here.
            if (type == EnemyType.Shield_Monster)
            {
                var shield = B.Add<Shield>("Shield", go.transform);
                // A shield trigger of radius 1.8, one unit above the enemy's origin.
                Trigger(shield.gameObject, 1.8f);
                shield.transform.localPosition = Vector3.up;
            }
            B.Set(enemy, "type", type);
            B.Set(enemy, "level", level);
            // Each enemy gets its own DeadEffect root object.
            B.Set(enemy, "deadEffect", DeadEffect());
            return enemy;
        }

        /// <summary>The effect enemies ask the EffectManager for; the manager holds one of the same name.</summary>
        static Effect DeadEffect()
        {
            var effect = B.Add<Effect>("DeadEffect");
            B.Set(effect, "origin", Particle("DeadParticle"));
            B.Set(effect, "duration", 1f);
            B.Set(effect, "sfxClip", Clip("Dead"));
            return effect;
        }

        static GameObject EffectManager()
        {
            var manager = B.Add<EffectManager>("EffectManager");
            // This DeadEffect is a separate instance from the ones the enemies carry. The two
            // match only by object name.
            B.Set(manager, "effects", new[] { DeadEffect() });
            return manager.gameObject;
        }
        #endregion

        #region Pets
        static Pet Pet(PetLabel label, int level)
        {
            var go = B.Obj(string.Format("{0}_Lv_{1}", label, level));
            B.Add<NavMeshAgent>(go).radius = 0.5f;
            // The Animator sits on a Model child, not on the pet's root.
            B.Add<Animator>(B.Obj("Model", go.transform));
            Pet pet;
            switch (label)
            {
                case PetLabel.Wolf:
                    pet = B.Add<Wolf>(go);
                    B.Set(pet, "skillPivot", B.Obj("SkillPivot", go.transform).transform);
                    break;
                case PetLabel.Cat: pet = B.Add<Cat>(go); break;
                case PetLabel.Dragon: pet = B.Add<Project.Model.Pets.Dragon>(go); break;
                case PetLabel.FireDragon:
                    pet = B.Add<FireDragon>(go);
                    // The cast holds because Magic adds Breath for MagicType.Breath.
                    var skill = (Breath)Magic(MagicType.Breath, false);
                    skill.transform.SetParent(go.transform, false);
                    B.Set(pet, "skill", skill);
                    // The true flag finds the box even though Magic already disabled it, and this
                    // second Reach replaces the heroBreathRange length with 30.
                    Reach(skill.GetComponentInChildren<BoxCollider>(true), 30f);  // scaled by Skill_Range / 30 in Init
                    break;
                default: pet = B.Add<Dryad>(go); break;
            }
            var attack = Particle("AttackEffect");
            attack.transform.SetParent(go.transform, false);
            B.Set(pet, "attackEffect", attack);
            // FireDragon's skill is its breath, so it gets no separate skill effect.
            if (label != PetLabel.FireDragon)
            {
                var skillEffect = Particle("SkillEffect");
                skillEffect.transform.SetParent(go.transform, false);
                B.Set(pet, "skillEffect", skillEffect);
            }
            B.Set(pet, "level", level);
            return pet;
        }

        static GameObject CloneDragon()
        {
            var go = B.Obj("CloneDragon");
            B.Add<NavMeshAgent>(go).radius = 0.5f;
            var pivot = B.Obj("DragonPivot", go.transform);
            // The Animator is on DragonPivot, unlike Pet, which puts it on a Model child.
            B.Add<Animator>(pivot);
            var pet = B.Add<CloneDragon>(go);
            var weapon = B.Add<Weapon>(go);
            // The muzzles hang straight under the clone's root, while the hero's hang under
            // DragonPivot.
            Weapon(weapon, go.transform);
            B.Set(pet, "dragonPivot", pivot.transform);
            B.Set(pet, "weapon", weapon);
            return go;
        }
        #endregion

        #region Map
        /// <summary>
        /// A stage: a ground (15 x 15 tiles), walls, a rock, the hero's mark and enemies. Stages 1-3 hold 2-4 plain monsters; 4-9 add
        /// a Dash, Clone, Boss and Shield monster, spikes, a cogwheel on rails; later stages take those in turn, stronger as they go.
        /// </summary>
        static GameObject Stage(int n)
        {
            var go = B.Obj("Stage_" + n);
            var ground = B.Add<Project.MapEditor.Ground>("Ground", go.transform);
            ground.transform.localPosition = new Vector3(0f, -0.5f, 0f);
            B.Set(ground, "size", new Vector2(2f, 4f));
            // The four walls enclose x -8 to 23 and z -8 to 53, around a centre of x 7.5 and z
            // 22.5.
            MapProps(go.transform, "Wall", new Vector3(-8f, 0f, 22.5f), new Vector3(1f, 3f, 60f));
            MapProps(go.transform, "Wall", new Vector3(23f, 0f, 22.5f), new Vector3(1f, 3f, 60f));
            MapProps(go.transform, "Wall", new Vector3(7.5f, 0f, -8f), new Vector3(30f, 3f, 1f));
            MapProps(go.transform, "Wall", new Vector3(7.5f, 0f, 53f), new Vector3(30f, 3f, 1f));
            MapProps(go.transform, "Rock", new Vector3(0f, 0f, 8f), Vector3.one * 2f);
            B.Obj("HeroMark", go.transform).AddComponent<Project.MapEditor.Hero>().transform.localPosition = HeroMark + new Vector3(0f, 0.5f, 0f);

            // Example: stages 1-34 give level 1, 35-68 give 2 and 69-100 give 3. Min keeps any
            // higher n at EnemyLevels.
            int level = Math.Min(EnemyLevels, 1 + (n - 1) / 34);
            // Level 1 uses plain Monsters; levels 2 and 3 use Strong_Monsters.
            var monster = level == 1 ? EnemyType.Monster : EnemyType.Strong_Monster;
            MapEnemy(go.transform, monster, level, -20f);
            MapEnemy(go.transform, monster, level, 20f);
            if (n <= 3)
            {
                // n = 1 adds none, n = 2 adds one at -13, and n = 3 adds two at -13 and 13, for
                // totals of 2, 3 and 4.
                for (int i = 1; i < n; i++) MapEnemy(go.transform, monster, level, i == 1 ? -13f : 13f);
                return go;
            }
            EnemyType[] kinds = { EnemyType.Dash_Monster, EnemyType.Clone_Monster, EnemyType.Boss_Monster, EnemyType.Shield_Monster };
            // The cycle is six stages long: n = 4 gives Dash, 5 Clone, 6 Boss, 7 Shield, 8 two
            // spikes and 9 the cogwheel, then n = 10 starts again with Dash.
            int kind = (n - 4) % (kinds.Length + 2);
            if (kind < kinds.Length)
                MapEnemy(go.transform, kinds[kind], level, 13f);
            else if (kind == kinds.Length)
            {
                MapObstacle(go.transform, ObstacleType.Spike, new Vector3(3f, 0.5f, 6f));
                MapObstacle(go.transform, ObstacleType.Spike, new Vector3(12f, 0.5f, 6f));
            }
            else
            {
                // Eleven rail pieces at x 2 to 12, one per unit, with the cogwheel at x 1.5 just
                // before the first.
                for (int x = 0; x <= 10; x++) MapObstacle(go.transform, ObstacleType.Cogwheel_Rail, new Vector3(2f + x, 0.5f, 10f));
                MapObstacle(go.transform, ObstacleType.Cogwheel, new Vector3(1.5f, 0.5f, 10f));
            }
            return go;
        }

        static void MapProps(Transform stage, string name, Vector3 position, Vector3 scale)
        {
            var props = B.Add<Project.MapEditor.Props>(name, stage);
            props.transform.localPosition = position;
            props.transform.localScale = scale;
        }

        /// <summary>
        /// One enemy on the arc 19.8 from the hero's mark, at that angle off straight ahead: inside the hero's and the enemies'
        /// 20 range, beyond the pets' 15 from the places pets take around the hero.
        /// </summary>
        static void MapEnemy(Transform stage, EnemyType type, int level, float angle)
        {
            var enemy = B.Add<Project.MapEditor.Enemy>("Enemy", stage);
            float rad = angle * Mathf.Deg2Rad;
            // Example: angle 20 gives sin 0.342 and cos 0.940, so the enemy sits at about (14.27,
            // 0, 18.61). Angle -20 mirrors it to x 0.73.
            enemy.transform.localPosition = HeroMark + new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad)) * 19.8f;
            B.Set(enemy, "type", type);
            B.Set(enemy, "level", level);
        }

        static void MapObstacle(Transform stage, ObstacleType type, Vector3 position)
        {
            var obstacle = B.Add<Project.MapEditor.Obstacle>("Obstacle", stage);
            obstacle.transform.localPosition = position;
            B.Set(obstacle, "type", type);
        }

        /// <summary>A ground: its first child is the 15 x 15 floor tile that Ground.SetSize copies.</summary>
        static Project.Model.Ground Ground()
        {
            var ground = B.Add<Project.Model.Ground>("Ground");
            var floor = B.Obj("Floor", ground.transform);
            // The tile is 15 x 15 across and 5 deep, lowered 2 so that its top lies at y 0.5.
            floor.transform.localScale = new Vector3(15f, 5f, 15f);
            floor.transform.localPosition = new Vector3(0f, -2f, 0f);
            B.Add<MeshRenderer>(floor);
            B.Add<BoxCollider>(floor);
            return ground;
        }

        /// <summary>A prop: a box on the Collision layer that blocks sight and bullets; the camera fades it when it hides the hero.</summary>
        static Prop Prop(string name)
        {
            var prop = B.Add<Prop>(name);
            prop.gameObject.layer = LayerMask.NameToLayer("Collision");
            B.Add<MeshRenderer>(prop.gameObject);
            // The collider is 1 x 3 x 1 in local units, so MapProps scales on a stage stretch it
            // into walls and rocks.
            B.Add<BoxCollider>(prop.gameObject).size = new Vector3(1f, 3f, 1f);
            return prop;
        }

        static T Obstacle<T>(string name, float radius) where T : Obstacle
        {
            var obstacle = B.Add<T>(name);
            // A radius of 0 leaves the object with no layer change, no renderer and no collider.
            if (radius > 0f)
            {
                obstacle.gameObject.layer = LayerMask.NameToLayer("Collision");
                B.Add<MeshRenderer>(obstacle.gameObject);
                Trigger(obstacle.gameObject, radius);
            }
            return obstacle;
        }
        #endregion

        #region Popups
        static GameObject Victory()
        {
            var popup = B.Add<VictoryPopup>("VictoryPopup");
            B.Add<RectTransform>(popup.gameObject);
            B.Set(popup, "stageLevelText", B.Text("StageLevelText", popup.transform));
            B.Set(popup, "enemyText", B.Text("EnemyText", popup.transform));
            B.Set(popup, "rewardText", B.Text("RewardText", popup.transform));
            var native = B.Obj("NativeAd", popup.transform);
            // Native is set directly, since it is reachable without reflection.
            popup.Native = B.Add<NativeAd>(native);
            B.Add<nativeControl>(native);
            var widget = B.Add<GANativeAdWidget>(native);
            B.Set(widget, "iconImage", B.Add<RawImage>("IconImage", native.transform));
            B.Set(widget, "mainImage", B.Add<RawImage>("MainImage", native.transform));
            B.Set(widget, "headlineText", B.Text("HeadlineText", native.transform));
            B.Set(widget, "bodyText", B.Text("BodyText", native.transform));
            B.Set(widget, "adChoicesLogoImage", B.Add<RawImage>("AdChoicesLogoImage", native.transform));
            var cta = B.Button("CallToActionButton", native.transform);
            // The call-to-action text is the button's own Text child made by B.Button.
            B.Set(widget, "callToActionText", cta.GetComponentInChildren<Text>());
            B.Set(widget, "callToActionButton", cta);
            B.Set(popup, "gaNativeAdWidget", widget);
            B.Set(popup, "rewardButton", B.Button("RewardButton", popup.transform));
            B.Set(popup, "continueButton", B.Button("ContinueButton", popup.transform));
            return popup.gameObject;
        }

        static GameObject Defeat()
        {
            var popup = B.Add<DefeatPopup>("DefeatPopup");
            B.Add<RectTransform>(popup.gameObject);
            B.Set(popup, "timerFillImage", B.Add<Image>("TimerFillImage", popup.transform));
            // The field continueButton holds the object named ReviveButton, and that is the name a
            // click command must use.
            B.Set(popup, "continueButton", B.Button("ReviveButton", popup.transform));
            B.Set(popup, "retryButton", B.Button("RetryButton", popup.transform));
            return popup.gameObject;
        }
        #endregion

        static GameObject SFXPlayer()
        {
            var player = B.Add<SFXPlayer>("SFXPlayer");
            // The names match the bullet and dead clips, but every Clip call makes a new, separate
            // AudioClip.
            B.Set(player, "audioClips", new[] { Clip("Fireball"), Clip("SmallFireball"), Clip("ElectronicFireball"), Clip("Dead") });
            return player.gameObject;
        }

        /// <summary>A silent quarter-second clip standing for a sound effect.</summary>
        static AudioClip Clip(string name)
        {
            // 11025 samples, mono, at 44100 Hz, not streamed.
            return AudioClip.Create(name, 11025, 1, 44100, false);
        }

        static ParticleSystem Particle(string name)
        {
            return B.Add<ParticleSystem>(name);
        }

        /// <summary>A body the hero's bullets and rays hit: a sphere at chest height on a kinematic rigidbody.</summary>
        static void Body(GameObject go, float radius, float height, bool trigger)
        {
            // Kinematic, so physics never pushes the body. The trigger flag decides whether it
            // blocks or only reports overlaps.
            var body = B.Add<Rigidbody>(go);
            body.isKinematic = true;
            body.useGravity = false;
            var sphere = B.Add<SphereCollider>(go);
            sphere.radius = radius;
            sphere.center = new Vector3(0f, height * 0.5f, 0f);
            sphere.isTrigger = trigger;
        }
    }
}
