/*
 * Stores one blood type and an ability set that can be replaced, extended, queried or read back as
 * read-only.
 */
using System.Collections.Generic;

namespace Game
{
    public interface IHeritage
    {
        void SetBloodType(BloodType bloodType);
        void SetAbility(HashSet<AbilityType> ability);
        void AddAbility(AbilityType ability);
        bool Contains(AbilityType abilityType);
        BloodType GetBloodType();
        IReadOnlyCollection<AbilityType> GetAbility();
    }
}
