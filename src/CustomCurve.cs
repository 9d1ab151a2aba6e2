using UnityEngine;

[System.Serializable]
public class CustomCurve  {

	[SerializeField]
	private AnimationCurve _curve;

	private float mFirstUnormalizedTime;
	private float mTimeDifference;
	private float mFirstUnormalizedSpace;
	private float mSpaceDifference;
	private bool mInitialized;


	public void Initialize(){
		mFirstUnormalizedTime = _curve.keys[0].time;
		float lastUnormalizedTime = _curve.keys[_curve.length-1].time;
		mTimeDifference = lastUnormalizedTime - mFirstUnormalizedTime;


		mFirstUnormalizedSpace = _curve.keys[0].value;
		float lastUnormalizedSpace = _curve.keys[_curve.length-1].value;
		mSpaceDifference = lastUnormalizedSpace - mFirstUnormalizedSpace;

		mInitialized = true;
	}

	private bool IsCurveAlwaysAscending () {
		for (int i = 1; i < _curve.keys.Length; i++) {
			Keyframe currentKey = _curve.keys [i - 1];
			Keyframe nextKey = _curve.keys [i];
			if(currentKey.value > nextKey.value){
				return false;
			}
		}
		return true;
	}

	private float GetUnormalizedTime(float normalizedTime){
		return mFirstUnormalizedTime + normalizedTime * mTimeDifference;
	}
	private float GetNormalizedSpace(float unormalizedSpace){
		return ((unormalizedSpace - mFirstUnormalizedSpace)/mSpaceDifference);
	}


	/// <summary>
	/// Get the position that this normalized time has in this space.
	/// </summary>
	/// <returns>A value between 0 and 1, where 0 is the initial point in the curve and 1 is the final point.</returns>
	/// <param name="normalizedTime">Normalized time.</param>
	public float GetSpace(float normalizedTime){
		float unormalizedTime = GetUnormalizedTime (normalizedTime);
		float unormalizedSpace = _curve.Evaluate (unormalizedTime);

		float normalizedSpace = GetNormalizedSpace (unormalizedSpace);

		return normalizedSpace;
	}
}
