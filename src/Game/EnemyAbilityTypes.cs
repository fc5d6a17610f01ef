/*
 * Serialized list of enemy ability types for one room variant, exposed as a never-null array plus
 * a check for whether it holds any entries.
 */
using System;
using UnityEngine;

namespace Game
{
    [Serializable]
    public sealed class EnemyAbilityTypes
    {
        [SerializeField] private EnemyAbilityType[] _enemyTypes;

        public EnemyAbilityType[] EnemyTypes => _enemyTypes ?? Array.Empty<EnemyAbilityType>();
        public bool HasEnemies => _enemyTypes != null && _enemyTypes.Length > 0;
    }
}
