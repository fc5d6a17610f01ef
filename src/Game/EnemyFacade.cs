/*
 * Scene entry point for one enemy: Zenject injects the target view, ability factory and projectile
 * spawner, then Initialize builds the model, ability, context and states and starts in chase.
 * Update advances the model and then the current state each frame. Incoming damage and status
 * effects are forwarded to the model, damage also switching to the hurt state, and the model's
 * death event moves to the dead state and destroys the object.
 */
using Game.Core;
using UnityEngine;
using Zenject;

namespace Game
{
    public sealed class EnemyFacade: MonoBehaviour, IDamageable, IStatusEffectReceiver
    {
        [SerializeField] private EnemyView _view;

        private ICatView _catView;
        private IEnemyAbilityFactory _abilityFactory;
        private IProjectileSpawner _projectileSpawner;
        private Enemy _enemy;
        private IEnemyAbility _ability;
        private EnemyStateMachine _stateMachine;
        private EnemyContext _context;
        private IEnemyState _chaseState;
        private IEnemyState _retreatState;
        private IEnemyState _attackState;
        private IEnemyState _hurtState;
        private IEnemyState _deadState;

        public Enemy Enemy => _enemy;

        [Inject]
        public void Construct(ICatView catView, IEnemyAbilityFactory abilityFactory, IProjectileSpawner projectileSpawner)
        {
            _catView = catView;
            _abilityFactory = abilityFactory;
            _projectileSpawner = projectileSpawner;
        }
        
        /// <summary>
        /// Must run after Construct because it uses the injected factory and spawner; patrolPoints
        /// only matter for abilities that implement the patrol interface.
        /// </summary>
        public void Initialize(EnemyConfig config, Vector2[] patrolPoints = null)
        {
            _ability = _abilityFactory.Create(config.Ability);
            _enemy = new Enemy(config);
            _view.SetSprite(config.DefaultSprite);
            
            if (_ability is IPatrolPathAbility patrolAbility && patrolPoints != null && patrolPoints.Length > 0)
            {
                patrolAbility.SetPatrolPoints(patrolPoints, _view.Position);
            }

            _stateMachine = new EnemyStateMachine();
            _context = new EnemyContext(_enemy, _view, _catView, _ability, _stateMachine);

            // The states are created after the context and then registered back into it, since
            // each state reads its neighbours from the context.
            _deadState = new EnemyDeadState();
            _attackState = new EnemyAttackState(_context);
            _retreatState = new EnemyRetreatState(_context);
            _chaseState = new EnemyChaseState(_context);
            _hurtState = new EnemyHurtState(_context);
            
            _context.DeadState = _deadState;
            _context.AttackState = _attackState;
            _context.RetreatState = _retreatState;
            _context.ChaseState = _chaseState;
            _context.HurtState = _hurtState;
                
            _enemy.OnDied += OnEnemyDied;
            // Attack requests that the ability raises through the model go straight to the
            // projectile spawner.
            _enemy.OnAttack += _projectileSpawner.CreateProjectile;
            
            _stateMachine.SetState(_chaseState);
        }

        private void Update()
        {
            // Skips frames before Initialize has created the model.
            if (_enemy == null)
                return;
            
            _enemy.Tick(Time.deltaTime);
            _stateMachine.Tick();
        }

        public void TakeDamage(int value)
        {
            if (_enemy == null || !_enemy.IsAlive)
                return;
            
            _enemy.TakeDamage(value);

            // Only a hit that leaves the enemy alive triggers the hurt pause; further hits while
            // already hurt do not restart it, because SetState ignores the current state.
            if (_enemy.IsAlive)
            {
                _stateMachine.SetState(_hurtState);
            }
        }

        public void ApplyEffect(StatusEffectData effectData)
        {
            _enemy?.ApplyEffect(effectData);
        }
        

        private void OnEnemyDied(Enemy enemy)
        {
            _enemy.OnDied -= OnEnemyDied;
                
            _stateMachine.SetState(_deadState);
            Destroy(gameObject);
        }
    }
}
