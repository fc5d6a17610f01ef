using System;
using Zenject;

namespace Game
{
    /// <summary>
    /// Turns the cat's attacks, and the enemies' that their facades hand over, into pooled
    /// projectiles.
    /// </summary>
    public sealed class ProjectileSpawner : IProjectileSpawner, IInitializable, IDisposable
    {
        private readonly ICat _cat;
        private readonly IProjectilePool _pool;

        public ProjectileSpawner(ICat cat, IProjectilePool pool)
        {
            _cat = cat;
            _pool = pool;
        }

        public void Initialize()
        {
            _cat.OnAttack += CreateProjectile;
        }

        public void Dispose()
        {
            _cat.OnAttack -= CreateProjectile;
        }

        public void CreateProjectile(ProjectileLaunchData data)
        {
            _pool.Spawn(data);
        }
    }
}
