/*
 * Patrol-style ability: instead of heading for the target, it walks between randomly chosen patrol
 * points and picks a different point each time it comes within reach, and it attacks by raising a
 * projectile launch from the enemy toward the target. An index of -1 marks that no points are set,
 * and movement then returns zero.
 */
using UnityEngine;

namespace Game
{
    public sealed class FastAttackAbility: IEnemyAbility, IPatrolPathAbility
    {
        private const float ReachDistance = 0.15f;

        private Vector2[] _patrolPoints;
        private int _currentPointIndex;
        
        public EnemyAbilityType Type => EnemyAbilityType.FastAttack;
        
        public void SetPatrolPoints(Vector2[] patrolPoints, Vector2 startPosition)
        {
            _patrolPoints = patrolPoints;

            if (_patrolPoints == null || _patrolPoints.Length == 0)
            {
                _currentPointIndex = -1;
                return;
            }

            _currentPointIndex = GetRandomPointIndex(-1);
        }

        public Vector2 GetMoveDirection(
            IEnemy enemy, 
            Vector2 enemyPosition,
            Vector2 targetPosition
            )
        {
            // Also covers GetMoveDirection being called before SetPatrolPoints.
            if (_patrolPoints == null || _patrolPoints.Length == 0 || _currentPointIndex < 0)
                return Vector2.zero;

            var currentTarget = _patrolPoints[_currentPointIndex];
            var delta = currentTarget - enemyPosition;

            // Compares squared lengths to avoid a square root: 0.15 squared is 0.0225.
            if (delta.sqrMagnitude <= ReachDistance * ReachDistance)
            {
                _currentPointIndex = GetRandomPointIndex(_currentPointIndex);
                
                currentTarget = _patrolPoints[_currentPointIndex];
                delta = currentTarget - enemyPosition;
            }

            // With a single patrol point the same point is chosen again, so standing on it yields
            // no movement.
            if (delta.sqrMagnitude <= Mathf.Epsilon)
                return Vector2.zero;
        
            return delta.normalized;
        }
        
        public void Attack(
            IEnemy enemy,
            Vector2 enemyPosition,
            Vector2 targetPosition
            )
        {
            enemy.RaiseAttack(ProjectileLaunchData.FromEnemy(enemy, enemyPosition, targetPosition));
        }
        
        private int GetRandomPointIndex(int currentIndex)
        {
            if (_patrolPoints == null || _patrolPoints.Length == 0)
                return -1;

            if (_patrolPoints.Length == 1)
                return 0;

            int randomIndex;

            // Rerolls until the index differs from the current one; a currentIndex of -1 accepts
            // the first roll.
            do
            {
                randomIndex = Random.Range(0, _patrolPoints.Length);
            } while (randomIndex == currentIndex);

            return randomIndex;
        }
    }
}
