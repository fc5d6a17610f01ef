/*
 * Binds three scene views by their serialized instances and two UI controllers as singletons.
 */
using Game;
using UnityEngine;
using Zenject;

namespace UI
{
    [System.Serializable]
    public sealed class UIInstaller : Installer
    {
        [SerializeField] private HealthView _healthView;
        [SerializeField] private LevelView _levelView;
        [SerializeField] private AbilityPanelView _abilityPanelView;
        public override void InstallBindings()
        {
            Container.Bind<HealthView>().FromInstance(_healthView).AsSingle();
            Container.Bind<AbilityPanelView>().FromInstance(_abilityPanelView).AsSingle();
            Container.Bind<LevelView>().FromInstance(_levelView).AsSingle();
            
            // BindInterfacesAndSelfTo also registers whatever interfaces these controllers
            // implement, so Zenject lifecycle interfaces among them are called automatically.
            Container.BindInterfacesAndSelfTo<HealthUIController>().AsSingle();
            Container.BindInterfacesAndSelfTo<AbilityUIController>().AsSingle();
        }
    }
}
