/*
 * Purchase facade whose calls report success at once. Init sets Inited and raises onInit, and both
 * Purchase overloads log their argument and then raise onPurchaseComplete, so listeners must be
 * attached before the calls.
 */
using StansAssets.Plugins;
using StansAssets.Plugins.Android;
using UnityEngine;
using BayatGames.SaveGamePro;
using System;

namespace SelviTix
{
    public class IAP
    {
        public bool Inited { get; private set; }
        public System.Action onInit;
        public System.Action onPurchaseComplete;

        public void Init()
        {
            Debug.Log ("IAP.Init");

            Inited = true;
            onInit?.Invoke ();
        }

        public void Purchase (int index)
        {
            Debug.Log ($"IAP.Purchase.index={index}");
            // There is no failure path here, so onPurchaseComplete fires for any index, including
            // negative or unknown ones.
            onPurchaseComplete?.Invoke ();
        }

        public void Purchase (string id)
        {
            Debug.Log ($"IAP.Purchase.id={id}");
            onPurchaseComplete?.Invoke ();
        }
    }
}
