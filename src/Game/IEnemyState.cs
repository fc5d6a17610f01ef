/*
 * Enemy state contract with Enter, Exit and repeated Tick hooks.
 */
namespace Game
{
    public interface IEnemyState
    {
        void Enter();
        void Exit();
        void Tick();
    }
}
