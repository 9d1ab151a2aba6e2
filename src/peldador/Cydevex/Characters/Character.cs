/*
 * Runs a game character that moves on the x/z plane through its Rigidbody and keeps track of life,
 * stun, poison, knockback and hook interactions. Awake gathers the pause component, rigidbody,
 * both collider containers, knockback receiver and animator, then registers four states that
 * subclasses react to through the abstract trigger and state-change hooks. FixedUpdate either
 * steers toward a move-to provider's destination or moves by Velocity, then clears the rigidbody's
 * own motion and pins y to the height recorded in Awake. Hits go from OnTrapHit or OnCharacterHit
 * into OnHitTook and ReceiveDamage, which end in knockback or death. Stun and timed poison rely on
 * scheduler payloads that are paused along with the PausableBehaviour and stopped on destroy.
 */
using System;
using System.Collections.Generic;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Effects.ShaderEffects;
using peldador.Cydevex.HookPullable;
using peldador.Cydevex.Props;
using peldador.Cydevex.Traps;
using peldador.Cydevex.VelocityProviders;
using peldador.Cydevex.Weapons;
using peldador.Cydevex.Characters;
using peldador.Cydevex.Effects;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Utils;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Characters
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(PausableBehaviour))]
	public abstract class Character : MonoBehaviour, IHookPullable
	{
		/// <summary>
		/// Awake looks up child objects by these names and reads their ColliderContainer, so the
		/// names must match the character's hierarchy.
		/// </summary>
		private const string SCENE_COLLIDER_CONTAINER = "SceneCollider";
		private const string COMBAT_COLLIDER_CONTAINER = "CombatCollider";
		
		/// <summary>
		/// Subtracted from the x and z speed every second in FixedUpdate's free-movement branch; at
		/// 0 the velocity carries over unchanged between steps.
		/// </summary>
		private const float DRAG_PER_SECOND = 0.0f;
		/// <summary>
		/// Animator.speed while poisoned; the speed from before poisoning is kept in
		/// mNormalAnimatorVelocity and restored by OnPoisonStateChanged.
		/// </summary>
		private const float POISONED_ANIMATOR_VELOCITY = 0.5f;
		/// <summary>
		/// Used by LimitToPoisonedVelocity, so a speed of 4 becomes 2 while IsPoisoned is set.
		/// </summary>
		private const float POISONED_VELOCITY_MULTIPLIER = 0.5f;

		public delegate void CharacterHandler(Character character);

		public delegate void CharacterParentChangedHandler(Character character, Transform newParent);

		/// <summary>
		/// Serialized so the facing chosen in the inspector becomes mStartingDirection in Awake and
		/// can be restored by ResetToStartingDirection.
		/// </summary>
		[SerializeField] 
		private Direction _currentDirection;

		private Direction mStartingDirection;
		private Vector3 _mVelocity;
		private bool _mDetectCollisionsMoving = true;
		/// <summary>
		/// Cleared while stunned, dead, pulled or travelling with the hook; it gates
		/// InternalUpdate, InternalFixedUpdate and InternalLateUpdate but not the base move-to or
		/// velocity movement.
		/// </summary>
		private bool _mCanUpdateInternally = true;

		private bool mIsInStun;

		private StateMachineManager _mStateMachine = new StateMachineManager();

		private bool _mIsMovingToPosition;

		private int _mCurrentLife;

		private Animator _mAnimator;
		private ColliderContainer _mSceneColliderContainer;
		private ColliderContainer _mCombatColliderContainer;
		private KnockbackReceiver _mKnockbackReceiver;
		private Rigidbody _mRigidbody;

		private PausableBehaviour _mPausableBehaviour;

		/// <summary>
		/// Kept so pause changes can pause them and a cancel, a new stun or OnDestroy can stop
		/// them.
		/// </summary>
		private SchedulePayload mStunSchedulePayload;
		private SchedulePayload mPoisonEffectSchedulePayload;
		
		private IMoveToProvider mMoveToProvider;
		private IVelocityProvider mVelocityProvider;
		private ICurrentPositionProvider mCurrentPositionProvider;

		private Vector3 mMoveToStartPosition;
		/// <summary>
		/// Time limit from an ITimeStoppableVelocityProvider; null means a move-to ends only when
		/// both axes are reached.
		/// </summary>
		private float? mMoveToTime;
		private float mMoveToCurrentTime;

		/// <summary>
		/// Height taken in Awake; every FixedUpdate moves the rigidbody back to it, so no movement
		/// path changes y.
		/// </summary>
		private float mYPosition;
		/// <summary>
		/// Callbacks from ApplyTemporaryPoisonEffect; TryEndPoisonEffect runs them if asked and
		/// always clears them.
		/// </summary>
		private List<System.Action> mOnPoisonEndActions = new List<System.Action>();

		/// <summary>
		/// Animator speed from before the first poison application, restored when poison ends.
		/// </summary>
		private float mNormalAnimatorVelocity;

		private bool mMoveToPositionEnforceDirection;
		private Action mOnReachAction;

		private SingleChannelTintApplyEffect mSingleChannelTintApplyEffect;

		public event CharacterHandler Death;

		public event CharacterHandler LifeChanged;

		public event CharacterHandler DamageTook;

		public event CharacterParentChangedHandler ParentChanged;

		public event EventHandler<EventArgs> HookAttached;

		/// <summary>
		/// Only a real change stores the value and pushes it to every character piece through
		/// OnDirectionChanged.
		/// </summary>
		public Direction CurrentLookingDirection
		{
			get { return _currentDirection; }
			set
			{
				if (_currentDirection != value)
				{
					_currentDirection = value;
					
					OnDirectionChanged(value);
				}
			}
		}

		public Bounds CameraBounds
		{
			get { return Bounds.ConvertYToZ(transform.position.z); }
		}

		public Vector3 Position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Vector3 Velocity
		{
			get { return _mVelocity; }
			set { _mVelocity = value; }
		}

		public bool IsPoisoned { get; private set; }

		/// <summary>
		/// Reparents, and raises ParentChanged only when the new parent differs from the current
		/// one.
		/// </summary>
		public Transform Parent
		{
			get { return transform.parent; }
			set
			{
				if (transform.parent != value)
				{
					transform.parent = value;
				
					if (ParentChanged != null)
					{
						ParentChanged(this, value);
					}	
				}
			}
		}

		public Bounds Bounds
		{
			get { return SceneColliderContainer.Collider.bounds; }
		}

		public ColliderContainer SceneColliderContainer
		{
			get { return _mSceneColliderContainer; }
		}

		public ColliderContainer CombatColliderContainer
		{
			get { return _mCombatColliderContainer; }
		}

		public KnockbackReceiver KnockbackReceiver
		{
			get { return _mKnockbackReceiver; }
		}

		public bool CanUpdateInternally
		{
			get { return _mCanUpdateInternally; }
			set { _mCanUpdateInternally = value; }
		}

		/// <summary>
		/// Turns the scene and combat colliders on or off together; death, hook pulls and hook
		/// travel switch them off.
		/// </summary>
		public bool DetectCollisions
		{
			get { return _mDetectCollisionsMoving; }
			set
			{
				_mDetectCollisionsMoving = value;
				_mSceneColliderContainer.Collider.enabled = _mCombatColliderContainer.Collider.enabled = value;
			}
		}

		public StateMachineManager StateMachine
		{
			get { return _mStateMachine; }
		}

		public bool IsDead { get; protected set; }

		/// <summary>
		/// Clamps at zero, so 3 life minus 5 damage stores 0; LifeChanged fires only when the
		/// stored value actually changes.
		/// </summary>
		public int CurrentLife
		{
			get { return _mCurrentLife; }
			set
			{
				int lNewLife = Mathf.Max(0, value);
				
				bool lLifeChanged = _mCurrentLife != lNewLife;

				_mCurrentLife = lNewLife;
				
				if (lLifeChanged && LifeChanged != null)
				{
					LifeChanged(this);
				}
			}
		}

		public ShaderEffectCentral ShaderEffectCentral { get; private set; }

		public PausableBehaviour PausableBehaviour
		{
			get { return _mPausableBehaviour; }
		}

		protected bool IsTravellingWithHook { get; set; }

		protected bool IsMovingToPosition
		{
			get { return _mIsMovingToPosition; }
			private set { _mIsMovingToPosition = value; }
		}

		protected Animator Animator
		{
			get { return _mAnimator; }
			// Calls OnAnimatorSet right after assignment so subclasses can configure the animator
			// once Awake finds it.
			private set
			{
				_mAnimator = value; 
				OnAnimatorSet();
			}
		}

		protected Rigidbody Rigidbody
		{
			get { return _mRigidbody; }
		}

		/// <summary>
		/// Idle is set only after the OnStateChanged subscription and the Animator lookup, so a
		/// state-change callback at that point already has an Animator for ResetTriggers.
		/// </summary>
		protected virtual void Awake()
		{
			mStartingDirection = _currentDirection;

			_mPausableBehaviour = GetComponent<PausableBehaviour>();
			_mPausableBehaviour.PauseStateChanged += OnPauseStateChanged;
			_mRigidbody = RigidbodyFabric.Create(gameObject);

			_mKnockbackReceiver = GetComponent<KnockbackReceiver>();

			_mSceneColliderContainer = transform.FindChild(SCENE_COLLIDER_CONTAINER, true).GetComponent<ColliderContainer>();
			_mCombatColliderContainer = transform.FindChild(COMBAT_COLLIDER_CONTAINER, true).GetComponent<ColliderContainer>();

			StateMachine.AddState(CharacterStates.IDLE_STATE);
			StateMachine.AddState(CharacterStates.STUNNED_STATE);
			StateMachine.AddState(CharacterStates.DAMAGED_STATE);
			StateMachine.AddState(CharacterStates.DEAD_STATE);

			StateMachine.OnStateChanged += OnStateChanged;

			Animator = GetComponentInChildren<Animator>();

			gameObject.AddComponent<TreeInteractor>();
			gameObject.AddComponent<BushInteractor>();

			StateMachine.SetState(CharacterStates.IDLE_STATE, false);

			mYPosition = transform.position.y;

			ShaderEffectCentral = gameObject.AddComponent<ShaderEffectCentral>();
		}

		protected virtual void OnAnimatorSet()
		{
		}

		public void ResetToStartingDirection()
		{
			CurrentLookingDirection = mStartingDirection;
		}

		private void OnDirectionChanged(Direction direction)
		{
			// Passing true includes inactive pieces, so hidden parts still face the right way when
			// they are shown.
			BaseCharacterPiece[] lPieces = GetComponentsInChildren<BaseCharacterPiece>(true);
			foreach (BaseCharacterPiece lPiece in lPieces)
			{
				lPiece.CurrentDirection = direction;
			}
		}

		private void OnStateChanged(StateMachineManager stateMachine)
		{
			// Clears the previous state's animator triggers before the subclass reacts, so a
			// leftover trigger can't fire in the new state.
			ResetTriggers();

			InternalOnStateChanged(stateMachine);
		}

		protected void ResetTriggers()
		{
			foreach (string lTrigger in GetAnimationTriggers())
			{
				Animator.ResetTrigger(lTrigger);
			}
		}

		/// <summary>
		/// Keeps the pending stun-end and poison-end timers in step with pause, so they don't run
		/// out while the game is paused.
		/// </summary>
		protected virtual void OnPauseStateChanged(PausableBehaviour pausableBehaviour)
		{
			if (mStunSchedulePayload != null)
			{
				mStunSchedulePayload.Paused = pausableBehaviour.IsPaused;
			}

			if (mPoisonEffectSchedulePayload != null)
			{
				mPoisonEffectSchedulePayload.Paused = pausableBehaviour.IsPaused;
			}
		}

		protected abstract IEnumerable<string> GetAnimationTriggers();
		protected abstract void InternalOnStateChanged(StateMachineManager stateMachine);
		protected virtual void InternalFixedUpdate()
		{
		}

		protected virtual void InternalLateUpdate()
		{
		}
		protected abstract void InternalUpdate();

		/// <summary>
		/// Marks the character dead, stops internal updates and collisions, and drops any stun
		/// before raising Death.
		/// </summary>
		protected virtual void OnDeath()
		{
			IsDead = true;

			CanUpdateInternally = false;
			DetectCollisions = false;

			CancelStun();

			if (Death != null)
			{
				Death(this);
			}
		}

		protected virtual void Start()
		{
			OnDirectionChanged(CurrentLookingDirection);
		}

		/// <summary>
		/// Gates Update, FixedUpdate movement and LateUpdate; CharacterWithLifetime also requires
		/// its lifetime state to be Activated.
		/// </summary>
		protected virtual bool CanMove
		{
			get { return !PausableBehaviour.IsPaused && !IsDead; }
		}

		protected virtual void Update()
		{
			if (CanMove && CanUpdateInternally)
			{
				InternalUpdate();
			}
		}

		private void FixedUpdate()
		{
			if (CanMove)
			{
				if (IsMovingToPosition)
				{
					// The provider is advanced first so DestinationPosition and any position it
					// reports refer to this step.
					mMoveToProvider.Update(Time.fixedDeltaTime);

					bool lMinReachedX, lMinReachedZ;
					lMinReachedX = lMinReachedZ = false;
					
					Vector3 lDestinationPosition = mMoveToProvider.DestinationPosition;
					Vector3 lCurrentPosition = Position;

					float lOffsetX, lOffsetZ;
					lOffsetX = lOffsetZ = 0.0f;

					// Reach is judged on rounded coordinates: x 4.6 and a destination of 5.2 both
					// round to 5, so x counts as reached and snaps to 5.2.
					int lRoundedCurrentX = Mathf.RoundToInt(lCurrentPosition.x);
					int lRoundedCurrentZ = Mathf.RoundToInt(lCurrentPosition.z);
					int lRoundedDestinationX = Mathf.RoundToInt(lDestinationPosition.x);
					int lRoundedDestinationZ = Mathf.RoundToInt(lDestinationPosition.z);

					Vector3 lTargetPosition = lCurrentPosition;
					
					// A velocity provider moves the character at its speed toward the destination,
					// and a position provider gives the position the character should have now.
					// With neither, the offsets stay zero and only the snapping to reached axes
					// moves it.
					if (mVelocityProvider != null)
					{
						SetVelocityFromMoveToPosition();

						lOffsetX = Velocity.x*Time.fixedDeltaTime;
						lOffsetZ = Velocity.z*Time.fixedDeltaTime;
					}
					else if (mCurrentPositionProvider != null)
					{
						lTargetPosition = mCurrentPositionProvider.CurrentPosition;

						lOffsetX = lTargetPosition.x - lCurrentPosition.x;
						lOffsetZ = lTargetPosition.z - lCurrentPosition.z;
					}
					
					// The Max/Min clamp prevents overshoot: from x 10 toward 7 with an offset of
					// -4, Max(6, 7) gives 7.
					if (lRoundedCurrentX > lRoundedDestinationX)
					{
						lTargetPosition.x = Mathf.Max(lCurrentPosition.x + lOffsetX, lDestinationPosition.x);
					}
					else if (lRoundedCurrentX < lRoundedDestinationX)
					{
						lTargetPosition.x = Mathf.Min(lCurrentPosition.x + lOffsetX, lDestinationPosition.x);
					}
					else
					{
						lMinReachedX = true;
						lTargetPosition.x = lDestinationPosition.x;
					}

					if (lRoundedCurrentZ > lRoundedDestinationZ)
					{
						lTargetPosition.z = Mathf.Max(lCurrentPosition.z + lOffsetZ, lDestinationPosition.z);
					}
					else if (lRoundedCurrentZ < lRoundedDestinationZ)
					{
						lTargetPosition.z = Mathf.Min(lCurrentPosition.z + lOffsetZ, lDestinationPosition.z);
					}
					else
					{
						lMinReachedZ = true;

						lTargetPosition.z = lDestinationPosition.z;
					}


					Vector3 lMoveOffset = lTargetPosition - lCurrentPosition;

					Move(lMoveOffset);

					mMoveToCurrentTime += Time.fixedDeltaTime;
					
					// The move ends once both axes are reached or the time limit runs out; Stop
					// runs before onReach, so the callback sees zero horizontal velocity.
					if ((lMinReachedX && lMinReachedZ) || (mMoveToTime.HasValue && mMoveToCurrentTime >= mMoveToTime.Value))
					{
						IsMovingToPosition = false;

						Stop();

						if (mOnReachAction != null)
						{
							mOnReachAction();
						}
					}
					else if (mMoveToPositionEnforceDirection)
					{
						// Velocity could be zero, so the direction is calculated from the position and destination
						Vector3 lMovementOffset = lDestinationPosition - lCurrentPosition;
						CurrentLookingDirection = lMovementOffset.GetDirectionFromOffset();
					}
				}
				else
				{
					// Free movement applies Velocity for this step, then drags each horizontal
					// axis toward zero without crossing it.
					Move(Velocity*Time.fixedDeltaTime);
					Vector3 newVelocity = Velocity;

					if (!VectorExtensions.IsEmpty(Velocity))
					{
						float lDragToApply = DRAG_PER_SECOND*Time.fixedDeltaTime;

						float x = newVelocity.x;
						float z = newVelocity.z;

						if (x > 0f)
						{
							x = Mathf.Max(x - lDragToApply, 0f);
						}
						else if (x < 0f)
						{
							x = Math.Min(x + lDragToApply, 0f);
						}

						if (z > 0f)
						{
							z = Mathf.Max(z - lDragToApply, 0f);
						}
						else if (z < 0f)
						{
							z = Math.Min(z + lDragToApply, 0f);
						}

						newVelocity = new Vector3(x, newVelocity.y, z);
					}

					Velocity = newVelocity;
				}

				if (CanUpdateInternally)
				{
					InternalFixedUpdate();
				}
			}

			// This runs even when the character can't move, so physics can never push, spin or
			// lift it; only the code above moves it.
			Rigidbody.velocity = Vector3.zero;
			Rigidbody.rotation = Quaternion.identity;

			Rigidbody.MovePosition(new Vector3(Rigidbody.position.x, mYPosition, Rigidbody.position.z));
		}

		private void LateUpdate()
		{
			if (CanMove && CanUpdateInternally)
			{
				InternalLateUpdate();
			}
		}

		private void CancelStunSchedule()
		{
			if (mStunSchedulePayload != null)
			{
				mStunSchedulePayload.Stop();
			}
		}

		private void RemoveStun()
		{
			if (mIsInStun)
			{
				mIsInStun = false;

				CanUpdateInternally = true;
			}
		}

		/// <summary>
		/// Returns false only if the character is already dead. A surviving character enters
		/// Damaged, is knocked back, and then goes back to Idle and runs the caller's callback;
		/// otherwise it enters Dead and OnDeath runs.
		/// </summary>
		private bool OnHitTook(Vector3 normalizedDirection, int damage,
			float? distanceOverride, bool applyStun, Action<Character> afterKnockbackAction)
		{
			if (IsDead)
			{
				return false;
			}

			CancelMoveToPosition();

			if (ReceiveDamage(damage, true))
			{
				StateMachine.SetState(CharacterStates.DAMAGED_STATE, true);

				ReceiveKnockback(normalizedDirection, distanceOverride, applyStun, () =>
				{
					StateMachine.SetState(CharacterStates.IDLE_STATE, false);

					if (afterKnockbackAction != null)
					{
						afterKnockbackAction(this);
					}
				});
			}
			else
			{
				StateMachine.SetState(CharacterStates.DEAD_STATE, false);
				OnDeath ();
			}

			return true;
		}

		/// <summary>
		/// Undoes what HookTravel switched off and returns the character to Idle.
		/// </summary>
		private void FinishHookTravel()
		{
			DetectCollisions = true;
			CanUpdateInternally = true;

			IsTravellingWithHook = false;

			StateMachine.SetState(peldador.Cydevex.Characters.CharacterStates.IDLE_STATE, false);
		}

		protected void StopPoisonEndSchedule()
		{
			if (mPoisonEffectSchedulePayload != null)
			{
				mPoisonEffectSchedulePayload.Stop();
			}
		}

		/// <summary>
		/// Replaces the stored payload; ApplyTemporaryPoisonEffect stops the previous one first so
		/// only the newest end timer is left.
		/// </summary>
		protected void SchedulePoisonEffectEnd(float duration)
		{
			mPoisonEffectSchedulePayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () =>
			{
				TryEndPoisonEffect(true);
			}, 1, duration);
		}

		/// <summary>
		/// Without a KnockbackReceiver the end callback runs at once, so a damaged character still
		/// gets back to Idle.
		/// </summary>
		protected void ReceiveKnockback(Vector3 normalizedDirection, float? distanceOverride, bool applyStun, Action onKnockbackEnd = null)
		{
			if (KnockbackReceiver != null)
			{
				KnockbackReceiver.MakeKnockback(normalizedDirection, distanceOverride, applyStun,
					AreaManager.Instance.CurrentArea, onKnockbackEnd);
			}
			else if (onKnockbackEnd != null)
			{
				onKnockbackEnd();
			}
		}

		protected float LimitToPoisonedVelocity(float velocity)
		{
			if (IsPoisoned)
			{
				return velocity*POISONED_VELOCITY_MULTIPLIER;
			}

			return velocity;
		}

		/// <summary>
		/// The white tint stays queued until the callback handed to SlowDownManager.Apply dequeues
		/// it.
		/// </summary>
		protected void ApplyHitEffect()
		{
			HitTintApplyEffect lEffect = new HitTintApplyEffect(Color.white);

			ShaderEffectCentral.Enqueue(lEffect);

			SlowDownManager.Apply(() =>
			{
				ShaderEffectCentral.Dequeue<HitTintApplyEffect>();
			});
		}

		/// <summary>
		/// A MainCharacter keeps its life while IsPlayerInvulnerable is set, but still gets the hit
		/// effect and DamageTook. Returns false once life is at or below zero, e.g. 3 life and 3
		/// damage.
		/// </summary>
		protected bool ReceiveDamage(int damage, bool applyHitEffect)
		{
			if (!(this is MainCharacter) || !GameConfigurations.Instance.IsPlayerInvulnerable)
			{
				CurrentLife -= damage;
			}

			if (applyHitEffect)
			{
				ApplyHitEffect();
			}

			if (DamageTook != null)
			{
				DamageTook(this);
			}
			
			if (CurrentLife <= 0)
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Virtual so CharacterWithLifetime can clamp the position to its area before the move.
		/// </summary>
		protected virtual void MoveRigidbodyPosition(Vector3 newPosition)
		{
			Rigidbody.MovePosition(newPosition);
		}

		/// <summary>
		/// Does nothing unless poisoned. Passing false ends the poison without running the end
		/// actions, as the snapshot restore does; the actions are cleared either way.
		/// </summary>
		protected void TryEndPoisonEffect(bool invokeEndActions)
		{
			if (IsPoisoned)
			{
				IsPoisoned = false;
				OnPoisonStateChanged();

				if (invokeEndActions)
				{
					mOnPoisonEndActions.ForEach(poisonEndAction =>
					{
						poisonEndAction();
					});
				}

				mOnPoisonEndActions.Clear();

				ShaderEffectCentral.Dequeue<SingleChannelTintApplyEffect>();
			}
		}

		protected virtual void OnPoisonStateChanged()
		{
			Animator.speed = IsPoisoned ? POISONED_ANIMATOR_VELOCITY : mNormalAnimatorVelocity;
		}

		protected virtual void OnDestroy()
		{
			CancelStunSchedule();
			StopPoisonEndSchedule();
		}
		
		/// <summary>
		/// Switches off internal updates and colliders for the trip. The reach action restores
		/// them, runs the caller's callback, then increments the saved travel count only while it
		/// is below the threshold, reporting the second achievement when it reaches the threshold.
		/// </summary>
		public void HookTravel(IMoveToProvider moveToProvider, Action onTraveled)
		{
			CanUpdateInternally = false;
			DetectCollisions = false;

			IsTravellingWithHook = true;

			Action lOnReachAction = () =>
			{
				FinishHookTravel();

				if (onTraveled != null)
				{
					onTraveled();
				}

				SocialNetwork.ReportAchievement(Achievements.Achievement14);
				int lNumberOfHatchTravels = SaveManager.GetNumberOfHatchTravels();
				if (lNumberOfHatchTravels < Constants.ACHIEVEMENT_HATCH_TRAVEL_QUANTITY)
				{
					lNumberOfHatchTravels++;
					SaveManager.SetNumberOfHatchTravels(lNumberOfHatchTravels);

					if (lNumberOfHatchTravels >= Constants.ACHIEVEMENT_HATCH_TRAVEL_QUANTITY)
					{
						SocialNetwork.ReportAchievement(Achievements.Achievement15);
					}
				}
			};

			MoveToPosition(moveToProvider, lOnReachAction, false);
		}

		public void CancelHookTravel()
		{
			if (IsTravellingWithHook)
			{
				FinishHookTravel();
			}
		}

		/// <summary>
		/// Goes through MoveRigidbodyPosition so overrides such as area clamping apply; an empty
		/// offset does nothing.
		/// </summary>
		public void Move(Vector3 offset)
		{
			if (!offset.IsEmpty())
			{
				MoveRigidbodyPosition(Position + offset);
			}
		}

		public void MoveAutoDirection(Vector3 offset)
		{
			Move(offset);

			CurrentLookingDirection = offset.GetDirectionFromOffset();
		}

		/// <summary>
		/// Direction runs from the current position to the destination ignoring y, and the speed
		/// comes from the velocity provider.
		/// </summary>
		private void SetVelocityFromMoveToPosition()
		{
			Vector3 currentPosition = Position;
			
			Vector3 movementOffset = mMoveToProvider.DestinationPosition - currentPosition;
			Vector3 movementDirection = movementOffset.NormalizedIgnoringY();

			SetAbsoluteVelocity(mVelocityProvider.AbsoluteVelocity, movementDirection);
		}

		/// <summary>
		/// An IVelocityProvider takes precedence over an ICurrentPositionProvider, and the time
		/// limit is read separately. Velocity is set right away so the first FixedUpdate step
		/// already uses it.
		/// </summary>
		public void MoveToPosition(IMoveToProvider moveToProvider, Action onReach, bool enforceDirection)
		{
			IsMovingToPosition = true;
			mMoveToPositionEnforceDirection = enforceDirection;
			mMoveToProvider = moveToProvider;
			mOnReachAction = onReach;

			mVelocityProvider = null;
			mCurrentPositionProvider = null;

			mMoveToStartPosition = Position;

			if (moveToProvider is IVelocityProvider)
			{
				mVelocityProvider = (IVelocityProvider)moveToProvider;
			}
			else if (moveToProvider is ICurrentPositionProvider)
			{
				mCurrentPositionProvider = (ICurrentPositionProvider)moveToProvider;
			}

			if (moveToProvider is ITimeStoppableVelocityProvider)
			{
				ITimeStoppableVelocityProvider timeStoppableMoveToProvider =
					(ITimeStoppableVelocityProvider) moveToProvider;
				mMoveToTime = timeStoppableMoveToProvider.Time;
			}
			else
			{
				mMoveToTime = null;
			}

			mMoveToCurrentTime = 0;

			if (mVelocityProvider != null)
			{
				SetVelocityFromMoveToPosition();
			}
		}

		/// <summary>
		/// Clears onReach so a cancelled move never calls it.
		/// </summary>
		public void CancelMoveToPosition()
		{
			if (IsMovingToPosition)
			{
				IsMovingToPosition = false;
				mOnReachAction = null;

				Stop();
			}
		}

		/// <summary>
		/// Stops any running stun schedule first, so only the newest onEndStun runs.
		/// </summary>
		public void Stun(float time, Action<Character> onEndStun)
		{
			CancelStunSchedule();
			
			mIsInStun = true;
			CanUpdateInternally = false;

			mStunSchedulePayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () =>
			{
				RemoveStun();
				
				if (onEndStun != null)
				{
					onEndStun(this);
				}
			}, 1, time);
		}

		public void CancelStun()
		{
			CancelStunSchedule();
			RemoveStun();
		}

		/// <summary>
		/// Zeroes only the horizontal velocity and keeps y.
		/// </summary>
		public void Stop()
		{
			Velocity = new Vector3(0, Velocity.y, 0);
		}

		/// <summary>
		/// The direction is scaled by its GetDistortionScale factor and by the speed, and the
		/// current y velocity is kept.
		/// </summary>
		public void SetAbsoluteVelocity(float velocity, Vector3 normalizedDirection)
		{
			Vector3 newVelocity = normalizedDirection*normalizedDirection.GetDistortionScale()*velocity;
			Velocity = new Vector3(newVelocity.x, Velocity.y, newVelocity.z);
		}

		public virtual bool OnTrapHit(Trap trap, Collider referenceCollider)
		{
			// Knockback points away from the trap's anchor, flattened to the x/z plane.
			Vector3 lDirection = Position - trap.AnchorPoint;
			Vector3 lNormalizedDirection = lDirection.NormalizedIgnoringY ();

			return OnHitTook(lNormalizedDirection, trap.Damage, null, true, null);
		}

		public virtual bool OnCharacterHit(Transform referenceTransform, Collider referenceCollider,
			int damage, float? knockbackDistanceOverride = null, bool applyStun = true, Action<Character> afterKnockbackAction = null)
		{
			Vector3 lDirection = Position - referenceTransform.position;
			Vector3 lNormalizedDirection = lDirection.NormalizedIgnoringY ();

			return OnHitTook(lNormalizedDirection, damage, knockbackDistanceOverride, applyStun, afterKnockbackAction);
		}

		/// <summary>
		/// Always returns true, so CanAttach accepts every hook. Hook pulls are counted toward
		/// achievements, and the count stops at the threshold.
		/// </summary>
		public virtual bool OnHookAttach(Hook hook)
		{
			CancelMoveToPosition();

			if (HookAttached != null)
			{
				HookAttached(this, EventArgs.Empty);
			}

			SocialNetwork.ReportAchievement(Achievements.Achievement12);

			int lNumberOfHookPulls = SaveManager.GetNumberOfHookPulls();
			if (lNumberOfHookPulls < Constants.ACHIEVEMENT_HOOK_PULL_QUANTITY)
			{
				lNumberOfHookPulls++;
				SaveManager.SetNumberOfHookPulls(lNumberOfHookPulls);

				if (lNumberOfHookPulls >= Constants.ACHIEVEMENT_HOOK_PULL_QUANTITY)
				{
					SocialNetwork.ReportAchievement(Achievements.Achievement13);
				}
			}

			return true;
		}

		/// <summary>
		/// Saves the animator speed only on the first application, so a repeat call doesn't store
		/// the slowed speed as normal.
		/// </summary>
		public void ApplyPoisonEffect(SingleChannelForceComponent singleChannelForceComponent)
		{
			if (!IsPoisoned)
			{
				mNormalAnimatorVelocity = Animator.speed;
			}

			IsPoisoned = true;

			OnPoisonStateChanged();

			mSingleChannelTintApplyEffect = new SingleChannelTintApplyEffect(singleChannelForceComponent);

			ShaderEffectCentral.Enqueue(mSingleChannelTintApplyEffect);
		}

		public void RemovePoisonEffect()
		{
			StopPoisonEndSchedule();

			TryEndPoisonEffect(true);
		}
		
		/// <summary>
		/// An existing end timer is replaced by one with the new duration, while end actions from
		/// earlier calls are kept and run together.
		/// </summary>
		public void ApplyTemporaryPoisonEffect(float duration, SingleChannelForceComponent singleChannelForceComponent, Action onEndEffect)
		{
			ApplyPoisonEffect(singleChannelForceComponent);

			StopPoisonEndSchedule();

			if(onEndEffect != null)
			{
				mOnPoisonEndActions.Add(onEndEffect);
			}

			SchedulePoisonEffectEnd(duration);
		}

		public bool CanAttach(Hook hook)
		{
			return OnHookAttach(hook);
		}

		public Collider GetParticleCollider()
		{
			return SceneColliderContainer.Collider;
		}

		#region Hook Pullable Section

		/// <summary>
		/// While pulled, any stun is cleared, updates and colliders are off, and the character
		/// stays Stunned until OnEndedPulling.
		/// </summary>
		public void OnBeganPulling()
		{
			CancelStun();

			CanUpdateInternally = false;
			DetectCollisions = false;

			StateMachine.SetState(CharacterStates.STUNNED_STATE, false);
		}

		/// <summary>
		/// Colliders return at once, while internal updates resume only when this stun ends.
		/// </summary>
		public void OnEndedPulling(float stunDuration)
		{
			DetectCollisions = true;

			Stun(stunDuration, character =>
			{
				character.StateMachine.SetState(CharacterStates.IDLE_STATE, false);
			});
		}

		public Transform GetHookPullableTransform()
		{
			return transform;
		}

		public Transform GetHookPullableParent()
		{
			return Parent;
		}

		public void SetHookPullableParent(Transform parent)
		{
			Parent = parent;
		}

		public void TryStunBecauseCouldNotPull(float stunDuration)
		{
			StateMachine.SetState(CharacterStates.STUNNED_STATE, false);

			Stun(stunDuration, character =>
			{
				character.StateMachine.SetState(CharacterStates.IDLE_STATE, false);
			});
		}

		public Bounds GetCameraBounds()
		{
			return CameraBounds;
		}

		/// <summary>
		/// Characters offer no pull-test collider, so the ref argument is left unchanged.
		/// </summary>
		public bool TryGetPullTestCollider(ref Collider collider)
		{
			return false;
		}

		public Vector3[] IntermediatePositions
		{
			get { return null; }
		}

		public void ArrivedOnIntermediatePosition(int index)
		{
			
		}

		#endregion
	}
}
