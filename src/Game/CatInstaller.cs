/*
 * Wires the player cat into the scene container.
 */
using UnityEngine;
using Zenject;

namespace Game
{
    [System.Serializable]
    public sealed class CatInstaller : Installer
    {
        [SerializeField] private CatView _catView;
        [SerializeField] private Transform _spawnPoint;
        public override void InstallBindings()
        {
            // Cat is bound under its own type as well as its interfaces. CatView injects the
            // concrete Cat, and the IInitializable binding lets Zenject call Initialize. The two
            // controllers are ITickable, so Zenject ticks them every frame. CatAttackController is
            // bound only by its interfaces.
            Container.BindInterfacesAndSelfTo<Cat>().AsSingle();
            Container.Bind<ICatView>().FromInstance(_catView).AsSingle();
            Container.BindInterfacesAndSelfTo<CatMoveController>().AsSingle();
            Container.BindInterfacesTo<CatAttackController>().AsSingle();
        }
    }
}
