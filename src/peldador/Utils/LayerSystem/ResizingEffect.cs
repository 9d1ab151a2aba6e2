/*
 * Shrinks the object while it is touched and grows its colliders by the inverse factor, so the
 * touchable area keeps its world size. Awake captures the resting scale and collider dimensions
 * and precomputes both states. The touch handlers only copy these stored values back and forth.
 */
using UnityEngine;
 
namespace peldador.Utils.LayerSystem {
	[RequireComponent(typeof(ITouchable))]
	public class ResizingEffect : ITouchableEffects {

		private const float SCALE = 0.95f;
		[SerializeField]
		private float _scale = SCALE;
		private Vector3 mInitialSize;
		private Vector3 mFinalSize;
		private Vector3[] mInitialColliderSize;
		private Vector3[] mFinalColliderSize;
		private Collider[] mCollidersList;

		void Awake () {
			mCollidersList = GetComponents<Collider>();

			mInitialSize = transform.localScale;
			mFinalSize = mInitialSize * _scale;
			mInitialColliderSize = new Vector3[mCollidersList.Length];
			mFinalColliderSize = new Vector3[mCollidersList.Length];
			// A box stores its size, a sphere its radius in x, and a capsule its radius in x and
			// height in y; other collider types keep a zero vector. With _scale 0.95, a box of
			// size 1 becomes about 1.0526, and 1.0526 × 0.95 ≈ 1.
			for ( int i = 0; i < mCollidersList.Length; i++ ) {
				if ( mCollidersList[i] is BoxCollider ) {
					mInitialColliderSize[i] = ( mCollidersList[i] as BoxCollider ).size;
				} else if ( mCollidersList[i] is SphereCollider ) {
					mInitialColliderSize[i].x = ( mCollidersList[i] as SphereCollider ).radius;
				} else if ( mCollidersList[i] is CapsuleCollider ) {
					mInitialColliderSize[i].x = ( mCollidersList[i] as CapsuleCollider ).radius;
					mInitialColliderSize[i].y = ( mCollidersList[i] as CapsuleCollider ).height;
				}
				mFinalColliderSize[i] = mInitialColliderSize[i] * ( 1f / _scale );
			}
		}

		public override void OnTouchBegan () {
			for ( int i = 0; i < mCollidersList.Length; i++ ) {
				if ( mCollidersList[i] is BoxCollider ) {
					( mCollidersList[i] as BoxCollider ).size = mFinalColliderSize[i];
				} else if ( mCollidersList[i] is SphereCollider ) {
					( mCollidersList[i] as SphereCollider ).radius = mFinalColliderSize[i].x;
				} else if ( mCollidersList[i] is CapsuleCollider ) {
					( mCollidersList[i] as CapsuleCollider ).radius = mFinalColliderSize[i].x;
					( mCollidersList[i] as CapsuleCollider ).height = mFinalColliderSize[i].y;
				}
			}
			transform.localScale = mFinalSize;
		}

		public override void OnTouchEnded () {
			// Scale and colliders are restored from values captured in Awake, so any later change
			// to them is overwritten here.
			transform.localScale = mInitialSize;
			for ( int i = 0; i < mCollidersList.Length; i++ ) {
				if ( mCollidersList[i] is BoxCollider ) {
					( mCollidersList[i] as BoxCollider ).size = mInitialColliderSize[i];
				} else if ( mCollidersList[i] is SphereCollider ) {
					( mCollidersList[i] as SphereCollider ).radius = mInitialColliderSize[i].x;
				} else if ( mCollidersList[i] is CapsuleCollider ) {
					( mCollidersList[i] as CapsuleCollider ).radius = mInitialColliderSize[i].x;
					( mCollidersList[i] as CapsuleCollider ).height = mInitialColliderSize[i].y;
				}
			}
		}
	}
}
