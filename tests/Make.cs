using System.Collections.Generic;
using Game;
using Host;
using UnityEngine;
using Zenject;

namespace Tests
{
    /// <summary>
    /// Builds the first commit's objects for the rule tests, outside any scene.
    /// </summary>
    internal static class Make
    {
        public static EnemyConfig EnemyConfig(int health = 10, float speed = 2f, float range = 2f, float rate = 1f) =>
            Scenes.Set(ScriptableObject.CreateInstance<EnemyConfig>(), "_baseHealth", health, "_moveSpeed", speed,
                "_attackRange", range, "_attackRate", rate, "_damage", 2);

        /// <summary>
        /// A tree whose current cat has the blood type and ability, and a cat made by the container
        /// and initialized.
        /// </summary>
        public static Cat Cat(BloodType bloodType = BloodType.A, AbilityType? ability = null)
        {
            var config = Scenes.Set(ScriptableObject.CreateInstance<CatConfig>(), "_id", "c", "_baseHealth", 5,
                "_bloodType", bloodType, "_attackRate", 2f, "_damage", 3);
            var tree = new TreeManager(new[] { config });
            tree.Load(new TreeSaveData
            {
                Cats = new List<CatNode> { new() { Id = 1, ConfigId = "c", BloodType = bloodType, InheritedAbility = ability } },
                CurrentCatId = 1
            });

            var container = new DiContainer();
            container.Bind<TreeManager>().FromInstance(tree).AsSingle();
            container.Bind<BloodEffectFactory>().AsSingle();
            container.BindInterfacesAndSelfTo<Cat>().AsSingle();
            var cat = container.Resolve<Cat>();
            cat.Initialize();
            return cat;
        }

        public static T Component<T>(string name, Vector2 position) where T : Component
        {
            var gameObject = new GameObject(name, typeof(SpriteRenderer), typeof(T));
            gameObject.transform.position = position;
            return gameObject.GetComponent<T>();
        }
    }
}
