/*
 * A part of a character's figure that shows the side the character looks to: looking West it is
 * mirrored on X, looking East it is not; North and South keep the side it had.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters
{
	public class BaseCharacterPiece : MonoBehaviour
	{
		private Direction _mCurrentDirection;

		public Direction CurrentDirection
		{
			get { return _mCurrentDirection; }
			set
			{
				_mCurrentDirection = value;

				OnDirectionSet(value);
			}
		}

		protected virtual void OnDirectionSet(Direction direction)
		{
			Direction lSide = direction.GetDirectionToFace();
			if (lSide == Direction.West || lSide == Direction.East)
			{
				Vector3 lScale = transform.localScale;
				float lWidth = Mathf.Abs(lScale.x);
				lScale.x = lSide == Direction.West ? -lWidth : lWidth;
				transform.localScale = lScale;
			}
		}
	}
}
