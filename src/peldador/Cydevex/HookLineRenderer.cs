/*
 * Draws the hook's line as a LineRenderer between the points passed to SetPositions, shaped by
 * CurrentMode. While the hook goes out or returns empty, the line is an evenly sampled sine wave.
 * Its amplitude drops per half-wave and is then damped, either by how far the end has moved toward
 * TargetPosition or by a fixed factor. When the hook returns carrying something, the line is a
 * straight two-point segment. The line is rebuilt only inside SetPositions, so CurrentMode and
 * TargetPosition must be set first; Clear removes every vertex.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex
{
    [RequireComponent(typeof(LineRenderer)), DisallowMultipleComponent]
    public class HookLineRenderer : MonoBehaviour
    {
        #region Variables

        private Vector3 mInitialPos;
        private Vector3 mFinalPos;
        private LineRenderer mLineRenderer;

        [SerializeField, Range(0.0f, 1.0f)] private float mDistanceMaxDecay;
        [SerializeField, Range(2, 500)] private int mNumberOfSegments;
        [SerializeField, Range(0.0f, 200.0f)] private float _maximumWaveWidth;
        [SerializeField, Range(0.0f, 200.0f)] private float mWaveLength;
        [SerializeField, Range(-0.2f, 0.2f)] private float mWaveDecayRate;

        #endregion

        /// <summary>
        /// Read on every SetPositions; modes other than the three handled leave the previous
        /// vertices in place.
        /// </summary>
        public HookMode CurrentMode { get; set; }
        /// <summary>
        /// Affects the shape only while the mode is OutboundHook.
        /// </summary>
        public Vector3 TargetPosition { get; set; }

        #region MonoBehaviour

        private void Awake()
        {
            mLineRenderer = GetComponent<LineRenderer>();
        }

        #endregion

        #region Public methods

        public void SetPositions(Vector3 from, Vector3 to)
        {
            mInitialPos = from;
            mFinalPos = to;
            OnPositionsSet();
        }

        public void Clear()
        {
            // With zero vertices nothing is drawn until SetPositions runs again.
            mLineRenderer.SetVertexCount(0);
        }

        #endregion

        private void OnPositionsSet()
        {
            if (CurrentMode == HookMode.OutboundHook || CurrentMode == HookMode.ReturningEmpty)
            {
                var normalizedDirection = (mFinalPos - mInitialPos).normalized;
                var normalDirection = Quaternion.Euler(0.0f, -90.0f, 0.0f) * normalizedDirection;                
                // Spacing over N-1 intervals puts the end samples on the endpoints. Example:
                // length 100 with 5 segments gives 25.
                var spaceBetweenReferencePoints = (mFinalPos - mInitialPos).magnitude / (mNumberOfSegments - 1);
                mLineRenderer.SetVertexCount(mNumberOfSegments);
                for (int i = 0; i < mNumberOfSegments; i++)
                {
                    // Adding and later subtracting mInitialPos.x leaves i * spacing as the
                    // distance used for the phase.
                    var initialReferencePoint = mInitialPos.x + i * spaceBetweenReferencePoints;
                    var normalizedX = ConvertXToZeroBasedTwoPiInterval(initialReferencePoint);
                    var startPos = mInitialPos + i * spaceBetweenReferencePoints * normalizedDirection;
                    var yPosition = GetY(normalizedX);
                    yPosition = ApplyWaveDecayOnY(yPosition, normalizedX);
                    // Outbound damping follows travel toward the target; returning empty uses a
                    // constant damping instead.
                    if (CurrentMode == HookMode.OutboundHook)
                    {
                        yPosition = ApplyDistanceDecay(yPosition);
                    }
                    else if (CurrentMode == HookMode.ReturningEmpty)
                    {
                        yPosition = ApplyFixedDistanceDecay(yPosition);
                    }
                    startPos += yPosition * normalDirection;
                    mLineRenderer.SetPosition(i, startPos);
                }
            }
            else if (CurrentMode == HookMode.ReturningWithSomething)
            {
                // Carrying something replaces the wave with a plain segment between the two
                // points.
                mLineRenderer.SetVertexCount(2);
                mLineRenderer.SetPosition(0, mInitialPos);
                mLineRenderer.SetPosition(1, mFinalPos);
            }
        }

        private float GetPiBasedIntervalMaxValue()
        {
            return Mathf.PI * GetNumberOfHalfWaves();
        }

        /// <summary>
        /// Example: length 400 and width 100 give 4 half-waves, so a point 100 along has phase 100
        /// * 4pi / 400 = pi.
        /// </summary>
        private float ConvertXToZeroBasedTwoPiInterval(float x)
        {
            var xWithoutCharacterOffset = x - mInitialPos.x;
            return (xWithoutCharacterOffset * GetPiBasedIntervalMaxValue()) / (mFinalPos - mInitialPos).magnitude;
        }

        /// <summary>
        /// Amplitude is L - min(L, L*rate*k), with k the rounded half-wave index. Example: L 50,
        /// rate 0.1, k 2 gives 40.
        /// </summary>
        private float ApplyWaveDecayOnY(float y, float normalizedX)
        {
            var periodsPassed = Mathf.RoundToInt(normalizedX / Mathf.PI);
            var waveLengthDecayFactor = Mathf.Min(mWaveLength, mWaveLength * mWaveDecayRate * periodsPassed);
            return y * (mWaveLength - waveLengthDecayFactor);
        }

        /// <summary>
        /// t is the distance to the end over the distance to the target, clamped to 0..1 by Lerp.
        /// Example: halfway with maxDecay 0.8 keeps 60%.
        /// </summary>
        private float ApplyDistanceDecay(float y)
        {
            var diffMagnitude = (mFinalPos - mInitialPos).magnitude;
            var targetMagnitude = (TargetPosition - mInitialPos).magnitude;
            return y - y * Mathf.Lerp(0, mDistanceMaxDecay, diffMagnitude / targetMagnitude);
        }

        private float ApplyFixedDistanceDecay(float y)
        {
            // The local variables don't have any effect, they're only for debug purposes
            var diffMagnitude = (mFinalPos - mInitialPos).magnitude;
            var targetMagnitude = (TargetPosition - mInitialPos).magnitude;
            // Matches ApplyDistanceDecay once the target is reached. Example: maxDecay 0.3 keeps
            // 70%.
            return y - y * mDistanceMaxDecay;
        }

        private int GetNumberOfHalfWaves()
        {
            // Example: length 260 over width 100 rounds to 3.
            return Mathf.RoundToInt((mFinalPos - mInitialPos).magnitude / _maximumWaveWidth);
        }

        private float GetY(float x)
        {
            // An odd count negates the sine, so the first bulge lies on the opposite side.
            if (GetNumberOfHalfWaves() % 2 == 0)
            {
                return Mathf.Sin(x);
            }
            else
            {
                return -Mathf.Sin(x);
            }
        }
    }
}
