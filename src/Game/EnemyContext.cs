/*
 * Shared data for one enemy's states: it holds the model, view, target view, ability, state
 * machine and the sibling states, plus timers that persist across state switches, and derives
 * positions and the attack distance band.
 */
using UnityEngine;

namespace Game
{
    public sealed class EnemyContext
    {
        public Enemy Enemy { get; }
        public EnemyView View { get; }
        public ICatView CatView { get; }
        public IEnemyAbility Ability { get; }
        public EnemyStateMachine StateMachine { get; }
        /// <summary>
        /// The state properties are settable because each state takes this context in its
        /// constructor, so they can only be filled in afterwards.
        /// </summary>
        public IEnemyState PatrolState { get; set; }
        public IEnemyState ChaseState { get; set; }
        public IEnemyState RetreatState { get; set; }
        public IEnemyState AttackState { get; set; }
        public IEnemyState HurtState { get; set; }
        public IEnemyState DeadState { get; set; }
        
        public float NextAttackTime;
        public float HurtUntilTime;

        public EnemyContext(
            Enemy enemy,
            EnemyView view,
            ICatView catView,
            IEnemyAbility ability,
            EnemyStateMachine stateMachine)
        {
            Enemy = enemy;
            View = view;
            CatView = catView;
            Ability = ability;
            StateMachine = stateMachine;
        }

        public Vector2 EnemyPosition => View.Position;
        public Vector2 TargetPosition => CatView.Position;

        public float DistanceToTarget => Vector2.Distance(EnemyPosition, TargetPosition);
        /// <summary>
        /// Together with the next line this forms the attack band; with AttackRange 4 it runs from
        /// 3.4 to 4.2.
        /// </summary>
        public float MinAttackDistance => Enemy.AttackRange * 0.85f;
        public float MaxAttackDistance => Enemy.AttackRange * 1.05f;
    }
}
