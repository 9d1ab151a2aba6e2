/*
 * Identifies a level by its campaign and its number in the campaign. Two identifications of the
 * same level are equal (and hash alike), so they can be kept in sets and compared.
 */
namespace peldador.Cydevex.LevelManagement
{
	public class LevelIdentification
	{
		private const string LEVEL_LABEL_FORMAT = "{0}-{1}";

		private readonly int _mCampaign;
		private readonly int _mLevel;

		public LevelIdentification(int campaign, int level)
		{
			this._mCampaign = campaign;
			this._mLevel = level;
		}

		public int Campaign
		{
			get { return this._mCampaign; }
		}

		public int Level
		{
			get { return this._mLevel; }
		}

		public override int GetHashCode()
		{
			return (this.Campaign * 397) ^ this.Level;
		}

		public override bool Equals(object obj)
		{
			LevelIdentification identification = obj as LevelIdentification;
			return identification != null && this.Campaign == identification.Campaign && this.Level == identification.Level;
		}

		public override string ToString()
		{
			return string.Format(LEVEL_LABEL_FORMAT, this.Campaign, this.Level);
		}
	}
}
