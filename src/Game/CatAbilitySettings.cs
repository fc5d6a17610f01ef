/*
 * Inspector-tunable numbers for cat abilities, each with a default value and a Min or Range
 * attribute that bounds the field in the inspector. The setters are private, so the values come
 * only from serialization.
 */
using System;
using UnityEngine;

namespace Game
{
    [Serializable]
    public sealed class CatAbilitySettings
    {
        [field: SerializeField, Min(1f)]
        public float AttackSpeedMultiplier { get; private set; } = 1.35f;

        /// <summary>
        /// Because the range is 0.1 to 1, this value used as a factor can only keep or reduce what
        /// it scales.
        /// </summary>
        [field: SerializeField, Range(0.1f, 1f)]
        public float DoubleProjectileAttackRateMultiplier { get; private set; } = 0.7f;

        [field: SerializeField, Min(2f)]
        public int DoubleProjectileCount { get; private set; } = 2;

        /// <summary>
        /// The float bounds on this int field show in the inspector as a slider from 1 to 3.
        /// </summary>
        [field: SerializeField, Range(1f, 3f)]
        public int OrbitProjectileCount { get; private set; } = 3;

        [field: SerializeField, Min(1f)]
        public float ProjectileScaleMultiplier { get; private set; } = 1.5f;

        [field: SerializeField, Min(1f)]
        public float MoveSpeedMultiplier { get; private set; } = 1.3f;
    }
}
