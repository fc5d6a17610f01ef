/*
 * Returns the cat to its start position whenever the level manager starts the next room, hooking
 * the event in Initialize and unhooking it in Dispose.
 */
using System;
using Zenject;

namespace Game
{
    public sealed class ResetCatPositionController: IInitializable, IDisposable
    {
        private ICatView _catView;
        private LevelManager _levelManager;

        public ResetCatPositionController(ICatView catView, LevelManager levelManager)
        {
            _catView = catView;
            _levelManager = levelManager;
        }

        public void Initialize()
        {
            _levelManager.OnStartNextRoom += _catView.ResetStartPosition;
        }

        public void Dispose()
        {
            _levelManager.OnStartNextRoom -= _catView.ResetStartPosition;
        }
    }
}
