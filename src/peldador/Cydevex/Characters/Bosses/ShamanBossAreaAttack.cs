/*
 * A pooled area effect that follows a target character on the ground plane until it is told to
 * explode. Create takes an instance from the pool and places it at a fixed height over the target.
 * Update moves it toward the target at the pursue speed while it is at least a set distance away.
 * Explode damages the target only if it stands inside the projected collider's XZ footprint, plays
 * an explosion particle, and returns the instance to the pool.
 */
using peldador.Utils;
using peldador.Utils.Pause;
using UnityEngine;
using peldador.Cydevex.Particles;

namespace peldador.Cydevex.Characters.Bosses {
	[PoolElementDescriptor("Prefabs/Bosses/ShamanBossAreaAttack", 1)]
	[RequireComponent(typeof(PausableBehaviour))]
	[DisallowMultipleComponent]
	public class ShamanBossAreaAttack : MonoBehaviour {
		#region Constants
		/// <summary>
		/// Movement continues only while the 3D distance to the target is at least this value, and
		/// the effect's fixed height counts toward that distance.
		/// </summary>
		private const float DISTANCE_TO_STAY_STOPPED = 10;
		private const float Y_POSITION = 2;
		#endregion
		#region Delegates
		public delegate void ShamanBossAreaAttackHandler(ShamanBossAreaAttack shamanBossAreaAttack);
		#endregion
		#region Fields
		private PausableBehaviour mPausableBehaviour;
		private PoolElement mPoolElement;
		private ColliderProjector mColliderProjector;
		private Character mCharacterToPursue;
		private float mPursueVelocity = 0;
		private int mDamage = 0;
		private bool mExploded = false;
		#endregion
		#region Events
		public event ShamanBossAreaAttackHandler HitCharacter;
		public event ShamanBossAreaAttackHandler Removed;
		#endregion

		#region Unity events
		private void Awake() {
			mPausableBehaviour = GetComponent<PausableBehaviour>();
			mPoolElement = GetComponent<PoolElement>();
			mColliderProjector = GetComponentInChildren<ColliderProjector>();
		}
		#endregion
		#region Implementation
		/// <summary>
		/// Clears mExploded so a reused pooled instance follows its target again.
		/// </summary>
		private void Configure(Character character, float pursueVelocity, int damage) {
			mCharacterToPursue = character;
			mPursueVelocity = pursueVelocity;
			mDamage = damage;
			mExploded = false;
			// Spawns directly over the target at the fixed height.
			transform.position = new Vector3(character.Position.x, Y_POSITION, character.Position.z);
		}
		private void Update() {
			if (!mPausableBehaviour.IsPaused && !mExploded) {
				Vector3 pursuingCharacterPos = mCharacterToPursue.Position;
				Vector3 originalPositionToPursuingCharacterPosOffset = pursuingCharacterPos - transform.position;
				if (originalPositionToPursuingCharacterPosOffset.magnitude >= DISTANCE_TO_STAY_STOPPED) {
					// The direction ignores Y, so the effect keeps its height while the speed is
					// applied per second through deltaTime.
					Vector3 originalPositionToPursuingCharacterPos = originalPositionToPursuingCharacterPosOffset.NormalizedIgnoringY();
					Vector3 originalPositionSupposedToCharacterPosOffset = originalPositionToPursuingCharacterPos * mPursueVelocity * Time.deltaTime;
					transform.position += originalPositionSupposedToCharacterPosOffset;
				}
			}
		}

		/// <summary>
		/// Hands the instance back to the pool before raising Removed.
		/// </summary>
		public void Remove() {
			mPoolElement.OnPoolElementActionFinished();
			if (Removed != null) {
				Removed(this);
			}
		}
		public void Explode() {
			mExploded = true;
			BoxCollider porjectedCollider = mColliderProjector.CreatedCollider;
			Collider sceneColliderCharacter = mCharacterToPursue.SceneColliderContainer.Collider;
			Bounds porjectedColliderBounds = porjectedCollider.bounds;
			// A hit needs the target's scene collider to be enabled and its position inside the
			// projected bounds on X and Z only.
			bool containsCharacter = sceneColliderCharacter.enabled && porjectedColliderBounds.ContainsXAndZOnly(mCharacterToPursue.Position);
			if (containsCharacter) {
				// HitCharacter is raised only when OnCharacterHit reports that the hit landed.
				bool hasBeenHit = mCharacterToPursue.OnCharacterHit(this.transform, porjectedCollider, mDamage);
				if (hasBeenHit && HitCharacter != null) {
					HitCharacter(this);
				}
			}
			
			ParticleSystem conjuringExplosion = ParticleRetriever.GetParticle(ParticleAlias.ShamanBossConjuringExplosion);
			conjuringExplosion.transform.position = transform.position;
			conjuringExplosion.Restart();

			this.Remove();
		}
		#endregion
		#region Statics
		/// <summary>
		/// Configure must run on every pooled instance before use, because it resets the target,
		/// speed, damage and exploded flag.
		/// </summary>
		public static ShamanBossAreaAttack Create(Character character, float pursueVelocity, int damage) {
			ShamanBossAreaAttack shamanBossAreaAttack = PoolManager.Instance.PopWithoutPoolElement<ShamanBossAreaAttack>();
			shamanBossAreaAttack.Configure(character, pursueVelocity, damage);

			return shamanBossAreaAttack;
		}
		#endregion
	}
}
