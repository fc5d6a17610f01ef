using System;

namespace Game
{
    /// <summary>
    /// Two parents and the child they had, with the ability of the run before it.
    /// </summary>
    [Serializable]
    public sealed class BreedingRecord
    {
        public int Id;
        public int FirstParentId;
        public int SecondParentId;
        public int ChildId;
        public AbilityType PreviousRunAbility;
    }
}
