using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// Builds the tree screen's rows from the current cat's line, oldest generation first: each
    /// cat of the line follows its first parent, and its partner is the other parent of its child.
    /// </summary>
    public sealed class FamilyTreeBuilder
    {
        private readonly TreeManager _treeManager;

        public FamilyTreeBuilder(TreeManager treeManager)
        {
            _treeManager = treeManager;
        }

        public List<FamilyTreeLevelViewData> BuildLevels()
        {
            var line = new List<CatNode>();
            for (var cat = _treeManager.CurrentCat; cat != null; cat = _treeManager.GetCat(cat.ParentAId))
            {
                line.Insert(0, cat);
            }

            var levels = new List<FamilyTreeLevelViewData>();
            for (int i = 0; i < line.Count; i++)
            {
                // The youngest cat has no child yet, so it stands alone.
                var partner = i + 1 < line.Count ? _treeManager.GetCat(line[i + 1].ParentBId) : null;
                // A male main cat stands on the left of its partner.
                levels.Add(new FamilyTreeLevelViewData(
                    ToViewData(line[i]),
                    partner == null ? null : ToViewData(partner),
                    line[i].GenderType == GenderType.Male));
            }

            return levels;
        }

        private static FamilyTreeCatViewData ToViewData(CatNode cat)
        {
            return new FamilyTreeCatViewData(cat.Sprite, cat.Name);
        }
    }
}
