/*
 * Each frame, while the cat is alive, a left-mouse press is turned into an attack. The click's
 * screen position becomes a world point, the unit direction from the cat view's position to that
 * point is computed, and Cat.Attack is called with the cat's position. The cooldown is enforced
 * inside Cat.
 */
using UnityEngine;
using Zenject;

namespace Game
{
    public sealed class CatAttackController : ITickable
    {
        private readonly ICat _cat;
        private readonly ICatView _catView;
        private readonly Camera _camera;
    
        public CatAttackController(ICat cat, ICatView catView, Camera camera)
        {
            _cat = cat;
            _catView = catView;
            _camera = camera;
        }
    
        public void Tick()
        {
            if (!_cat.IsAlive)
                return;
        
            if (!Input.GetMouseButtonDown(0))
                return;

            Vector3 mousePosition = Input.mousePosition;
            // ScreenToWorldPoint treats z as the distance from the camera. Using the camera's
            // distance from the z = 0 plane (10 for a camera at z = -10) puts the point on that
            // plane.
            mousePosition.z = Mathf.Abs(_camera.transform.position.z);

            Vector3 worldMousePosition = _camera.ScreenToWorldPoint(mousePosition);

            Vector2 catPosition = _catView.Position;
            Vector2 attackDirection = (Vector2)worldMousePosition - catPosition;

            // A click exactly on the cat gives a zero vector, which has no direction to normalize,
            // so no attack is made.
            if (attackDirection.sqrMagnitude <= Mathf.Epsilon)
                return;

            attackDirection.Normalize();
        
            _cat.Attack(catPosition, attackDirection);
        }
    }
}
