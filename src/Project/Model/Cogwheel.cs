/*
 * Moves a cogwheel obstacle back and forth along the rail pieces on the map. Init finds a rail
 * within one unit, takes the heading toward it and snaps onto it. The battle routine then slides
 * one unit per second from rail to rail, and turns around when no rail lies one unit ahead.
 */
using System.Collections;
using System;
using System.Linq;
using UnityEngine;

namespace Project.Model
{
    public class Cogwheel : Obstacle
    {
        CogwheelRail[] rails;
        Vector3 direction;

        public override void Init()
        {
            rails = FindObjectsOfType<CogwheelRail>();

            // First throws InvalidOperationException when no rail is within one unit, so every
            // cogwheel must be placed next to a rail.
            var cogwheelRail = rails.Where(x => Vector3.Distance(transform.position, x.transform.position) <= 1).First();
            direction = (cogwheelRail.transform.position - transform.position).normalized;
            transform.position = cogwheelRail.transform.position;
        }

        protected override IEnumerator BattleRoutine()
        {
            while (true)
            {
                // Unity's Vector3 == treats positions as equal only when they are almost
                // identical, so rails must sit exactly one step of direction apart.
                var rail = Array.Find(rails, (x) => (x.transform.position == this.transform.position + direction));
                if (rail)
                {
                    var startPosition = this.transform.position;
                    var endPosition = rail.transform.position;
                    float time = 0f;
                    // Time grows by deltaTime each frame, so one step takes about one second; the
                    // assignment after the loop puts the cogwheel exactly on the rail.
                    while (time < 1)
                    {
                        time += Time.deltaTime;
                        this.transform.position = Vector3.Lerp(startPosition, endPosition, time);
                        yield return null;
                    }
                    this.transform.position = endPosition;
                }
                else
                {
                    // Turns the heading around and waits one frame, so the next pass looks for a
                    // rail on the opposite side.
                    direction *= -1;
                    Debug.LogWarning("No Cogwheelrail");
                    yield return null;
                }
            }
        }
    }
}
