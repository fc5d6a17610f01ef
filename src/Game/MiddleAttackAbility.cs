/*
 * Mid-range movement holds the enemy near AttackRange: it approaches when farther than the
 * tolerance band, backs away when nearer, and stays put inside it; attacking raises a projectile
 * launch toward the target.
 */
using UnityEngine;

namespace Game
{
    public sealed class MiddleAttackAbility: IEnemyAbility
    {
        private const float DistanceTolerance = 0.25f;

        public EnemyAbilityType Type => EnemyAbilityType.MiddleAttack;

        public Vector2 GetMoveDirection(
            IEnemy enemy,
            Vector2 enemyPosition,
            Vector2 targetPosition
            )
        {
            var toTarget = targetPosition - enemyPosition;
            var distance = toTarget.magnitude;

            if (distance <= Mathf.Epsilon)
                return Vector2.zero;

            // With AttackRange 4 the band is 3.75 to 4.25; at distance 5 it approaches, at 3 it
            // backs off, and at 4 it returns zero.
            if (distance > enemy.AttackRange + DistanceTolerance)
            {
                return toTarget.normalized;
            }
            
            if (distance < enemy.AttackRange - DistanceTolerance)
            {
                return -toTarget.normalized * 0.5f;
            }
            
            return Vector2.zero;
        }
        
        public void Attack(
            IEnemy enemy,
            Vector2 enemyPosition,
            Vector2 targetPosition)
        {
            enemy.RaiseAttack(ProjectileLaunchData.FromEnemy(enemy, enemyPosition, targetPosition));
        }
    }
}
