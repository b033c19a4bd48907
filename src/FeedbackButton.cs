/*
 * Overrides the JPButton click handler, but OnEnable's self-deactivation keeps it from ever
 * receiving clicks.
 */
using UnityEngine;
using Joypac;

public class FeedbackButton : JPButton
{
    public override void OnClick()
    {
        JoypacUtils.OpenReviewURL();
    }

    private void OnEnable()
    {
        gameObject.SetActive(false);
    }
}
