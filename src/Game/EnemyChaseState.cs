/*
 * Chase state: while the target is outside the attack band it steers the enemy along the ability's
 * movement direction, and hands off to retreat, attack or dead as soon as their conditions hold.
 */
using UnityEngine;

namespace Game
{
    public sealed class EnemyChaseState: IEnemyState
    {
        private readonly EnemyContext _context;

        public EnemyChaseState(EnemyContext context)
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

            // The too-close check comes first, so with AttackRange 4 anything under 3.4 retreats
            // and 3.4 to 4.2 attacks.
            if (distance < _context.MinAttackDistance)
            {
                _context.StateMachine.SetState(_context.RetreatState);
                return;
            }
            
            if (distance <= _context.MaxAttackDistance)
            {
                _context.StateMachine.SetState(_context.AttackState);
                return;
            }
            
            // Only the ability decides the heading here, so a patrolling ability can wander
            // between its points instead of closing in on the target.
            var direction = _context.Ability.GetMoveDirection(
                _context.Enemy,
                _context.EnemyPosition,
                _context.TargetPosition
            );
            
            _context.View.Move(
                direction,
                _context.Enemy.MoveSpeed,
                Time.deltaTime
            );
        }
    }
}
