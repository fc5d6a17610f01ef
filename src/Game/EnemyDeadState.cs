/*
 * Terminal state that does nothing, so a dead enemy neither moves nor attacks.
 */
namespace Game
{
    public sealed class EnemyDeadState: IEnemyState
    {
        public void Enter()
        {
        }

        public void Exit()
        {
        }

        public void Tick()
        {
        }
    }
}
