/*
 * Describes the player cat's model: health, movement and attack stats, its heritage, and events
 * that report health changes, damage, death, ability pickups and attacks. Attack takes a position
 * and direction, while OnAttack hands listeners projectile launch data.
 */
using System;
using Game.Core;
using UnityEngine;

namespace Game
{
    public interface ICat
    {
        event Action<int, int> OnHealthChanged;
        event Action<int> OnDamaged;
        event Action OnDied;
        event Action<AbilityType> OnPickUp;
        event Action<ProjectileLaunchData> OnAttack;
        int CurrentHealth { get; }
        int MaxHealth { get; }
        float MoveSpeed { get; }
        float AttackRate { get; }
        float AttackRange { get; }
        bool IsAlive { get; }
        Heritage CurrentHeritage { get; }
        void TakeDamage(int value);
        void Heal(int value);
        void PickUp(AbilityType newAbility);
        void Attack(Vector2 position, Vector2 direction);
    }
}
