using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// One cat of the family tree; parentless cats have null parent ids and no inherited ability.
    /// </summary>
    [Serializable]
    public sealed class CatNode
    {
        public int Id;
        public string Name;
        public int Generation;
        public string ConfigId;
        public BloodType BloodType;
        public GenderType GenderType;
        public int Age;
        public int? ParentAId;
        public int? ParentBId;
        public AbilityType? InheritedAbility;
        public Sprite Sprite;
    }
}
