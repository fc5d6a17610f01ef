/*
 * Lets an object receive a status effect described by its data.
 */
namespace Game.Core
{
    public interface IStatusEffectReceiver
    {
        void ApplyEffect(StatusEffectData effectData);
    }
}
