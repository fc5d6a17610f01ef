/*
 * Checks game rules on objects built outside any scene with Make, covering enemy status effects,
 * the cat's shots, health and heritage, level enemy picks, enemy states and movement, and family
 * tree levels. Most tests call the rule objects directly and read their events. Where a rule
 * depends on elapsed frames, EngineLoop.Reset and EngineLoop.Frame from the host stand in for the
 * running game, and Make.Component supplies the views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using Host;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemyStatusEffectTests
    {
        /// <summary>
        /// Value is taken because CreateStatusEffect returns a nullable; blood types A, B and AB
        /// each yield an effect, while O yields none, as BloodTypeTests shows.
        /// </summary>
        private static readonly StatusEffectData Fire = new BloodEffectFactory().CreateStatusEffect(BloodType.A).Value;
        private static readonly StatusEffectData Ice = new BloodEffectFactory().CreateStatusEffect(BloodType.B).Value;
        private static readonly StatusEffectData Water = new BloodEffectFactory().CreateStatusEffect(BloodType.AB).Value;

        [Fact]
        public void SameTypeReplacesAndTheStrongestSlowWins()
        {
            // Make.EnemyConfig defaults give move speed 2, attack rate 1 and health 10.
            var enemy = new Enemy(Make.EnemyConfig());
            enemy.ApplyEffect(Water);
            enemy.ApplyEffect(Ice);
            // Only the strongest slow applies: ice's 0.65 gives 1.3, not the product 0.65 × 0.8.
            Assert.Equal(2f * 0.65f, enemy.MoveSpeed, 4);
            Assert.Equal(0.65f, enemy.AttackRate, 4);

            // Water runs out after 1 s and ice after 2 s; water applied again restarts its timer.
            enemy.Tick(1.5f);
            Assert.Equal(2f * 0.65f, enemy.MoveSpeed, 4);
            enemy.ApplyEffect(Water);
            enemy.Tick(0.6f);
            // At 2.1 s ice has expired, and water applied again at 1.5 s still slows by 0.8.
            Assert.Equal(2f * 0.8f, enemy.MoveSpeed, 4);
            enemy.ApplyEffect(Water);
            enemy.Tick(0.6f);
            // At 2.7 s water from 1.5 s would have ended at 2.5 s; it still slows, so applying it
            // again restarted the timer at 2.1 s.
            Assert.Equal(2f * 0.8f, enemy.MoveSpeed, 4);
            enemy.Tick(0.5f);
            // At 3.2 s the water applied at 2.1 s has ended, and the speed is exactly the base 2.
            Assert.Equal(2f, enemy.MoveSpeed);
        }

        [Fact]
        public void FireDealsItsDamageOverItsDurationAndDeathClearsEffects()
        {
            var enemy = new Enemy(Make.EnemyConfig(health: 5));
            enemy.ApplyEffect(Fire);
            // 150 ticks of 0.02 make 3 s, and health falls from 5 to 1: the burn here deals 4
            // damage in all.
            for (int i = 0; i < 150; i++)
                enemy.Tick(0.02f);
            Assert.Equal(1, enemy.CurrentHealth);

            int deaths = 0;
            enemy.OnDied += _ => deaths++;
            enemy.ApplyEffect(Ice);
            // Three damage on 1 health kills; the ice applied just before no longer slows, so
            // death clears effects.
            enemy.TakeDamage(3);
            Assert.Equal(1, deaths);
            Assert.Equal(2f, enemy.MoveSpeed);
            // On a dead enemy, new effects do not apply and further damage raises no second
            // OnDied.
            enemy.ApplyEffect(Ice);
            enemy.TakeDamage(1);
            Assert.Equal(2f, enemy.MoveSpeed);
            Assert.Equal(1, deaths);
        }
    }

    public class BloodTypeTests
    {
        [Theory]
        [InlineData(BloodType.A, StatusEffectType.Fire, DamageType.Fire)]
        [InlineData(BloodType.B, StatusEffectType.Ice, DamageType.Ice)]
        [InlineData(BloodType.AB, StatusEffectType.Water, DamageType.Water)]
        [InlineData(BloodType.O, null, DamageType.Physical)]
        public void BloodTypeGivesTheShotsEffectAndDamageType(BloodType bloodType, StatusEffectType? effect, DamageType damageType)
        {
            // Make.Cat gives damage 3, which every shot must carry whatever the blood type.
            var cat = Make.Cat(bloodType);
            ProjectileLaunchData? shot = null;
            cat.OnAttack += data => shot = data;
            cat.Attack(Vector2.zero, Vector2.up);

            Assert.Equal(effect, shot.Value.OptAttackEffect?.Type);
            Assert.Equal(damageType, shot.Value.DamageType);
            Assert.Equal(3, shot.Value.Damage);
            Assert.False(shot.Value.IsEnemyShot);
        }
    }

    public class LevelDataTests
    {
        [Fact]
        public void PicksOnlyAmongNonEmptyGroups()
        {
            var melee = new[] { EnemyAbilityType.MeleeAttack };
            var fly = new[] { EnemyAbilityType.FlyAttack, EnemyAbilityType.TankAttack };
            var room = Scenes.Set(new LevelData(), "_enemyVariants", new[]
            {
                Scenes.Set(new EnemyAbilityTypes(), "_enemyTypes", Array.Empty<EnemyAbilityType>()),
                null,
                Scenes.Set(new EnemyAbilityTypes(), "_enemyTypes", melee),
                Scenes.Set(new EnemyAbilityTypes(), "_enemyTypes", fly)
            });

            // Results are compared by reference, so each pick must be one of the configured
            // arrays; empty and null groups never come back.
            var picks = Enumerable.Range(0, 50).Select(_ => room.GetRandomEnemyTypes()).ToList();
            Assert.All(picks, pick => Assert.True(pick == melee || pick == fly));
            Assert.Contains(melee, picks);
            Assert.Contains(fly, picks);

            var empty = Scenes.Set(new LevelData(), "_enemyVariants", new[] { new EnemyAbilityTypes() });
            // A level whose only group is default still returns an empty result.
            Assert.Empty(empty.GetRandomEnemyTypes());
        }
    }

    public class CatHealthTests
    {
        [Fact]
        public void DamageClampsAtZeroAndKillsOnce_HealStopsAtMaxAndNotWhenDead()
        {
            // Make.Cat sets base health 5.
            var cat = Make.Cat();
            var health = new List<int>();
            int deaths = 0;
            cat.OnHealthChanged += (current, max) => health.Add(current);
            cat.OnDied += () => deaths++;

            // Trace: 0 damage raises no event, 2 leaves 3, Heal(10) stops at 5, 9 clamps to 0 and
            // kills, then further damage and Heal(1) raise nothing, giving [3, 5, 0].
            cat.TakeDamage(0);
            cat.TakeDamage(2);
            cat.Heal(10);
            cat.TakeDamage(9);
            cat.TakeDamage(1);
            cat.Heal(1);
            Assert.Equal(new[] { 3, 5, 0 }, health);
            Assert.Equal(1, deaths);
            Assert.False(cat.IsAlive);

            ProjectileLaunchData? shot = null;
            cat.OnAttack += data => shot = data;
            // A dead cat's Attack raises no OnAttack, so shot stays null.
            cat.Attack(Vector2.zero, Vector2.up);
            Assert.Null(shot);
        }

        [Fact]
        public void HeritageComesFromTheTreesCurrentCat()
        {
            var cat = Make.Cat(BloodType.B, AbilityType.OneTimeShield);
            Assert.Equal(BloodType.B, cat.CurrentHeritage.GetBloodType());
            Assert.Equal(new[] { AbilityType.OneTimeShield }, cat.CurrentHeritage.GetAbility());

            var picked = new List<AbilityType>();
            cat.OnPickUp += picked.Add;
            // An ability the cat already inherits raises no OnPickUp; only the new one is
            // reported.
            cat.PickUp(AbilityType.OneTimeShield);
            cat.PickUp(AbilityType.LargeProjectile);
            Assert.Equal(new[] { AbilityType.LargeProjectile }, picked);
        }
    }

    public class EnemyStateMachineTests
    {
        /// <summary>
        /// Range 2 puts the band at 1.7 to 2.1; the config's damage is 2.
        /// </summary>
        private readonly Enemy _enemy = new(Make.EnemyConfig(range: 2f));
        private readonly EnemyView _view;
        private readonly CatView _cat;
        private readonly EnemyContext _context;
        private readonly List<ProjectileLaunchData> _shots = new();

        public EnemyStateMachineTests()
        {
            // xUnit runs this constructor once per test, so the host loop is reset before each
            // test's views are made.
            EngineLoop.Reset();
            _view = Make.Component<EnemyView>("Enemy", Vector2.zero);
            Scenes.Set(_view, "_spriteRenderer", _view.GetComponent<SpriteRenderer>());
            _cat = Make.Component<CatView>("Cat", Vector2.zero);
            // The states are built after the context because each takes it; DeadState needs none.
            _context = new EnemyContext(_enemy, _view, _cat, new MeleeAttackAbility(), new EnemyStateMachine());
            _context.ChaseState = new EnemyChaseState(_context);
            _context.AttackState = new EnemyAttackState(_context);
            _context.RetreatState = new EnemyRetreatState(_context);
            _context.HurtState = new EnemyHurtState(_context);
            _context.DeadState = new EnemyDeadState();
            _enemy.OnAttack += _shots.Add;
        }

        /// <summary>
        /// The enemy stays at the origin, so x is the distance; one tick then reports the state it
        /// chose.
        /// </summary>
        private IEnemyState TickAt(float distance)
        {
            _cat.transform.position = new Vector2(distance, 0f);
            _context.StateMachine.Tick();
            return _context.StateMachine.CurrentState;
        }

        [Fact]
        public void ChaseAndRetreatEndInTheBandFrom85To105PercentOfTheRange()
        {
            _context.StateMachine.SetState(_context.ChaseState);
            // Trace with band 1.7–2.1: 2.2 keeps chasing, 2.1 attacks, 1.6 retreats, 1.7 attacks,
            // 2.2 chases, 1 retreats and 3 chases.
            Assert.Same(_context.ChaseState, TickAt(2.2f));
            Assert.Same(_context.AttackState, TickAt(2.1f));
            Assert.Same(_context.RetreatState, TickAt(1.6f));
            Assert.Same(_context.AttackState, TickAt(1.7f));
            Assert.Same(_context.ChaseState, TickAt(2.2f));
            Assert.Same(_context.RetreatState, TickAt(1f));
            Assert.Same(_context.ChaseState, TickAt(3f));
        }

        [Fact]
        public void AttackShootsAtTheTargetOnceACooldown()
        {
            _context.StateMachine.SetState(_context.AttackState);
            TickAt(2f);
            TickAt(2f);
            // A second tick at once fires nothing, as the cooldown has started.
            var shot = Assert.Single(_shots);
            Assert.Equal(new Vector2(1f, 0f), shot.Direction);
            // Damage and range come from the config, and the shot points from the enemy to the
            // cat.
            Assert.Equal((2, 2f, true), (shot.Damage, shot.AttackRange, shot.IsEnemyShot));

            // These 51 host frames let the cooldown end, so the next tick fires again.
            for (int i = 0; i < 51; i++)
                EngineLoop.Frame();
            TickAt(2f);
            Assert.Equal(2, _shots.Count);
        }

        [Fact]
        public void HurtHoldsForItsFlinchThenReturnsToTheBandsState_DeathWinsEverywhere()
        {
            _context.StateMachine.SetState(_context.HurtState);
            Assert.Same(_context.HurtState, TickAt(1f));
            for (int i = 0; i < 8; i++)
                EngineLoop.Frame();
            // After the flinch, distance 1 is below the band, so the state chosen is retreat.
            Assert.Same(_context.RetreatState, TickAt(1f));

            // 100 exceeds the default health of 10, and death wins at any distance.
            _enemy.TakeDamage(100);
            Assert.Same(_context.DeadState, TickAt(2f));
        }
    }

    public class EnemyAbilityTests
    {
        /// <summary>
        /// Range 2 is shared by all the movement checks below.
        /// </summary>
        private static readonly IEnemy Enemy = new Enemy(Make.EnemyConfig(range: 2f));

        [Fact]
        public void EachAbilityMovesItsOwnWay()
        {
            var target = Vector2.zero;
            // Melee walks straight in and stops within range.
            Assert.Equal(new Vector2(-1f, 0f), new MeleeAttackAbility().GetMoveDirection(Enemy, new Vector2(5f, 0f), target));
            // At 1.5 the enemy is within range 2, so melee stops.
            Assert.Equal(Vector2.zero, new MeleeAttackAbility().GetMoveDirection(Enemy, new Vector2(1.5f, 0f), target));

            // Middle and tank close in, back off, and hold within 0.25 of the range.
            foreach (IEnemyAbility ability in new IEnemyAbility[] { new MiddleAttackAbility(), new TankAttackAbility() })
            {
                Assert.Equal(new Vector2(-1f, 0f), ability.GetMoveDirection(Enemy, new Vector2(3f, 0f), target).normalized);
                Assert.Equal(new Vector2(1f, 0f), ability.GetMoveDirection(Enemy, new Vector2(1f, 0f), target).normalized);
                Assert.Equal(Vector2.zero, ability.GetMoveDirection(Enemy, new Vector2(2.1f, 0f), target));
            }

            // Fly circles at its preferred distance, 80% of the range.
            Assert.Equal(new Vector2(0f, -1f), new FlyAttackAbility().GetMoveDirection(Enemy, new Vector2(1.6f, 0f), target));

            // Fast wanders to a patrol point whatever the target.
            var fast = new FastAttackAbility();
            fast.SetPatrolPoints(new[] { new Vector2(0f, 4f) }, Vector2.zero);
            // The only patrol point, (0, 4), lies straight up from the origin; the target at (9,
            // 9) is ignored.
            Assert.Equal(Vector2.up, fast.GetMoveDirection(Enemy, Vector2.zero, new Vector2(9f, 9f)));
        }
    }

    public class FamilyTreeBuilderTests
    {
        [Fact]
        public void LevelsFollowTheCurrentCatsLineWithThePartnersItBredWith()
        {
            EngineLoop.Reset();
            var tree = new TreeManager(Array.Empty<CatConfig>());
            var loader = new GameObject("Loader").AddComponent<FamilyTreeMockDataLoader>();
            loader.Construct(tree);
            // Construct hands the loader the empty-config tree, and LoadMockTree fills it with the
            // sample cats.
            loader.LoadMockTree();

            var levels = new FamilyTreeBuilder(tree).BuildLevels();
            // Main cats run odd from Cat 1 to Cat 9, each level paired with the next even cat; the
            // last has no partner, matching the menu's nine names on five rows.
            Assert.Equal(new[] { "Cat 1", "Cat 3", "Cat 5", "Cat 7", "Cat 9" }, levels.Select(l => l.MainCat.Name));
            Assert.Equal(new[] { "Cat 2", "Cat 4", "Cat 6", "Cat 8", null }, levels.Select(l => l.PartnerCat?.Name));
            Assert.All(levels, level => Assert.False(level.MainCatOnLeft));
        }
    }
}
