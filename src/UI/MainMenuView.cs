/*
 * Switches the main menu between three panels, buttons, settings and family tree, so that exactly
 * one is visible: each Set…Active method shows one panel and hides the other two. Awake first
 * shows the button panel, then subscribes to the button panel's three events and to both
 * sub-panels' back events, which return to the buttons. OnDestroy removes the same five handlers.
 * Starting the game loads the scene at build index 1.
 */
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UI
{
    public sealed class MainMenuView : MonoBehaviour
    {
        [SerializeField]
        private ButtonPanelView _buttonPanelView;
        [SerializeField]
        private SettingPanelView _settingPanelView;
        [SerializeField]
        private FamilyTreeView _treePanel;

        private void Awake()
        {
            SetButtonPanelActive();
            _buttonPanelView.OnStartGameButtonClicked += StartGame;
            _buttonPanelView.OnSettingsButtonClicked += SetSettingPaneActive;
            _buttonPanelView.OnTreeButtonClicked += SetTreePaneActive;
            _settingPanelView.OnBackButtonClicked += SetButtonPanelActive;
            // Both back events land on the same handler, so leaving settings or the tree always
            // returns to the button panel.
            _treePanel.OnBackButtonClicked += SetButtonPanelActive;
        }

        private void OnDestroy()
        {
            _buttonPanelView.OnStartGameButtonClicked -= StartGame;
            _buttonPanelView.OnSettingsButtonClicked -= SetSettingPaneActive;
            _settingPanelView.OnBackButtonClicked -= SetButtonPanelActive;
            _treePanel.OnBackButtonClicked -= SetButtonPanelActive;
            _buttonPanelView.OnTreeButtonClicked -= SetTreePaneActive;
        }

        private void SetButtonPanelActive()
        {
            _buttonPanelView.OnShow();
            _settingPanelView.OnHide();
            _treePanel.OnHide();
        }

        private void SetSettingPaneActive()
        {
            _buttonPanelView.OnHide();
            _treePanel.OnHide();
            // The settings panel's OnShow also copies the current volumes into its sliders before
            // the panel appears.
            _settingPanelView.OnShow();
        }

        private void SetTreePaneActive()
        {
            _buttonPanelView.OnHide();
            _settingPanelView.OnHide();
            _treePanel.OnShow();
        }

        private void StartGame()
        {
            Debug.Log("StartGame");
            SceneManager.LoadScene(1);
        }
    }
}
