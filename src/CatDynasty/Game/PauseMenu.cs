/*
 * Pauses and resumes gameplay when Escape is pressed. Pausing sets Time.timeScale to 0, pauses
 * AudioListener and shows the pause panel; resuming undoes all three. The panel's buttons resume
 * play, open the settings panel, or restore time and audio and then load scene 0. Awake,
 * ExitToMenu and OnDestroy all set timeScale back to 1 and unpause audio, so a paused state does
 * not carry into the next scene. Opening settings hides the three buttons, and the settings
 * panel's back event brings them back.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace CatDynasty.Game
{
    /// <summary>
    /// Компонент ответственный за логику работы паузы
    /// </summary>
    public sealed class PauseMenu : MonoBehaviour
    {
        [SerializeField] 
        private GameObject _pausePanel;
        [SerializeField] 
        private Button _exitButton;
        [SerializeField] 
        private Button _settingButton;
        [SerializeField] 
        private Button _continueButton;
        [SerializeField] 
        private SettingPanelView _settingPanelView;
        /// <summary>
        /// Set together with timeScale in Awake, PauseGame, ContinueGame and ExitToMenu;
        /// TogglePause reads it to decide which way to switch.
        /// </summary>
        private bool _isPaused;

        private void OnEnable()
        {
            _exitButton.onClick.AddListener(ExitToMenu);
            _settingButton.onClick.AddListener(OpenSetting);
            _continueButton.onClick.AddListener(ContinueGame);
            _settingPanelView.OnBackButtonClicked += HideSetting;
        }

        private void OnDisable()
        {
            _exitButton.onClick.RemoveListener(ExitToMenu);
            _settingButton.onClick.RemoveListener(OpenSetting);
            _continueButton.onClick.RemoveListener(ContinueGame);
            _settingPanelView.OnBackButtonClicked -= HideSetting;
        }

        private void Awake()
        {
            // Time.timeScale and AudioListener.pause are global and survive scene loads, so they
            // are reset here in case the scene was entered while paused.
            _isPaused = false;
            Time.timeScale = 1f;

            AudioListener.pause = false;
            
            // Starts the menu on its button list: this hides the settings panel and shows the
            // three buttons.
            HideSetting();

            if (_pausePanel != null)
            {
                _pausePanel.SetActive(false);
            }
        }
        
        private void Update()
        {
            // Update still runs every frame at timeScale 0, so the same key both opens and closes
            // the menu.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                TogglePause();
            }
        }

        private void TogglePause()
        {
            if (_isPaused)
            {
                ContinueGame();
                return;
            }
            PauseGame();
        }

        private void PauseGame()
        {
            _isPaused = true;

            if (_pausePanel != null)
            {
                _pausePanel.SetActive(true);
            }

            Time.timeScale = 0f;
            
            AudioListener.pause = true;
        }

        private void ContinueGame()
        {
            _isPaused = false;

            if (_pausePanel != null)
            {
                _pausePanel.SetActive(false);
            }

            Time.timeScale = 1f;
            
            AudioListener.pause = false;
        }
        
        private void ExitToMenu()
        {
            _isPaused = false;
            Time.timeScale = 1f;
            
            AudioListener.pause = false;

            // Build index 0; time and audio are restored first because they would otherwise stay
            // frozen in the loaded scene.
            SceneManager.LoadScene(0);
        }

        private void OpenSetting()
        {
            _settingPanelView.OnShow();
            // The buttons stay hidden until the settings panel raises its back event, which calls
            // HideSetting.
            SetActiveButtonsPanel(false);
        }

        private void HideSetting()
        {
            _settingPanelView.OnHide();
            SetActiveButtonsPanel(true);
        }

        private void OnDestroy()
        {
            // Restores time and audio in case the object is destroyed while paused.
            Time.timeScale = 1f;
            
            AudioListener.pause = false;
        }

        /// <summary>
        /// Toggles only the three buttons' GameObjects; the pause panel itself stays as it is.
        /// </summary>
        private void SetActiveButtonsPanel(bool isActive)
        {
            _exitButton.gameObject.SetActive(isActive);
            _settingButton.gameObject.SetActive(isActive);
            _continueButton.gameObject.SetActive(isActive);
        }
    }
}
