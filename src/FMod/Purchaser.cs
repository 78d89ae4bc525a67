/*
 * Buys and restores the in-app products listed in productIds through the store's billing service,
 * and reports each outcome through its events. A restore that brings back nothing counts as failed.
 */
using System;
using System.Collections.Generic;
using Billing;
using UnityEngine;

namespace FMod
{
    public class Purchaser : MonoBehaviour
    {
        public static Purchaser Instance { get; private set; }

        public event Action<string> OnPurchaseCompleted;
        public event Action OnPurchaseFailedEvents;
        public event Action OnRestoreFailedEvent;

        [SerializeField]
        private List<string> productIds = new List<string>();

        private bool isStoreReady;

        public void Awake()
        {
            Instance = this;
            Store.Initialize(productIds, OnStoreReady);
        }

        private void OnStoreReady()
        {
            isStoreReady = true;
        }

        public void BuyProduct(string productId)
        {
            if (!isStoreReady)
            {
                RaisePurchaseFailed();
                return;
            }

            Store.Purchase(productId, success =>
            {
                if (success)
                {
                    RaisePurchaseCompleted(productId);
                }
                else
                {
                    RaisePurchaseFailed();
                }
            });
        }

        public void RestorePurchases()
        {
            if (!isStoreReady)
            {
                RaiseRestoreFailed();
                return;
            }

            Store.Restore(OnRestored);
        }

        private void OnRestored(IList<string> restoredProductIds)
        {
            if (restoredProductIds.Count == 0)
            {
                RaiseRestoreFailed();
                return;
            }

            foreach (string productId in restoredProductIds)
            {
                RaisePurchaseCompleted(productId);
            }
        }

        /// <summary>
        /// Throws when the store is not ready or does not list the product.
        /// </summary>
        public string GetProductDisplayPrice(string productId)
        {
            if (!isStoreReady)
            {
                throw new InvalidOperationException("The store is not ready.");
            }

            string price = Store.GetDisplayPrice(productId);
            if (price == null)
            {
                throw new ArgumentException("The store has no product " + productId + ".", "productId");
            }
            return price;
        }

        private void RaisePurchaseCompleted(string productId)
        {
            if (OnPurchaseCompleted != null)
            {
                OnPurchaseCompleted(productId);
            }
        }

        private void RaisePurchaseFailed()
        {
            if (OnPurchaseFailedEvents != null)
            {
                OnPurchaseFailedEvents();
            }
        }

        private void RaiseRestoreFailed()
        {
            if (OnRestoreFailedEvent != null)
            {
                OnRestoreFailedEvent();
            }
        }
    }
}
