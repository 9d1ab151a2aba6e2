/*
 * Relays press state for an object with a collider: on each touch begin or end it notifies every
 * ITouchableEffects on itself and its children, then raises the matching event for subscribers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
    [RequireComponent(typeof(Collider))]
    public class ITouchable : MonoBehaviour
    {
        public delegate void ITouchableHandler(ITouchable touchable);
        public event ITouchableHandler TouchBegan;
        public event ITouchableHandler TouchEnded;

        public void OnTouchBegan()
        {
            // Effects are looked up on every call, so children added later are included.
            var effects = new List<ITouchableEffects>(GetComponentsInChildren<ITouchableEffects>());
            effects.ForEach(effect => effect.OnTouchBegan());

            if(TouchBegan != null)
            {
                TouchBegan(this);
            }
        }

        public void OnTouchEnded()
        {
            var effects = new List<ITouchableEffects>(GetComponentsInChildren<ITouchableEffects>());
            effects.ForEach(effect => effect.OnTouchEnded());

            if(TouchEnded != null)
            {
                TouchEnded(this);
            }
        }
    }
}
