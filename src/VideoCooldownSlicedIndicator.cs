/*
 * Shows a fill level on a sliced sprite: Awake records the sprite's full width, and UpdateProgress
 * scales the width by the progress and sets the left border to it, so 0.5 on a 20-wide sprite
 * gives 10.
 */
using UnityEngine;

public class VideoCooldownSlicedIndicator : MonoBehaviour
{
	#region fields
	tk2dSlicedSprite mSlicedSprite;
	float mCompleteWidth;
	#endregion

	#region MonoBehaviours implementation
	void Awake()
	{
		mSlicedSprite = GetComponent<tk2dSlicedSprite>();
		mCompleteWidth = mSlicedSprite.dimensions.x;
	}
	#endregion

	#region public methods
	/// <summary>
	/// Updates the progress indicator.
	/// </summary>
	/// <param name="progress">between 0 and 1</param>
	public void UpdateProgress(float progress)
	{
		mSlicedSprite.SetBorder(progress, 0f, 0f, 0f);
		mSlicedSprite.dimensions = new Vector2(mCompleteWidth * progress, mSlicedSprite.dimensions.y);
	}
	#endregion
}
