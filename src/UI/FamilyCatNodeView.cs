/*
 * Shows one cat in the family tree; Bind copies the cat's icon and name into the UI.
 */
using Game;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public sealed class FamilyCatNodeView : MonoBehaviour
    {
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private TMP_Text _name;

        public RectTransform RectTransform => (RectTransform)transform;

        public void Bind(FamilyTreeCatViewData data)
        {
            _icon.sprite = data.Icon;
            // With a null icon the Image is disabled, so no plain white box is drawn.
            _icon.enabled = data.Icon != null;
            _name.text = data.Name;
        }
    }
}
