/*
 * Callback contract for objects told when a BaseEnemy is killed.
 */
using peldador.Cydevex.Characters.Enemies;

public interface IEnemyListener
{
    void OnEnemyKilled(BaseEnemy baseEnemyBehaviour);
}
