/*
 * Base component for a camera-owning layer that receives routed touch input. OnTouch claims one
 * finger on Began, ignores other fingers until that one ends, and hands each phase to a private
 * began, moved or ended handler. Each handler raycasts from the attached Camera through the screen
 * point to find the touched ITouchable button and ScrollingArea. Between calls it keeps the
 * pressed button, a button the finger slid off, and the pressed scroll area. Actions registered
 * per button name and phase fire on Began, and on Ended over the same button. Unity's Start sets
 * HasStarted and then calls the subclass's OnStart.
 */
using System;
using System.Collections.Generic;
using peldador.Utils.Extensions;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
    public abstract class IInputReceivable : MonoBehaviour
    {
        /// <summary>
        /// Sentinel for mCurrentFingerId meaning no finger is claimed; HasFingerPressed compares
        /// against it.
        /// </summary>
        private const int NO_FINGER_ID = -1;
        
        bool _removeAndDestroy = false;
        /// <summary>
        /// mCurrentlyPressedBtn is the button under the claimed finger; mPreviouslyPressedBtn holds
        /// a button the finger slid off during Moved, so it can be pressed again if the finger
        /// returns.
        /// </summary>
        ITouchable mCurrentlyPressedBtn, mPreviouslyPressedBtn, mCurrentlyMouseOveredBtn;
        ScrollingArea mCurrentlyPressedScrollingArea;
        /// <summary>
        /// Keyed by the button GameObject's name, then by phase; one action per name and phase, so
        /// registering again replaces the earlier action.
        /// </summary>
        Dictionary<string, Dictionary<InputManager.TouchPhases, Action<GameObject>>> mButtonActions =
            new Dictionary<string, Dictionary<InputManager.TouchPhases, Action<GameObject>>>();

        /// <summary>
        /// Finger whose touch this layer owns; only Moved and Ended events for this id reach the
        /// handlers.
        /// </summary>
        protected int mCurrentFingerId = NO_FINGER_ID;
        bool _mHasStarted = false;
        
        public virtual bool ShouldRemoveOnClean
        {
            get
            {
                return true;
            }
        }
        
        public bool RemoveAndDestroy
        {
            get
            {
                return _removeAndDestroy;
            }
            set
            {
                _removeAndDestroy = value;
            }
        }

        protected bool HasFingerPressed
        {
            get
            {
                return mCurrentFingerId != NO_FINGER_ID;
            }
        }

        protected void RemoveFingerId()
        {
            this.mCurrentFingerId = NO_FINGER_ID;
        }

        public bool HasStarted
        {
            get { return _mHasStarted; }
        }

        public abstract void OnStart();

        /// <summary>
        /// Returns true when the touch was consumed, and InputManager then stops offering it to
        /// lower layers. A Began while a finger is already claimed falls through to false, so a
        /// second finger passes on; on Ended the claim is cleared before the handler runs.
        /// </summary>
        public virtual bool OnTouch(Vector3 screenPosition, InputManager.TouchPhases touchPhase, int fingerId)
        {
            switch(touchPhase)
            {
                case InputManager.TouchPhases.Began:
                    if(!HasFingerPressed)
                    {
                        this.mCurrentFingerId = fingerId;
                        return OnTouchBegan(screenPosition);
                    }
                    break;
                case InputManager.TouchPhases.Moved:
                    if(fingerId == mCurrentFingerId)
                    {
                        return OnTouchMoved(screenPosition);
                    }
                    break;
                case InputManager.TouchPhases.Ended:
                    if(fingerId == mCurrentFingerId)
                    {
                        RemoveFingerId();
                        return OnTouchEnded(screenPosition);
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Drops the finger claim and releases the pressed button's visuals without firing its
        /// Ended action; InputManager calls this on every registered layer whenever any layer
        /// registers.
        /// </summary>
        public virtual void ResetFingerId()
        {
            RemoveFingerId();
            if(mCurrentlyPressedBtn != null)
            {
                mCurrentlyPressedBtn.OnTouchEnded();
            }
            mCurrentlyPressedBtn = mPreviouslyPressedBtn = null;
        }

        /// <summary>
        /// Does nothing when no action is registered for the name or for the phase.
        /// </summary>
        public void InvokeButtonAction(string name, InputManager.TouchPhases touchPhase, GameObject buttonObject)
        {
            Dictionary<InputManager.TouchPhases, Action<GameObject>> actions;
            Action<GameObject> action;
            if(mButtonActions.TryGetValue(name, out actions) && actions.TryGetValue(touchPhase, out action))
            {
                action.Invoke(buttonObject);
            }
        }

        /// <summary>
        /// Casts a ray from this GameObject's Camera through the screen point and keeps every hit.
        /// buttonObj and scrollObj come from the hit objects carrying an ITouchable or a
        /// ScrollingArea, and the scripts are looked up on them. RaycastAll does not sort its hits
        /// by distance.
        /// </summary>
        private void RaycastAndGetData(Vector3 position, out RaycastHit[] hitInfo, out GameObject buttonObj, out ITouchable buttonScript, out GameObject scrollObj, out ScrollingArea scrollScript)
        {
            hitInfo = Physics.RaycastAll(this.GetComponent<Camera>().ScreenPointToRay(position));
            buttonObj = hitInfo.Select(info => info.collider.gameObject).First(gameObj => gameObj.GetComponent<ITouchable>() != null);
            buttonScript = buttonObj == null ? null : buttonObj.GetComponent<ITouchable>();
            scrollObj = hitInfo.Select(info => info.collider.gameObject).First(gameObj => gameObj.GetComponent<ScrollingArea>() != null);
            scrollScript = scrollObj == null ? null : scrollObj.GetComponent<ScrollingArea>();
        }

        private bool OnTouchBegan(Vector3 screenPosition)
        {
            bool wasButtonPressed = false;
            GameObject buttonObj, scrollObj;
            ITouchable buttonScript;
            ScrollingArea scrollScript;
            RaycastHit[] hits;

            RaycastAndGetData(screenPosition, out hits, out buttonObj, out buttonScript, out scrollObj, out scrollScript);

            // No hits means neither a button nor a scroll area, so the touch is not consumed.
            if(hits.Length > 0)
            {
                if(buttonScript != null)
                {
                    buttonScript.OnTouchBegan();
                    InvokeButtonAction(buttonObj.name, InputManager.TouchPhases.Began, buttonObj);
                    wasButtonPressed = true;
                    mCurrentlyPressedBtn = buttonScript;
                }   

                // One touch can start a button press and a scroll together; the scroll area gets
                // the hit point on its own collider and whether a button is also pressed.
                if(scrollScript != null)
                {
                    // Picks the hit on the scroll area's own collider so its world-space point is
                    // passed on.
                    RaycastHit info = hits.Where(hitInfo => hitInfo.collider.gameObject == scrollObj).First();
                    scrollScript.OnTouchBegan(screenPosition, info.point, mCurrentlyPressedBtn != null);
                    mCurrentlyPressedScrollingArea = scrollScript;
                }
            }

            return wasButtonPressed;
        }

        private bool OnTouchMoved(Vector3 screenPosition)
        {
            GameObject buttonObj, scrollObj;
            ITouchable buttonScript;
            ScrollingArea scrollScript;
            RaycastHit[] hits;

            RaycastAndGetData(screenPosition, out hits, out buttonObj, out buttonScript, out scrollObj, out scrollScript);

            // Sliding off the pressed button ends its visuals and parks it; sliding back onto the
            // parked button begins it again. Example: press A, move to empty space, so A ends and
            // previous = A; move back over A, so A begins and current = A. No button action fires
            // in either step.
            if(mCurrentlyPressedBtn != null && mCurrentlyPressedBtn != buttonScript)
            {
                mCurrentlyPressedBtn.OnTouchEnded();

                mPreviouslyPressedBtn = mCurrentlyPressedBtn;
                mCurrentlyPressedBtn = null;
            }
            else if(mPreviouslyPressedBtn != null && mPreviouslyPressedBtn == buttonScript)
            {
                mPreviouslyPressedBtn.OnTouchBegan();

                mCurrentlyPressedBtn = mPreviouslyPressedBtn;
                mPreviouslyPressedBtn = null;
            }

            if(mCurrentlyPressedScrollingArea != null)
            {
                // When OnTouchMoved returns true the touch becomes a scroll: any current or parked
                // button is ended and both are forgotten, so lifting the finger later fires no
                // button action.
                if(mCurrentlyPressedScrollingArea.OnTouchMoved(screenPosition))
                {
                    if(mCurrentlyPressedBtn != null)
                    {
                        mCurrentlyPressedBtn.OnTouchEnded();
                    }
                    else if(mPreviouslyPressedBtn != null)
                    {
                        mPreviouslyPressedBtn.OnTouchEnded();
                    }

                    mCurrentlyPressedBtn = mPreviouslyPressedBtn = null;
                    
                }
            }
            // Consumed while a button is held or parked, or while a scroll area is active.
            return mCurrentlyPressedBtn != null || mPreviouslyPressedBtn != null || mCurrentlyPressedScrollingArea != null;
        }

        private bool OnTouchEnded(Vector3 screenPosition)
        {
            GameObject buttonObj, scrollObj;
            ITouchable buttonScript;
            ScrollingArea scrollScript;
            RaycastHit[] hits;

            RaycastAndGetData(screenPosition, out hits, out buttonObj, out buttonScript, out scrollObj, out scrollScript);

            // The Ended action fires only when the finger lifts over the same button it is
            // pressing; lifting anywhere else just ends the pressed button's visuals. A parked
            // button gets no second OnTouchEnded here, because it was ended when the finger slid
            // off.
            if(hits.Length > 0)
            {
                if(buttonScript != null && buttonScript == mCurrentlyPressedBtn)
                {
                    buttonScript.OnTouchEnded();
                    InvokeButtonAction(buttonObj.name, InputManager.TouchPhases.Ended, buttonObj);
                }
                else if (mCurrentlyPressedBtn != null)
                {
                    mCurrentlyPressedBtn.OnTouchEnded();
                }
            }
            else if(mCurrentlyPressedBtn != null)
            {
                mCurrentlyPressedBtn.OnTouchEnded();
            }

            // A touch that began on a scroll area always counts as consumed and clears all button
            // state.
            if(mCurrentlyPressedScrollingArea != null)
            {
                mCurrentlyPressedScrollingArea.OnTouchEnded(screenPosition);
                mCurrentlyPressedScrollingArea = null;
                mCurrentlyPressedBtn = null;
                mPreviouslyPressedBtn = null;
                return true;
            }
            // Counts as consumed if a button was still current or parked at lift, even when no
            // action fired.
            bool wasButtonPressed = mCurrentlyPressedBtn != null || mPreviouslyPressedBtn != null;
            mCurrentlyPressedBtn = null;
            mPreviouslyPressedBtn = null;
            return wasButtonPressed;
        }

        /// <summary>
        /// Looks up the named child with the FindChild extension (second argument true) and reports
        /// whether its first Collider is enabled; returns false when it has no Collider.
        /// </summary>
        public bool GetInputStateOnComponent(string buttonName)
        {
            Transform targetToggle = gameObject.transform.FindChild(buttonName, true);
            foreach (Collider collider in targetToggle.GetComponents<Collider>())
            {
                return collider.enabled;
            }
            return false;
        }

        /// <summary>
        /// Sets every Collider on the named child, which decides whether the raycasts above can hit
        /// it.
        /// </summary>
        public void SetInputStateOnComponent(string buttonName, bool shouldEnable)
        {
            Transform targetToggle = gameObject.transform.FindChild(buttonName, true);
            foreach(Collider collider in targetToggle.GetComponents<Collider>())
            {
                collider.enabled = shouldEnable;
            }
        }

        /// <summary>
        /// Both actions are stored under the GameObject name that InvokeButtonAction matches
        /// against, so buttons sharing a name on this layer share actions.
        /// </summary>
        public void RegisterButtonAction(string buttonName, Action<GameObject> actionDown, Action<GameObject> actionUp)
        {
            RegisterPhasedButtonAction(buttonName, actionDown, InputManager.TouchPhases.Began);
            RegisterPhasedButtonAction(buttonName, actionUp, InputManager.TouchPhases.Ended);
        }

        public void UnregisterButtonAction(string buttonName)
        {
            UnregisterPhasedButtonAction(buttonName, InputManager.TouchPhases.Began);
            UnregisterPhasedButtonAction(buttonName, InputManager.TouchPhases.Ended);
        }

        private void RegisterPhasedButtonAction(string buttonName, Action<GameObject> action, InputManager.TouchPhases touchPhase)
        {   
            if(!mButtonActions.ContainsKey(buttonName))
            {
                // The inner map for a name is created on its first registration.
                mButtonActions[buttonName] = new Dictionary<InputManager.TouchPhases, Action<GameObject>>();
            }
            mButtonActions[buttonName][touchPhase] = action;
        }

        private void UnregisterPhasedButtonAction(string buttonName, InputManager.TouchPhases touchPhase)
        {   
            // The name must already be registered, since the outer map is indexed directly; the
            // inner map stays even when emptied.
            mButtonActions[buttonName].Remove(touchPhase);
        }

        public virtual void OnLayerEffectFinished(bool removing)
        {
        }

        public virtual void OnLayerEffectStarted(bool removing)
        {

        }

        public virtual void OnDataPackReceived(object dataPack)
        {

        }

        public virtual void OnBeforeLayerDestroyed()
        {

        }

        /// <summary>
        /// The default true consumes Escape at this layer, so lower layers don't receive it.
        /// </summary>
        public virtual bool OnEscapeKeyDown()
        {
            return true;
        }

        /// <summary>
        /// Polled on every InputManager update; returning true stops lower layers from being
        /// polled.
        /// </summary>
        public virtual bool OnTestGenericInput()
        {
            return false;
        }

        /// <summary>
        /// HasStarted is set before OnStart, so subclasses already see it as true inside OnStart.
        /// </summary>
        private void Start()
        {
            _mHasStarted = true;
            OnStart();
        }

        public virtual float GetOrthographicSizeMultiplier()
        {
            return 1.0f;
        }
    }
}
