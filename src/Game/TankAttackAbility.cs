/*
 * Tank movement keeps the enemy near AttackRange: it approaches beyond the tolerance band, backs
 * off inside it and holds still within it; attacks raise a projectile launch from the enemy toward
 * the target.
 */
using UnityEngine;

namespace Game
{
    public sealed class TankAttackAbility: IEnemyAbility
    {
        private const float DistanceTolerance = 0.25f;
        
        public EnemyAbilityType Type => EnemyAbilityType.TankAttack;
        
        public Vector2 GetMoveDirection(
            IEnemy enemy,
            Vector2 enemyPosition,
            Vector2 targetPosition
            )
        {
            var toTarget = targetPosition - enemyPosition;
            var distance = toTarget.magnitude;

            // A zero distance returns zero before normalizing, so no direction is taken from a
            // zero vector.
            if (distance <= Mathf.Epsilon)
                return Vector2.zero;

            if (distance > enemy.AttackRange + DistanceTolerance)
            {
                return toTarget.normalized;
            }
            
            // With AttackRange 2, the enemy backs off below 1.75 and approaches beyond 2.25.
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
