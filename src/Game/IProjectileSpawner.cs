/*
 * Creates a projectile from launch data without handing it back.
 */
namespace Game
{
    public interface IProjectileSpawner
    {
        void CreateProjectile(ProjectileLaunchData data);
    }
}
