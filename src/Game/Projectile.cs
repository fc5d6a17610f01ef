using System;
using Game.Core;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// A shot in flight: it moves along its direction, hits the first damageable of the other side
    /// and is released on a hit or after its attack range.
    /// </summary>
    public sealed class Projectile : MonoBehaviour, IProjectile
    {
        private ProjectileLaunchData _data;
        private Action<Projectile> _releaseAction;
        private float _travelled;

        public void Launch(ProjectileLaunchData data, Action<Projectile> releaseAction)
        {
            _data = data;
            _releaseAction = releaseAction;
            _travelled = 0f;
            transform.position = data.StartPosition;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// The release action is dropped first, so a projectile is released once per launch.
        /// </summary>
        public void Despawn()
        {
            var releaseAction = _releaseAction;
            _releaseAction = null;
            releaseAction?.Invoke(this);
        }

        private void Update()
        {
            float step = _data.Speed * Time.deltaTime;
            transform.position += (Vector3)(_data.Direction * step);
            _travelled += step;

            if (_travelled >= _data.AttackRange)
                Despawn();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // The cat's shots pass over the cat and the enemies' shots over the enemies.
            var target = other.GetComponent<IDamageable>();
            if (target == null || (target is ICatView) != _data.IsEnemyShot)
                return;

            target.TakeDamage(_data.Damage);

            if (_data.OptAttackEffect.HasValue)
                other.GetComponent<IStatusEffectReceiver>()?.ApplyEffect(_data.OptAttackEffect.Value);

            Despawn();
        }
    }
}
