/*
 * Keeps this object at the horizontal offset from the target that it had at Awake, and pins its
 * height to its own starting y so the target's vertical movement is ignored.
 */
using UnityEngine;

public class FollowXAndZPositions : MonoBehaviour
{
    [SerializeField]
    private GameObject _target;

    private Vector3 mOffset;
    private Transform mTargetTransform;
    private float mInitialYPosition;

    void Awake()
    {
        mInitialYPosition = transform.position.y;
        mTargetTransform = _target.transform;
        mOffset = transform.position - mTargetTransform.position;
        mOffset = new Vector3(mOffset.x, 0, mOffset.z);
    }

    void Update()
    {
        transform.position = new Vector3(mTargetTransform.position.x, mInitialYPosition, mTargetTransform.position.z) + mOffset;
    }
}
