/*
 * Per-type enemy behaviour: chooses a move direction from the enemy and target positions, and
 * performs the attack.
 */
using UnityEngine;

namespace Game
{
    public interface IEnemyAbility
    {
        EnemyAbilityType Type { get; }
        Vector2 GetMoveDirection(IEnemy enemy, Vector2 enemyPosition, Vector2 targetPosition);
        void Attack(IEnemy enemy, Vector2 enemyPosition, Vector2 targetPosition);
    }
}
