/*
 * Recycles projectiles: Spawn pops a released one if any, else instantiates the prefab, then
 * launches it with Despawn as its return callback; Despawn deactivates it and stacks it for a
 * later Spawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Hands out released projectiles again before it makes new ones from the prefab.
    /// </summary>
    public sealed class ProjectilePool : IProjectilePool
    {
        private readonly Projectile _prefab;
        private readonly Stack<Projectile> _released = new();

        public ProjectilePool(Projectile prefab)
        {
            _prefab = prefab;
        }

        public IProjectile Spawn(ProjectileLaunchData data)
        {
            var projectile = _released.Count > 0 ? _released.Pop() : Object.Instantiate(_prefab);
            projectile.Launch(data, Despawn);
            return projectile;
        }

        public void Despawn(IProjectile projectile)
        {
            // The cast throws for an IProjectile that is not a Projectile.
            var pooled = (Projectile)projectile;
            pooled.gameObject.SetActive(false);
            _released.Push(pooled);
        }
    }
}
