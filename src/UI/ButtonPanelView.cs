/*
 * Main-menu button panel. The settings, start and tree buttons raise matching events for the menu
 * to handle, and each of those three handlers then hides every prompt text. The exit button quits
 * the application. Listeners are added in Awake and removed in OnDestroy, so they stay attached
 * while OnShow and OnHide switch the panel on and off.
 */
using System;
using Game;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public sealed class ButtonPanelView : MonoBehaviour
    {
        [SerializeField]
        private Button _exitButton;
        [SerializeField] 
        private Button _settingsButton;
        [SerializeField] 
        private Button _startGameButton;
        [SerializeField] 
        private Button _openTreeButton;
        [SerializeField] 
        private PromptView _promptView;
        
        public event Action OnSettingsButtonClicked;
        public event Action OnStartGameButtonClicked;
        public event Action OnTreeButtonClicked;

        private void Awake()
        {
            _settingsButton.onClick.AddListener(SettingsButtonClicked);
            _startGameButton.onClick.AddListener(StartButtonClicked);
            _exitButton.onClick.AddListener(HandleExit);
            _openTreeButton.onClick.AddListener(TreeButtonClicked);
        }

        private void OnDestroy()
        {
            _exitButton.onClick.RemoveListener(HandleExit);
            _settingsButton.onClick.RemoveListener(SettingsButtonClicked);
            _startGameButton.onClick.RemoveListener(StartButtonClicked);
            _openTreeButton.onClick.RemoveListener(TreeButtonClicked);
        }
        
        public void OnShow()
        {
            gameObject.SetActive(true);
        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        }

        private void SettingsButtonClicked()
        {
            OnSettingsButtonClicked?.Invoke();
            // The event goes out first, then the hover prompt is cleared so it does not stay up
            // after the click.
            _promptView.SetInactiveAllText();
        }

        private void StartButtonClicked()
        {
            OnStartGameButtonClicked?.Invoke();
            _promptView.SetInactiveAllText();
        }

        private void TreeButtonClicked()
        {
            OnTreeButtonClicked?.Invoke();
            _promptView.SetInactiveAllText();
        }

        private void HandleExit()
        {
            // Application.Quit does nothing in the Unity editor, so this button only works in a
            // built player.
            Application.Quit();
        }
    }
}
