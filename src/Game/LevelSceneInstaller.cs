using UI;
using UnityEngine;
using Zenject;

namespace Game
{
    /// <summary>
    /// The level scene's installer: the scene's installers and the projectile bindings.
    /// </summary>
    public sealed class LevelSceneInstaller : MonoInstaller
    {
        [SerializeField] private BloodInstaller _bloodInstaller;
        [SerializeField] private CameraInstaller _cameraInstaller;
        [SerializeField] private UIInstaller _uiInstaller;
        [SerializeField] private CatInstaller _catInstaller;
        [SerializeField] private EnemyInstaller _enemyInstaller;
        [SerializeField] private LevelInstaller _levelInstaller;
        [SerializeField] private Projectile _projectilePrefab;

        public override void InstallBindings()
        {
            // The UI goes before the cat, so its controllers are subscribed when Cat.Initialize
            // raises the starting health.
            Container
                .Install(_bloodInstaller)
                .Install(_cameraInstaller)
                .Install(_uiInstaller)
                .Install(_catInstaller)
                .Install(_enemyInstaller)
                .Install(_levelInstaller);

            Container.Bind<IProjectilePool>().FromInstance(new ProjectilePool(_projectilePrefab)).AsSingle();
            Container.BindInterfacesTo<ProjectileSpawner>().AsSingle();
        }
    }
}
