/*
 * Slides a layer between its original position and a point one object-width or object-height away:
 * it arrives when shown and leaves when removed. CustomInit derives the start, end and overshoot
 * points from the size returned by GetSize, then places the object at the start. CustomUpdate then
 * adds frame time and lerps through SetPosition until it returns true. With Firula set, arrival
 * runs in two phases: a move to a point just past the target, then a shorter settle back onto it.
 */
using UnityEngine;
using peldador.Utils.Animations;

namespace peldador.Utils.LayerSystem {
	public class LayerSliceEffectRealMovement : LayerSliceEffect {

		[SerializeField]
		private float _timeToExecute = 0.75f;
		[SerializeField]
		private float _sharePositionModifier = 0.05f;
		[SerializeField]
		private float _shakeTimeModifier = 0.15f;
		public MovementTypes MovementType;
		public bool Firula; 
		private float mShakeTime;
		private bool mOriginalFirulaValue;

		private float mElapsedTime;
		private float mWidth;
		private float mHeight;
		private float mTargetTime;
		private Vector3 mInitialPosition;
		private Vector3 mFinalPosition;
		private Vector3 mFirulaPosition;
		private Vector3 mWidthIncVector;
		private Vector3 mHeightIncVector;

		public enum MovementTypes { ToRight, ToLeft, ToUp, ToDown }

		private void Awake () {
			mOriginalFirulaValue = Firula;
		}

		protected override void CustomInit (bool removing) {
			//Getting the info from the original position

			Vector3 lSize = gameObject.GetSize();

			mWidth = lSize.x;
			mWidthIncVector = Vector3.right * mWidth;

			mHeight = lSize.y;
			mHeightIncVector = Vector3.up * mHeight;

			// Settle phase length, 0.75 × 0.15 = 0.1125 s with the default values.
			mShakeTime = _timeToExecute * _shakeTimeModifier;
			Firula = mOriginalFirulaValue;
			mElapsedTime = 0;
			mTargetTime = _timeToExecute;
			mFinalPosition = OriginalPosition;

			// The start is one width or height away on the side opposite the motion, and the
			// overshoot lies past the end in the direction of motion. Example: ToLeft with width
			// 10, x 0 and _sharePositionModifier 0.05 gives start x 10 and overshoot x -0.5.
			switch ( MovementType ) {
			case MovementTypes.ToLeft:
				mInitialPosition = OriginalPosition + mWidthIncVector;
				float lOvershoot = Mathf.Abs( mFinalPosition.x - mInitialPosition.x ) * _sharePositionModifier;
				mFirulaPosition = new Vector3( mFinalPosition.x - lOvershoot, mFinalPosition.y, mFinalPosition.z );
				break;
			case MovementTypes.ToRight:
				mInitialPosition = OriginalPosition - mWidthIncVector;
				lOvershoot = Mathf.Abs( mFinalPosition.x - mInitialPosition.x ) * _sharePositionModifier;
				mFirulaPosition = new Vector3( mFinalPosition.x + lOvershoot, mFinalPosition.y, mFinalPosition.z );
				break;
			case MovementTypes.ToUp:
				mInitialPosition = OriginalPosition - mHeightIncVector;
				lOvershoot = Mathf.Abs( mFinalPosition.y - mInitialPosition.y ) * _sharePositionModifier;
				mFirulaPosition = new Vector3( mFinalPosition.x, mFinalPosition.y + lOvershoot, mFinalPosition.z );
				break;
			case MovementTypes.ToDown:
				mInitialPosition = OriginalPosition + mHeightIncVector;
				lOvershoot = Mathf.Abs( mFinalPosition.y - mInitialPosition.y ) * _sharePositionModifier;
				mFirulaPosition = new Vector3( mFinalPosition.x, mFinalPosition.y - lOvershoot, mFinalPosition.z );
				break;
			default:
				break;
			}

			// Removing swaps the endpoints so the layer leaves the way it arrived, and it skips
			// the overshoot phase.
			if ( removing ) {
				Vector3 lInitialPosition = mInitialPosition;
				mInitialPosition = mFinalPosition;
				mFinalPosition = lInitialPosition;
				Firula = false;
			}

			SetPosition( 0 );
		}

		public override void Reset () {
			transform.position = OriginalPosition;
		}

		protected override bool CustomUpdate (float deltaTime) {
			mElapsedTime += deltaTime;
			// When a phase ends with Firula set, the settle phase starts from the overshoot point
			// and lasts mShakeTime. Clearing Firula makes SetPosition aim at mFinalPosition from
			// then on.
			if ( mElapsedTime >= mTargetTime ) {
				if ( Firula ) {
					Firula = false;
					mElapsedTime = 0;
					mTargetTime = mShakeTime;
					mInitialPosition = mFirulaPosition;
				} else {
					// Snaps to the end before reporting completion, since the last frame's lerp
					// fraction is usually below 1.
					SetPosition( 1 );
					return true;
				}
			} else {
				float lNormalized = mElapsedTime / mTargetTime;
				SetPosition( lNormalized );
			}

			return false;
		}

		private void SetPosition ( float normalizedElapsedTime ) {
			if ( Firula ) {
				transform.position = Vector3.Lerp( mInitialPosition, mFirulaPosition, normalizedElapsedTime );
			} else {
				transform.position = Vector3.Lerp( mInitialPosition, mFinalPosition, normalizedElapsedTime );
			}
		}
	}
}
