/*
 * Cat view contract: health display, position, movement scaled by speed and delta time, resetting
 * to the start position, a boolean rotation and a teleport event.
 */
using System;
using UnityEngine;

namespace Game
{
    public interface ICatView
    {
        event Action OnTeleport;
        void SetHealth(int currentHealth, int maxHealth);
        Vector2 Position { get; }
        void Move(Vector2 direction, float speed, float deltaTime);
        void ResetStartPosition();
        void Rotation(bool value);
    }
}
