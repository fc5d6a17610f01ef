/*
 * Short stagger after a hit: on entry it sets a deadline 0.15 s ahead, ignores everything but
 * death until then, and afterwards picks retreat, chase or attack from the current distance.
 */
using UnityEngine;

namespace Game
{
    public sealed class EnemyHurtState: IEnemyState
    {
        private readonly EnemyContext _context;

        public EnemyHurtState(EnemyContext context)
        {
            _context = context;
        }

        public void Enter()
        {
            // With Time.time 5.0 the stagger lasts until 5.15.
            _context.HurtUntilTime = Time.time + 0.15f;
        }

        public void Exit()
        {
        }

        public void Tick()
        {
            if (!_context.Enemy.IsAlive)
            {
                _context.StateMachine.SetState(_context.DeadState);
                return;
            }
            
            if (Time.time < _context.HurtUntilTime)
                return;
            
            var distance = _context.DistanceToTarget;

            if (distance < _context.MinAttackDistance)
            {
                _context.StateMachine.SetState(_context.RetreatState);
                return;
            }

            if (distance > _context.MaxAttackDistance)
            {
                _context.StateMachine.SetState(_context.ChaseState);
                return;
            }
            
            // Reached only when the distance lies inside the attack band, so attack is the
            // remaining case.
            _context.StateMachine.SetState(_context.AttackState);
        }
    }
}
