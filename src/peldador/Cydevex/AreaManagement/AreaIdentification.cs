/*
 * Identifies an area by its start and end indices on the X and Y grid axes. Equality compares all
 * four indices and the hash code is cached after its first use, which lets AreaManager use
 * instances as dictionary keys. Area.GetNeighborDirection compares these indices to find shared
 * edges, and ToString gives a readable label.
 */
using peldador.Cydevex.AreaManagement;
using UnityEngine;

namespace peldador.Cydevex.AreaManagement
{
	[System.Serializable]
	public class AreaIdentification
	{
		//-------------------------------------------------------
		// Constants
		//-------------------------------------------------------
		
		const string AREA_LABEL_FORMAT = "X({0}:{1}) - Y({2}:{3})";
		
		const string X_START_INDEX_FIELD_NAME = "_xStartIndex";
		const string X_END_INDEX_FIELD_NAME = "_xEndIndex";
		const string Y_START_INDEX_FIELD_NAME = "_yStartIndex";
		const string Y_END_INDEX_FIELD_NAME = "_yEndIndex";
		
		//-------------------------------------------------------
		// Private Fields
		//-------------------------------------------------------
		
		[SerializeField]
		private int _xStartIndex;
		
		[SerializeField]
		private int _xEndIndex;
		
		[SerializeField]
		private int _yStartIndex;
		
		[SerializeField]
		private int _yEndIndex;

		/// <summary>
		/// Null until GetHashCode first runs; from then on the stored value is returned without
		/// recomputing.
		/// </summary>
		private int? mCachedHashCode;

		//-------------------------------------------------------
		// Constructors
		//-------------------------------------------------------
		
		public AreaIdentification(int xStartIndex, int xEndIndex, int yStartIndex, int yEndIndex)
		{
			this._xStartIndex = xStartIndex;
			this._xEndIndex = xEndIndex;
			this._yStartIndex = yStartIndex;
			this._yEndIndex = yEndIndex;
		}
		
		//-------------------------------------------------------
		// Public Properties
		//-------------------------------------------------------
		
		public int XStartIndex
		{
			get
			{
				return this._xStartIndex;
			}
		}
		
		public int XEndIndex
		{
			get
			{
				return this._xEndIndex;
			}
		}
		
		public int YStartIndex
		{
			get
			{
				return this._yStartIndex;
			}
		}
		
		public int YEndIndex
		{
			get
			{
				return this._yEndIndex;
			}
		}

		//-------------------------------------------------------
		// Public Methods
		//-------------------------------------------------------
		
		public override int GetHashCode()
		{
            if (this.mCachedHashCode == null)
            {
                // The hash is taken from the decimal strings joined with no separator, so (1, 23,
                // 4, 5) and (12, 3, 4, 5) both give "12345" and share a hash; Equals still tells
                // them apart.
                var hashFormula = this.XStartIndex.ToString() + this.XEndIndex.ToString() + this.YStartIndex.ToString() + this.YEndIndex.ToString();
                this.mCachedHashCode = hashFormula.GetHashCode();
            }

            return this.mCachedHashCode.Value;
		}
		
		public override bool Equals (object obj)
		{
			if (obj is AreaIdentification)
			{
				AreaIdentification identification = (AreaIdentification)obj;
				
				// Exact match on all four indices; null or any other type returns false.
				return this.XStartIndex == identification.XStartIndex && 
						this.XEndIndex == identification.XEndIndex && 
						this.YStartIndex == identification.YStartIndex && 
						this.YEndIndex == identification.YEndIndex;
			}
			
			return false;
		}
		
		public override string ToString()
		{
			// Example: indices 1, 3, 2, 4 give "X(1:3) - Y(2:4)".
			return string.Format(AREA_LABEL_FORMAT, this.XStartIndex, this.XEndIndex, this.YStartIndex, this.YEndIndex);
		}
	}
}
