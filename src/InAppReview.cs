/*
 * Shows the store review prompt from stage 45 onward, until the flow's completion callback saves a
 * flag that suppresses it for good.
 */
using UnityEngine;

using SelviTix;

public class InAppReview
{

    static string key = "in_app_review";

    public static void ShowReviewPopup(int stageLevel)
    {
        if (PlayerPrefs.GetInt(key) == 1)
        {
            return;
        }

        if (stageLevel >= 45)
        {
            SelviTix.InAppReview.Instance.onComplete = () =>
            {
                PlayerPrefs.SetInt(key, 1);
            };

            SelviTix.InAppReview.Instance.ShowReviewPopup();
        }
    }
}
