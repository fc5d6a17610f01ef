using System;
using Zenject;

namespace Game
{
    /// <summary>
    /// Asks the level manager for the next room when the cat walks into the teleport.
    /// </summary>
    public sealed class TeleportController : IInitializable, IDisposable
    {
        private readonly ICatView _catView;
        private readonly LevelManager _levelManager;

        public TeleportController(ICatView catView, LevelManager levelManager)
        {
            _catView = catView;
            _levelManager = levelManager;
        }

        public void Initialize()
        {
            _catView.OnTeleport += _levelManager.TryStartNextRoom;
        }

        public void Dispose()
        {
            _catView.OnTeleport -= _levelManager.TryStartNextRoom;
        }
    }
}
