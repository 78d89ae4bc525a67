/*
 * Serializable list of UnityEvents that Dispatch invokes one after another, in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace FENRADEX.Core.Architecture
{
    [Serializable]
    public class OrderedEventDispatcher
    {
        [SerializeField]
        private List<UnityEvent> listeners = new List<UnityEvent>();

        public void Dispatch()
        {
            for (int i = 0; i < listeners.Count; i++)
            {
                if (listeners[i] != null)
                    listeners[i].Invoke();
            }
        }
    }
}
