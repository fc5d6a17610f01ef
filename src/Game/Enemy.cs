/*
 * Model of one enemy, covering health, death and timed status effects that slow it and deal damage
 * over time. At most one effect of each type is active at once. ApplyEffect either refreshes an
 * effect of the same type or adds a new one. Effects progress only when Tick is called with the
 * elapsed time: it counts down durations, turns damage per second into whole hits, drops expired
 * effects and recomputes the multipliers. MoveSpeed and AttackRate are base values times the
 * lowest active multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
   public sealed class Enemy : IEnemy
   {
      public int CurrentHealth => _currentHealth;
      public int MaxHealth { get; }
      /// <summary>
      /// With a base speed of 2 under an ice effect of 0.65, the result is 1.3.
      /// </summary>
      public float MoveSpeed => _baseMoveSpeed * _moveSpeedMultiplier;
      public float AttackRate => _baseAttackRate * _attackSpeedMultiplier;
      public float AttackRange { get; }
      public bool IsAlive => _isAlive;
      public EnemyAbilityType Ability { get; }
      public int Damage { get; }
      public event System.Action<int, int> OnHealthChanged;
      public event System.Action<Enemy> OnDied;
      public event System.Action<ProjectileLaunchData> OnAttack;

      private int _currentHealth;
      private bool _isAlive;

      private float _moveSpeedMultiplier = 1f;
      private float _attackSpeedMultiplier = 1f;

      private readonly EnemyConfig _config;
      private readonly float _baseMoveSpeed;
      private readonly float _baseAttackRate;

      /// <summary>
      /// Holds at most one entry per StatusEffectType, because ApplyEffect replaces an existing
      /// entry of the same type.
      /// </summary>
      private readonly List<ActiveEffect> _activeEffects = new();

      public Enemy(EnemyConfig config)
      {
         _config = config;

         MaxHealth = _config.BaseHealth;
         _baseMoveSpeed = _config.MoveSpeed;
         _baseAttackRate = _config.AttackRate;
         AttackRange = _config.AttackRange;
         Ability = _config.Ability;
         Damage = _config.Damage;

         _currentHealth = MaxHealth;
         _isAlive = true;
      }

      public void TakeDamage(int value)
      {
         if (!IsAlive)
            return;

         Debug.Log("Taking damage");

         // Health never drops below 0.
         _currentHealth = Mathf.Max(0, _currentHealth - value);
         OnHealthChanged?.Invoke(CurrentHealth, MaxHealth);

         if (CurrentHealth > 0)
            return;

         _isAlive = false;
         // Death drops every effect and restores full multipliers before OnDied passes this enemy
         // to its listeners.
         _activeEffects.Clear();
         ResetMultipliers();
         OnDied?.Invoke(this);
      }

      /// <summary>
      /// Relays launch data to OnAttack listeners only while the enemy is alive.
      /// </summary>
      public void RaiseAttack(ProjectileLaunchData data)
      {
         if (!_isAlive)
            return;

         OnAttack?.Invoke(data);
      }

      public void ApplyEffect(StatusEffectData effectData)
      {
         if (!IsAlive)
            return;

         // Physical effects and effects with no duration are never stored.
         if (effectData.Type == StatusEffectType.Physical)
            return;

         if (effectData.Duration <= 0f)
            return;

         for (int i = 0; i < _activeEffects.Count; i++)
         {
            ActiveEffect currentEffect = _activeEffects[i];

            if (currentEffect.Data.Type != effectData.Type)
               continue;

            // A repeat of the same type does not stack. The fresh ActiveEffect resets the
            // remaining time to the full duration and the damage accumulator to 0, so fire with
            // 0.5 s left that is hit again runs 2 s more.
            _activeEffects[i] = new ActiveEffect(effectData);
            RecalculateMultipliers();
            return;
         }

         _activeEffects.Add(new ActiveEffect(effectData));
         RecalculateMultipliers();
      }

      public void Tick(float deltaTime)
      {
         if (!IsAlive || _activeEffects.Count == 0)
            return;

         // The loop runs backwards so that RemoveAt does not shift an unvisited entry into the
         // current index.
         for (int i = _activeEffects.Count - 1; i >= 0; i--)
         {
            // ActiveEffect is a struct, so this is a copy. Changes to it last only because it is
            // written back at the end of the loop body.
            ActiveEffect effect = _activeEffects[i];
            effect.RemainingTime -= deltaTime;

            if (effect.Data.DamagePerSecond > 0f)
            {
               // Fractional damage builds up until it reaches a whole point. Water at 1 per
               // second, ticked in 0.25 s steps, reaches 1.0 on the fourth tick and deals 1
               // damage, leaving 0.
               effect.DamageAccumulator += effect.Data.DamagePerSecond * deltaTime;

               int finalDamage = Mathf.FloorToInt(effect.DamageAccumulator);

               if (finalDamage > 0)
               {
                  effect.DamageAccumulator -= finalDamage;
                  TakeDamage(finalDamage);

                  // A lethal hit makes TakeDamage clear the list, so the loop must stop here
                  // rather than index into the emptied list.
                  if (!IsAlive)
                     return;
               }
            }

            // Expiry is checked after damage, so damage built up on the final tick is still dealt.
            if (effect.RemainingTime <= 0f)
            {
               _activeEffects.RemoveAt(i);
               continue;
            }

            _activeEffects[i] = effect;
         }

         RecalculateMultipliers();
      }

      /// <summary>
      /// The strongest slow wins instead of slows multiplying together. Ice at 0.65 plus water at
      /// 0.8 gives 0.65, not 0.52.
      /// </summary>
      private void RecalculateMultipliers()
      {
         ResetMultipliers();

         for (int i = 0; i < _activeEffects.Count; i++)
         {
            StatusEffectData data = _activeEffects[i].Data;

            _moveSpeedMultiplier = Mathf.Min(_moveSpeedMultiplier, data.MoveSpeedMultiplier);
            _attackSpeedMultiplier = Mathf.Min(_attackSpeedMultiplier, data.AttackSpeedMultiplier);
         }
      }

      private void ResetMultipliers()
      {
         _moveSpeedMultiplier = 1f;
         _attackSpeedMultiplier = 1f;
      }

      /// <summary>
      /// Runtime state of one applied effect, holding its data, the time left, and damage not yet
      /// dealt as a whole point.
      /// </summary>
      private struct ActiveEffect
      {
         public StatusEffectData Data;
         public float RemainingTime;
         public float DamageAccumulator;

         public ActiveEffect(StatusEffectData data)
         {
            Data = data;
            RemainingTime = data.Duration;
            DamageAccumulator = 0f;
         }
      }
   }
}
