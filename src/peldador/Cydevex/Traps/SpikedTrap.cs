/*
 * Runs a floor spike trap that pops up and pushes down through its child Animator and hurts
 * characters it touches. Subclasses drive the timing by setting IsSpiked. Raising the spikes hurts
 * every character already inside the box at once, and OnTriggerEnter hurts anyone who enters while
 * they are up. Components are fetched in InternalAwake, which the lifetime base runs during Awake,
 * so they exist before any state change.
 */
using System.Collections;
using System.Collections.Generic;
using peldador.Cydevex.Characters;
using peldador.Cydevex.Snapshots;
using peldador.Utils;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	[RequireComponent(typeof(PausableBehaviour))]
	public abstract class SpikedTrap : TrapWithLifetime
	{
		#region Consts

		/// <summary>
		/// Maps the spike state to the animation to play: true pops the spikes up, false pushes
		/// them down.
		/// </summary>
		private readonly Dictionary<bool, string> ANIM_NAMES = new Dictionary<bool, string>
				{
					{ true, "Pop" },
					{ false, "Push" }
				};

		#endregion

		private BoxCollider mBoxCollider;
		private Animator mSpikeAnimator;
		private bool _mIsSpiked;
		/// <summary>
		/// Set only by OnSleep, so the next IsSpiked write snaps the animator to its initial state
		/// without playing Push or a sound.
		/// </summary>
		private bool mGoingToSleep;
		
		#region Read-only properties

		public override Vector3 AnchorPoint
		{
			get
			{
				// Taken from the collider's world bounds, so it follows the trap's transform.
				return mBoxCollider.bounds.center;
			}
		}
		protected PausableBehaviour PausableBehaviour
		{
			get;
			private set;
		}

		#endregion

		#region Properties

		protected bool IsSpiked
		{
			get
			{
				return _mIsSpiked;
			}
			set
			{
				_mIsSpiked = value;
				
				// While sleeping the flag is consumed here, so only that single write skips the
				// normal animation and sound.
				if (!mGoingToSleep)
				{
					SetSpikesActivation(_mIsSpiked);
				}
				else
				{
					mGoingToSleep = false;
					mSpikeAnimator.Play("GroundSpikeInitialStateAnim");
				}

				// Raising the spikes checks for overlaps now, because a character already standing
				// on the trap raises no new trigger enter.
				if (value)
				{
					TestCollisionAndHurt();
				}
			}
		}

		#endregion

		#region Trap methods

		protected virtual void SetSpikesActivation(bool value)
		{
			// Layer 0 and normalized time 0 restart the clip from its first frame even when the
			// same clip is already playing.
			mSpikeAnimator.Play(ANIM_NAMES[value], 0, 0);

			if (value)
			{
				// The height is dropped from the sound position, matching the flat positions used
				// elsewhere.
				SoundManager.PlaySpikesUp(transform.position.RemoveY());
			}
			else
			{
				SoundManager.PlaySpikesDown(transform.position.RemoveY());
			}
		}

		#endregion

		#region MonobehaviourWithLifetime methods

		protected override Snapshot InternalAwake()
		{
			PausableBehaviour = GetComponent<PausableBehaviour>();
			PausableBehaviour.PauseStateChanged += OnPauseStateChanged;

			mBoxCollider = GetComponent<BoxCollider>();
			mSpikeAnimator = GetComponentInChildren<Animator>();

			// The base builds the snapshot after the components above are cached.
			return base.InternalAwake();
		}

		#endregion

		#region BaseObjectLifetimeController callbacks

		protected override void OnSleep()
		{
			mGoingToSleep = true;
			IsSpiked = false;
		}

		#endregion

		#region Unity methods

		protected virtual void OnTriggerEnter(Collider other)
		{
			// Characters are hurt on entry only while the spikes are up; walking in while they are
			// down does nothing until the next raise.
			if (IsSpiked)
			{
				var colliderContainer = other.GetComponent<ColliderContainer>();
				if (colliderContainer != null)
				{
					HurtCharacterAndPlayParticle(colliderContainer.Owner);
				}
			}
		}

		#endregion

		#region Protected methods

		protected abstract void OnPauseStateChanged(PausableBehaviour pausableBehaviour);

		protected IEnumerable<Character> TestCollisionWithCharacters()
		{
			var bounds = mBoxCollider.bounds;
			// OverlapBox takes half sizes, and bounds.extents already is one, so the query box
			// matches the collider's world bounds.
			var otherColliders = Physics.OverlapBox(bounds.center, bounds.extents);

			foreach (var otherCollider in otherColliders)
			{
				var colliderContainer = otherCollider.GetComponent<ColliderContainer>();
				// Skips colliders whose layer is set to ignore the trap's layer in the physics
				// matrix, so the overlap test follows the same rules as contacts.
				if ((colliderContainer != null) && !Physics.GetIgnoreLayerCollision(gameObject.layer, otherCollider.gameObject.layer))
				{
					// Evaluated lazily: the overlap query runs only when the caller iterates, and
					// it yields one owner for each matching collider.
					yield return colliderContainer.Owner;
				}
			}
		}

		#endregion

		#region Private methods

		private void HurtCharacterAndPlayParticle(Character character)
		{
			HurtCharacter(character, mBoxCollider);
		}

		private void TestCollisionAndHurt()
		{
			TestCollisionWithCharacters().ForEach(HurtCharacterAndPlayParticle);
		}

		#endregion
	}
}
