/*
 * Audio control contract: a global sound switch with on/off and toggle, separate music and effect
 * volumes, and a call to stop looping playback.
 */
namespace Game
{
    public interface IAudioService
    {
        bool IsSoundEnabled { get; }
        void SetEnabled(bool enabled);
        void ToggleSound();
        float MusicVolume { get; }
        float EffectVolume { get; }
        void StopLoop();
        void ChangeMusicVolume(float volume);
        void ChangeEffectVolume(float volume);
    }
}
