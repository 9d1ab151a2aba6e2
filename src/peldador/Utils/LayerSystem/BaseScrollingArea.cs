/*
 * A touch area whose content is dragged to scroll. The subclass reports the content's borders in
 * this object's local space. A drag moves this object with the finger (screen pixels turned into
 * world units by the layer manager's normalizers), but never so far that the content stops covering
 * the layer camera's drawing area; along an axis where the content is not larger than that area it
 * does not move. A drag that begins on a button scrolls only once the finger has gone a few pixels
 * away; OnTouchMoved answers true while scrolling, so that the button is let go.
 */
using peldador.Utils.Extensions;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	public abstract class BaseScrollingArea : MonoBehaviour
	{
		private const float BUTTON_DRAG_THRESHOLD = 20f;

		private bool mTouching;
		private bool mScrolling;
		private Vector3 mStartScreenPosition;
		private Vector3 mLastScreenPosition;

		protected abstract Vector3 GetTopRightAreaBorder();

		protected abstract Vector3 GetBottomLeftAreaBorder();

		public void OnTouchBegan(Vector3 screenPosition, Vector3 worldPoint, bool buttonPressed)
		{
			mTouching = true;
			mScrolling = !buttonPressed;
			mStartScreenPosition = mLastScreenPosition = screenPosition;
		}

		public bool OnTouchMoved(Vector3 screenPosition)
		{
			if (!mTouching)
			{
				return false;
			}
			if (!mScrolling && (screenPosition - mStartScreenPosition).magnitude >= BUTTON_DRAG_THRESHOLD)
			{
				mScrolling = true;
			}
			if (mScrolling)
			{
				Vector3 delta = screenPosition - mLastScreenPosition;
				ScrollBy(new Vector3(delta.x * LayerManager.ScreenWidthNormalizer, delta.y * LayerManager.ScreenHeightNormalizer, 0f));
			}
			mLastScreenPosition = screenPosition;
			return mScrolling;
		}

		public void OnTouchEnded(Vector3 screenPosition)
		{
			OnTouchMoved(screenPosition);
			mTouching = mScrolling = false;
		}

		private void ScrollBy(Vector3 shift)
		{
			Vector3 contentMin = transform.TransformPoint(GetBottomLeftAreaBorder()) + shift;
			Vector3 contentMax = transform.TransformPoint(GetTopRightAreaBorder()) + shift;
			Camera camera = GetComponentInParent<Camera>();
			Vector3 center = camera.transform.position;
			Vector3 halfSize = camera.GetOrtographicDrawingSize() / 2f;
			shift.x = LimitShift(shift.x, contentMin.x, contentMax.x, center.x - halfSize.x, center.x + halfSize.x);
			shift.y = LimitShift(shift.y, contentMin.y, contentMax.y, center.y - halfSize.y, center.y + halfSize.y);
			transform.position = transform.position + shift;
		}

		// The shift corrected so that the shifted content still covers the view; none when the
		// content is not larger than the view (or has no extent at all).
		private static float LimitShift(float shift, float contentMin, float contentMax, float viewMin, float viewMax)
		{
			if (!(contentMax - contentMin > viewMax - viewMin))
			{
				return 0f;
			}
			if (contentMin > viewMin)
			{
				return shift - (contentMin - viewMin);
			}
			if (contentMax < viewMax)
			{
				return shift + (viewMax - contentMax);
			}
			return shift;
		}
	}
}
