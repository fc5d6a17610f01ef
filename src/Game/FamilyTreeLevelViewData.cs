namespace Game
{
    /// <summary>
    /// One row of the tree screen: a cat of the line and, if it bred, its partner.
    /// </summary>
    public sealed class FamilyTreeLevelViewData
    {
        public FamilyTreeLevelViewData(FamilyTreeCatViewData mainCat, FamilyTreeCatViewData partnerCat, bool mainCatOnLeft)
        {
            MainCat = mainCat;
            PartnerCat = partnerCat;
            MainCatOnLeft = mainCatOnLeft;
        }

        public FamilyTreeCatViewData MainCat { get; }
        public FamilyTreeCatViewData PartnerCat { get; }
        public bool MainCatOnLeft { get; }
    }
}
