/*
 * Builds a new ability object for the given EnemyAbilityType on every call, so instances are never
 * shared between enemies. Unlisted types fall back to a melee attack, so Create never returns
 * null.
 */
namespace Game
{
   public sealed class EnemyAbilityFactory : IEnemyAbilityFactory
   {
      public IEnemyAbility Create(EnemyAbilityType type)
      {
         switch (type)
         {
            case EnemyAbilityType.MiddleAttack:
               return new MiddleAttackAbility();
            
            case EnemyAbilityType.MeleeAttack:
               return new MeleeAttackAbility();
            
            case EnemyAbilityType.FlyAttack:
               return new FlyAttackAbility();
            
            case EnemyAbilityType.TankAttack:
               return new TankAttackAbility();
            
            case EnemyAbilityType.FastAttack:
               return new FastAttackAbility();
            
            default:
               return new MeleeAttackAbility();
         }
      }
   }
}
