/*
 * Asset describing a level as a number, a name and an ordered list of rooms, with bounds-checked
 * room access and a random enemy line-up per room.
 */
using System;
using UnityEngine;

namespace Game
{
    [CreateAssetMenu(
        fileName = "LevelConfig",
        menuName = "Game/Level Config")]
    public sealed class LevelConfig : ScriptableObject
    {
        [SerializeField] private int _levelNumber;
        [SerializeField] private string _levelName;
        [SerializeField] private LevelData[] _rooms;

        public int LevelNumber => _levelNumber;
        public string LevelName => _levelName;
        public int RoomCount => _rooms?.Length ?? 0;
        
        /// <summary>
        /// Returns null for a missing list or an out-of-range index, which LevelManager treats as
        /// no room.
        /// </summary>
        public LevelData GetRoom(int index)
        {
            if (_rooms == null || index < 0 || index >= _rooms.Length)
                return null;

            return _rooms[index];
        }
        
        public EnemyAbilityType[] GetRandomEnemyTypesForRoom(int index)
        {
            var room = GetRoom(index);
            // An invalid index yields an empty array, never null.
            if (room == null)
                return Array.Empty<EnemyAbilityType>();

            return room.GetRandomEnemyTypes();
        }
    }
}
