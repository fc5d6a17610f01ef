/*
 * Runs a level as a series of rooms: on start it spawns room 0's enemy line-up through the
 * spawner, tracks each spawned enemy's death, and marks the room cleared, showing the teleport,
 * once none remain. TryStartNextRoom then fades the screen, advances the room index and spawns the
 * next room, or ends the game as a win after the last room. EndGame resets all room state and
 * raises OnEndGame, and the counts are published as (alive, total).
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Game
{
    public sealed class LevelManager : MonoBehaviour
    {
        [SerializeField] private EnemySpawner _enemySpawner;
        [SerializeField] private LevelConfig _levelConfig;
        [SerializeField] private GameObject _teleport;
        [SerializeField] private BlackScreenFader _screenFader;

        /// <summary>
        /// Models of the current room that are still alive; each listed model has this manager's
        /// death handler subscribed.
        /// </summary>
        private readonly List<Enemy> _currentRoomEnemies = new();

        private int _currentRoomIndex = -1;
        private int _aliveEnemiesCount;
        private int _totalEnemiesCount;

        private bool _isStarted;
        private bool _roomCleared;
        private bool _isTransitioning;
        
        public event Action<bool> OnEndGame;
        public event Action OnStartNextRoom;
        public event Action OnRoomCleared;
        public event Action<int, int> OnEnemiesCountChanged;

        [Inject]
        private void Construct(ICat cat)
        {
            // The cat's death ends the level as a loss.
            cat.OnDied += () => EndGame(false);
        }

        private void Start()
        {
            StartGame();
        }

        /// <summary>
        /// Drops the death subscriptions so surviving enemies stop calling into a destroyed
        /// manager.
        /// </summary>
        private void OnDestroy()
        {
            UnsubscribeFromCurrentRoomEnemies();
        }

        private void StartGame()
        {
            _isStarted = true;
            _currentRoomIndex = 0;

            SpawnCurrentRoom();
        }
        
        /// <summary>
        /// Ignored before start or after the game has ended, while enemies remain, and during a
        /// running transition, so repeated calls start at most one coroutine.
        /// </summary>
        public void TryStartNextRoom()
        {
            if (!_isStarted)
                return;
            
            if (!_roomCleared)
                return;
            
            if (_isTransitioning)
                return;

            StartCoroutine(TransitionToNextRoom());
        }

        private IEnumerator TransitionToNextRoom()
        {
            _isTransitioning = true;

            if (_screenFader != null)
            {
                yield return _screenFader.FadeToBlack();
            }

            // Runs while the screen is black; without a fader the switch happens in the same
            // frame.
            StartNextRoomInternal();

            if (_screenFader != null)
            {
                yield return _screenFader.FadeToTransparent();
            }

            _isTransitioning = false;
        }


        private void StartNextRoomInternal()
        {
            _currentRoomIndex++;

            // With RoomCount 3 the rooms are 0 to 2; advancing past 2 makes the index 3 and ends
            // the game as a win, after which the fade back in still runs.
            if (_currentRoomIndex >= _levelConfig.RoomCount)
            {
                EndGame(true);
                return;
            }
            
            OnStartNextRoom?.Invoke();
            
            SpawnCurrentRoom();
        }

        /// <summary>
        /// Also reached from the cat's death at any point; clearing _isStarted makes later
        /// TryStartNextRoom calls return early.
        /// </summary>
        public void EndGame(bool win)
        {
            _isStarted = false;
            _currentRoomIndex = -1;
            _roomCleared = false;
            
            UnsubscribeFromCurrentRoomEnemies();
            _currentRoomEnemies.Clear();
            
            _aliveEnemiesCount = 0;
            _totalEnemiesCount = 0;

            OnEndGame?.Invoke(win);
            
            Debug.Log("Level finished");
        }
        

        private void SpawnCurrentRoom()
        {
            // The teleport stays hidden until the room is cleared.
            _teleport.SetActive(false);
            
            UnsubscribeFromCurrentRoomEnemies();
            _currentRoomEnemies.Clear();

            _aliveEnemiesCount = 0;
            _totalEnemiesCount = 0;
            _roomCleared = false;

            var roomData = _levelConfig.GetRoom(_currentRoomIndex);
            if (roomData == null)
            {
                Debug.LogWarning($"LevelManager: комната с индексом {_currentRoomIndex} не найдена");
                // A missing room reloads the scene at build index 0.
                SceneManager.LoadScene(0);
                return;
            }

            var enemyTypes = _levelConfig.GetRandomEnemyTypesForRoom(_currentRoomIndex);
            if (enemyTypes.Length == 0)
            {
                Debug.LogWarning($"LevelManager: в комнате {roomData.RoomNumber} нет врагов");
                // A room without enemies counts as cleared right away.
                CompleteRoom();
                return;
            }

            for (int i = 0; i < enemyTypes.Length; i++)
            {
                var enemy = _enemySpawner.SpawnByType(enemyTypes[i]);
                
                // Spawns that return null, such as types without a usable spawner entry, are left
                // out of both counts.
                if (enemy != null)
                {
                    _currentRoomEnemies.Add(enemy);
                    enemy.OnDied += OnEnemyDied;
                }
            }

            _totalEnemiesCount = _currentRoomEnemies.Count;
            _aliveEnemiesCount = _totalEnemiesCount;
            
            OnEnemiesCountChanged?.Invoke(_aliveEnemiesCount, _totalEnemiesCount);

            Debug.Log($"Spawned room {roomData.RoomNumber}. Enemies: {_aliveEnemiesCount}");
            
            if (_aliveEnemiesCount == 0)
            {
                CompleteRoom();
            }
        }

        private void OnEnemyDied(Enemy enemy)
        {
            if (enemy == null)
                return;

            enemy.OnDied -= OnEnemyDied;

            // Ignores a model that is not in the current list, so the count only drops for this
            // room's enemies.
            if (!_currentRoomEnemies.Remove(enemy))
                return;

            _aliveEnemiesCount = _currentRoomEnemies.Count;
            
            OnEnemiesCountChanged?.Invoke(_aliveEnemiesCount, _totalEnemiesCount);

            Debug.Log($"Enemy died. Left: {_aliveEnemiesCount}");

            if (_aliveEnemiesCount <= 0)
            {
                CompleteRoom();
            }
        }

        private void CompleteRoom()
        {
            // Prevents clearing twice, so OnRoomCleared fires once per room until SpawnCurrentRoom
            // resets the flag.
            if (_roomCleared)
                return;

            _roomCleared = true;
            Debug.Log("Room cleared. Open door.");
            OnRoomCleared?.Invoke();
            
            _teleport.SetActive(true);
        }

        private void UnsubscribeFromCurrentRoomEnemies()
        {
            for (int i = 0; i < _currentRoomEnemies.Count; i++)
            {
                var enemy = _currentRoomEnemies[i];
                if (enemy != null)
                {
                    enemy.OnDied -= OnEnemyDied;
                }
            }
        }
    }
}
