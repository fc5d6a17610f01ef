/*
 * Enumerates two gender values; Female is zero and Male is one.
 */
using Game.Core;
using UnityEngine;

namespace Game
{
    public enum GenderType
    {
        Female,
        Male
    }
}
