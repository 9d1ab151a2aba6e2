/*
 * Pushable object that the hook pulls through one scripted stop point. While pulled, its collider
 * is disabled and BeganPulling is raised; the collider returns when pulling ends. Its single
 * intermediate position is the inspector point with the height replaced by a fixed constant. On
 * arriving there, it refuses further attachment and removes its HookHighlighter. Subclasses change
 * the stops and the pull reactions through the virtual members.
 */
using peldador.Cydevex.Effects;
using peldador.Cydevex.PushableObject;
using peldador.Cydevex.Weapons;
using System;
using UnityEngine;

namespace peldador.Cydevex.HookPullable
{
    public class ScriptedBox : AbstractPushableObject, IHookPullable
    {
        #region Constants

        /// <summary>
        /// Replaces whatever y the inspector point has.
        /// </summary>
        public const float DEFAULT_Y_INTERMEDIATE_POINT = 56.0f;

        #endregion

        #region Events

        public event EventHandler<EventArgs> BeganPulling;

        #endregion

        #region Variables

        [SerializeField] private Vector3 _intermediatePosition;

        private Collider mCollider;
        /// <summary>
        /// Starts true and becomes false only on arrival at an intermediate position.
        /// </summary>
        private bool mCanAttach = true;

        #endregion

        #region Properties

        public Vector3 IntermediatePosition
        {
            // Example: an inspector point (10, 5, 20) becomes (10, 56, 20).
            get { return new Vector3(_intermediatePosition.x, DEFAULT_Y_INTERMEDIATE_POINT, _intermediatePosition.z); }
        }

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Subclasses that override Awake must call this so mCollider is set.
        /// </summary>
        protected virtual void Awake()
        {
            mCollider = GetComponent<Collider>();
        }

        #endregion

        /// <summary>
        /// Builds a new one-element array on each read of IntermediatePositions.
        /// </summary>
        protected virtual Vector3[] GetIntermediatePositions()
        {
            return new[] { IntermediatePosition };
        }

        #region IHookPullable

        public bool CanAttach(Hook hook)
        {
            return mCanAttach;
        }

        public Collider GetParticleCollider()
        {
            return mCollider;
        }

        public virtual void OnBeganPulling()
        {
            mCollider.enabled = false;
            if (BeganPulling != null)
            {
                BeganPulling(this, EventArgs.Empty);
            }
        }

        public virtual void OnEndedPulling(float stunDuration)
        {
            mCollider.enabled = true;
        }

        public Transform GetHookPullableTransform()
        {
            return transform;
        }

        public Transform GetHookPullableParent()
        {
            return transform.parent;
        }

        public void SetHookPullableParent(Transform parent)
        {
            transform.parent = parent;
        }

        public void TryStunBecauseCouldNotPull(float stunDuration)
        {
        }

        public Bounds GetCameraBounds()
        {
            return mCollider.bounds.ConvertYToZ(transform.position.z);
        }


        public bool TryGetPullTestCollider(ref Collider collider)
        {
            return false;
        }


        public Vector3[] IntermediatePositions
        {
            get { return GetIntermediatePositions(); }
        }


        /// <summary>
        /// The index is ignored, so arriving at any stop disables attachment.
        /// </summary>
        public virtual void ArrivedOnIntermediatePosition(int index)
        {
            mCanAttach = false;
            Destroy(GetComponent<HookHighlighter>());
        }

        #endregion
    }
}
