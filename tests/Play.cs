using System.Collections.Generic;
using System.Linq;
using Game;
using Host;
using UnityEngine;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives the host's player with its own commands and reads the loaded scenes.
    /// </summary>
    internal static class Play
    {
        public static void Start(params string[] commands)
        {
            UnityEngine.Random.InitState(7);
            Player.Start();
            Run(commands);
        }

        public static void StartLevel(params string[] commands) =>
            Start(new[] { "button StartGameButton", "frames 2" }.Concat(commands).ToArray());

        public static void Run(params string[] commands)
        {
            foreach (var command in commands)
                Player.Execute(command);
        }

        public static bool IsActive(string name) => GameObject.Find(name) != null;

        public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

        public static T Resolve<T>() => Get<SceneContext>("SceneContext").Container.Resolve<T>();

        public static Cat Cat => Resolve<Cat>();

        public static Vector2 CatPosition => GameObject.Find("Cat").transform.position;

        public static List<EnemyFacade> Enemies() =>
            EngineLoop.RootObjects.Where(g => g.name == "Enemy(Clone)").Select(g => g.GetComponent<EnemyFacade>()).ToList();

        public static void ClickAt(Vector2 point) => Run($"click {point.x} {point.y}");

        /// <summary>
        /// Shoots at the first enemy, aiming ahead of it by its last frame's move, until the room is
        /// empty; false when the cat dies or the shots run out.
        /// </summary>
        public static bool ClearRoom(int maxShots = 60)
        {
            for (int shot = 0; shot < maxShots && Cat.IsAlive; shot++)
            {
                var enemy = Enemies().FirstOrDefault();
                if (enemy == null)
                    return true;

                Vector2 before = enemy.transform.position;
                Run("frames 1");
                if (enemy == null)
                    continue;

                Vector2 position = enemy.transform.position;
                float flight = Vector2.Distance(position, CatPosition) / 11f;
                ClickAt(position + (position - before) / EngineLoop.FixedStep * flight);
                Run("frames 17");
            }

            return Enemies().Count == 0;
        }

        /// <summary>
        /// Walks the cat right into the teleport, then lets go of the axes.
        /// </summary>
        public static void WalkIntoTeleport()
        {
            Run("axis 1 0");
            for (int i = 0; i < 200 && CatPosition.x < 6.2f; i++)
                Run("frames 1");
            Run("axis 0 0");
        }
    }
}
