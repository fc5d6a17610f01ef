/*
 * Two source categories, All and Sfx, with All as the default zero value.
 */
namespace Game
{
    public enum SourceType
    {
        All,
        Sfx
    }
}
