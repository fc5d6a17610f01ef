/*
 * Retreat state: while the target is closer than the lower edge of the attack band, it moves the
 * enemy straight away from the target, switching to chase or attack once the distance allows.
 */
using UnityEngine;

namespace Game
{
    public sealed class EnemyRetreatState: IEnemyState
    {
        private readonly EnemyContext _context;

        public EnemyRetreatState(EnemyContext context)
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

            // With AttackRange 4, retreat lasts until the distance reaches 3.4; a jump past 4.2
            // goes to chase instead.
            if (distance >= _context.MinAttackDistance)
            {
                _context.StateMachine.SetState(_context.AttackState);
                return;
            }
            
            // Uses the vector from the target to the enemy and ignores the ability's own steering.
            var direction = (_context.EnemyPosition - _context.TargetPosition).normalized;
            
            _context.View.Move(
                direction,
                _context.Enemy.MoveSpeed,
                Time.deltaTime
            );
        }
    }
}
