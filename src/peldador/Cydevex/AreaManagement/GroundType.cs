/*
 * The kind of ground under a position, read from the int value of the tile there (see
 * Tk2dAreaContainer.GetGroundType); None where the tile carries no value.
 */
namespace peldador.Cydevex.AreaManagement
{
	public enum GroundType
	{
		None = 0
	}
}
