/*
 * Draws a wavy line between two inspector-set points so the wave settings can be tuned by hand in
 * the editor. Whenever OnValidate runs, it samples evenly spaced points along the straight segment
 * and takes the sine of each point's phase. It scales that value by the wave length, lowering it
 * step by step per half-wave. It then damps the result by how far the end lies toward mTargetPos
 * and offsets the point sideways along the horizontal normal. SetPositions only stores the
 * endpoints; nothing is redrawn until the next validation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HookLineRenderer_ManualTestMode : MonoBehaviour
{
    #region Variables

    [SerializeField] private Vector3 mTargetPos;

    [SerializeField, Range(0.0f, 1.0f)] private float mDistanceMaxDecay;
    [SerializeField] private Vector3 mInitialPos;
    [SerializeField] private Vector3 mFinalPos;
    [SerializeField, Range(2, 500)] private int mNumberOfSegments;
    [SerializeField, Range(0.0f, 200.0f)] private float _maximumWaveWidth;
    [SerializeField, Range(0.0f, 200.0f)] private float mWaveLength;
    [SerializeField, Range(-0.2f, 0.2f)] private float mWaveDecayRate;

    private LineRenderer mLineRenderer;

    #endregion

    #region MonoBehaviour

    void Start()
    {
        mLineRenderer = GetComponent<LineRenderer>();
    }

    #endregion

    #region Public methods

    public void SetPositions(Vector3 from, Vector3 to)
    {
        mInitialPos = from;
        mFinalPos = to;
    }

    #endregion

    void OnValidate()
    {
        mLineRenderer = GetComponent<LineRenderer>();
        var normalizedDirection = (mFinalPos - mInitialPos).normalized;
        // Rotating the direction by -90 degrees about the y axis gives a perpendicular in the
        // horizontal plane, along which the wave is pushed.
        var normalDirection = Quaternion.Euler(0.0f, -90.0f, 0.0f) * normalizedDirection;
        // Dividing by N-1 puts the first and last samples exactly on the endpoints; the Range
        // attribute keeps N at least 2. Example: length 100 with 5 segments gives spacing 25.
        var spaceBetweenReferencePoints = (mFinalPos - mInitialPos).magnitude / (mNumberOfSegments - 1);
        mLineRenderer.SetVertexCount(mNumberOfSegments);
        for (int i = 0; i < mNumberOfSegments; i++)
        {
            // Adding and later subtracting mInitialPos.x leaves just i * spacing, so the phase
            // depends only on distance along the line, not on its direction.
            var initialReferencePoint = mInitialPos.x + i * spaceBetweenReferencePoints;
            var normalizedX = ConvertXToZeroBasedTwoPiInterval(initialReferencePoint);
            var startPos = mInitialPos + i * spaceBetweenReferencePoints * normalizedDirection;
            var yPosition = GetY(normalizedX);
            yPosition = ApplyWaveDecayOnY(yPosition, normalizedX);
            // Distance damping runs last, after the half-wave decay has set the amplitude.
            yPosition = ApplyDistanceDecay(yPosition);
            startPos += yPosition * normalDirection;
            mLineRenderer.SetPosition(i, startPos);
        }
    }

    /// <summary>
    /// Phase reached at the far endpoint: one pi per half-wave.
    /// </summary>
    private float GetPiBasedIntervalMaxValue()
    {
        return Mathf.PI * GetNumberOfHalfWaves();
    }

    /// <summary>
    /// Maps distance along the line onto 0..pi*halfWaves. Example: length 400 and width 100 give 4
    /// half-waves, so a point 100 along gets phase 100 * 4pi / 400 = pi.
    /// </summary>
    private float ConvertXToZeroBasedTwoPiInterval(float x)
    {
        var xWithoutCharacterOffset = x - mInitialPos.x;        
        return (xWithoutCharacterOffset * GetPiBasedIntervalMaxValue()) / (mFinalPos - mInitialPos).magnitude;
    }

    /// <summary>
    /// Rounds the phase to a half-wave index k and uses amplitude L - min(L, L*rate*k). Example: L
    /// 50, rate 0.1, phase 2pi gives k 2, factor 10, amplitude 40. A negative rate grows the
    /// amplitude instead.
    /// </summary>
    private float ApplyWaveDecayOnY(float y, float normalizedX)
    {
        var periodsPassed = Mathf.RoundToInt(normalizedX / Mathf.PI);
        var waveLengthDecayFactor = Mathf.Min(mWaveLength, mWaveLength * mWaveDecayRate * periodsPassed);
        return y * (mWaveLength - waveLengthDecayFactor);
    }

    /// <summary>
    /// Keeps y * (1 - Lerp(0, maxDecay, t)), where t is the distance to the end over the distance
    /// to the target, clamped by Lerp to 0..1. Example: halfway there with maxDecay 0.8 keeps 60%.
    /// </summary>
    private float ApplyDistanceDecay(float y)
    {
        var diffMagnitude = (mFinalPos - mInitialPos).magnitude;
        var targetMagnitude = (mTargetPos- mInitialPos).magnitude;
        return y - y * Mathf.Lerp(0, mDistanceMaxDecay, diffMagnitude / targetMagnitude);
    }

    /// <summary>
    /// Rounds length over width. Example: 260 / 100 gives 3.
    /// </summary>
    private int GetNumberOfHalfWaves()
    {
        return Mathf.RoundToInt((mFinalPos - mInitialPos).magnitude / _maximumWaveWidth);
    }

    /// <summary>
    /// An odd half-wave count negates the sine, so the first bulge falls on the other side of the
    /// line.
    /// </summary>
    private float GetY(float x)
    {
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
