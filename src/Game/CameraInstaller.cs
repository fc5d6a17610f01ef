using System.Runtime.CompilerServices;
using UnityEngine;
using Zenject;

namespace Game
{
    /// <summary>
    /// Plain class with no members that does not derive from Installer, so it adds no bindings.
    /// </summary>
    public class CameraInstaller
    {
    
    }
}
