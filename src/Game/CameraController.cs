/*
 * An empty MonoBehaviour with no fields and no behaviour.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Zenject;

namespace Game
{
    public sealed class CameraController : MonoBehaviour
    {
    
    }
}
