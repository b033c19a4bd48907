/*
 * Binds a Hero to a swappable HeroState and to the skill UI. Move and UseSkill are forwarded to
 * the current state, which StartBattle first sets to MoveState. A hit on the hero reaches
 * OnAttacked, which unhooks itself, switches to DeadState and raises onDead. ResumeBattle later
 * re-hooks it after the resume delay. Each frame, Update ticks the state and mirrors the breath
 * power into the progress bar and the button.
 */
using Project.DataModel;
using Project.Model.Pets;
using Project.UI;
using Project.Util;
using System;
using System.Collections;
using UnityEngine;

namespace Project.Model
{
    public class HeroController : MonoBehaviour
    {
        [SerializeField]
        private Hero hero;
        [SerializeField]
        private HeroSkillPowerProgress skillPowerProgress;
        [SerializeField]
        private BreathButton breathButton;
        private HeroState state;

        public Action onDead;
        public Action onResumeEnd;
        public Hero Hero { get { return hero; } }

        /// <summary>
        /// The old state exits before the new one enters, and each switch creates a fresh state
        /// instance.
        /// </summary>
        public void SetState<T>() where T : HeroState, new()
        {
            if (state != null) state.Exit(this);
            state = new T();
            state.Enter(this);
        }

        public void SpawnCloneDragon()
        {
            hero.SpawnCloneDragon();
        }

        public void StartBattle()
        {
            skillPowerProgress.gameObject.SetActive(true);
            hero.onAttacked = () => OnAttacked();
            hero.StartBattle();
            SetState<HeroStates.MoveState>();
        }

        public void ResumeBattle()
        {
            StartCoroutine(ResumeBattleRoutine());
        }

        public void Victory()
        {
            skillPowerProgress.SetVisible(false);
            SetState<HeroStates.VictoryState>();
        }

        public void Move(Vector3 direction)
        {
            state.Move(this, direction);
        }

        public void UseSkill()
        {
            state.UseSkill(this);
        }

        private void Awake()
        {
            skillPowerProgress.gameObject.SetActive(false);
            breathButton.SetVisible(false);
            // Pressing the breath button goes through the current state, like any other skill
            // request.
            breathButton.onDown = () =>
            {
                UseSkill();
            };
        }

        private void Start()
        {
            Canvas canvas = transform.GetComponentInChildren<Canvas>();
            canvas.worldCamera = Camera.main;
            canvas.planeDistance = 10f;
        }

        private void Update()
        {
            if (state != null) state.Update(this);

            // Magic is only assigned by hero.StartBattle, so the UI sync is skipped before that.
            // The button shows only when power is exactly 1.
            if (hero.GetMagic())
            {
                skillPowerProgress.SetPower(hero.GetMagic().Power);
                breathButton.SetVisible(hero.GetMagic().Power == 1f);
            }
        }

        private IEnumerator ResumeBattleRoutine()
        {
            hero.ResumeBattle();
            SetState<HeroStates.ResumeState>();
            // This waits the resume window plus 0.1 s, which is 3.1 s by default. After a death,
            // hero.onAttacked stays null until then, so hits during the window do not reach
            // OnAttacked.
            yield return new WaitForSeconds(hero.ResumeDuration + 0.1f);
            skillPowerProgress.SetVisible(true);
            hero.onAttacked = () => OnAttacked();
            onResumeEnd.Invoke();
        }

        private void OnAttacked()
        {
            // Unhooking first ensures a single death per hit sequence. onDead and onResumeEnd are
            // invoked directly, so they must be assigned.
            hero.onAttacked = null;
            skillPowerProgress.gameObject.SetActive(false);
            SetState<HeroStates.DeadState>();
            onDead.Invoke();
        }
    }
}
