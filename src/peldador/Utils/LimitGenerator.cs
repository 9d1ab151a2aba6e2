/*
 * Maps an integer to the first registered range that contains it; both ends are inclusive, and a
 * final range may be left open above. Ranges are tested in the order they were added, so an
 * earlier overlapping range wins.
 */
using System.Collections.Generic;

namespace peldador.Utils {
	public class LimitGenerator {

		public class Limit {
			private int mInitialContainingValue;
			private int? mFinalContainingValue;

			public Limit ( int initialContainingValue, int? finalContainingValue ) {
				mInitialContainingValue = initialContainingValue;
				mFinalContainingValue = finalContainingValue;
			}

			public int InitialContainingValue {
				get { return mInitialContainingValue; }
			}

			public int? FinalContainingValue {
				get { return mFinalContainingValue; }
			}


		}

		private List<Limit> mLimits = new List<Limit>();

		public void AddLimit ( int initialContainingValue, int finalContainingValue ) {
			AddLimit( new Limit( initialContainingValue, finalContainingValue ) );
		}

		public void AddFinalLimit ( int initialContainingValue ) {
			AddLimit( new Limit( initialContainingValue, null ) );
		}

		private void AddLimit ( Limit limit ) {
			mLimits.Add( limit );
		}

		public Limit GetLimit ( int value ) {
			foreach ( var lLimit in mLimits ) {
				// After AddLimit(0, 9), AddLimit(10, 19) and AddFinalLimit(20), the value 15 gives
				// the second limit and 500 gives the open one. The value -1 matches no range, so
				// null is returned.
				if ( value >= lLimit.InitialContainingValue && ( lLimit.FinalContainingValue == null || value <= lLimit.FinalContainingValue ) ) {
					return lLimit;
				}
			}

			return null;
		}
	}
}
