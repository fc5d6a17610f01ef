/*
 * One room's settings: a room number and several enemy variants, of which one usable variant is
 * picked at random for spawning.
 */
using System;
using UnityEngine;

namespace Game
{
    [Serializable]
    public sealed class LevelData
    {
        [SerializeField] private int _roomNumber;
        [SerializeField] private EnemyAbilityTypes[] _enemyVariants;
        
        public int RoomNumber => _roomNumber;
        
        public EnemyAbilityType[] GetRandomEnemyTypes()
        {
            if (_enemyVariants == null || _enemyVariants.Length == 0)
                return Array.Empty<EnemyAbilityType>();

            // The first pass counts variants that are non-null and have enemies, so the random
            // pick is uniform over usable ones only.
            var availableCount = 0;
            
            for (int i = 0; i < _enemyVariants.Length; i++)
            {
                var variant = _enemyVariants[i];
                if (variant != null && variant.HasEnemies)
                    availableCount++;
            }

            if (availableCount == 0)
                return Array.Empty<EnemyAbilityType>();

            var randomIndex = UnityEngine.Random.Range(0, availableCount);
            var currentAvailableIndex = 0;

            // The second pass walks the usable variants in order: with [A, null, empty, B] the
            // count is 2, and a roll of 1 returns B.
            for (int i = 0; i < _enemyVariants.Length; i++)
            {
                var variant = _enemyVariants[i];
                if (variant == null || !variant.HasEnemies)
                    continue;

                if (currentAvailableIndex == randomIndex)
                    return variant.EnemyTypes;

                currentAvailableIndex++;
            }

            return Array.Empty<EnemyAbilityType>();
        }
    }
}
