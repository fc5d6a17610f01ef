/*
 * Lets any object take integer damage through one shared call.
 */
namespace Game.Core
{
    public interface IDamageable
    {
        void TakeDamage(int value);
    }
}
