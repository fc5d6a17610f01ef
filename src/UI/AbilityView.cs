/*
 * Tells AbilityPanelView which ability type its UI object stands for.
 */
using Game;
using UnityEngine;

namespace UI
{
    public sealed class AbilityView : MonoBehaviour
    {
        [SerializeField] 
        private AbilityType _abilityType;
        
        public AbilityType GetAbilityType()
        {
            return _abilityType;
        }
    }
}
