/*
 * Wraps the SelviTix purchase component in a lazily created singleton that survives scene loads.
 * Init wires purchase completion to onNoadsPurchaseComplete and then invokes onInit, so both
 * delegates must be assigned first. The no-ads flag is read and written through NoadsData,
 * separately from the purchase flow.
 */
using SelviTix;
using Project.DataModel;
using System;
using UnityEngine;

namespace Project.Model
{
    public class IAP : MonoBehaviour
    {
        private static IAP instance;

        public Action onInit;
        public Action onNoadsPurchaseComplete;

        SelviTix.IAP iap;

        string noadsId = "dragonhero_noads";


        public static IAP Instance
        {
            get
            {
                // On first access this creates a GameObject, attaches the component, keeps it
                // across scenes and creates the SelviTix.IAP instance that Inited and
                // PurchaseNoads use.
                if(instance == null)
                {
                    instance = new GameObject().AddComponent<IAP>();
                    DontDestroyOnLoad(instance.gameObject);
                    instance.name = typeof(IAP).Name;
                    instance.iap = new SelviTix.IAP();
                }
                return instance;
            }
        }

        public bool Inited
        {
            get
            {
                return iap.Inited;
            }
        }

        public void Init()
        {
            OnInit();
        }

        public bool GetNoadsPurchased()
        {
            return NoadsData.GetNoadsPurchased();
        }
        public void SetNoadsPurchased(bool purchased)
        {
            NoadsData.SetNoadsPurchased(purchased);
        }

        public void PurchaseNoads()
        {
            iap.Purchase(noadsId);
        }


        void OnInit()
        {
            iap.onPurchaseComplete = OnPurchaseComplete;
            onInit();
        }

        void OnPurchaseComplete()
        {
            onNoadsPurchaseComplete();
        }
    }
}
