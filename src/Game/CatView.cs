/*
 * The cat's body in the scene, handling its position, sprite, facing, movement and trigger
 * contacts. Cat is injected into a field. Start sets the sprite from Cat's config, so
 * Cat.Initialize must have run before Start. Hits on this body go to Cat.TakeDamage. Entering a
 * trigger tagged "Teleport" raises OnTeleport.
 */
using System;
using Game.Core;
using UnityEngine;
using Zenject;

namespace Game
{
    public sealed class CatView : MonoBehaviour, ICatView, IDamageable
    {
        public event Action OnTeleport;

        public Vector2 Position => transform.position;

        [SerializeField] private SpriteRenderer _bodyRenderer;
        [SerializeField] private Transform _startPoint;

        [Inject] private Cat _cat;
        
        private void Start()
        {
            if (_cat == null)
            {
                Debug.Log("Cat is null!");
            }

            if (_cat.CurrentConfig == null)
            {
                Debug.Log("Cat.CurrentConfig is null!");
            }
            
            _bodyRenderer.sprite = _cat.CurrentConfig.DefaultSprite;
        }

        public void SetHealth(int currentHealth, int maxHealth)
        {
        }

        /// <summary>
        /// The body hands the hits it takes to the cat.
        /// </summary>
        public void TakeDamage(int value)
        {
            _cat.TakeDamage(value);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Teleport"))
            {
                Debug.Log("Cat entered teleport");
                OnTeleport?.Invoke();
            }
        }

        /// <summary>
        /// Zero input leaves the position unchanged. Otherwise the direction is normalized, so (1,
        /// 1) becomes about (0.707, 0.707). With speed 2 and a 0.016 s frame, the cat moves 0.032
        /// units.
        /// </summary>
        public void Move(Vector2 direction, float speed, float deltaTime)
        {
            if (direction.sqrMagnitude <= 0f)
                return;

            direction = direction.normalized;
            transform.position += (Vector3)(direction * (speed * deltaTime));
        }

        /// <summary>
        /// Moves the cat back to the _startPoint transform's position.
        /// </summary>
        public void ResetStartPosition()
        {
            transform.position =  _startPoint.position;
        }

        public void Rotation(bool value)
        {
            _bodyRenderer.flipX =  value;
        }
    }
}
