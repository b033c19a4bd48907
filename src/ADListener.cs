/*
 * Base for components that receive a reward-video result as a string code.
 */
using UnityEngine;

public abstract class ADListener : MonoBehaviour
{
    public abstract void RewardVideo(string code);
}
