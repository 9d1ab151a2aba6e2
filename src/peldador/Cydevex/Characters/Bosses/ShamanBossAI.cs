/*
 * Runs a boss fight in which one shaman, and later its copies, circle a fixed centre through
 * configured angular places. Awake makes one hidden copy for each place beyond the first and hooks
 * the shamans' events. From the fight's start the cycle repeats: SortClockMovement plans a move of
 * some places in one direction, FixedUpdate eases every active shaman along it, then
 * SortNextActionInShamans gives each one a weighted random action. When every busy shaman has
 * reported ActionEnded, the next move is planned. A multiplication lifts the lone original, brings
 * it to the centre, releases the copies into shuffled places and lowers them all. The original's
 * death makes the others disappear and stops updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using peldador.Utils;
using peldador.Cydevex.Configurations;
using peldador.Utils.Pause;

namespace peldador.Cydevex.Characters.Bosses {
	[RequireComponent(typeof(PausableBehaviour))]
	public class ShamanBossAI : MonoBehaviour {
		#region Member Types
		/// <summary>
		/// Picks the sign of the angular offset: counterclockwise raises the place index (factor 1)
		/// and clockwise lowers it (factor -1).
		/// </summary>
		private enum ClockMovementWay {
			Clockwise,
			CounterClockwise
		}
		/// <summary>
		/// Multiplication is offered only while the original is the sole active shaman and no copy
		/// is still disappearing.
		/// </summary>
		private enum ShamanAction {
			RangedAttack,
			AreaAttack,
			Multiplication
		}
		/// <summary>
		/// Phases run in this order, and each assignment through CurrentMultiplicationAnimationPart
		/// restarts the phase timer. FixedUpdate leaves PlayAnimation alone, so the sequence waits
		/// there until the MultiplicationEnded event moves it to GoToClockPosition.
		/// </summary>
		private enum MultiplicationAnimationPart {
			Climb,
			GoToCenter,
			PlayAnimation,
			GoToClockPosition,
			Descend
		}
		#endregion
		#region Fields
		/// <summary>
		/// One-based, because Start subtracts 1: a value of 1 puts the original at place index 0.
		/// </summary>
		[SerializeField] private int _startingQuadrantIndex = 1;
		[SerializeField] private ShamanBoss _shamanBoss = null;
		[SerializeField] private CustomCurve _quadrantTravelCurve = null;
		[SerializeField] private CustomCurve _multiplicationTravelCurve = null;
		/// <summary>
		/// Holds one fewer entry than there are places, so the original and its copies together can
		/// fill every place.
		/// </summary>
		private ShamanBoss[] mCopies = null;
		private Vector3[] _mPlacesPositions = null;

		private ShamanBossConfiguration mConfiguration = null;
		private ShamanBossConfiguration.RangedAttackConfiguration mRangedAttackConfiguration = null;

		private ClockMovementWay mCurrentClockMovementWay = ClockMovementWay.Clockwise;
		private PausableBehaviour mPausableBehaviour = null;
		private int mNumberOfQuadrantsToMove = 1;
		private float mCircularMovementTotalTime = 0;
		private float mCircularMovementCurrentTime = 0;
		private float mMultiplicationAnimationCurrentTime = 0;
		private bool mIsMakingCircularMovement = false;
		private bool mIsMakingMultiplicationMovement = false;
		private bool mFightEnded = false;
		/// <summary>
		/// Counts area and ranged attacks made while only one shaman is active, and resets when a
		/// multiplication is chosen. It is compared with MinAttacksBeforeMultiply and
		/// MaxAttacksBeforeMultiply.
		/// </summary>
		private int mCurrentConsecutiveNonMultiplyAttacksWhenOriginalBossAlone = 0;
		private MultiplicationAnimationPart _mCurrentMultiplicationAnimationPart = MultiplicationAnimationPart.Climb;
		private List<ShamanBoss> mActiveBosses = new List<ShamanBoss>();
		/// <summary>
		/// Shamans that have started an action and not yet reported ActionEnded. The next clock
		/// movement starts only when this set becomes empty.
		/// </summary>
		private HashSet<ShamanBoss> mShamansDoingAction = new HashSet<ShamanBoss>();
		/// <summary>
		/// Copies between DisappearanceStarted and DisappearanceEnded. They have already left the
		/// active list, but while any remain here multiplication is not offered.
		/// </summary>
		private HashSet<ShamanBoss> mDisappearingShamans = new HashSet<ShamanBoss>();
		/// <summary>
		/// Place index of each shaman, set by SetShamanPlaceIndex and read when planning moves and
		/// when looking up place positions.
		/// </summary>
		private Dictionary<ShamanBoss, int> mShamansAndPlaces = new Dictionary<ShamanBoss, int>();
		/// <summary>
		/// Plan of the current clock movement for each active shaman, written by SortClockMovement
		/// and read every FixedUpdate step.
		/// </summary>
		private Dictionary<ShamanBoss, ShamanBossAngleMovementData> mShamansAndMovementData = new Dictionary<ShamanBoss, ShamanBossAngleMovementData>();
		#endregion
		#region Properties
		/// <summary>
		/// Fetched once on first use and then cached.
		/// </summary>
		private ShamanBossConfiguration Configuration {
			get {
				if (mConfiguration == null) {
					mConfiguration = CharactersConfigurations.GetBossConfiguration<ShamanBossConfiguration>(typeof(ShamanBoss));
				}

				return mConfiguration;
			}
		}
		private ShamanBossConfiguration.RangedAttackConfiguration RangedAttackConfiguration {
			get {
				if (mRangedAttackConfiguration == null) {
					mRangedAttackConfiguration = Configuration.GetAttackConfiguration<ShamanBossConfiguration.RangedAttackConfiguration>(ShamanBossAttackType.Ranged);
				}

				return mRangedAttackConfiguration;
			}
		}
		private float[] PlacesInRadians {
			get {
				return Configuration.PlacesInRadians;
			}
		}
		/// <summary>
		/// The setter also zeroes the phase timer, so each phase's interpolation starts from
		/// normalized time 0.
		/// </summary>
		private MultiplicationAnimationPart CurrentMultiplicationAnimationPart {
			get {
				return _mCurrentMultiplicationAnimationPart;
			}
			set {
				_mCurrentMultiplicationAnimationPart = value;
				mMultiplicationAnimationCurrentTime = 0;
			}
		}

		/// <summary>
		/// True when more than one shaman is active, which means copies are out alongside the
		/// original.
		/// </summary>
		private bool HasClonesAlive {
			get {
				return mActiveBosses.Count > 1;
			}
		}
		private bool HasClonesDisappearing {
			get {
				return mDisappearingShamans.Count > 0;
			}
		}
		public Vector3 CentralPosition {
			get {
				return transform.position.RemoveY();
			}
		}
		/// <summary>
		/// Built once, then cached until the array is null or empty. Each place is the centre plus
		/// the direction for its angle times Radius, so moving this object afterwards does not move
		/// the places.
		/// </summary>
		public Vector3[] PlacesPositions {
			get {
				if (_mPlacesPositions == null || _mPlacesPositions.Length == 0) {
					float radius = Configuration.Radius;
					Vector3 center = this.CentralPosition;
					float[] placesInRadians = Configuration.PlacesInRadians;

					_mPlacesPositions = new Vector3[placesInRadians.Length];
					for (int cont = 0; cont < placesInRadians.Length; ++cont) {
						float placeInRadians = placesInRadians[cont];
						Vector3 placePosition = center + VectorExtensions.Build3DDirection(placeInRadians) * radius;
						_mPlacesPositions[cont] = placePosition;
					}
				}

				return _mPlacesPositions;
			}
		}
		#endregion

		#region Unity events
		/// <summary>
		/// Only the original gets the fight, death and multiplication hooks, and only copies get
		/// the disappearance hooks. InitializeShaman subscribes every shaman to ActionEnded.
		/// </summary>
		private void Awake() {
			_quadrantTravelCurve.Initialize();
			_multiplicationTravelCurve.Initialize();
			mPausableBehaviour = GetComponent<PausableBehaviour>();
			this.InitializeShaman(_shamanBoss, false);
			_shamanBoss.FightStarted += OnFightStarted;
			_shamanBoss.Death += OnShamanBossDeath;
			_shamanBoss.MultiplicationStarted += OnShamanBossMultiplicationStarted;
			_shamanBoss.MultiplicationEnded += OnShamanBossMultiplicationEnded;

			int numberOfCopies = this.PlacesInRadians.Length - 1;
			mCopies = new ShamanBoss[numberOfCopies];
			for (int cont = 0; cont < numberOfCopies; ++cont) {
				// Each copy is cloned from the original and stays inactive until
				// OnShamanBossMultiplicationEnded switches it on.
				ShamanBoss copy = Instantiate(_shamanBoss);
				this.InitializeShaman(copy, true);
				copy.DisappearanceStarted += OnShamanBossCopyDisappearanceStarted;
				copy.DisappearanceEnded += OnShamanBossCopyDisappearanceEnded;
				copy.gameObject.SetActive(false);

				mCopies[cont] = copy;
			}
		}
		/// <summary>
		/// Places the original but does not make it active; OnFightStarted adds it to the active
		/// list.
		/// </summary>
		private void Start() {
			this.SetShamanInPlace(_shamanBoss, _startingQuadrantIndex - 1);
		}
		/// <summary>
		/// A circular movement takes precedence over the multiplication sequence, and nothing
		/// advances while paused or after the fight has ended.
		/// </summary>
		private void FixedUpdate() {
			if (!mPausableBehaviour.IsPaused && !mFightEnded) {
				if (mIsMakingCircularMovement) {
					foreach (ShamanBoss activeBoss in mActiveBosses) {
						ShamanBossAngleMovementData data = mShamansAndMovementData[activeBoss];
						// The curve maps normalized time to travelled fraction. With a total of 2
						// s, at 1 s the boss sits at its start angle plus the offset times
						// GetSpace(0.5).
						float normalizedCurrentTime = Mathf.Clamp01(mCircularMovementCurrentTime / mCircularMovementTotalTime);
						float currentQuadrantSpace = _quadrantTravelCurve.GetSpace(normalizedCurrentTime);
						float offsetInRadiansClampedToCurrentTime = data.OffsetInRadians * currentQuadrantSpace;
						activeBoss.CurrentClockAngleInRadians = (data.StartingAngleInRadians + offsetInRadiansClampedToCurrentTime);

						// On the step where time reaches the total, each boss is snapped to its
						// final place and set idle, so any curve error does not build up over
						// moves.
						if (mCircularMovementCurrentTime >= mCircularMovementTotalTime) {
							this.SetShamanInPlace(activeBoss, data.FinalPlaceIndex);
						}
					}
					// Ends the movement after every boss has snapped, so the next actions are
					// chosen from settled places.
					if (mCircularMovementCurrentTime >= mCircularMovementTotalTime) {
						mIsMakingCircularMovement = false;
						this.OnEndClockMovement();
					}
					// The timer advances after the evaluation, so the first step uses time 0 and
					// the last uses a clamped value of 1.
					mCircularMovementCurrentTime += Time.fixedDeltaTime;
				} else if (mIsMakingMultiplicationMovement) {
					if (CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.Climb || CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.Descend) {
						float initialYOffsetPosition;
						float totalAnimationTime;
						float maxYOffsetPosition;
						// Climb rises from 0 to MultiplicationYPosition.
						if (CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.Climb) {
							initialYOffsetPosition = 0;
							totalAnimationTime = Configuration.TimeToClimbInMultiplication;
							maxYOffsetPosition = Configuration.MultiplicationYPosition;
						} else {
							initialYOffsetPosition = Configuration.MultiplicationYPosition;
							totalAnimationTime = Configuration.TimeToDescendInMultiplication;
							maxYOffsetPosition = -Configuration.MultiplicationYPosition;
						}
						float normalizedCurrentTime = Mathf.Clamp01(mMultiplicationAnimationCurrentTime / totalAnimationTime);
						float currentMultiplicationSpace = _multiplicationTravelCurve.GetSpace(normalizedCurrentTime);
						float yOffsetPositionClampedToCurrentTime = maxYOffsetPosition * currentMultiplicationSpace;

						foreach (ShamanBoss activeBoss in mActiveBosses) {
							activeBoss.YLocalPosition = initialYOffsetPosition + yOffsetPositionClampedToCurrentTime;
						}

						bool hasEndedAnimation = mMultiplicationAnimationCurrentTime >= totalAnimationTime;
						if (hasEndedAnimation) {
							// Only the original is active here, since multiplication is only
							// chosen while it is alone. It turns toward the centre and plays its
							// moving animation for GoToCenter.
							if (CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.Climb) {
								CurrentMultiplicationAnimationPart = MultiplicationAnimationPart.GoToCenter;
								foreach (ShamanBoss activeBoss in mActiveBosses) {
									Vector3 offset = CentralPosition - activeBoss.Position;
									activeBoss.CurrentLookingDirection = DirectionExtensions.GetDirectionFromOffset(offset);
									activeBoss.PlayMovingAnimation();
								}
							} else {
								// Finishing the descent ends the multiplication sequence; the
								// copies are now in their places.
								foreach (ShamanBoss activeBoss in mActiveBosses) {
									activeBoss.ApplyMultiplicationPosDelay();
									activeBoss.UseMultiplicationShadow = false;
									mIsMakingMultiplicationMovement = false;
								}
							}
						} else {
							mMultiplicationAnimationCurrentTime += Time.fixedDeltaTime;
						}
					} else if (CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.GoToCenter || CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.GoToClockPosition) {
						Vector3 goingFromPosition;
						float totalAnimationTime;
						if (CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.GoToCenter) {
							// Every boss starts from the original's place, which is correct
							// because only the original moves during GoToCenter.
							goingFromPosition = this.GetShamanPlacePosition(_shamanBoss);
							totalAnimationTime = Configuration.TimeToGoToCenterInMultiplication;
						} else {
							// All shamans leave the centre toward the distinct places given to
							// them in OnShamanBossMultiplicationEnded.
							goingFromPosition = CentralPosition;
							totalAnimationTime = Configuration.TimeToGoToClockPositionInMultiplication;
						}
						float normalizedCurrentTime = Mathf.Clamp01(mMultiplicationAnimationCurrentTime / totalAnimationTime);
						float currentMultiplicationSpace = _multiplicationTravelCurve.GetSpace(normalizedCurrentTime);
						foreach (ShamanBoss activeBoss in mActiveBosses) {
							Vector3 goingToPosition;
							if (CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.GoToCenter) {
								goingToPosition = CentralPosition;
							} else {
								goingToPosition = this.GetShamanPlacePosition(activeBoss);
							}
							Vector3 delta = (goingToPosition - goingFromPosition).RemoveY();
							Vector3 deltaClampedToCurrentTime = delta * currentMultiplicationSpace;
							activeBoss.Position = goingFromPosition + deltaClampedToCurrentTime;
						}

						bool hasEndedAnimation = mMultiplicationAnimationCurrentTime >= totalAnimationTime;
						if (hasEndedAnimation) {
							if (CurrentMultiplicationAnimationPart == MultiplicationAnimationPart.GoToCenter) {
								// Hands over to the original's multiplication animation; its
								// MultiplicationEnded event resumes the sequence.
								CurrentMultiplicationAnimationPart = MultiplicationAnimationPart.PlayAnimation;
								_shamanBoss.PlayMultiplicationAnimation();
							} else {
								// Reaching the places switches every shaman to idle before the
								// Descend phase.
								CurrentMultiplicationAnimationPart = MultiplicationAnimationPart.Descend;
								foreach (ShamanBoss activeBoss in mActiveBosses) {
									activeBoss.PlayIdleAnimation();
								}
							}
						} else {
							mMultiplicationAnimationCurrentTime += Time.fixedDeltaTime;
						}
					}
				}
			}
		}
		#endregion
		#region Action and clock sorting into shamans
		/// <summary>
		/// Weighted random choice over the given actions. The configured chance of each action is
		/// its weight, one value is drawn in [0, total], and the cumulative ranges are walked. With
		/// weights 2 and 3, a draw of 3.5 misses [0,2] and falls into [2,5]. Both range ends are
		/// inclusive, so a draw on a boundary goes to the entry visited first. The first argument
		/// is returned if no range matched.
		/// </summary>
		private ShamanAction SortShamanActionToDo(params ShamanAction[] actionToSort) {
			Dictionary<ShamanAction, float> shamanActionsAndChance = new Dictionary<ShamanAction, float>();

			if (actionToSort.Contains(ShamanAction.AreaAttack)) {
				shamanActionsAndChance[ShamanAction.AreaAttack] = Configuration.AreaAttackChance;
			}
			if (actionToSort.Contains(ShamanAction.Multiplication)) {
				shamanActionsAndChance[ShamanAction.Multiplication] = Configuration.MultiplicationChance;
			}
			if (actionToSort.Contains(ShamanAction.RangedAttack)) {
				shamanActionsAndChance[ShamanAction.RangedAttack] = Configuration.RangedAttackChance;
			}

			float totalEachActionChanceValue = shamanActionsAndChance.Values.Sum(lValue => lValue);
			float randomNumber = UnityEngine.Random.Range(0, totalEachActionChanceValue);
			float chanceCounter = 0;
			foreach (ShamanAction actionType in shamanActionsAndChance.Keys) {
				float value = shamanActionsAndChance[actionType];
				if (randomNumber >= chanceCounter && randomNumber <= chanceCounter + value) {
					return actionType;
				}
				chanceCounter += value;
			}

			return actionToSort[0];
		}
		/// <summary>
		/// Weighted draw of how many places to move, from 1 up to the number of places.
		/// ChanceToMoveNQuadrants is read from index 1 to that count, so index 0 is never used. The
		/// method falls back to 1.
		/// </summary>
		private int SortNumberOfQuadrantsToMove() {
			float totalChanceToMove = 0;
			for (int cont = 1; cont <= PlacesInRadians.Length; ++cont) {
				float chanceToMoveCont = Configuration.ChanceToMoveNQuadrants[cont];
				totalChanceToMove += chanceToMoveCont;
			}

			float randomNumber = UnityEngine.Random.Range(0, totalChanceToMove);
			float chanceCounter = 0;
			for (int cont = 1; cont <= PlacesInRadians.Length; ++cont) {
				float chanceToMoveCont = Configuration.ChanceToMoveNQuadrants[cont];
				if (randomNumber >= chanceCounter && randomNumber <= chanceCounter + chanceToMoveCont) {
					return cont;
				}
				chanceCounter += chanceToMoveCont;
			}

			return 1;
		}
		/// <summary>
		/// Chooses actions for the active shamans in list order from one shared list. Once any
		/// shaman takes AreaAttack, it is removed for the rest of this round. With several shamans,
		/// the last one is forced into AreaAttack if no one has taken it yet.
		/// </summary>
		private void SortNextActionInShamans() {
			List<ShamanAction> shamanPossibleActions = new List<ShamanAction>();
			shamanPossibleActions.Add(ShamanAction.RangedAttack);
			shamanPossibleActions.Add(ShamanAction.AreaAttack);
			if (!this.HasClonesAlive && !this.HasClonesDisappearing) {
				shamanPossibleActions.Add(ShamanAction.Multiplication);
			}

			for (int activeBossCount = 0; activeBossCount < mActiveBosses.Count; ++activeBossCount) {
				ShamanAction shamanAction;
				ShamanBoss activeBoss = mActiveBosses[activeBossCount];
				if (mActiveBosses.Count > 1 && activeBossCount == mActiveBosses.Count - 1 && shamanPossibleActions.Contains(ShamanAction.AreaAttack)) {
					//The last boss will only use Area attack if it is still possible to do that. Ranged attack will be disinherit
					shamanAction = ShamanAction.AreaAttack;
				} else if (mActiveBosses.Count == 1) {
					// Example with Min 1 and Max 3: counts 0 and 1 exclude multiplication, 2
					// leaves it to chance, and 3 or more forces it.
					if (mCurrentConsecutiveNonMultiplyAttacksWhenOriginalBossAlone >= Configuration.MaxAttacksBeforeMultiply) {
						shamanAction = ShamanAction.Multiplication;
					} else if (mCurrentConsecutiveNonMultiplyAttacksWhenOriginalBossAlone <= Configuration.MinAttacksBeforeMultiply) {
						shamanPossibleActions.Remove(ShamanAction.Multiplication);
						shamanAction = this.SortShamanActionToDo(shamanPossibleActions.ToArray());
					} else {
						shamanAction = this.SortShamanActionToDo(shamanPossibleActions.ToArray());
					}
				} else {
					shamanAction = this.SortShamanActionToDo(shamanPossibleActions.ToArray());
				}
				
				switch (shamanAction) {
					case ShamanAction.AreaAttack:
						this.DoShamanAction(lShamanBoss => {
							lShamanBoss.MakeAreaAttack();
						}, activeBoss);
						// Only one area attack per round.
						shamanPossibleActions.Remove(ShamanAction.AreaAttack);
						if (mActiveBosses.Count == 1) {
							mCurrentConsecutiveNonMultiplyAttacksWhenOriginalBossAlone++;
						}
						break;
					case ShamanAction.Multiplication:
						this.DoShamanAction(lShamanBoss => {
							lShamanBoss.StartMultiplication();
						}, activeBoss);
						if (mActiveBosses.Count == 1) {
							mCurrentConsecutiveNonMultiplyAttacksWhenOriginalBossAlone = 0;
						}
						break;
					case ShamanAction.RangedAttack:
						this.DoShamanRangedAttack(activeBoss);
						if (mActiveBosses.Count == 1) {
							mCurrentConsecutiveNonMultiplyAttacksWhenOriginalBossAlone++;
						}
						break;
				}
			}
		}
		/// <summary>
		/// Plans one synchronized move: the direction may flip with ChanceToChangeClockMovementWay,
		/// and every active shaman shifts by the same number of places. The duration is
		/// TimeToTravelAQuadrant times that count, so 3 places at 0.5 s each take 1.5 s.
		/// </summary>
		private void SortClockMovement() {
			mIsMakingCircularMovement = true;
			float randomNumber = UnityEngine.Random.Range(0f, 1f);
			if (randomNumber <= Configuration.ChanceToChangeClockMovementWay) {
				mCurrentClockMovementWay = mCurrentClockMovementWay == ClockMovementWay.Clockwise ? ClockMovementWay.CounterClockwise : ClockMovementWay.Clockwise;
			}
			int currentMultiplicationFactor = mCurrentClockMovementWay == ClockMovementWay.CounterClockwise ? 1 : -1;
			int totalNumberOfPlaces = this.PlacesInRadians.Length;
			mNumberOfQuadrantsToMove = this.SortNumberOfQuadrantsToMove();
			mCircularMovementCurrentTime = 0;
			mCircularMovementTotalTime = Configuration.TimeToTravelAQuadrant * mNumberOfQuadrantsToMove;

			foreach (ShamanBoss shamanBoss in mActiveBosses) {
				shamanBoss.StateMachine.SetState(ShamanBossStates.WALKING_AROUND);

				int lastIndex = mShamansAndPlaces[shamanBoss];
				float currentClockAngleInRadians = this.PlacesInRadians[lastIndex];
				int finalPlaceIndex;
				float offsetInRadians;
				float finalClockAngleInRadians;
				// Moving by the full number of places is one complete turn that ends at the
				// starting place, with an offset of plus or minus 2π.
				if (mNumberOfQuadrantsToMove == totalNumberOfPlaces) {
					finalPlaceIndex = lastIndex;
					offsetInRadians = Mathf.PI * 2 * currentMultiplicationFactor;
					finalClockAngleInRadians = currentClockAngleInRadians;
				} else if (mCurrentClockMovementWay == ClockMovementWay.CounterClockwise) {
					// The index wraps with the modulo, and a full turn is added when it passes the
					// last place. With places at 0, π/2, π and 3π/2, moving 2 from index 3 gives
					// index 1 and an offset of π/2 − 3π/2 + 2π = π.
					int counterClockwisePlaceIndex = lastIndex + mNumberOfQuadrantsToMove;
					finalPlaceIndex = counterClockwisePlaceIndex % totalNumberOfPlaces;
					finalClockAngleInRadians = this.PlacesInRadians[finalPlaceIndex];
					offsetInRadians = finalClockAngleInRadians - currentClockAngleInRadians;
					if (counterClockwisePlaceIndex >= totalNumberOfPlaces) {
						offsetInRadians += Mathf.PI * 2;
					}
				} else {
					// Going below 0 wraps to the end, and a full turn is subtracted. With the same
					// four places, moving 1 from index 0 gives index 3 and an offset of 3π/2 − 0 −
					// 2π = −π/2.
					int clockwisePlaceIndex = lastIndex - mNumberOfQuadrantsToMove;
					finalPlaceIndex = clockwisePlaceIndex;
					if (clockwisePlaceIndex < 0) {
						finalPlaceIndex = clockwisePlaceIndex + totalNumberOfPlaces;
					}
					finalClockAngleInRadians = this.PlacesInRadians[finalPlaceIndex];
					offsetInRadians = finalClockAngleInRadians - currentClockAngleInRadians;
					if (clockwisePlaceIndex < 0) {
						offsetInRadians -= Mathf.PI * 2;
					}
				}

				// Only the original is sent OnMoveStart; RequireReceiver makes Unity log an error
				// if no component on it handles the message.
				if (!shamanBoss.IsCopy) {
					shamanBoss.SendMessage("OnMoveStart", SendMessageOptions.RequireReceiver);
				}

				ShamanBossAngleMovementData shamanBossAngleMovementData = new ShamanBossAngleMovementData(currentClockAngleInRadians, offsetInRadians, lastIndex, finalPlaceIndex);
				mShamansAndMovementData[shamanBoss] = shamanBossAngleMovementData;
			}
		}
		/// <summary>
		/// The projectile count is looked up by the number of active shamans, so the table must
		/// have an entry for every count that can occur.
		/// </summary>
		private void DoShamanRangedAttack(ShamanBoss shamanBoss) {
			int shamanActiveCount = mActiveBosses.Count;
			int numberOfProjectilesToShoot = RangedAttackConfiguration.MaximumNumberOfProjectilesToShotPerNumberOfBosses[shamanActiveCount];
			this.DoShamanAction(lShamanBoss => {
				lShamanBoss.FireProjectiles(numberOfProjectilesToShoot);
			}, shamanBoss);
		}
		/// <summary>
		/// The shaman is registered before the action runs, so an ActionEnded raised during the
		/// action still finds it in the set and can trigger the next move.
		/// </summary>
		private void DoShamanAction(Action<ShamanBoss> action, ShamanBoss shamanBoss) {
			mShamansDoingAction.Add(shamanBoss);
			action(shamanBoss);
		}
		#endregion
		#region Shaman management
		/// <summary>
		/// Original and copies all report ActionEnded to the same handler, and all are given the
		/// same centre.
		/// </summary>
		private void InitializeShaman(ShamanBoss shamanBoss, bool isCopy) {
			shamanBoss.IsCopy = isCopy;
			shamanBoss.CentralPosition = CentralPosition;
			shamanBoss.ActionEnded += OnShamanBossActionEnded;
		}
		private int GetShamanPlaceIndex(ShamanBoss shaman) {
			return mShamansAndPlaces[shaman];
		}
		private void SetShamanPlaceIndex(ShamanBoss shaman, int placeIndex) {
			mShamansAndPlaces[shaman] = placeIndex;
		}
		/// <summary>
		/// Snaps the shaman to the exact angle of the place, sets it idle and records the index.
		/// Used at Start and at the end of each clock movement.
		/// </summary>
		private void SetShamanInPlace(ShamanBoss shaman, int placeIndex) {
			shaman.CurrentClockAngleInRadians = this.PlacesInRadians[placeIndex];
			this.SetShamanIdle(shaman);
			this.SetShamanPlaceIndex(shaman, placeIndex);
		}
		public Vector3 GetShamanPlacePosition(ShamanBoss shaman) {
			return PlacesPositions[GetShamanPlaceIndex(shaman)];
		}
		private void SetShamanIdle(ShamanBoss shamanBoss) {
			shamanBoss.StateMachine.SetState(CharacterStates.IDLE_STATE);
		}
		private void AddActiveShaman(ShamanBoss shamanBoss) {
			mActiveBosses.Add(shamanBoss);
		}
		/// <summary>
		/// Clears the shaman from every tracking structure so it no longer moves and does not hold
		/// up the wait for ActionEnded.
		/// </summary>
		private void RemoveActiveShaman(ShamanBoss shamanBoss) {
			mActiveBosses.Remove(shamanBoss);
			mShamansDoingAction.Remove(shamanBoss);
			mShamansAndPlaces.Remove(shamanBoss);
			mShamansAndMovementData.Remove(shamanBoss);
		}
		#endregion

		#region Listeners
		/// <summary>
		/// The original becomes active and the first clock movement starts at once.
		/// </summary>
		private void OnFightStarted(BaseBoss boss) {
			mFightEnded = false;
			this.AddActiveShaman(_shamanBoss);
			this.SortClockMovement();
		}
		private void OnEndClockMovement() {
			this.SortNextActionInShamans();
			if (!_shamanBoss.IsCopy) {
				_shamanBoss.SendMessage("OnMoveEnd", SendMessageOptions.RequireReceiver);
			}
		}
		/// <summary>
		/// With copies out, the whole group waits here until the last busy shaman reports.
		/// </summary>
		private void OnShamanBossActionEnded(ShamanBoss shamanBoss) {
			mShamansDoingAction.Remove(shamanBoss);
			if (mShamansDoingAction.Count == 0) {
				this.SortClockMovement();
			}
		}
		/// <summary>
		/// Starts the Climb phase from the first multiplication phase with its timer at zero.
		/// </summary>
		private void OnShamanBossMultiplicationStarted(ShamanBoss shamanBoss) {
			mIsMakingMultiplicationMovement = true;
			CurrentMultiplicationAnimationPart = MultiplicationAnimationPart.Climb;
			shamanBoss.PlayIdleAnimation();
			shamanBoss.UseMultiplicationShadow = true;
		}
		/// <summary>
		/// Each copy is switched on at the original's exact position and height, made active, and
		/// registered as busy through SetMultiplicationState. Because of that, the next clock
		/// movement also waits for the copies.
		/// </summary>
		private void OnShamanBossMultiplicationEnded(ShamanBoss shamanBoss) {
			foreach (ShamanBoss copy in mCopies) {
				copy.gameObject.SetActive(true);
				copy.Position = _shamanBoss.Position;
				copy.YLocalPosition = _shamanBoss.YLocalPosition;
				copy.UseMultiplicationShadow = true;
				copy.SetCollisions(true);
				this.AddActiveShaman(copy);
				this.DoShamanAction(lCopy => lCopy.SetMultiplicationState(), copy);
			}

			// Place indices are drawn without replacement, so no two active shamans get the same
			// place.
			List<int> shuffledCopyPlaces = new List<int>(IEnumerableExtensions.Range(0, this.PlacesInRadians.Length));
			foreach (ShamanBoss boss in mActiveBosses) {
				int randomIndex = UnityEngine.Random.Range(0, shuffledCopyPlaces.Count);
				int randomPlace = shuffledCopyPlaces[randomIndex];
				shuffledCopyPlaces.RemoveAt(randomIndex);
				this.SetShamanPlaceIndex(boss, randomPlace);
				Vector3 lookingDirection = this.PlacesPositions[randomPlace] - boss.Position;
				boss.CurrentLookingDirection = DirectionExtensions.GetDirectionFromOffset(lookingDirection);
				boss.PlayMovingAnimation();
			}
			CurrentMultiplicationAnimationPart = MultiplicationAnimationPart.GoToClockPosition;
		}
		/// <summary>
		/// The copy stops moving and acting at once but is kept in the disappearing set until its
		/// disappearance ends.
		/// </summary>
		private void OnShamanBossCopyDisappearanceStarted(ShamanBoss shamanBoss) {
			mDisappearingShamans.Add(shamanBoss);
			this.RemoveActiveShaman(shamanBoss);
		}
		private void OnShamanBossCopyDisappearanceEnded(ShamanBoss shamanBoss) {
			mDisappearingShamans.Remove(shamanBoss);
		}
		private void OnShamanBossDeath(Character character) {
			this.RemoveActiveShaman((ShamanBoss)character);
			// Iterates over a copy of the list because Disappear can raise DisappearanceStarted,
			// and that handler removes entries from mActiveBosses.
			ShamanBoss[] bosses = mActiveBosses.ToArray();
			foreach (ShamanBoss boss in bosses) {
				boss.Disappear();
			}
			// Setting this flag stops all movement in FixedUpdate.
			mFightEnded = true;
		}
		#endregion
	}

	#region Angle movement data
	/// <summary>
	/// Fixed plan for one shaman's clock move: start angle, signed angular offset, and start and
	/// final place indices. FixedUpdate uses the start angle, the offset and the final index.
	/// </summary>
	public class ShamanBossAngleMovementData {
		private float _mStartingAngleInRadians;
		private float _mOffsetInRadians;
		private int _mStartPlaceIndex;
		private int _mFinalPlaceIndex;

		public ShamanBossAngleMovementData(float startingAngleInRadians, float offsetInRadians, int startPlaceIndex, int finalPlaceIndex) {
			_mStartingAngleInRadians = startingAngleInRadians;
			_mOffsetInRadians = offsetInRadians;
			_mStartPlaceIndex = startPlaceIndex;
			_mFinalPlaceIndex = finalPlaceIndex;
		}
		
		public float StartingAngleInRadians {
			get {
				return _mStartingAngleInRadians;
			}
		}
		public float OffsetInRadians {
			get {
				return _mOffsetInRadians;
			}
		}
		public int StartPlaceIndex {
			get {
				return _mStartPlaceIndex;
			}
		}
		public int FinalPlaceIndex {
			get {
				return _mFinalPlaceIndex;
			}
		}
	}
	#endregion
}
