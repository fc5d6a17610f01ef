/*
 * Zenject installer that binds the scene's enemy spawner instance and a single enemy ability
 * factory for injection.
 */
using System;
using UnityEngine;
using Zenject;

namespace Game
{
    [Serializable]
    public sealed class EnemyInstaller: Installer
    {
        [SerializeField] private EnemySpawner _enemySpawner;

        public override void InstallBindings()
        {
            Container.Bind<EnemySpawner>().FromInstance(_enemySpawner).AsSingle();
            
            Container.Bind<IEnemyAbilityFactory>().To<EnemyAbilityFactory>().AsSingle();
        }
    }
}
