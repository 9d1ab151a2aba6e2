/*
 * Polls Unity's touches and the Escape key on each Update and routes them through a
 * priority-ordered stack of IInputReceivable layers. Touches are first turned into Began, Moved or
 * Ended records: Canceled counts as Ended, and moves that keep the same position are dropped. All
 * records are collected before any layer is called. Each event goes to the layers from highest
 * priority down until one consumes it or a layer marked InputShallNotPass is reached.
 * IsInputBlocked mutes every layer registered without listenOnEffects, and registering any layer
 * resets every layer's finger claim.
 */
using System;
using System.Collections.Generic;
using peldador.Utils.Extensions;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
    public class InputManager
    {
        public enum TouchPhases
        {       
            None,
            Began,
            Moved,
            Ended
        }

        /// <summary>
        /// Snapshot of one finger's phase, id and screen position for one frame.
        /// </summary>
        private class GaiaTouch
        {
            private TouchPhases _mTouchPhase;
            private int _mFingerID;
            private Vector3 _mTouchPos;

            public GaiaTouch(TouchPhases touchPhase, int fingerID, Vector3 touchPos)
            {
                _mTouchPhase = touchPhase;
                _mFingerID = fingerID;
                _mTouchPos = touchPos;
            }

            public TouchPhases TouchPhase
            {
                get { return _mTouchPhase; }
            }

            public int FingerID
            {
                get { return _mFingerID; }
            }

            public Vector3 TouchPos
            {
                get { return _mTouchPos; }
            }
        }

        /// <summary>
        /// While true, only layers registered with listenOnEffects can consume input.
        /// </summary>
        public bool IsInputBlocked;
        /// <summary>
        /// Last reported position per active finger, used to drop Moved events with no movement; an
        /// entry is removed on Ended.
        /// </summary>
        Dictionary<int, GaiaTouch> mTouchesByFingerId = new Dictionary<int, GaiaTouch>();
        /// <summary>
        /// Kept sorted by descending priority; index 0 is the topmost layer.
        /// </summary>
        List<ReceivablePriorityPair> mReceivablesList = new List<ReceivablePriorityPair>();

        private class ReceivablePriorityPair
        {
            public IInputReceivable Receivable;
            public int Priority;
            /// <summary>
            /// When set, input stops at this layer whether or not the layer consumed it.
            /// </summary>
            public bool InputShallNotPass;
            private bool _mListenOnEffects;

            public ReceivablePriorityPair(IInputReceivable receivable, int priority, bool inputShallNotPass, bool listenOnEffects)
            {
                Receivable = receivable;
                Priority = priority;
                InputShallNotPass = inputShallNotPass;
                _mListenOnEffects = listenOnEffects;
            }

            public bool ListenOnEffects
            {
                get { return _mListenOnEffects; }
            }
        }

        public void RegisterInputReceivableOnTop(IInputReceivable receivable, bool inputShallNotPass, bool listenOnEffects = false)
        {
            // One above the current top priority, or 0 for an empty list. Example: a top priority
            // of 3 gives 4.
            int nextHighestPriority = mReceivablesList.Count > 0 ? mReceivablesList[0].Priority + 1 : 0;
            RegisterInputReceivable(receivable, inputShallNotPass, nextHighestPriority, listenOnEffects);
        }

        public void RegisterInputReceivable(IInputReceivable receivable, bool inputShallNotPass, int priority, bool listenOnEffects)
        {   
            // Every registered layer drops its claimed finger and pressed button, so a touch in
            // progress doesn't carry on beneath the new layer.
            foreach (var registeredReceivable in mReceivablesList.Select(receivablePriorityPair => receivablePriorityPair.Receivable))
            {
                registeredReceivable.ResetFingerId();
            }

            // Inserts before the first entry whose priority is not greater, so among equal
            // priorities the newcomer goes on top. Example: [5,3,1], inserting 3 gives index 1 and
            // [5,3(new),3,1].
            int index = 0;
            foreach(var receivablePair in mReceivablesList)
            {
                if(priority >= receivablePair.Priority)
                {
                    break;
                }
                index++;
            }
            mReceivablesList.Insert(index, new ReceivablePriorityPair(receivable, priority, inputShallNotPass, listenOnEffects)); 
        }

        public void UnregisterInputReceivable(IInputReceivable receivable)
        {
            // The predicate removes the pair whose Receivable equals the argument and returns true
            // for it, false for the others.
            mReceivablesList.RepeatUntil(receivablePair => { },
            receivablePair =>
            {
                if (receivablePair.Receivable.Equals(receivable))
                {
                    mReceivablesList.Remove(receivablePair);
                    return true;
                }
                return false;
            });
        }

        /*
        this method uses the next pattern in order to avoid modification while enumeration
        check how ProcessTouchPhase method uses
        */
        public void Update(float ellapsed)
        {
            // Events are dispatched only after the loop, so layer callbacks run once every touch
            // this frame has been converted and recorded.
            var touchesToFireEvents = new List<GaiaTouch>();
            Input.touches.ForEach(touch => 
            { 
                TouchPhases touchPhase = TouchPhases.None; 
                if(touch.phase == UnityEngine.TouchPhase.Began) 
                { 
                    touchPhase = TouchPhases.Began; 
                } 
                else if(touch.phase == UnityEngine.TouchPhase.Moved) 
                { 
                    touchPhase = TouchPhases.Moved; 
                } 
                else if(touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled) 
                { 
                    // Canceled is treated as Ended so the owning layer releases its finger claim.
                    touchPhase = TouchPhases.Ended; 
                } 

                // Other phases, such as Stationary, stay None and are skipped.
                if(touchPhase != TouchPhases.None) 
                { 
                    ProcessTouchPhase(touch.fingerId, touch.position, touchPhase, touchesToFireEvents); 
                } 
            });

            // Each event runs its own full priority walk, in the order the touches were collected.
            touchesToFireEvents.ForEach(gaiaTouch => 
            { 
                Func<ReceivablePriorityPair, bool> testMethod = receivablePriorityPair => receivablePriorityPair.Receivable.OnTouch(gaiaTouch.TouchPos, gaiaTouch.TouchPhase, gaiaTouch.FingerID); 
                TestInputOnPairs(testMethod); 
            });

            if(Input.GetKeyDown(KeyCode.Escape))
            {
                Func<ReceivablePriorityPair, bool> testMethod = receivablePriorityPair => receivablePriorityPair.Receivable.OnEscapeKeyDown();
                TestInputOnPairs(testMethod);
            }

            // Generic input is polled every frame, whether or not there were touches.
            Func<ReceivablePriorityPair, bool> testMethodGenericInput = receivablePriorityPair => receivablePriorityPair.Receivable.OnTestGenericInput();
            TestInputOnPairs(testMethodGenericInput);
        }
      
        /// <summary>
        /// Walks from top priority down. A blocking layer gets the call and ends the walk whatever
        /// it returns; otherwise the walk ends at the first layer that returns true. Example: A
        /// non-blocking returns false, B blocking; A and B are called, lower layers never are.
        /// </summary>
        private void TestInputOnPairs(Func<ReceivablePriorityPair, bool> testMethod)
        {
            for(int i = 0; i < mReceivablesList.Count; i++)
            {
                var receivablePriorityPair = mReceivablesList[i];
                if(receivablePriorityPair.InputShallNotPass)
                {
                    TestInputOnPair(receivablePriorityPair, testMethod);
                    break;
                }
                else
                {
                    if(TestInputOnPair(receivablePriorityPair, testMethod))
                    {
                        break;
                    }
                }
            }
        }

        private bool TestInputOnPair(ReceivablePriorityPair receivablePriorityPair, Func<ReceivablePriorityPair, bool> testMethod)
        {
            // While input is blocked, layers without listenOnEffects are not called and count as
            // not consuming, so the walk passes them unless they are blocking.
            return (IsInputBlocked && receivablePriorityPair.ListenOnEffects == false) ? false : testMethod(receivablePriorityPair);
        }

        private void ProcessTouchPhase(int fingerId, Vector3 touchPosition, TouchPhases newTouchPhase, List<GaiaTouch> listOfEventsToFire)
        {
            GaiaTouch gaiaTouch = new GaiaTouch(newTouchPhase, fingerId, touchPosition);

            switch(newTouchPhase)
            {
                case TouchPhases.Began:
                    // idea being that we can't have 'Moved','Ended' without first having 'Began'
                    listOfEventsToFire.Add(gaiaTouch);
                    // Records the start position as the baseline for later Moved comparisons.
                    mTouchesByFingerId[fingerId] = gaiaTouch;
                    break;
                case TouchPhases.Moved:
                    // A Moved for a finger with no recorded position is passed on.
                    bool testForChange = true;

                    if(mTouchesByFingerId.ContainsKey(fingerId))
                    {
                        var lastPos = mTouchesByFingerId[fingerId].TouchPos;
                        // Only x and y are compared. Example: last (100,200) and now (100,200) is
                        // dropped; now (101,200) fires and becomes the new baseline.
                        testForChange = lastPos.x != touchPosition.x || lastPos.y != touchPosition.y;
                    }

                    if(testForChange)
                    {   
                        listOfEventsToFire.Add(gaiaTouch);
                        mTouchesByFingerId[fingerId] = gaiaTouch;
                    }
                    break;
                case TouchPhases.Ended:
                    listOfEventsToFire.Add(gaiaTouch);
                    // The finger's record is dropped, so a reused fingerId starts fresh.
                    mTouchesByFingerId.Remove(fingerId);
                    break;
            }
        }
    }
}
