using UnityEngine;

namespace Game
{
    /// <summary>
    /// What one node of the tree screen shows.
    /// </summary>
    public sealed class FamilyTreeCatViewData
    {
        public FamilyTreeCatViewData(Sprite icon, string name)
        {
            Icon = icon;
            Name = name;
        }

        public Sprite Icon { get; }
        public string Name { get; }
    }
}
