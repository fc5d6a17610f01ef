/*
 * Each frame, while the cat is alive, reads the raw movement axes, flips the sprite to face the
 * horizontal direction, and asks the view to move at the cat's speed scaled by the frame time.
 */
using UnityEngine;
using Zenject;

namespace Game
{
    public class CatMoveController : ITickable
    {
        private readonly ICat _cat;
        private readonly ICatView _catView;

        public CatMoveController(ICat cat, ICatView catView)
        {
            _cat = cat;
            _catView = catView;
        }
        
        public void Tick()
        {
            if (!_cat.IsAlive)
                return;
            
            Vector2 direction = new Vector2(
                Input.GetAxisRaw("Horizontal"),
                Input.GetAxisRaw("Vertical")
            );
            
            // With no horizontal input the last facing is kept. Leftward input passes true, which
            // flips the sprite on X.
            if(direction.x > 0) 
                _catView.Rotation(false);
            else if(direction.x < 0) 
                _catView.Rotation(true);
            
            // CatView normalizes the direction, so diagonal input is no faster than straight
            // input.
            _catView.Move(direction, _cat.MoveSpeed, Time.deltaTime);
        }
    }
}
