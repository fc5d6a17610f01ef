/*
 * Installs a plain Installer into a container. Inject runs first so the installer's injected
 * Container is set before InstallBindings uses it; reversing the two calls would leave Container
 * unset. The container is returned so calls can be chained.
 */
using System.Runtime.CompilerServices;
using Zenject;

namespace Game
{
    public static class ZenjectExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static DiContainer Install(this DiContainer container, Installer installer)
        {
            container.Inject(installer);
            installer.InstallBindings();

            return container;
        }
    }
}
