/*
 * Zenject installer for the level: it binds the scene's LevelManager instance and registers three
 * level controllers as singletons under both their own type and their interfaces.
 */
using System;
using UnityEngine;
using Zenject;

namespace Game
{
    [Serializable]
    public class LevelInstaller: Installer
    {
        [SerializeField] private LevelManager _levelManager;
        
        public override void InstallBindings()
        {
            Container.Bind<LevelManager>().FromInstance(_levelManager).AsSingle();
            Container.BindInterfacesAndSelfTo<TeleportController>().AsSingle();
            Container.BindInterfacesAndSelfTo<ResetCatPositionController>().AsSingle();
            Container.BindInterfacesAndSelfTo<LevelFinishController>().AsSingle();
        }
    }
}
