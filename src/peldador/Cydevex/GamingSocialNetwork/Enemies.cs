/*
 * The kinds of enemy counted by the EnemiesKillsAccounter: the three kinds each campaign has
 * (Constants.ACHIEVEMENT_CAMPAIGN_KILLS_NUMBER_OF_ENEMIES), by their order of appearance in it.
 * Total is the number of kinds.
 */
namespace peldador.Cydevex.GamingSocialNetwork
{
	public enum Enemies
	{
		FirstEnemy,
		SecondEnemy,
		ThirdEnemy,
		Total
	}
}
