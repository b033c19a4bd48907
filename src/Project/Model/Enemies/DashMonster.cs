/*
 * Runs an enemy that wakes when it detects the hero and chases it. When the hero is in clear line
 * within dashRange, it shows a fading red marker as a warning, charges in a straight line, then
 * rests before chasing again. OnUpdate is the per-frame state switch, and Dash hands off to a
 * coroutine whose end callback restores Chase. Pause and freezing both cancel a running dash by
 * stopping every coroutine on the object and hiding the marker.
 */
namespace Project.Model.Enemies
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class DashMonster : Enemy
    {
        [SerializeField]
        private float dashRange;
        [SerializeField]
        private float dashDuration;
        [SerializeField]
        private float dashDelay;
        [SerializeField]
        private GameObject dashRangeObj;


        public override void Init(bool forceChase)
        {
            // Always starts Idle; forceChase is not consulted here.
            stateType = EnemyState.Idle;

            hero = FindObjectOfType<Hero>();
            SetRangeVisible(false);
        }
        public override void OnUpdate()
        {
            if (stateType == EnemyState.Idle)
            {
                if (Detect())
                {
                    stateType = EnemyState.Chase;
                }
            }
            else if (stateType == EnemyState.Chase)
            {
                MoveTo(hero.transform.position);

                if (DetectForDash(hero))
                {
                    stateType = EnemyState.Dash;
                    // While the state is Dash, OnUpdate does nothing, so only the coroutine moves
                    // the monster until its callback restores Chase.
                    Dash(hero, () => stateType = EnemyState.Chase);
                }
            }
        }
        public override void Pause()
        {
            stateType = EnemyState.Pause;

            StopDash();
            Stand();
        }
        public override void Resume()
        {
            stateType = EnemyState.Idle;

            ResetMoveSpeed();
        }
        public override void ApplyAttack(int point)
        {
            int _healthPoint = RemoveHealthPoint(point);

            ResizeDashRange();

            // Dead is called only when the returned health equals 0.
            if (_healthPoint == 0)
            {
                Dead(true);
            }
        }


        public override void Freeze(float duration)
        {
            if (stateType == EnemyState.Pause || stateType == EnemyState.Freeze)
            {
                return;
            }

            StartCoroutine(FreezeRoutine(duration));
        }
        protected override IEnumerator FreezeRoutine(float duration)
        {
            // This method has no yield, so its body runs at the call, before StartCoroutine;
            // StopAllCoroutines therefore ends a dash without cancelling the freeze routine that
            // is about to start.
            StopDash();
            if (stateType == EnemyState.Dash)
            {
                stateType = EnemyState.Chase;
            }

            return base.FreezeRoutine(duration);
        }

        private void StopDash()
        {
            StopAllCoroutines();
            SetRangeVisible(false);
        }
        private void Dash(Hero hero, Action onEnd)
        {
            StartCoroutine(DashRoutine(hero, onEnd));
        }
        private IEnumerator DashRoutine(Hero hero, Action onEnd)
        {
            transform.LookAt(hero.transform.position);
            ResizeDashRange();
            SetRangeVisible(true);
            Stand();

            float _delayCount = 0f;

            while (_delayCount < dashDelay)
            {
                _delayCount += Time.deltaTime;
                // Fades the marker from alpha 0 to 0.5 over dashDelay, e.g. halfway through the
                // delay the alpha is 0.25.
                SetRangeAlpha(_delayCount / dashDelay);
                yield return null;
            }

            SetRangeVisible(false);


            // start dash
            float _moveSpeed = dashRange / dashDuration;
            // Speed that covers dashRange in dashDuration, e.g. 6 units in 0.5 seconds gives 12.
            SetMoveSpeed(_moveSpeed);

            Vector3 _forwardDirection = transform.forward;
            Vector3 startPosition = transform.position;
            // The end point is fixed from the facing set before the warning delay, so the hero
            // moving during the delay does not steer the charge.
            Vector3 endPosition = startPosition + _forwardDirection * dashRange;
            float _timeCount = 0f;

            while (_timeCount < dashDuration)
            {
                // Clamping to dashDuration makes the final step reach progress 1 and land exactly
                // on endPosition.
                _timeCount = Mathf.Min(_timeCount + Time.deltaTime, dashDuration);

                float _progress = _timeCount / dashDuration;
                Vector3 _position = Vector3.Lerp(startPosition, endPosition, _progress);
                MoveTo(_position);

                yield return null;
            }

            ResetMoveSpeed();


            // Rests for dashDelay after the charge before the callback returns the monster to
            // Chase.
            yield return new WaitForSeconds(dashDelay);

            onEnd();
        }
        private void ResizeDashRange()
        {
            // Divides by the monster's own z scale, e.g. dashRange 6 with a z scale of 2 gives 3.
            dashRangeObj.transform.localScale = new Vector3(1f, 1f, dashRange / transform.localScale.z);
        }
        private bool DetectForDash(Hero hero)
        {
            Vector3 _origin = transform.position;
            // Casts from a fixed height of 1 toward the hero; only a first hit on the hero's own
            // object counts, so anything in between blocks the dash.
            _origin.y = 1f;

            Vector3 _direction = (hero.transform.position - transform.position).normalized;

            if (Physics.Raycast(new Ray(_origin, _direction), out RaycastHit _hitInfo, dashRange) && _hitInfo.collider.gameObject == hero.gameObject)
            {
                return true;
            }

            return false;
        }
        private void SetRangeVisible(bool visible)
        {
            dashRangeObj.SetActive(visible);
        }
        private void SetRangeAlpha(float rate)
        {
            MeshRenderer _meshRenderer = dashRangeObj.GetComponentInChildren<MeshRenderer>();

            Color _color = Color.red;
            _color.a = Mathf.Lerp(0f, 0.5f, rate);

            // Reading material gives this renderer its own material instance, so only this marker
            // changes colour.
            _meshRenderer.material.color = _color;
        }
    }
}
