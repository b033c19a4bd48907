/*
 * Lazily created singleton for the review prompt. The first read of Instance builds a GameObject
 * that carries the component and keeps it across scene loads, and ShowReviewPopup only raises
 * onComplete.
 */
using StansAssets.Plugins;
using StansAssets.Plugins.Android;
using UnityEngine;
using BayatGames.SaveGamePro;
using System;

namespace SelviTix
{
    public class InAppReview : MonoBehaviour
    {
        private static InAppReview instance;
        public static InAppReview Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed component as null, so a
                // new object is built if the old one was destroyed.
                if (instance == null)
                {
                    instance = new GameObject (typeof (InAppReview).Name).AddComponent<InAppReview> ();
                    DontDestroyOnLoad (instance.gameObject);
                }

                return instance;
            }
        }

        public System.Action onComplete;

        public void ShowReviewPopup ()
        {
            onComplete?.Invoke ();
        }
    }
}
