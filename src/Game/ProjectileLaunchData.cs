using UnityEngine;

namespace Game
{
    /// <summary>
    /// Everything a projectile needs to fly: start, direction, speed, damage, range, the optional
    /// status effect, and whether an enemy fired it.
    /// </summary>
    public readonly struct ProjectileLaunchData
    {
        private const float EnemyShotSpeed = 6f;

        public Vector2 StartPosition { get; }
        public Vector2 Direction { get; }
        public float Speed { get; }
        public int Damage { get; }
        public float KnockbackForce { get; }
        public DamageType DamageType { get; }
        public float AttackRange { get; }
        public StatusEffectData? OptAttackEffect { get; }
        public bool IsEnemyShot { get; }

        public ProjectileLaunchData(
            Vector2 startPosition,
            Vector2 direction,
            float speed,
            int damage,
            float knockbackForce,
            DamageType damageType,
            float attackRange,
            StatusEffectData? optAttackEffect,
            bool isEnemyShot = false)
        {
            StartPosition = startPosition;
            Direction = direction;
            Speed = speed;
            Damage = damage;
            KnockbackForce = knockbackForce;
            DamageType = damageType;
            AttackRange = attackRange;
            OptAttackEffect = optAttackEffect;
            IsEnemyShot = isEnemyShot;
        }

        /// <summary>
        /// A physical shot from the enemy's position at the target, with the enemy's damage and
        /// attack range.
        /// </summary>
        public static ProjectileLaunchData FromEnemy(IEnemy enemy, Vector2 enemyPosition, Vector2 targetPosition)
        {
            return new ProjectileLaunchData(
                startPosition: enemyPosition,
                direction: (targetPosition - enemyPosition).normalized,
                speed: EnemyShotSpeed,
                damage: enemy.Damage,
                knockbackForce: 0f,
                damageType: DamageType.Physical,
                attackRange: enemy.AttackRange,
                optAttackEffect: null,
                isEnemyShot: true);
        }
    }
}
