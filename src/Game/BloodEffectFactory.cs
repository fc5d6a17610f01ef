/*
 * Maps a cat's blood type to the status effect its projectiles carry. Type A gives a two-second
 * fire effect dealing 2 damage per second. Type B gives a two-second ice slow with no damage,
 * lowering move and attack speed to 0.65. Type AB gives a one-second water effect with 1 damage
 * per second and 0.8 multipliers, and any other type gives no effect at all. Cat.Attack requests
 * the effect for each shot, and Enemy keeps data of this shape in its list of active effects.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Immutable description of one effect. A multiplier of 1 means no slowdown, because Enemy
    /// starts its multipliers at 1 and keeps the lowest value among its active effects.
    /// </summary>
    public readonly struct StatusEffectData
    {
        public StatusEffectType Type { get; }
        public float Duration { get; }
        public float DamagePerSecond { get; }
        public float MoveSpeedMultiplier { get; }
        public float AttackSpeedMultiplier { get; }
        public DamageType PeriodicDamageType { get; }

        public StatusEffectData(
            StatusEffectType type,
            float duration,
            float damagePerSecond,
            float moveSpeedMultiplier,
            float attackSpeedMultiplier,
            DamageType periodicDamageType)
        {
            Type = type;
            Duration = duration;
            DamagePerSecond = damagePerSecond;
            MoveSpeedMultiplier = moveSpeedMultiplier;
            AttackSpeedMultiplier = attackSpeedMultiplier;
            PeriodicDamageType = periodicDamageType;
        }
    }

    public class BloodEffectFactory
    {
        /// <summary>
        /// The result is nullable so that "no effect" for an unlisted blood type can be told apart
        /// from a real effect.
        /// </summary>
        public StatusEffectData? CreateStatusEffect(BloodType bloodType)
        {
            switch (bloodType)
            {
                case BloodType.A:
                    return new StatusEffectData(
                        StatusEffectType.Fire,
                        duration: 2f,
                        damagePerSecond: 2f,
                        moveSpeedMultiplier: 1f,
                        attackSpeedMultiplier: 1f,
                        periodicDamageType: DamageType.Fire);

                case BloodType.B:
                    return new StatusEffectData(
                        StatusEffectType.Ice,
                        duration: 2f,
                        damagePerSecond: 0f,
                        moveSpeedMultiplier: 0.65f,
                        attackSpeedMultiplier: 0.65f,
                        periodicDamageType: DamageType.Ice);

                case BloodType.AB:
                    return new StatusEffectData(
                        StatusEffectType.Water,
                        duration: 1f,
                        damagePerSecond: 1f,
                        moveSpeedMultiplier: 0.8f,
                        attackSpeedMultiplier: 0.8f,
                        periodicDamageType: DamageType.Water);

                // Cat passes this null on as the projectile's optional attack effect, so the shot
                // carries no status effect.
                default:
                    return null;
            }
        }
    }
}
