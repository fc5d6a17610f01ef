/*
 * Stores the music and effect volumes and copies them to two AudioSources. Awake pushes the stored
 * volumes to the sources, each Change method updates the field and its source together, and
 * SetEnabled mutes or unmutes both sources without touching the volumes.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds the music and effect volumes and applies them to its music and effect sources;
    /// turning sound off mutes both.
    /// </summary>
    public sealed class AudioService : MonoBehaviour, IAudioService
    {
        [SerializeField] private AudioSource _musicSource;
        [SerializeField] private AudioSource _effectSource;
        [SerializeField] private float _musicVolume = 1f;
        [SerializeField] private float _effectVolume = 1f;

        private bool _isSoundEnabled = true;

        public bool IsSoundEnabled => _isSoundEnabled;
        public float MusicVolume => _musicVolume;
        public float EffectVolume => _effectVolume;

        private void Awake()
        {
            ChangeMusicVolume(_musicVolume);
            ChangeEffectVolume(_effectVolume);
        }

        public void SetEnabled(bool isEnabled)
        {
            _isSoundEnabled = isEnabled;
            _musicSource.mute = !isEnabled;
            _effectSource.mute = !isEnabled;
        }

        public void ToggleSound()
        {
            // Toggling goes through SetEnabled, so the flag and both mute states stay in step.
            SetEnabled(!_isSoundEnabled);
        }

        public void StopLoop()
        {
            // Only the music source stops, and the effect source is left playing.
            _musicSource.Stop();
        }

        public void ChangeMusicVolume(float volume)
        {
            _musicVolume = volume;
            _musicSource.volume = volume;
        }

        public void ChangeEffectVolume(float volume)
        {
            _effectVolume = volume;
            _effectSource.volume = volume;
        }
    }
}
