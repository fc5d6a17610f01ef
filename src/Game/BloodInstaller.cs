/*
 * Registers one shared BloodEffectFactory, which Cat receives in its injected Construct method.
 */
using UnityEngine;
using Zenject;

namespace Game
{
   [System.Serializable]
   public sealed class BloodInstaller : Installer
   {
      public override void InstallBindings()
      {
         Container.Bind<BloodEffectFactory>()
            .AsSingle();
      }
   }
}
