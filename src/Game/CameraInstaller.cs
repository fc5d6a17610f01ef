using System.Runtime.CompilerServices;
using UnityEngine;
using Zenject;

namespace Game
{
    /// <summary>
    /// Binds the scene's camera, which CatAttackController uses to turn the mouse position into a
    /// world point.
    /// </summary>
    [System.Serializable]
    public class CameraInstaller : Installer
    {
        [SerializeField] private Camera _camera;

        public override void InstallBindings()
        {
            Container.Bind<Camera>().FromInstance(_camera).AsSingle();
        }
    }
}
