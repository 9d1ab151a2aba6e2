/*
 * Heart pickup that the hook can pull and that the main character collects by touching it. While
 * it is pulled, its collider is off, so no pickup can trigger mid-pull, and HeartPulled is raised.
 * The collider returns when pulling ends. On contact with a collider whose container owner is a
 * MainCharacter, it tells the character, plays a particle and sound, raises HeartCollected and
 * destroys itself. It always accepts the hook, offers no pull-test collider or intermediate stops
 * and ignores stun requests.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.Particles;
using peldador.Cydevex.Weapons;
using peldador.Utils;
using System;
using UnityEngine;

namespace peldador.Cydevex.HookPullable
{
    public class CollectableHeart : MonoBehaviour, IHookPullable
    {
        private Collider mCollider;

        public event EventHandler<EventArgs> HeartCollected;
        public event EventHandler<EventArgs> HeartPulled;

        void Awake()
        {
            mCollider = GetComponent<Collider>();
            // Needs an Animator on itself or a child, or Awake throws.
            GetComponentInChildren<Animator>().Play("Idle");
        }

        public bool CanAttach(Hook hook)
        {
            return true;
        }

        public Collider GetParticleCollider()
        {
            return mCollider;
        }

        public void OnBeganPulling()
        {
            mCollider.enabled = false;
            if (HeartPulled != null)
            {
                HeartPulled(this, EventArgs.Empty);
            }
        }

        public void OnEndedPulling(float stunDuration)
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
            // Based on the collider that is disabled during pulls; Unity reports empty bounds for
            // a disabled collider.
            return mCollider.bounds.ConvertYToZ(transform.position.z);
        }


        public bool TryGetPullTestCollider(ref Collider collider)
        {
            return false;
        }


        public Vector3[] IntermediatePositions
        {
            // Null means the pull goes straight to its destination without stops.
            get { return null; }
        }


        public void ArrivedOnIntermediatePosition(int index)
        {
        }

        #region Trigger events

        void OnTriggerEnter(Collider other)
        {
            var colliderContainer = other.GetComponent<ColliderContainer>();
            // Any other owner, or no ColliderContainer, leaves the heart untouched.
            if (colliderContainer != null && colliderContainer.Owner is MainCharacter)
            {
                (colliderContainer.Owner as MainCharacter).OnHeartCollected();
                PlayHeartParticle();
                SoundManager.PlayHeartCollected();
                if (HeartCollected != null)
                {
                    HeartCollected(this, EventArgs.Empty);
                }
                // Destroyed last, so HeartCollected listeners still receive a live object.
                Destroy(gameObject);
            }
        }

        #endregion

        private void PlayHeartParticle()
        {
            var particle = ParticleRetriever.GetParticle(ParticleAlias.HeartCollected);
            // The particle appears 80 units above the heart and is restarted from its beginning.
            particle.transform.position = transform.position + Vector3.up * 80.0f;
            particle.Restart();
        }
    }
}
