/*
 * Asset with an enemy's base stats, sprite and ability type. Enemy copies the numbers into its own
 * fields when it is constructed, so editing the asset later does not change enemies that already
 * exist.
 */
using UnityEngine;

namespace Game
{
   [CreateAssetMenu(fileName = "EnemyConfig", menuName = "Game/Enemy Config")]
   public sealed class EnemyConfig : ScriptableObject
   {
      [SerializeField] private int _baseHealth = 3;
      [SerializeField] private float _moveSpeed = 1f;
      /// <summary>
      /// The base attack rate, which Enemy lowers with the attack-speed multiplier of active slows.
      /// </summary>
      [SerializeField] private float _attackRate = 1f;
      [SerializeField] private float _attackRange =  5f;
      [SerializeField] private int _damage = 1;
      
      [Header("Visual")]
      [SerializeField] private Sprite _defaultSprite;
      [SerializeField] private EnemyAbilityType _ability;
      
      public Sprite DefaultSprite => _defaultSprite;
      public EnemyAbilityType Ability => _ability;
      public int BaseHealth => _baseHealth;
      public int Damage => _damage;
      public float MoveSpeed => _moveSpeed;
      public float AttackRate => _attackRate;
      public float AttackRange => _attackRange;
   }
}
