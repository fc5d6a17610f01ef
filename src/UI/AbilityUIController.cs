/*
 * Keeps the ability panel in step with the cat. Initialize subscribes AddAbility to the cat's
 * pickup event, then clears the panel and shows the current heritage's abilities. Dispose
 * unsubscribes and clears.
 */
using System;
using Game;
using Zenject;

namespace UI
{
    public sealed class AbilityUIController : IInitializable, IDisposable
    {
        private AbilityPanelView _abilityPanelView;
        private ICat _cat;

        public AbilityUIController(AbilityPanelView abilityPanelView, ICat cat)
        {
            _abilityPanelView = abilityPanelView;
            _cat = cat;
        }

        public void Initialize()
        {
            _cat.OnPickUp += _abilityPanelView.AddAbility;

            Clear();
            Setup();
        }

        public void Dispose()
        {
            _cat.OnPickUp -= _abilityPanelView.AddAbility;
            Clear();
        }

        private void Setup()
        {
            // Without a heritage the panel stays empty after the Clear in Initialize.
            if (_cat.CurrentHeritage == null)
            {
                return;
            }

            _abilityPanelView.Setup(_cat.CurrentHeritage.GetAbility());
        }

        private void Clear()
        {
            _abilityPanelView.ClearAbility();
        }
    }
}
