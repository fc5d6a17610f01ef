/*
 * Visual side of an enemy: it moves the transform by a direction, speed and frame time, flips the
 * sprite to face horizontal motion, and swaps the sprite.
 */
using UnityEngine;

namespace Game
{
    public sealed class EnemyView: MonoBehaviour
    {
        [SerializeField] private SpriteRenderer _spriteRenderer;
        
        public Vector2 Position => transform.position;
        
        public void Move(Vector2 direction, float speed, float deltaTime)
        {
            if (direction.sqrMagnitude <= Mathf.Epsilon)
                return;
            
            // The direction is normalized, so only speed and deltaTime set the step: speed 3 at
            // 0.02 s moves 0.06 units; purely vertical moves leave the flip unchanged.
            transform.position += (Vector3)(direction.normalized * speed * deltaTime);
            
            if (direction.x > 0f)
            {
                _spriteRenderer.flipX = false;
            }
            else if (direction.x < 0f)
            {
                _spriteRenderer.flipX = true;
            }
        }
        
        public void SetSprite(Sprite sprite)
        {
            if (sprite != null)
            {
                _spriteRenderer.sprite = sprite;
            }
        }
    }
}
