/*
 * Shows an ad loading or ad display failure message, toggles its own visibility, and forwards a
 * press to a callback set by the caller.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class AdAlertPopup : MonoBehaviour
    {
        [SerializeField]
        private Text messageText;

        public Action onDown;

        public void SetAdIsLoadingMessage()
        {
            messageText.text = "Ad is loading...";
        }

        public void SetAdFailedToDisplay()
        {
            messageText.text = "Ad failed to display";
        }

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }

        /// <summary>
        /// onDown must be assigned first, because invoking an unassigned delegate throws.
        /// </summary>
        public void OnDown()
        {
            onDown();
        }
    }
}
