/*
 * Shows at most one hint text over a shared background. SetActivePrompt picks the text for a
 * PromptType, turns it and the background on and turns the other three texts off.
 * SetInactiveAllText hides all five objects. Hover handlers on the menu buttons call these
 * methods, and the button panel hides everything after each click.
 */
using Game;
using UnityEngine;

namespace UI
{
    public sealed class PromptView : MonoBehaviour
    {
        [SerializeField] 
        private GameObject _gameStartText;
        [SerializeField] 
        private GameObject _openTreeText;
        [SerializeField] 
        private GameObject _settingsText;
        [SerializeField] 
        private GameObject _exitText;
        [SerializeField]
        private GameObject _background;

        public void SetActivePrompt(PromptType type)
        {
            // A PromptType without a case here changes nothing, so whatever was showing before
            // stays on screen.
            switch (type)
            {
                case PromptType.GameStart:
                    SetActiveGameStartText();
                    break;
                case PromptType.OpenTree:
                    SetActiveOpenTreeText();
                    break;
                case PromptType.Settings:
                    SetActiveSettingsText();
                    break;
                case PromptType.Exit:
                    SetActiveExitText();
                    break;
            }
        }
        
        /// <summary>
        /// Each of the four setters writes all five objects, so moving the pointer from one button
        /// to another needs no hide call in between.
        /// </summary>
        private void SetActiveGameStartText()
        {
            _background.SetActive(true);
            _gameStartText.SetActive(true);
            _openTreeText.SetActive(false);
            _settingsText.SetActive(false);
            _exitText.SetActive(false);
        }

        private void SetActiveOpenTreeText()
        {
            _background.SetActive(true);
            _gameStartText.SetActive(false);
            _openTreeText.SetActive(true);
            _settingsText.SetActive(false);
            _exitText.SetActive(false);
        }
        
        private void SetActiveSettingsText()
        {
            _background.SetActive(true);
            _gameStartText.SetActive(false);
            _openTreeText.SetActive(false);
            _settingsText.SetActive(true);
            _exitText.SetActive(false);
        }
        
        private void SetActiveExitText()
        {
            _background.SetActive(true);
            _gameStartText.SetActive(false);
            _openTreeText.SetActive(false);
            _settingsText.SetActive(false);
            _exitText.SetActive(true);
        }

        /// <summary>
        /// Called when the pointer leaves a prompted button and after a click on the settings,
        /// start or tree button.
        /// </summary>
        public void SetInactiveAllText()
        {
            _background.SetActive(false);
            _gameStartText.SetActive(false);
            _openTreeText.SetActive(false);
            _settingsText.SetActive(false);
            _exitText.SetActive(false);
        }
    }
}
