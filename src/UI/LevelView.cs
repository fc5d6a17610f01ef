using UnityEngine;

namespace UI
{
    /// <summary>
    /// Holds the win and loss panels shown at the end of a level.
    /// </summary>
    public sealed class LevelView : MonoBehaviour
    {
        [SerializeField]
        private GameObject _levelFinishWinPanel;
        [SerializeField] 
        private GameObject _levelFinishLossPanel;
        
        /// <summary>
        /// Окно с победой при чистке уровня
        /// </summary>
        public void ShowLevelFinishWinPanel()
        {
            _levelFinishWinPanel.SetActive(true);
        }

        /// <summary>
        /// Окно с поражением которое игрок видит когда его кошка закончила жизнь
        /// </summary>
        public void ShowLevelFinishLossPanel()
        {
            _levelFinishLossPanel.SetActive(true);
        }
    }
}
