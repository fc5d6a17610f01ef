/*
 * Stores a blood type and a set of ability types, with setters, a membership check and read
 * access.
 */
using System.Collections.Generic;

namespace Game
{
    public sealed class Heritage: IHeritage
    {
        private BloodType _bloodType;
        private HashSet<AbilityType> _abilities;
        
        public void SetBloodType(BloodType bloodType)
        {
            _bloodType = bloodType;
        }

        /// <summary>
        /// The set is kept by reference and returned as is by GetAbility; AddAbility and Contains
        /// need it to be set first.
        /// </summary>
        public void SetAbility(HashSet<AbilityType> ability)
        {
            _abilities = ability;
        }

        public void AddAbility(AbilityType ability)
        {
            _abilities.Add(ability);
        }

        public BloodType GetBloodType()
        {
            return _bloodType;
        }

        public bool Contains(AbilityType abilityType)
        {
            return _abilities.Contains(abilityType);
        }

        public IReadOnlyCollection<AbilityType> GetAbility()
        {
            return _abilities;
        }
    }
}
