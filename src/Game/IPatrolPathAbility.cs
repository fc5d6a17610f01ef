/*
 * Gives an ability its patrol waypoints and the position to start from.
 */
using UnityEngine;

namespace Game
{
    public interface IPatrolPathAbility
    {
        void SetPatrolPoints(Vector2[] patrolPoints, Vector2 startPosition);
    }
}
