/*
 * Shows the win or loss panel when the level manager reports the end of the game, subscribing in
 * Initialize and unsubscribing in Dispose, which Zenject calls because LevelInstaller binds its
 * interfaces.
 */
using System;
using UI;
using Zenject;

namespace Game
{
    public sealed class LevelFinishController: IInitializable, IDisposable
    {
        private LevelManager _levelManager;
        private LevelView _levelView;

        public LevelFinishController(LevelManager levelManager, LevelView levelView)
        {
            _levelManager = levelManager;
            _levelView = levelView;
        }

        public void Initialize()
        {
            _levelManager.OnEndGame += SetUIPanel;
        }

        public void Dispose()
        {
            _levelManager.OnEndGame -= SetUIPanel;
        }

        private void SetUIPanel(bool isWin)
        {
            if (isWin)
                _levelView.ShowLevelFinishWinPanel();
            else
            {
                _levelView.ShowLevelFinishLossPanel();
            }
        }
    }
}
