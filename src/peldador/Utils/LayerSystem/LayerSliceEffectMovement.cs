/*
 * Slides a slice between its resting position and a spot one camera view away along the chosen
 * direction. CustomInit measures the view through the parent layer's camera and computes the
 * start, the end and an optional overshoot point. CustomUpdate then moves along that path in one
 * or two timed phases. When adding, the slice enters from off-screen and can overshoot past its
 * resting place before settling back. When removing, the path is reversed and no overshoot is
 * used.
 */
using peldador.Utils.Extensions;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
    /// <summary>
    /// Efeito de movimento.
    /// 
    /// ### Importante ###
    /// Essa classe não deve ser herdada. Crie novos efeitos 
    /// de slice herdando da classe LayerSliceEffect.
    /// </summary>
    public class LayerSliceEffectMovement : LayerSliceEffect {
        /// <summary>
        /// With 0, CustomUpdate never skips a frame.
        /// </summary>
        private const int SKIP_FRAME_COUNT = 0; //0: no skipping

        public enum MovementTypes {
            ToRight, ToLeft, ToUp, ToDown
        }

        [SerializeField]
        private float _timeToExecute = 0.75f;

        //A variável abaixo serve para determinar a porcentagem do movimento primário que foi feito para determianar a posição do ponto final de 
        //polimento (firula).
        [SerializeField]
        private float _sharePositionModifier = 0.05f;

        /// <summary>
        /// The settle time is this share of _timeToExecute: with the defaults, 0.75 × 0.15 = 0.1125
        /// seconds.
        /// </summary>
        [SerializeField]
        private float _shakeTimeModifier = 0.15f;

        public MovementTypes MovementType;

        public bool Firula;

        private float mShakeTime;


        private bool mOriginalFirulaValue;
        private float mElapsedTime;
        private float mWidth;
        private float mHeight;
        private float mTargetTime;
        private Vector3 mInitialPosition;
        private Vector3 mFinalPosition;
        private Vector3 mFirulaPosition;
        private Vector3 mWidthIncVector;
        private Vector3 mHeightIncVector;
        private int mSkippedFrames;

        private void Awake() {
            // Firula is cleared during playback, so its configured value is kept here and restored
            // by every CustomInit.
            mOriginalFirulaValue = Firula;
        }

        protected override void CustomInit(bool removing) {
            // The parent is expected to be the layer object with the Camera, and one view width or
            // height is the travel distance.
            Camera camera = transform.parent.GetComponent<Camera>();
            Vector3 size = camera.GetOrtographicDrawingSize();
            mWidth = size.x;
            mWidthIncVector = new Vector3(1, 0, 0) * mWidth;
            mHeight = size.y;
            mHeightIncVector = new Vector3(0, 1, 0) * mHeight;
            mShakeTime = _timeToExecute * _shakeTimeModifier;
            Firula = mOriginalFirulaValue;

            mElapsedTime = 0;
            mTargetTime = _timeToExecute;

            mFinalPosition = OriginalPosition;

            switch (MovementType) {
                case MovementTypes.ToLeft:
                    mInitialPosition = OriginalPosition + mWidthIncVector;
                    // Example for ToLeft with OriginalPosition.x 0 and a view 10 wide: the start
                    // is x 10 and the end is 0. With the default 0.05, the overshoot point is x
                    // -0.5, past the end in the direction of travel.
                    var toShare = Mathf.Abs(mFinalPosition.x - mInitialPosition.x) * _sharePositionModifier;
                    mFirulaPosition = new Vector3(mFinalPosition.x - toShare, mFinalPosition.y, mFinalPosition.z);
                    break;
                case MovementTypes.ToRight:
                    mInitialPosition = OriginalPosition - mWidthIncVector;
                    toShare = Mathf.Abs(mFinalPosition.x - mInitialPosition.x) * _sharePositionModifier;
                    mFirulaPosition = new Vector3(mFinalPosition.x + toShare, mFinalPosition.y, mFinalPosition.z);
                    break;
                case MovementTypes.ToUp:
                    mInitialPosition = OriginalPosition - mHeightIncVector;
                    toShare = Mathf.Abs(mFinalPosition.y - mInitialPosition.y) * _sharePositionModifier;
                    mFirulaPosition = new Vector3(mFinalPosition.x, mFinalPosition.y + toShare, mFinalPosition.z);
                    break;
                case MovementTypes.ToDown:
                    mInitialPosition = OriginalPosition + mHeightIncVector;
                    toShare = Mathf.Abs(mFinalPosition.y - mInitialPosition.y) * _sharePositionModifier;
                    mFirulaPosition = new Vector3(mFinalPosition.x, mFinalPosition.y - toShare, mFinalPosition.z);
                    break;
            }

            // Removal swaps the ends so the slice leaves the way it came in, so ToLeft exits to
            // the right, and the overshoot is dropped.
            if (removing) {
                Vector3 aux = mInitialPosition;
                mInitialPosition = mFinalPosition;
                mFinalPosition = aux;
                Firula = false;
            }
            // Placing the slice at its start now keeps an adding slice off-screen during the begin
            // delay.
            SetPosition(0);
        }

        public override void Reset()
        {
            transform.position = OriginalPosition;
        }

        protected override bool CustomUpdate(float deltaTime) {
            mElapsedTime += deltaTime;
            // Phase one ends here. With Firula set, the overshoot point becomes the new start and
            // a shorter phase eases back to the end. Otherwise the slice snaps to the end and
            // reports done. A zero duration ends the phase on the first call with no division.
            if (mElapsedTime >= mTargetTime) {
                if (Firula) {
                    Firula = false;
                    mElapsedTime = 0;
                    mTargetTime = mShakeTime;
                    mInitialPosition = mFirulaPosition;
                    return false;
                }
                else {
                    SetPosition(1);
                    return true;
                }
            }

            float normalizedElapsedTime = mElapsedTime / mTargetTime;

            //Um hack aqui para skipar frames durante a animação, caso você queira ver se a animação está boa
            if (mSkippedFrames < SKIP_FRAME_COUNT) {
                mSkippedFrames++;
                return false;
            }
            else {
                SetPosition(normalizedElapsedTime);
                mSkippedFrames = 0;
            }

            return false;
        }

        void SetPosition(float normalizedElapsedTime) {
            if (Firula) {
                // While Firula is true, the first phase heads for the overshoot point instead of
                // the end.
                transform.position = Vector3.Lerp(mInitialPosition, mFirulaPosition, normalizedElapsedTime);
            }
            else {
                transform.position = Vector3.Lerp(mInitialPosition, mFinalPosition, normalizedElapsedTime);
            }
        }
    }

}
