using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The whole family tree as it is saved: its cats, its breedings, the next ids and the cat
    /// being played.
    /// </summary>
    [Serializable]
    public sealed class TreeSaveData
    {
        public List<CatNode> Cats = new();
        public List<BreedingRecord> Breedings = new();
        public int NextCatId;
        public int NextBreedingId;
        public int CurrentCatId;
    }
}
