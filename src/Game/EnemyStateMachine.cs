/*
 * Holds the single current enemy state, runs Exit on the old state and Enter on the new one when
 * switching, and ticks the current state.
 */
namespace Game
{
    public sealed class EnemyStateMachine
    {
        public IEnemyState CurrentState { get; private set; }
        
        public void SetState(IEnemyState newState)
        {
            // Setting the same state again does nothing, so Enter is not re-run.
            if (CurrentState == newState)
                return;
        
            CurrentState?.Exit();
            CurrentState = newState;
            CurrentState?.Enter();
        }

        public void Tick()
        {
            CurrentState?.Tick();
        }
    }
}
