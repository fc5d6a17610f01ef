/*
 * Redraws the family tree each time the screen is enabled, and on demand through Rebuild. It asks
 * the injected builder for the level data and passes it to the tree view.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;
using Zenject;

namespace UI
{
    public sealed class FamilyTreeScreen : MonoBehaviour
    {
        [SerializeField]
        private FamilyTreeView _treeView;

        private FamilyTreeBuilder _builder;

        [Inject]
        public void Construct(FamilyTreeBuilder builder)
        {
            _builder = builder;
        }

        private void OnEnable()
        {
            Rebuild();
        }

        public void Rebuild()
        {
            List<FamilyTreeLevelViewData> levels = _builder.BuildLevels();
            _treeView.Build(levels);
        }
    }
}
