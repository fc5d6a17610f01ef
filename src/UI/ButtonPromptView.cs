/*
 * Shows the prompt of its configured PromptType while the pointer is over its UI object, and hides
 * every prompt once the pointer leaves.
 */
using Game;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public sealed class ButtonPromptView : MonoBehaviour, IPointerEnterHandler,  IPointerExitHandler
    {
        [SerializeField]
        private PromptType _promptType;
        [SerializeField]
        private PromptView _promptView;
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            _promptView.SetActivePrompt(_promptType);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            _promptView.SetInactiveAllText();
        }
    }
}
