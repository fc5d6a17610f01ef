/*
 * Launch takes launch data plus a release callback that receives the projectile.
 */
using System;

namespace Game
{
    public interface IProjectile
    {
        void Launch(ProjectileLaunchData data, Action<Projectile> releaseAction);
        void Despawn();
    }
}
