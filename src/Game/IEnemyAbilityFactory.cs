/*
 * Builds the enemy ability object that matches a given ability type.
 */
namespace Game
{
    public interface IEnemyAbilityFactory
    {
        IEnemyAbility Create(EnemyAbilityType type);
    }
}
