/*
 * Fills the tree manager with a fixed sample family and redraws the tree screen, both on Start and
 * from the component's context menu. The sample holds nine cats, Ids 1 to 9, across generations 0
 * to 4. Each of generations 1 to 4 has one child of the previous pair plus one parentless partner,
 * and four breeding records link each pair to its child. Sprites are taken from the serialized
 * array by index, so cat Id n gets sprite n - 1 if the array holds it.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using Zenject;

namespace UI
{
    public sealed class FamilyTreeMockDataLoader : MonoBehaviour
    {
        [SerializeField]
        private FamilyTreeScreen _familyTreeScreen;
        [SerializeField]
        private Sprite[] _mockSprites;

        private TreeManager _treeManager;

        /// <summary>
        /// Zenject calls this before Start, so _treeManager is already set when LoadMockTree first
        /// runs from Start.
        /// </summary>
        [Inject]
        public void Construct(TreeManager treeManager)
        {
            _treeManager = treeManager;
        }

        private void Start()
        {
            LoadMockTree();
        }

        /// <summary>
        /// Lets the sample be reloaded from the component's Inspector menu; every call builds a
        /// fresh TreeSaveData.
        /// </summary>
        [ContextMenu("Load Mock Tree")]
        public void LoadMockTree()
        {
            // Parent links and breeding records describe the same four pairings: 1 × 2 → 3, 3 × 4
            // → 5, 5 × 6 → 7 and 7 × 8 → 9. NextCatId 10 and NextBreedingId 5 are one past the
            // highest Ids used, 9 and 4, and CurrentCatId points at cat 9, the last child.
            var saveData = new TreeSaveData
            {
                Cats = new List<CatNode>
                {
                    new()
                    {
                        // Founders 1 and 2 have null parents and no inherited ability. Each child
                        // (3, 5, 7, 9) has an InheritedAbility, and each parentless partner (4, 6,
                        // 8) has none, even though those partners sit in generations 1 to 3.
                        Id = 1,
                        Name = "Cat 1",
                        Generation = 0,
                        ConfigId = "mock_1",
                        BloodType = BloodType.A,
                        GenderType = GenderType.Female,
                        Age = 2,
                        ParentAId = null,
                        ParentBId = null,
                        InheritedAbility = null,
                        Sprite = GetSprite(0)
                    },
                    new()
                    {
                        Id = 2,
                        Name = "Cat 2",
                        Generation = 0,
                        ConfigId = "mock_2",
                        BloodType = BloodType.B,
                        GenderType = GenderType.Male,
                        Age = 2,
                        ParentAId = null,
                        ParentBId = null,
                        InheritedAbility = null,
                        Sprite = GetSprite(1)
                    },
                    new()
                    {
                        Id = 3,
                        Name = "Cat 3",
                        Generation = 1,
                        ConfigId = "mock_3",
                        BloodType = BloodType.AB,
                        GenderType = GenderType.Female,
                        Age = 1,
                        ParentAId = 1,
                        ParentBId = 2,
                        InheritedAbility = AbilityType.LargeProjectile,
                        Sprite = GetSprite(2)
                    },
                    new()
                    {
                        Id = 4,
                        Name = "Cat 4",
                        Generation = 1,
                        ConfigId = "mock_4",
                        BloodType = BloodType.B,
                        GenderType = GenderType.Male,
                        Age = 2,
                        ParentAId = null,
                        ParentBId = null,
                        InheritedAbility = null,
                        Sprite = GetSprite(3)
                    },
                    new()
                    {
                        Id = 5,
                        Name = "Cat 5",
                        Generation = 2,
                        ConfigId = "mock_5",
                        BloodType = BloodType.AB,
                        GenderType = GenderType.Female,
                        Age = 1,
                        ParentAId = 3,
                        ParentBId = 4,
                        InheritedAbility = AbilityType.MoveSpeedBoost,
                        Sprite = GetSprite(4)
                    },
                    new()
                    {
                        Id = 6,
                        Name = "Cat 6",
                        Generation = 2,
                        ConfigId = "mock_6",
                        BloodType = BloodType.A,
                        GenderType = GenderType.Male,
                        Age = 2,
                        ParentAId = null,
                        ParentBId = null,
                        InheritedAbility = null,
                        Sprite = GetSprite(5)
                    },
                    new()
                    {
                        Id = 7,
                        Name = "Cat 7",
                        Generation = 3,
                        ConfigId = "mock_7",
                        BloodType = BloodType.A,
                        GenderType = GenderType.Female,
                        Age = 1,
                        ParentAId = 5,
                        ParentBId = 6,
                        InheritedAbility = AbilityType.AttackSpeedBoost,
                        Sprite = GetSprite(6)
                    },
                    new()
                    {
                        Id = 8,
                        Name = "Cat 8",
                        Generation = 3,
                        ConfigId = "mock_8",
                        BloodType = BloodType.B,
                        GenderType = GenderType.Male,
                        Age = 2,
                        ParentAId = null,
                        ParentBId = null,
                        InheritedAbility = null,
                        Sprite = GetSprite(7)
                    },
                    new()
                    {
                        Id = 9,
                        Name = "Cat 9",
                        Generation = 4,
                        ConfigId = "mock_9",
                        BloodType = BloodType.AB,
                        GenderType = GenderType.Female,
                        Age = 1,
                        ParentAId = 7,
                        ParentBId = 8,
                        InheritedAbility = AbilityType.OrbitingProjectile,
                        Sprite = GetSprite(8)
                    }
                },

                Breedings = new List<BreedingRecord>
                {
                    new()
                    {
                        // PreviousRunAbility matches the child's InheritedAbility only in breeding
                        // 4, where cat 9 has OrbitingProjectile in both. In the other three
                        // records the two values differ; for example, breeding 1 lists
                        // OrbitingProjectile while cat 3 inherits LargeProjectile.
                        Id = 1,
                        FirstParentId = 1,
                        SecondParentId = 2,
                        ChildId = 3,
                        PreviousRunAbility = AbilityType.OrbitingProjectile
                    },
                    new()
                    {
                        Id = 2,
                        FirstParentId = 3,
                        SecondParentId = 4,
                        ChildId = 5,
                        PreviousRunAbility = AbilityType.OneTimeShield
                    },
                    new()
                    {
                        Id = 3,
                        FirstParentId = 5,
                        SecondParentId = 6,
                        ChildId = 7,
                        PreviousRunAbility = AbilityType.MoveSpeedBoost
                    },
                    new()
                    {
                        Id = 4,
                        FirstParentId = 7,
                        SecondParentId = 8,
                        ChildId = 9,
                        PreviousRunAbility = AbilityType.OrbitingProjectile
                    }
                },

                NextCatId = 10,
                NextBreedingId = 5,
                CurrentCatId = 9
            };

            // The screen's own OnEnable runs before this Start and has already drawn the tree
            // once, so it is rebuilt after Load.
            _treeManager.Load(saveData);

            // With no screen assigned the data is still loaded; only the redraw is skipped.
            if (_familyTreeScreen != null)
            {
                _familyTreeScreen.Rebuild();
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the array is missing or too short. With 5 sprites,
        /// for example, cats 6 to 9 get null.
        /// </summary>
        private Sprite GetSprite(int index)
        {
            if (_mockSprites == null)
            {
                return null;
            }

            if (index < 0 || index >= _mockSprites.Length)
            {
                return null;
            }

            return _mockSprites[index];
        }
    }
}
