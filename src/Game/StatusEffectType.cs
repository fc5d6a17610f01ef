/*
 * Kinds of status effect: Fire, Ice, Water and Physical, with Fire as zero.
 */
namespace Game
{
    public enum StatusEffectType
    {
        Fire,
        Ice,
        Water,
        Physical
    }
}
