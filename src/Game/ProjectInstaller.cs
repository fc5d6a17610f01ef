using UnityEngine;
using Zenject;

namespace Game
{
    /// <summary>
    /// The project context's installer: what both scenes share, the family tree with the cat
    /// configs, the audio service and the tree builder.
    /// </summary>
    public sealed class ProjectInstaller : MonoInstaller
    {
        [SerializeField] private CatConfig[] _catConfigs;
        [SerializeField] private AudioService _audioService;

        public override void InstallBindings()
        {
            Container.Bind<TreeManager>().FromInstance(new TreeManager(_catConfigs)).AsSingle();
            Container.Bind<IAudioService>().FromInstance(_audioService).AsSingle();
            Container.Bind<FamilyTreeBuilder>().AsSingle();
        }
    }
}
