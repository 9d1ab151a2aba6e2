/*
 * Drives a damaging ray. Begin starts it at zero length, and Update then lengthens it along Y on
 * every frame that is not paused. End stops the growth and animates the X scale down to zero, then
 * deactivates the object. A pause also pauses or resumes that shrink animation. When something
 * enters the projector's created collider, a main character that owns it is hit for the configured
 * damage. Configure must run before Begin, or both the speed and the damage stay at zero.
 */
using System;
using peldador.Utils;
using peldador.Utils.Animations;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses
{
	/// <summary>
	/// Awake reads this component directly, so it must be present.
	/// </summary>
	[RequireComponent(typeof(PausableBehaviour))]
	public class CydevexDeathRay : MonoBehaviour
	{
		private const float SHOOTING_X_SCALE = 1;

		private PausableBehaviour mPausableBehaviour;
		/// <summary>
		/// Start reads its CreatedCollider, so the projector must have created that collider before
		/// Start runs.
		/// </summary>
		private ColliderProjector mColliderProjector;

		private float mScaleVelocityPerSecond;
		private float mHideAnimationTime;
		private int mDamage;

		private bool mIsRunning;

		/// <summary>
		/// Only End assigns this, so it stays null until the first End, and the pause handler and
		/// OnDestroy skip it until then.
		/// </summary>
		private GameobjectRelativeScaleAnimation mHideAnimation;

		private void Awake()
		{
			mPausableBehaviour = GetComponent<PausableBehaviour>();
			mPausableBehaviour.PauseStateChanged += OnPauseStateChanged;

			mColliderProjector = GetComponent<ColliderProjector>();
		}

		private void OnPauseStateChanged(PausableBehaviour pausableBehaviour)
		{
			if (mHideAnimation != null)
			{
				if (pausableBehaviour.IsPaused)
					CodeAnimationManager.Instance.PauseAnimation(mHideAnimation);
				else
					CodeAnimationManager.Instance.ResumeAnimation(mHideAnimation);
			}
		}

		private void Start()
		{
			mColliderProjector.CreatedCollider.transform.localScale = Vector3.one;

			// The broadcaster is added to the collider's own object, so trigger events on the ray
			// reach this component.
			ColliderBroadcaster colliderBroadcaster = mColliderProjector.CreatedCollider.gameObject.AddComponent<ColliderBroadcaster>();
			colliderBroadcaster.TriggerEnter += OnColliderBroadcasterTriggerEnter;
		}

		private void OnColliderBroadcasterTriggerEnter(Collider collider)
		{
			ColliderContainer colliderContainer = collider.GetComponent<ColliderContainer>();
			if (colliderContainer != null)
			{
				Character character = colliderContainer.Owner;
				// Colliders owned by any other kind of character are ignored.
				if (character is MainCharacter)
					character.OnCharacterHit(transform, mColliderProjector.CreatedCollider, mDamage);
			}
		}

		private void Update()
		{
			if (!mPausableBehaviour.IsPaused)
			{
				if (mIsRunning)
				{
					// Growth adds to the current Y and is scaled by deltaTime. For example, at 2
					// per second and 60 frames per second, Y grows by about 0.033 each frame and
					// reaches 2 after one second.
					float scale = GetScale();
					float scaleVelocityPerFrame = mScaleVelocityPerSecond * Time.deltaTime;
					SetShootingScale(scale + scaleVelocityPerFrame);
				}
			}
		}

		private float GetScale()
		{
			return transform.localScale.y;
		}

		private void SetShootingScale(float yScale)
		{
			// X is forced back to 1, which restores the width after a hide animation has shrunk it
			// to 0.
			transform.localScale = new Vector3(SHOOTING_X_SCALE, yScale, transform.localScale.z);
		}

		private void OnHideAnimationEnded(object sender, AbstractCodeAnimation.AnimationEndedEventArgs e)
		{
			gameObject.SetActive(false);
		}

		private void OnDestroy()
		{
			if (mHideAnimation != null)
				CodeAnimationManager.Instance.StopAndRemoveAnimation(mHideAnimation);
		}

		public void Configure(float scaleVelocityPerSecond, float hideAnimationTime, int damage)
		{
			mScaleVelocityPerSecond = scaleVelocityPerSecond;
			mHideAnimationTime = hideAnimationTime;
			mDamage = damage;
		}

		public void Begin()
		{
			if (mHideAnimation != null)
				CodeAnimationManager.Instance.StopAndRemoveAnimation(mHideAnimation);
			mIsRunning = true;
			// The ray restarts at zero length each time, whatever length it had before.
			SetShootingScale(0);
			gameObject.SetActive(true);
		}

		public void End()
		{
			mIsRunning = false;
			// Y and Z are kept, so only the width collapses.
			Vector3 finalScale = new Vector3(0, transform.localScale.y, transform.localScale.z);
			mHideAnimation = new GameobjectRelativeScaleAnimation(new float[] { mHideAnimationTime }, new ValueType[] { finalScale }, transform.localScale, false);
			mHideAnimation.AnimationEnded += OnHideAnimationEnded;
			CodeAnimationManager.Instance.ActivateAnimation(mHideAnimation, gameObject);
		}
	}
}
