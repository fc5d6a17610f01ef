/*
 * Model of the player's cat, holding health, an alive flag, a heritage of blood type and
 * abilities, and an attack cooldown. Zenject first calls Construct, which builds the heritage from
 * the tree's current cat. It then calls Initialize through IInitializable, which loads the current
 * config from TreeManager, fills health and reports it. Every stat property reads that config, so
 * nothing may read stats before Initialize. CatView forwards hits to TakeDamage, and
 * CatAttackController calls Attack, which applies the cooldown and raises OnAttack with launch
 * data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Game
{
    public sealed class Cat : ICat, IInitializable
    {
        /// <summary>
        /// Arguments are the current health and the maximum health, in that order.
        /// </summary>
        public event Action<int,  int> OnHealthChanged;
        public event Action<int> OnDamaged;
        public event Action OnDied;
        public event Action<AbilityType> OnPickUp;
        public event Action<ProjectileLaunchData> OnAttack;

        public int CurrentHealth => _currentHealth;
        public int MaxHealth => _currentConfig.BaseHealth;
        public float MoveSpeed => _currentConfig.MoveSpeed;
        public float AttackRate => _currentConfig.AttackRate;
        public float AttackRange => _currentConfig.AttackRange;
        public bool IsAlive => _isAlive;
        public Heritage CurrentHeritage => _heritage;
        public CatConfig CurrentConfig => _currentConfig;
    
        private CatConfig _currentConfig;
        private int _currentHealth;
        private bool _isAlive;
        private Heritage _heritage;
        /// <summary>
        /// Game time before which Attack does nothing. It starts at 0, so the first attack fires at
        /// once.
        /// </summary>
        private float _nextAttackTime;
        private TreeManager _treeManager;
        private BloodEffectFactory _bloodEffectFactory;
    
        [Inject]
        private void Construct(TreeManager treeManager, BloodEffectFactory bloodEffectFactory)
        {
            _treeManager = treeManager;
            _bloodEffectFactory = bloodEffectFactory;

            // The heritage comes from the tree's current cat: its blood type and inherited ability.
            var treeCat = treeManager.CurrentCat;
            _heritage = new Heritage();
            _heritage.SetBloodType(treeCat.BloodType);
            // InheritedAbility may be absent. In that case the heritage starts with an empty
            // ability set instead of a set holding a null entry.
            _heritage.SetAbility(treeCat.InheritedAbility is { } ability
                ? new HashSet<AbilityType> { ability }
                : new HashSet<AbilityType>());
        }
        
        public void Initialize()
        {
            // The config is loaded here, not in Construct. Until this runs, MaxHealth and the
            // other stat properties would dereference a null config.
            _currentConfig = _treeManager.CurrentCatConfig;
            _currentHealth = MaxHealth;
            _isAlive = true;
            OnHealthChanged?.Invoke(_currentHealth, MaxHealth);
        }
  
        /// <summary>
        /// Ignores hits while dead and non-positive values, and clamps health at 0. With 2 health
        /// and a hit of 5, health becomes 0. OnDamaged then reports the raw 5, OnHealthChanged
        /// reports (0, max), and OnDied fires last.
        /// </summary>
        public void TakeDamage(int value)
        {
            if (!_isAlive)
                return;
               
            if (value <= 0)
                return;
    
            _currentHealth -= value;
            if (_currentHealth < 0) 
                _currentHealth = 0;
            
            OnDamaged?.Invoke(value);
            OnHealthChanged?.Invoke(_currentHealth, MaxHealth);
            

            if (_currentHealth == 0)
            {
                _isAlive = false;
                OnDied?.Invoke();
            }
        }

        /// <summary>
        /// Clamps health to MaxHealth, so 2 of 3 healed by 5 gives 3. A dead cat cannot be healed
        /// back to life.
        /// </summary>
        public void Heal(int value)
        {
            if (!_isAlive)
                return;
                
            if (value <= 0)
                return;
            
            _currentHealth += value;
            if (_currentHealth > MaxHealth) 
                _currentHealth = MaxHealth;
            
            OnHealthChanged?.Invoke(_currentHealth, MaxHealth);
        }

        /// <summary>
        /// OnPickUp fires only for abilities not already in the heritage, so picking up the same
        /// ability twice raises the event once.
        /// </summary>
        public void PickUp(AbilityType newAbility)
        {
            if(_heritage.Contains(newAbility)) 
                return;

            _heritage.AddAbility(newAbility);
            OnPickUp?.Invoke(newAbility);
        }

        public void Attack(Vector2 attackPosition, Vector2 direction)
        {
            if (!_isAlive)
                return;

            // Rejecting a rate of zero or below also keeps the division in the cooldown step from
            // running on zero.
            if (AttackRate <= 0f)
                return;

            if (Time.time < _nextAttackTime)
                return;

            // The cooldown is the reciprocal of the rate. An AttackRate of 2 allows the next shot
            // 0.5 seconds later.
            _nextAttackTime = Time.time + 1f / AttackRate;
            
            // The effect follows the config's blood type, not the heritage's blood type.
            StatusEffectData? statusEffect = _bloodEffectFactory.CreateStatusEffect(_currentConfig.BloodType);
            
            // Speed 11 and knockback 1 are fixed for every shot. Damage and range come from the
            // config.
            ProjectileLaunchData projectileData = new ProjectileLaunchData(
                startPosition: attackPosition,
                direction: direction,
                speed: 11,
                damage: _currentConfig.Damage,
                knockbackForce: 1,
                damageType: GetDamageType(_currentConfig.BloodType),
                attackRange: _currentConfig.AttackRange,
                optAttackEffect: statusEffect);

            OnAttack?.Invoke(projectileData);
        }

        /// <summary>
        /// Uses the same blood-to-element mapping as BloodEffectFactory, but returns Physical for
        /// unlisted types where the factory returns no effect.
        /// </summary>
        private DamageType GetDamageType(BloodType bloodType)
        {
            DamageType type;

            switch (bloodType)
            {
                case BloodType.A:
                    type = DamageType.Fire;
                    break;
                
                case BloodType.B:
                    type = DamageType.Ice;
                    break;
                
                case BloodType.AB:
                    type = DamageType.Water;
                    break;
                
                default:
                    type = DamageType.Physical;
                    break;
            }

            return type;
        }
    }
}
