/*
 * A ScriptableObject asset describing one cat. It holds an id, default and icon sprites, base
 * stats, a blood type and a gender, all exposed as read-only properties. Cat uses BaseHealth as
 * its maximum health and reads speed, rate, range, damage and blood type from here. CatView takes
 * DefaultSprite as the body sprite.
 */
using UnityEngine;

namespace Game
{
    [CreateAssetMenu(fileName = "CatConfig", menuName = "Game/CatConfig")]
    public sealed class CatConfig : ScriptableObject
    {
        [SerializeField] private string _id;
        [SerializeField] private Sprite _defaultSprite;
        [SerializeField] private Sprite _iconSprite;
        
        [SerializeField] private int _baseHealth = 3;
        [SerializeField] private float _moveSpeed = 1f;
        /// <summary>
        /// Attacks per second. Cat waits 1 / AttackRate seconds between shots, and a value of zero
        /// or below disables attacking.
        /// </summary>
        [SerializeField] private float _attackRate = 1f;
        [SerializeField] private float _attackRange =  5f;
        [SerializeField] private int _damage = 1;
        
        /// <summary>
        /// Chooses both the projectile's damage type and its status effect.
        /// </summary>
        [SerializeField] private BloodType _bloodType;
        [SerializeField] private GenderType _gender;
        
        public string Id => _id;
        public int BaseHealth => _baseHealth;
        public int Damage => _damage;
        public float MoveSpeed => _moveSpeed;
        public float AttackRate => _attackRate;
        public float AttackRange => _attackRange;
        
        public BloodType BloodType => _bloodType;
        public GenderType GenderType =>_gender;
        
        public Sprite DefaultSprite => _defaultSprite;
        public Sprite IconSprite => _iconSprite;
    }
}
