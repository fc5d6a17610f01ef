using System.Collections.Generic;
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

        private readonly List<GameObject> _hearts = new();

        private void Start()
        {
        }

        /// <summary>
        /// Receives current and maximum health from the cat event.
        /// </summary>
        public void SetHealth(int currentHealth, int maxHealth)
        {
            // One heart a point of health: the heart object is the first, copies beside it the rest.
            if (_hearts.Count == 0)
                _hearts.Add(_heart);

            while (_hearts.Count < maxHealth)
                _hearts.Add(Instantiate(_heart, _heart.transform.parent));

            for (int i = 0; i < _hearts.Count; i++)
                _hearts[i].SetActive(i < currentHealth);
        }
    }
}
