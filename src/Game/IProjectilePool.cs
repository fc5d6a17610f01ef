/*
 * Pool contract: Spawn yields a projectile for launch data, and Despawn returns it.
 */
namespace Game
{
    public interface IProjectilePool
    {
        IProjectile Spawn(ProjectileLaunchData data);
        void Despawn(IProjectile projectile);
    }
}
