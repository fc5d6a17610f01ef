/*
 * Enemy model contract with the same health, speed and attack stats as the cat, plus an ability
 * type and a damage value. RaiseAttack lets callers holding only the interface fire OnAttack with
 * launch data, and OnDied passes the concrete Enemy.
 */
using System;
using UnityEngine;

namespace Game
{
    public interface IEnemy
    {
        event Action<int, int> OnHealthChanged;
        event Action<Enemy> OnDied;
        event Action<ProjectileLaunchData> OnAttack;
        int CurrentHealth { get; }
        int MaxHealth { get; }
        float MoveSpeed { get; }
        float AttackRate { get; }
        float AttackRange { get; }
        bool IsAlive { get; }
        EnemyAbilityType Ability { get; }
        int Damage { get;  }
        void RaiseAttack(ProjectileLaunchData data);
    }
}
