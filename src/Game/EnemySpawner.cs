/*
 * Creates enemies from configured prefab entries at random spawn points, injecting each through
 * the Zenject container and initializing it with its config and the spawn points as a patrol path.
 * SpawnByType serves level-driven spawns by ability type and SpawnRandom picks any entry; both
 * funnel into SpawnInternal, which records the facade so GetEnemies can list live models later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Game
{
    public sealed class EnemySpawner: MonoBehaviour
    {
        [SerializeField] private Transform[] _spawnPoints;
        [SerializeField] private EnemySpawnEntry[] _enemies;

        [Serializable]
        public sealed class EnemySpawnEntry
        {
            public EnemyAbilityType Type;

            public EnemyConfig Config;
            public EnemyFacade Prefab;
        }

        private readonly List<EnemyFacade> _enemyFacades = new();
        private DiContainer _container;

        [Inject]
        public void Construct(DiContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Returns null when there are no spawn points or entries, or no complete entry of that
        /// type, and logs a warning in the last case.
        /// </summary>
        public Enemy SpawnByType(EnemyAbilityType type)
        {
            if (!HasSpawnPoints() || !HasEnemies())
                return null;

            var entry = GetEntry(type);
            if (entry == null)
            {
                Debug.LogWarning($"EnemySpawner: не найден враг типа {type}");
                return null;
            }

            // Random.Range with integers excludes the upper bound, so every index from 0 to
            // Length-1 can be picked.
            var spawnPoint = _spawnPoints[UnityEngine.Random.Range(0, _spawnPoints.Length)];
            return SpawnInternal(entry, spawnPoint.position);
        }

        public void SpawnRandom()
        {
            if (!HasSpawnPoints() || !HasEnemies())
                return;

            var spawnPoint = _spawnPoints[UnityEngine.Random.Range(0, _spawnPoints.Length)];
            // The random entry is not checked here; an incomplete entry makes SpawnInternal return
            // without spawning.
            var randomEntry = _enemies[UnityEngine.Random.Range(0, _enemies.Length)];

            SpawnInternal(randomEntry, spawnPoint.position);
        }

        /// <summary>
        /// Returns the first entry whose type matches and which has both a config and a prefab;
        /// null and incomplete entries are skipped.
        /// </summary>
        private EnemySpawnEntry GetEntry(EnemyAbilityType type)
        {
            if (_enemies == null)
                return null;

            for (int i = 0; i < _enemies.Length; i++)
            {
                var entry = _enemies[i];
                if (entry == null)
                    continue;
                
                if (entry.Type == type && entry.Config != null && (entry.Prefab != null))
                    return entry;
            }

            return null;
        }

        private Enemy SpawnInternal(EnemySpawnEntry entry, Vector3 position)
        {
            if (entry == null || entry.Config == null || entry.Prefab == null)
                return null;

            // The container instantiates the prefab and runs its inject methods, so the facade has
            // its dependencies before Initialize is called.
            var enemyFacade = _container.InstantiatePrefabForComponent<EnemyFacade>(
                entry.Prefab,
                position,
                Quaternion.identity
            );
            enemyFacade.Initialize(entry.Config, GetSpawnPointPositions());
            _enemyFacades.Add(enemyFacade);

            return enemyFacade.Enemy;
        }

        private Vector2[] GetSpawnPointPositions()
        {
            var positions = new Vector2[_spawnPoints.Length];

            for (int i = 0; i < _spawnPoints.Length; i++)
            {
                // Each Vector3 position is converted to Vector2, dropping z.
                positions[i] = _spawnPoints[i].position;
            }

            return positions;
        }

        private bool HasSpawnPoints()
        {
            return _spawnPoints != null && _spawnPoints.Length > 0;
        }
        
        private bool HasEnemies()
        {
            return _enemies != null && _enemies.Length > 0;
        }

        public List<Enemy> GetEnemies()
        {
            var list = new List<Enemy>();

            foreach (var item in _enemyFacades)
            {
                // Destroyed facades compare equal to null under Unity's object equality, so dead
                // enemies are left out.
                if (item == null || item.Enemy is null)
                    continue;
                
                list.Add(item.Enemy);
            }

            return list;
        }
    }
}
