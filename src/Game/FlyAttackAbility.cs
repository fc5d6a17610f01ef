/*
 * Ranged flyer movement: it keeps a preferred distance from the target, approaching when too far,
 * backing off when too near, and circling sideways with a small radial correction inside the
 * tolerance band.
 */
using UnityEngine;

namespace Game
{
    public sealed class FlyAttackAbility: IEnemyAbility
    {
        private const float DistanceTolerance = 0.25f;
        private const float PreferredDistanceFactor = 0.8f;
        private const float MinPreferredDistance = 1.2f;
        private const float OrbitCorrectionWeight = 0.15f;

        public EnemyAbilityType Type => EnemyAbilityType.FlyAttack;
        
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

            var towardsTarget = toTarget.normalized;

            // With AttackRange 3 this is 2.4, so the enemy approaches beyond 2.65 and backs off
            // below 2.15; small ranges are floored at 1.2.
            var preferredDistance = Mathf.Max(
                MinPreferredDistance,
                enemy.AttackRange * PreferredDistanceFactor);

            if (distance > preferredDistance + DistanceTolerance)
            {
                return towardsTarget;
            }
            
            if (distance < preferredDistance - DistanceTolerance)
            {
                return -towardsTarget;
            }
            
            // The target direction rotated 90 degrees counterclockwise, giving tangential motion
            // around the target.
            var sideDirection = new Vector2(-towardsTarget.y, towardsTarget.x);
            
            var correction = preferredDistance - distance;
            // Too close pushes outward and too far pulls inward: at distance 2.3 with preferred
            // 2.4, the outward term is 0.1, scaled by 0.15 below.
            var radialCorrection = correction > 0f
                ? -towardsTarget * Mathf.Abs(correction)
                : towardsTarget * Mathf.Abs(correction);

            var combinedDirection = sideDirection + radialCorrection * OrbitCorrectionWeight;
            
            return combinedDirection.normalized;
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
