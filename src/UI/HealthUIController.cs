/*
 * Forwards the cat's health changes to the health view. Initialize subscribes HealthView.SetHealth
 * to the cat's OnHealthChanged event and Dispose removes it, so the hearts only change when that
 * event fires.
 */
using System;
using Game;
using Zenject;

namespace UI
{
    public sealed class HealthUIController : IInitializable, IDisposable
    {
        private HealthView _healthView;
        private ICat _cat;

        public HealthUIController(HealthView healthView, ICat cat)
        {
            _healthView = healthView;
            _cat = cat;
        }
        
        public void Initialize()
        {
            _cat.OnHealthChanged += _healthView.SetHealth;
        }
		
        public void Dispose()
        {
            _cat.OnHealthChanged -= _healthView.SetHealth;
        }
    }
}
