/*
 * Each test starts the level with Play.StartLevel, sometimes with string commands such as axis,
 * frames, key, click or button. It then drives more frames through Play.Run or Play.ClickAt. It
 * asserts on the cat, the enemies, UI objects looked up by name, and engine statics such as
 * Time.timeScale and AudioListener.pause. Enemy death is checked with UnityEngine.Object's
 * overloaded ==, under which a destroyed object equals null.
 */
using System.Linq;
using Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs 7 to 15, run through the host from the menu into the level scene.
    /// </summary>
    public class LevelJobTests
    {
        [Fact]
        public void CatTakesItsConfigAndHeritageFromTheTreesCurrentCat()
        {
            Play.StartLevel();
            var cat = Play.Cat;
            // The starting cat is config mock_9 with max health 10 and blood type AB, and its
            // sprite name is "cat_" followed by that id.
            Assert.Equal("mock_9", cat.CurrentConfig.Id);
            Assert.Equal(10, cat.MaxHealth);
            Assert.Equal(BloodType.AB, cat.CurrentHeritage.GetBloodType());
            Assert.Equal("cat_mock_9", Play.Get<SpriteRenderer>("Cat").sprite.name);

            Assert.True(Play.IsActive("OrbitingProjectile"));
            Assert.False(Play.IsActive("LargeProjectile") || Play.IsActive("MoveSpeedBoost"));
        }

        [Fact]
        public void AxesMoveTheCatAtItsSpeedAndFlipItsSprite()
        {
            Play.StartLevel("axis 1 1", "frames 10");
            // Only the length of the displacement is checked, so the (1, 1) input must move the
            // cat 4 × 0.2 = 0.8 in total, not 0.8 along each axis.
            Assert.Equal(4f * 0.2f, Play.CatPosition.magnitude, 3);
            Assert.False(Play.Get<SpriteRenderer>("Cat").flipX);

            // A negative x flips the sprite, and a zero x afterwards must leave the last flip in
            // place.
            Play.Run("axis -1 0", "frames 1");
            Assert.True(Play.Get<SpriteRenderer>("Cat").flipX);
            Play.Run("axis 0 1", "frames 1");
            Assert.True(Play.Get<SpriteRenderer>("Cat").flipX);
        }

        [Fact]
        public void ShotDamagesTheEnemyItHitsWithTheBloodTypesEffect()
        {
            Play.StartLevel();
            var enemy = Play.Enemies().First();
            float baseSpeed = enemy.Enemy.MoveSpeed;
            Play.ClickAt(enemy.transform.position);
            // A second click before 1 / AttackRate seconds fires nothing.
            Play.ClickAt(enemy.transform.position);
            // The projectile is a root object, and exactly one clone must exist after both clicks.
            Assert.Single(EngineLoop.RootObjects, g => g.name == "Projectile(Clone)");

            // Waits at most 60 frames for the shot to land; the loop stops as soon as health
            // drops.
            for (int i = 0; i < 60 && enemy.Enemy.CurrentHealth == enemy.Enemy.MaxHealth; i++)
                Play.Run("frames 1");

            Assert.Equal(enemy.Enemy.MaxHealth - 1, enemy.Enemy.CurrentHealth);
            // Blood type AB: water slows to 80%.
            Assert.Equal(baseSpeed * 0.8f, enemy.Enemy.MoveSpeed, 3);
            // The cat's health stays at its full 10, and the projectile deactivates once it hits.
            Assert.Equal(10, Play.Cat.CurrentHealth);
            Assert.False(Play.IsActive("Projectile(Clone)"));
        }

        [Fact]
        public void EnemiesChaseHoldTheBandRetreatFlinchAndDie()
        {
            Play.StartLevel();
            var middle = Play.Enemies().Single(e => e.Enemy.Ability == EnemyAbilityType.MiddleAttack);
            float start = Vector2.Distance(middle.transform.position, Play.CatPosition);
            Play.Run("frames 300");
            float held = Vector2.Distance(middle.transform.position, Play.CatPosition);
            // The band is 0.85 to 1.05 times a distance of 5, so held must lie between 4.25 − 0.05
            // = 4.20 and 5.25, and also closer than at the start.
            Assert.True(held < start && held >= 5f * 0.85f - 0.05f && held <= 5f * 1.05f, $"distance {held}");

            // The cat walks at the enemy, and the enemy backs away.
            Vector2 toEnemy = ((Vector2)middle.transform.position - Play.CatPosition).normalized;
            // The cat walks straight at the enemy for 25 frames and then stops; the enemy must end
            // up farther away 10 frames later.
            Play.Run($"axis {toEnemy.x} {toEnemy.y}", "frames 25", "axis 0 0");
            Vector2 backed = middle.transform.position;
            Play.Run("frames 10");
            Assert.True(Vector2.Distance(middle.transform.position, Play.CatPosition) > Vector2.Distance(backed, Play.CatPosition));

            // A hit freezes it for a moment; enough hits destroy it.
            Vector2 hitAt = default;
            // Clicks up to 120 times until the first hit lands; hitAt keeps the enemy's position
            // from the last click.
            for (int i = 0; i < 120 && middle.Enemy.CurrentHealth == middle.Enemy.MaxHealth; i++)
            {
                Play.ClickAt(middle.transform.position);
                hitAt = middle.transform.position;
            }

            Play.Run("frames 3");
            // Three frames later the enemy must still be exactly at hitAt, which shows the flinch
            // freeze.
            Assert.Equal(hitAt, (Vector2)middle.transform.position);
            // middle != null uses the overloaded operator, so the loop ends once the enemy is
            // destroyed, even though the reference itself is still set.
            for (int i = 0; i < 600 && middle != null; i++)
            {
                Play.ClickAt(middle.transform.position);
            }

            // Assert.Null would check the plain reference, which stays non-null after Destroy, so
            // the overloaded == is asserted instead.
            Assert.True(middle == null);
            Assert.DoesNotContain(Play.Enemies(), e => e.Enemy.Ability == EnemyAbilityType.MiddleAttack);
        }

        [Fact]
        public void EnemiesInTheBandShootTheCatAndTheHealthViewFollows()
        {
            Play.StartLevel("frames 200");
            // After 200 frames the band enemies have shot the cat but taken no damage themselves.
            Assert.True(Play.Cat.CurrentHealth < 10);
            Assert.All(Play.Enemies(), e => Assert.Equal(e.Enemy.MaxHealth, e.Enemy.CurrentHealth));
            // Each heart line shown under Health stands for one point, so the count must equal the
            // cat's current health.
            int hearts = Host.Player.Show().Count(l => l.Contains("/Health/Heart"));
            Assert.Equal(Play.Cat.CurrentHealth, hearts);
        }

        [Fact]
        public void ClearedRoomsOpenTheTeleportUntilTheWinPanel()
        {
            Play.StartLevel();
            Assert.False(Play.IsActive("Teleport"));
            for (int room = 1; room <= 3; room++)
            {
                // ClearRoom reports whether the room was emptied, and the teleport appears one
                // frame later.
                Assert.True(Play.ClearRoom(), $"room {room}");
                Play.Run("frames 1");
                Assert.True(Play.IsActive("Teleport"));

                Play.WalkIntoTeleport();
                Play.Run("frames 10");
                // The black screen must be partly faded in after 10 frames and fully faded out 30
                // frames later.
                Assert.True(Play.Get<CanvasGroup>("BlackScreen").alpha > 0.2f);
                Play.Run("frames 30");
                Assert.Equal(0f, Play.Get<CanvasGroup>("BlackScreen").alpha);
                // After the last room the level ends where the cat stands.
                Assert.Equal(room < 3, Play.CatPosition == Vector2.zero);
            }

            Assert.True(Play.IsActive("WinPanel"));
            Assert.False(Play.IsActive("LossPanel"));
        }

        [Fact]
        public void CatsDeathEndsTheLevelWithTheLossPanel()
        {
            Play.StartLevel();
            // Allows up to 3000 frames for the enemies to kill a cat that never moves.
            for (int i = 0; i < 3000 && Play.Cat.IsAlive; i++)
                Play.Run("frames 1");

            Assert.False(Play.Cat.IsAlive);
            Assert.True(Play.IsActive("LossPanel"));
            Assert.False(Play.IsActive("WinPanel"));
            // Once the cat is dead, a click and an axis input must no longer move it from the
            // origin.
            Play.Run("click 3 3", "axis 1 0", "frames 5");
            Assert.Equal(Vector2.zero, Play.CatPosition);
        }

        [Fact]
        public void EscapePausesAndResumes_AndThePauseMenuLeadsToSettingsAndTheMenu()
        {
            // Escape sets the time scale to 0 and pauses audio, and an enemy must not move during
            // the next 10 frames.
            Play.StartLevel("key Escape");
            Assert.True(Play.IsActive("PausePanel"));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(AudioListener.pause);
            Vector2 enemy = Play.Enemies().First().transform.position;
            Play.Run("frames 10");
            Assert.Equal(enemy, (Vector2)Play.Enemies().First().transform.position);

            Play.Run("key Escape");
            Assert.False(Play.IsActive("PausePanel"));
            Assert.Equal(1f, Time.timeScale);

            // Opening settings from the pause menu hides ContinueButton, and BackButton brings it
            // back.
            Play.Run("key Escape", "button PauseSettingsButton");
            Assert.True(Play.IsActive("SettingPanel"));
            Assert.False(Play.IsActive("ContinueButton"));
            Play.Run("button BackButton");
            Assert.False(Play.IsActive("SettingPanel"));
            Assert.True(Play.IsActive("ContinueButton"));

            Play.Run("button ContinueButton");
            Assert.False(Play.IsActive("PausePanel"));
            Assert.False(AudioListener.pause);

            // Leaving through the pause menu reaches the main menu's ButtonPanel with the time
            // scale back at 1.
            Play.Run("key Escape", "button PauseExitButton");
            Assert.True(Play.IsActive("ButtonPanel"));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
