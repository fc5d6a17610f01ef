/*
 * Melee movement heads straight for the target and stops once it is within AttackRange; attacking
 * raises a projectile launch from the enemy toward the target.
 */
using UnityEngine;

namespace Game
{
    public sealed class MeleeAttackAbility: IEnemyAbility
    {
        public EnemyAbilityType Type => EnemyAbilityType.MeleeAttack;
        
        public Vector2 GetMoveDirection(
            IEnemy enemy,
            Vector2 enemyPosition,
            Vector2 targetPosition
            )
        {
            var toTarget = targetPosition - enemyPosition;
            
            // Inside range the zero vector makes EnemyView.Move skip the step.
            if (toTarget.magnitude <= enemy.AttackRange)
                return Vector2.zero;
            
            return toTarget.normalized;
        }

        public void Attack(
            IEnemy enemy,
            Vector2 enemyPosition,
            Vector2 targetPosition
            )
        {
            enemy.RaiseAttack(ProjectileLaunchData.FromEnemy(enemy, enemyPosition, targetPosition));
        }
    }
}
