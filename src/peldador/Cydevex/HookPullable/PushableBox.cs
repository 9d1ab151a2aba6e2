/*
 * Box variant that is held at its starting height and kept upright every physics step. When
 * pulled, it goes straight to its target without stops and never becomes unattachable. Pulling
 * also disables a separate tilemap collider object, which is re-enabled when pulling ends.
 */
using peldador.Cydevex.PushableObject;
using UnityEngine;

namespace peldador.Cydevex.HookPullable
{
    public class PushableBox : ScriptedBox
    {
        #region Variables

        [SerializeField] private GameObject _tilemapColliderObj;

        private Rigidbody mRigidBody;
        private Collider mTilemapCollider;
        /// <summary>
        /// Captured in Awake after base.Awake, so the starting y is the height the box is held at.
        /// </summary>
        private float mOriginalRigidBodyYPosition;

        #endregion

        protected override void Awake()
        {
            base.Awake();
            mTilemapCollider = _tilemapColliderObj.GetComponent<Collider>();
            mRigidBody = GetComponent<Rigidbody>();
            mOriginalRigidBodyYPosition = mRigidBody.position.y;
        }

        void FixedUpdate()
        {
            // Clearing velocity and rotation each step stops physics from carrying momentum or
            // tipping the box; x and z keep their current values.
            mRigidBody.velocity = Vector3.zero;
            mRigidBody.rotation = Quaternion.identity;
            mRigidBody.MovePosition(new Vector3(mRigidBody.position.x, mOriginalRigidBodyYPosition, mRigidBody.position.z));
        }

        public override void OnBeganPulling()
        {
            base.OnBeganPulling();
            mTilemapCollider.enabled = false;
        }

        public override void OnEndedPulling(float stunDuration)
        {
            base.OnEndedPulling(stunDuration);
            mTilemapCollider.enabled = true;
        }
        
        /// <summary>
        /// The empty override skips the base behaviour of blocking further attachment and removing
        /// the HookHighlighter.
        /// </summary>
        public override void ArrivedOnIntermediatePosition(int index)
        {
        }

        protected override Vector3[] GetIntermediatePositions()
        {
            return null;
        }
    }
}
