/*
 * Attack state of the enemy state machine: each frame it checks for death and target distance,
 * leaving for chase or retreat when the target leaves the attack band, and otherwise fires through
 * the ability at a rate-limited pace.
 */
using UnityEngine;

namespace Game
{
    public sealed class EnemyAttackState: IEnemyState
    {
        private readonly EnemyContext _context;

        public EnemyAttackState(EnemyContext context)
        {
            _context = context;
        }
        
        public void Enter()
        {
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
            
            var distance = _context.DistanceToTarget;
            
            if (distance > _context.MaxAttackDistance)
            {
                _context.StateMachine.SetState(_context.ChaseState);
                return;
            }

            if (distance < _context.MinAttackDistance)
            {
                _context.StateMachine.SetState(_context.RetreatState);
                return;
            }
            
            // A zero or negative rate never fires, which also keeps the division below from
            // dividing by zero.
            if (_context.Enemy.AttackRate <= 0f)
                return;
            
            if (Time.time < _context.NextAttackTime)
                return;
            
            // The cooldown is the reciprocal of the rate: with AttackRate 2 and Time.time 10, the
            // next shot is allowed at 10.5; NextAttackTime starts at 0, so the first shot is
            // immediate.
            _context.NextAttackTime = Time.time + 1 / _context.Enemy.AttackRate;
            _context.Ability.Attack(_context.Enemy, _context.EnemyPosition, _context.TargetPosition);
        }
    }
}
