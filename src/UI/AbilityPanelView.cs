/*
 * Shows one preassigned AbilityView object for each ability the cat has, by turning those objects
 * on or off. Awake indexes the serialized views by AbilityType, keeping only the first view of
 * each type, and then hides them all. Setup replaces the shown set with a given collection.
 * AddAbility turns on one more view and ignores types that have no view or are already shown.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;

namespace UI
{
    public sealed class AbilityPanelView : MonoBehaviour
    {
        [SerializeField] 
        private AbilityView[] _abilityViews;
        
        /// <summary>
        /// Built once in Awake; an ability type missing from it can never be shown.
        /// </summary>
        private readonly Dictionary<AbilityType, AbilityView> _abilityViewByType = new();
        /// <summary>
        /// Lets AddAbility skip a view that is already on; ClearAbility empties it.
        /// </summary>
        private readonly List<AbilityView> _activeAbilities = new ();

        private void Awake()
        {
            BuildDictionary();
            ClearAbility();
        }
        
        public void Setup(IReadOnlyCollection<AbilityType> heritageAbility)
        {
            // A null collection leaves the current views untouched, whereas an empty one clears
            // them all.
            if (heritageAbility == null)
            {
                return;
            }

            ClearAbility();

            foreach (var ability in heritageAbility)
            {
                AddAbility(ability);
            }
        }
        
        public void AddAbility(AbilityType newAbilityType)
        {
            if (!_abilityViewByType.TryGetValue(newAbilityType, out var abilityView))
            {
                return;
            }

            if (_activeAbilities.Contains(abilityView))
            {
                return;
            }
            
            abilityView.gameObject.SetActive(true);
            _activeAbilities.Add(abilityView);
        }
        
        public void ClearAbility()
        {
            foreach (var abilityView in _abilityViews)
            {
                if (abilityView != null)
                {
                    abilityView.gameObject.SetActive(false);
                }
            }
            
            _activeAbilities.Clear();
        }
        
        private void BuildDictionary()
        {
            _abilityViewByType.Clear();

            foreach (var abilityView in _abilityViews)
            {
                if (abilityView == null)
                {
                    continue;
                }

                var abilityType = abilityView.GetAbilityType();

                // With two views for one type, the first keeps the slot and each later one is
                // logged and skipped.
                if (_abilityViewByType.ContainsKey(abilityType))
                {
                    Debug.Log($"Для AbilityType {abilityType} уже есть AbilityView", this);
                    continue;
                }

                _abilityViewByType.Add(abilityType, abilityView);
            }
        }
    }
}
