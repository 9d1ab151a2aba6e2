/*
 * Base timeline for a slice effect, with subclasses supplying CustomInit and CustomUpdate. For an
 * adding layer it waits _timeToBegin, plays until CustomUpdate reports done, then waits
 * _timeToPassToNext before reporting finished. A removal plays straight away with no waits and
 * finishes when CustomUpdate does.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem {
    [RequireComponent(typeof(LayerSlice))]
    public abstract class LayerSliceEffect : MonoBehaviour {
        [SerializeField]
        private float _timeToBegin;

        [SerializeField]
        private float _timeToPassToNext;

        private float mCurrentTime;
        private EffectUpdatePhases mCurrentPhase;
        private bool mRemoving;

        public Vector3 OriginalPosition {
            get { return _mInitialPosition; }
            private set { _mInitialPosition = value; }
        }

        private Vector3 _mInitialPosition;

        public void Init(bool removing) {
            mCurrentTime = 0;
            mRemoving = removing;
            // Init resets the timer and phase so the effect can be replayed. CustomInit runs last
            // so subclasses can set up their start state.
            if (removing) {
                mCurrentPhase = EffectUpdatePhases.Playing;
            }
            else {
                mCurrentPhase = EffectUpdatePhases.WaitingToBegin;
            }
            CustomInit(removing);
        }

        public abstract void Reset();

        public bool UpdateEffect(float deltaTime) {
            if (mRemoving) {
                return CustomUpdate(deltaTime);
            }
            else {
                if (mCurrentPhase == EffectUpdatePhases.Playing) {
                    bool finished = CustomUpdate(deltaTime);
                    if (finished) {
                        mCurrentPhase = EffectUpdatePhases.WaitingToPassToNext;
                        mCurrentTime = 0;
                    }
                    return false;
                } else if (mCurrentPhase == EffectUpdatePhases.WaitingToBegin || mCurrentPhase == EffectUpdatePhases.WaitingToPassToNext) {
                    // Example: a _timeToBegin of 0.2, a 0.5-second effect and a _timeToPassToNext
                    // of 0.1 report finished about 0.8 seconds after Init. That is when the next
                    // insertion-order group in LayerManager may start.
                    mCurrentTime += Time.deltaTime;
                    if (mCurrentTime >= (mCurrentPhase == EffectUpdatePhases.WaitingToBegin ? _timeToBegin : _timeToPassToNext)) {
                        if (mCurrentPhase == EffectUpdatePhases.WaitingToBegin) {
                            // The frame that ends the begin wait only switches phase, and playing
                            // starts on the next call.
                            mCurrentPhase = EffectUpdatePhases.Playing;
                        }
                        else if (mCurrentPhase == EffectUpdatePhases.WaitingToPassToNext) {
                            return true;
                        }
                    }
                    return false;
                }
                else {
                    return true;
                }
            }
        }

        protected abstract void CustomInit(bool removing);

        //Retorna True caso o efeito tenha terminado
        protected abstract bool CustomUpdate(float deltaTime);

        private enum EffectUpdatePhases {
            WaitingToBegin,
            Playing,
            WaitingToPassToNext
        }

        public virtual void OnLayerPositionSet()
        {
            // LayerSlice calls this after LayerManager has placed the layer, so the stored value
            // is the slice's resting world position.
            OriginalPosition = transform.position;
        }
    }
}
