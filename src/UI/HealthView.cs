using UnityEngine;

namespace UI
{
    /// <summary>
    /// Displays cat health using the heart object.
    /// </summary>
    public sealed class HealthView : MonoBehaviour
    {
        [SerializeField] 
        private GameObject _heart;

        private void Start()
        {
        }

        /// <summary>
        /// Receives current and maximum health from the cat event.
        /// </summary>
        public void SetHealth(int currentHealth, int maxHealth)
        {
        }
    }
}
