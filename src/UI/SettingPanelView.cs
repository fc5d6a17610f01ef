/*
 * Settings panel that edits music and effects volume through the injected audio service. It raises
 * OnBackButtonClicked so its owner can close it. OnShow copies the current volumes into the
 * sliders before showing the panel, and each slider change goes straight to the service. Listeners
 * are added in Awake and removed in OnDestroy.
 */
using System;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace UI
{
    /// <summary>
    /// Компонент отвечает за отображение и логику работы вкладки с настройками.
    /// </summary>
    public sealed class SettingPanelView : MonoBehaviour
    {
        [SerializeField]
        private Button _backButton;
        [SerializeField] 
        private Slider _volumeMusicSlider;
        [SerializeField] 
        private Slider _volumeEffectSlider;

        /// <summary>
        /// Filled by Zenject field injection; it must be set before OnShow or any slider change
        /// runs.
        /// </summary>
        [Inject]
        private IAudioService _sound;
        
        public event Action OnBackButtonClicked;

        public void OnShow()
        {
            UpdateSliders();
            gameObject.SetActive(true);
        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        }

        private void Awake()
        {
            _backButton.onClick.AddListener(BackButtonClick);
            _volumeMusicSlider.onValueChanged.AddListener(OnChangeMusicValue);
            _volumeEffectSlider.onValueChanged.AddListener(OnChangeEffectValue);
        }

        private void OnDestroy()
        {
            _backButton.onClick.RemoveListener(BackButtonClick);
            _volumeMusicSlider.onValueChanged.RemoveListener(OnChangeMusicValue);
            _volumeEffectSlider.onValueChanged.RemoveListener(OnChangeEffectValue);
        }

        private void UpdateSliders()
        {
            // SetValueWithoutNotify moves a slider without firing onValueChanged, so showing the
            // panel does not send the same volume back to the service.
            _volumeMusicSlider.SetValueWithoutNotify(_sound.MusicVolume);
            _volumeEffectSlider.SetValueWithoutNotify(_sound.EffectVolume);
        }
        
        private void OnChangeMusicValue(float value)
        {
            _sound.ChangeMusicVolume(value);
        }
        
        private void OnChangeEffectValue(float value)
        {
            _sound.ChangeEffectVolume(value);
        }

        private void BackButtonClick()
        {
            // The panel does not hide itself; MainMenuView and PauseMenu handle this event and
            // switch panels.
            OnBackButtonClicked?.Invoke();
        }
    }
}
