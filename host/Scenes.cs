/*
 * Builds the scenes in code. BuildProjectContext, BuildMenu and BuildLevel each create objects
 * with their components, then fill private serialized fields through Set, which finds a field by
 * name on the type or any base type. The helpers stack: Make creates and places an object, Ui adds
 * a RectTransform first, Body adds a SpriteRenderer and a square BoxCollider2D, and Text, Image
 * and TextButton build on Ui. Any object that a Set call references must already exist, so
 * builders create children before wiring the component that holds them. Prefab sources are passed
 * to EngineLoop.MakePrefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using CatDynasty.Game;

namespace Host
{
    /// <summary>
    /// What the scene files and their assets would hold: the project context, the menu (build
    /// index 0) and the level (build index 1), their configs, prefabs and blank placeholder sprites.
    /// Serialized fields are set by name, as Unity fills them.
    /// </summary>
    public static class Scenes
    {
        public static void BuildProjectContext()
        {
            // Both audio sources are children of this root, so they belong to the project context
            // along with the services.
            var root = Make("ProjectContext", null);
            var music = Make("Music", root.transform, typeof(AudioSource)).GetComponent<AudioSource>();
            music.loop = true;
            var effects = Make("Effects", root.transform, typeof(AudioSource)).GetComponent<AudioSource>();
            effects.playOnAwake = false;

            // Set runs after AddComponent, so volumes 0.8 and 0.6 replace the field initialisers
            // of 1.
            var audio = Set(root.AddComponent<AudioService>(),
                "_musicSource", music, "_effectSource", effects, "_musicVolume", 0.8f, "_effectVolume", 0.6f);
            var installer = Set(root.AddComponent<ProjectInstaller>(), "_catConfigs", CatConfigs(), "_audioService", audio);
            // The installer is created just above, so it can be listed as the context's only mono
            // installer.
            Set(root.AddComponent<ProjectContext>(), "_monoInstallers", new List<MonoInstaller> { installer });
        }

        public static void BuildMenu()
        {
            Make("SceneContext", null, typeof(SceneContext));
            // The camera sits at z -10, looking at the z = 0 plane, and the player's click command
            // finds it by this exact name.
            Make("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
            var canvas = Ui("Canvas", null).transform;
            Ui("Background", canvas, typeof(Image), typeof(BackgroundBreathing)).GetComponent<Image>().sprite = Placeholder("menu_background");

            var prompt = Ui("Prompt", canvas, typeof(PromptView));
            // The prompt background and all four texts start inactive, so show leaves them out
            // until something activates them.
            Set(prompt.GetComponent<PromptView>(),
                "_background", Inactive(Ui("PromptBackground", prompt.transform, typeof(Image))),
                "_gameStartText", Inactive(Text("GameStartText", prompt.transform, "Start a new run")),
                "_openTreeText", Inactive(Text("OpenTreeText", prompt.transform, "See the family tree")),
                "_settingsText", Inactive(Text("SettingsText", prompt.transform, "Change the volume")),
                "_exitText", Inactive(Text("ExitText", prompt.transform, "Leave the game")));

            var buttons = Ui("ButtonPanel", canvas, typeof(ButtonPanelView));
            // A single PromptView is fetched once and shared by all four menu buttons and the
            // button panel.
            var promptView = prompt.GetComponent<PromptView>();
            Set(buttons.GetComponent<ButtonPanelView>(),
                "_startGameButton", MenuButton("StartGameButton", buttons.transform, "Start Game", PromptType.GameStart, promptView),
                "_openTreeButton", MenuButton("OpenTreeButton", buttons.transform, "Tree", PromptType.OpenTree, promptView),
                "_settingsButton", MenuButton("SettingsButton", buttons.transform, "Settings", PromptType.Settings, promptView),
                "_exitButton", MenuButton("ExitButton", buttons.transform, "Exit", PromptType.Exit, promptView),
                "_promptView", promptView);

            var settings = SettingPanel(canvas);
            var tree = FamilyTree(canvas);
            // Range(1, 9) gives 1 through 9, so the loader gets nine new sprites named cat_icon_1
            // to cat_icon_9, separate objects from the cat configs' icons of the same names.
            Set(Make("FamilyTreeLoader", canvas, typeof(FamilyTreeMockDataLoader)).GetComponent<FamilyTreeMockDataLoader>(),
                "_familyTreeScreen", tree.GetComponent<FamilyTreeScreen>(),
                "_mockSprites", Enumerable.Range(1, 9).Select(i => Placeholder($"cat_icon_{i}")).ToArray());
            // MainMenu is made last because it references the button panel, settings panel and
            // tree built above.
            Set(Make("MainMenu", canvas, typeof(MainMenuView)).GetComponent<MainMenuView>(),
                "_buttonPanelView", buttons.GetComponent<ButtonPanelView>(), "_settingPanelView", settings, "_treePanel", tree);
        }

        public static void BuildLevel()
        {
            // The installer sits on the SceneContext object, and the last line of this method
            // lists it as that context's mono installer.
            var context = Make("SceneContext", null, typeof(SceneContext), typeof(LevelSceneInstaller));
            var camera = Make("Main Camera", null, typeof(Camera));
            camera.transform.position = new Vector3(0f, 0f, -10f);

            var catStart = Make("CatStart", null);
            // The cat is at the origin with a 1 by 1 box and the "Player" tag, and its start point
            // is CatStart, also at the origin.
            var cat = Body("Cat", null, Vector2.zero, 1f, "Player", typeof(CatView));
            Set(cat.GetComponent<CatView>(), "_bodyRenderer", cat.GetComponent<SpriteRenderer>(), "_startPoint", catStart.transform);
            var teleport = Body("Teleport", null, new Vector2(7f, 0f), 1f, "Teleport");
            teleport.GetComponent<SpriteRenderer>().sprite = Placeholder("teleport");

            // Four spawn points sit at the corners (±6, ±3.5), named SpawnPoint1 to SpawnPoint4 in
            // the order top-left, top-right, bottom-left, bottom-right.
            var spawnPoints = new[] { new Vector2(-6f, 3.5f), new Vector2(6f, 3.5f), new Vector2(-6f, -3.5f), new Vector2(6f, -3.5f) }
                .Select((position, i) => Make($"SpawnPoint{i + 1}", null, position).transform).ToArray();
            var enemyPrefab = Body("Enemy", null, Vector2.zero, 0.8f, "Untagged", typeof(EnemyView), typeof(EnemyFacade));
            Set(enemyPrefab.GetComponent<EnemyView>(), "_spriteRenderer", enemyPrefab.GetComponent<SpriteRenderer>());
            Set(enemyPrefab.GetComponent<EnemyFacade>(), "_view", enemyPrefab.GetComponent<EnemyView>());
            EngineLoop.MakePrefab(enemyPrefab);
            // There is one entry per EnemyAbilityType value, five in all, each with its own config
            // but all sharing the single enemy prefab.
            var spawner = Set(Make("EnemySpawner", null, typeof(EnemySpawner)).GetComponent<EnemySpawner>(),
                "_spawnPoints", spawnPoints,
                "_enemies", Enum.GetValues<EnemyAbilityType>().Select(type => new EnemySpawner.EnemySpawnEntry
                {
                    Type = type, Config = EnemyConfig(type), Prefab = enemyPrefab.GetComponent<EnemyFacade>()
                }).ToArray());

            var projectile = Body("Projectile", null, Vector2.zero, 0.3f, "Untagged", typeof(Projectile));
            projectile.GetComponent<SpriteRenderer>().sprite = Placeholder("projectile");
            EngineLoop.MakePrefab(projectile);

            var canvas = Ui("Canvas", null).transform;
            var health = Ui("Health", canvas, typeof(HealthView));
            Set(health.GetComponent<HealthView>(), "_heart", Image("Heart", health.transform, "heart"));

            var abilities = Ui("AbilityPanel", canvas, typeof(AbilityPanelView));
            // One image per AbilityType, named after the value and showing sprite ability_<value>,
            // with an AbilityView whose _abilityType is that same value.
            Set(abilities.GetComponent<AbilityPanelView>(), "_abilityViews", Enum.GetValues<AbilityType>()
                .Select(type => Set(Image(type.ToString(), abilities.transform, $"ability_{type}").AddComponent<AbilityView>(), "_abilityType", type))
                .ToArray());

            var levelView = Ui("LevelView", canvas, typeof(LevelView));
            // Win and loss texts start inactive, so show prints neither until one is activated.
            Set(levelView.GetComponent<LevelView>(),
                "_levelFinishWinPanel", Inactive(Text("WinPanel", levelView.transform, "All rooms cleared: you win")),
                "_levelFinishLossPanel", Inactive(Text("LossPanel", levelView.transform, "Your cat has died")));

            // Show reports this object's CanvasGroup as "alpha".
            var fader = Ui("BlackScreen", canvas, typeof(Image), typeof(CanvasGroup), typeof(BlackScreenFader));
            Set(fader.GetComponent<BlackScreenFader>(), "_canvasGroup", fader.GetComponent<CanvasGroup>());

            var pause = Ui("PauseMenu", canvas, typeof(PauseMenu));
            var panel = Ui("PausePanel", pause.transform);
            // The pause menu gets its own settings panel under PausePanel, built by the same
            // SettingPanel helper as the menu's.
            Set(pause.GetComponent<PauseMenu>(),
                "_pausePanel", panel,
                "_continueButton", TextButton("ContinueButton", panel.transform, "Continue"),
                "_settingButton", TextButton("PauseSettingsButton", panel.transform, "Settings"),
                "_exitButton", TextButton("PauseExitButton", panel.transform, "Exit"),
                "_settingPanelView", SettingPanel(panel.transform));

            var levelManager = Set(Make("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>(),
                "_enemySpawner", spawner, "_levelConfig", LevelConfig(), "_teleport", teleport,
                "_screenFader", fader.GetComponent<BlackScreenFader>());

            // The sub-installers are plain objects made with new and filled by Set. Their install
            // order is decided in LevelSceneInstaller, not here.
            Set(context.GetComponent<LevelSceneInstaller>(),
                "_bloodInstaller", new BloodInstaller(),
                "_cameraInstaller", Set(new CameraInstaller(), "_camera", camera.GetComponent<Camera>()),
                "_uiInstaller", Set(new UIInstaller(), "_healthView", health.GetComponent<HealthView>(),
                    "_levelView", levelView.GetComponent<LevelView>(), "_abilityPanelView", abilities.GetComponent<AbilityPanelView>()),
                "_catInstaller", Set(new CatInstaller(), "_catView", cat.GetComponent<CatView>(), "_spawnPoint", catStart.transform),
                "_enemyInstaller", Set(new EnemyInstaller(), "_enemySpawner", spawner),
                "_levelInstaller", Set(new LevelInstaller(), "_levelManager", levelManager),
                "_projectilePrefab", projectile.GetComponent<Projectile>());
            Set(context.GetComponent<SceneContext>(), "_monoInstallers", new List<MonoInstaller> { context.GetComponent<LevelSceneInstaller>() });
        }

        /// <summary>
        /// Sets serialized fields by name, pairs of name and value, as Unity deserializes them.
        /// </summary>
        public static T Set<T>(T target, params object[] namesAndValues)
        {
            // Arguments come in pairs: even index is the field name, the next index its value. An
            // odd count makes namesAndValues[i + 1] throw IndexOutOfRangeException.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                string name = (string)namesAndValues[i];
                // DeclaredOnly with the Ancestors walk finds private fields of base classes, which
                // GetField on the derived type alone would miss. First takes the most derived
                // match and throws InvalidOperationException when no type declares the name.
                var field = Ancestors(target.GetType())
                    .Select(type => type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .First(found => found != null);
                // FieldInfo.SetValue throws ArgumentException when the value's type does not fit
                // the field.
                field.SetValue(target, namesAndValues[i + 1]);
            }

            return target;
        }

        private static IEnumerable<Type> Ancestors(Type type)
        {
            // The type itself is yielded first, then each base type up to object.
            for (; type != null; type = type.BaseType)
                yield return type;
        }

        /// <summary>
        /// One config a sample cat, mock_1 to mock_9, with that cat's blood type.
        /// </summary>
        private static CatConfig[] CatConfigs()
        {
            // Index i gives id mock_{i + 1} and gender Female for even i, so mock_1 is a female of
            // type A and mock_2 a male of type B. No cat has type O, and all share the same stats.
            var bloodTypes = new[] { BloodType.A, BloodType.B, BloodType.AB, BloodType.B, BloodType.AB, BloodType.A, BloodType.A, BloodType.B, BloodType.AB };
            return bloodTypes.Select((bloodType, i) => Set(ScriptableObject.CreateInstance<CatConfig>(),
                "_id", $"mock_{i + 1}", "_defaultSprite", Placeholder($"cat_mock_{i + 1}"), "_iconSprite", Placeholder($"cat_icon_{i + 1}"),
                "_baseHealth", 10, "_moveSpeed", 4f, "_attackRate", 3f, "_attackRange", 9f, "_damage", 1,
                "_bloodType", bloodType, "_gender", i % 2 == 0 ? GenderType.Female : GenderType.Male)).ToArray();
        }

        private static EnemyConfig EnemyConfig(EnemyAbilityType type)
        {
            // Health, speed, attacks a second, range, damage. The middle and tank abilities stop
            // within 0.25 of their range, so a range of 5 or more lets them reach the attack band.
            var (health, speed, rate, range, damage) = type switch
            {
                EnemyAbilityType.MeleeAttack => (3, 2f, 1f, 1.2f, 1),
                EnemyAbilityType.MiddleAttack => (3, 1.5f, 0.7f, 5f, 1),
                EnemyAbilityType.FlyAttack => (2, 2.5f, 0.7f, 3f, 1),
                EnemyAbilityType.TankAttack => (6, 1f, 0.5f, 5f, 2),
                _ => (2, 3f, 1f, 3f, 1)
            };
            // The default arm covers FastAttack, the one value not listed. The tank is the only
            // type with 2 damage and 6 health.
            return Set(ScriptableObject.CreateInstance<EnemyConfig>(), "_ability", type, "_defaultSprite", Placeholder($"enemy_{type}"),
                "_baseHealth", health, "_moveSpeed", speed, "_attackRate", rate, "_attackRange", range, "_damage", damage);
        }

        /// <summary>
        /// Three rooms whose groups use all five enemy types; the second has two groups to pick from.
        /// </summary>
        private static LevelConfig LevelConfig()
        {
            var rooms = new[]
            {
                new[] { new[] { EnemyAbilityType.MeleeAttack, EnemyAbilityType.MiddleAttack } },
                new[] { new[] { EnemyAbilityType.FlyAttack, EnemyAbilityType.TankAttack }, new[] { EnemyAbilityType.FastAttack, EnemyAbilityType.MeleeAttack } },
                new[] { new[] { EnemyAbilityType.TankAttack, EnemyAbilityType.FastAttack, EnemyAbilityType.FlyAttack } }
            };
            // Rooms are numbered from their index plus one, 1 to 3, and each group of types
            // becomes one EnemyAbilityTypes variant.
            return Set(ScriptableObject.CreateInstance<LevelConfig>(), "_levelNumber", 1, "_levelName", "Level 1",
                "_rooms", rooms.Select((groups, i) => Set(new LevelData(), "_roomNumber", i + 1,
                    "_enemyVariants", groups.Select(types => Set(new EnemyAbilityTypes(), "_enemyTypes", types)).ToArray())).ToArray());
        }

        private static SettingPanelView SettingPanel(Transform parent)
        {
            var panel = Ui("SettingPanel", parent, typeof(SettingPanelView));
            // The sliders are named MusicSlider and EffectSlider, the names the player's slider
            // command passes to GameObject.Find.
            return Set(panel.GetComponent<SettingPanelView>(),
                "_backButton", TextButton("BackButton", panel.transform, "Back"),
                "_volumeMusicSlider", Ui("MusicSlider", panel.transform, typeof(Slider)).GetComponent<Slider>(),
                "_volumeEffectSlider", Ui("EffectSlider", panel.transform, typeof(Slider)).GetComponent<Slider>());
        }

        private static FamilyTreeView FamilyTree(Transform parent)
        {
            // The node has no parent, so it sits outside the canvas and is used only as the prefab
            // source for tree nodes.
            var node = Ui("FamilyCatNode", null, typeof(FamilyCatNodeView));
            ((RectTransform)node.transform).sizeDelta = new Vector2(200f, 200f);
            Set(node.GetComponent<FamilyCatNodeView>(),
                "_icon", Image("Icon", node.transform, null).GetComponent<Image>(),
                "_name", Text("Name", node.transform, ""));
            EngineLoop.MakePrefab(node);
            // The line prefab is an image with sprite "line", also parentless.
            var line = Image("Line", null, "line");
            EngineLoop.MakePrefab(line);

            var tree = Ui("FamilyTree", parent, typeof(FamilyTreeView), typeof(FamilyTreeScreen));
            var viewport = Ui("Viewport", tree.transform);
            var content = Ui("Content", viewport.transform);
            ((RectTransform)content.transform).sizeDelta = new Vector2(1000f, 300f);
            var view = Set(tree.GetComponent<FamilyTreeView>(),
                "_backButton", TextButton("TreeBackButton", tree.transform, "Back"),
                "_content", content.transform, "_nodePrefab", node.GetComponent<FamilyCatNodeView>(), "_linePrefab", line.GetComponent<Image>());
            Set(tree.GetComponent<FamilyTreeScreen>(), "_treeView", view);
            return view;
        }

        private static Button MenuButton(string name, Transform parent, string label, PromptType promptType, PromptView promptView)
        {
            var button = TextButton(name, parent, label);
            Set(button.gameObject.AddComponent<ButtonPromptView>(), "_promptType", promptType, "_promptView", promptView);
            return button;
        }

        private static Button TextButton(string name, Transform parent, string label)
        {
            // The Button is added to the text object itself, so the label and the clickable object
            // share one name for the button command.
            return Text(name, parent, label).gameObject.AddComponent<Button>();
        }

        private static TMP_Text Text(string name, Transform parent, string text)
        {
            var label = Ui(name, parent, typeof(TMP_Text)).GetComponent<TMP_Text>();
            label.text = text;
            return label;
        }

        private static GameObject Image(string name, Transform parent, string sprite)
        {
            var image = Ui(name, parent, typeof(Image));
            // A null sprite name leaves the image without a sprite, which show prints as "blank".
            image.GetComponent<Image>().sprite = sprite == null ? null : Placeholder(sprite);
            return image;
        }

        /// <summary>
        /// A world object with a sprite and a trigger box of the given size.
        /// </summary>
        private static GameObject Body(string name, Transform parent, Vector2 position, float size, string tag, params Type[] components)
        {
            // The two Prepends put SpriteRenderer first, then BoxCollider2D, then the extra
            // components in the order given.
            var body = Make(name, parent, position, components.Prepend(typeof(BoxCollider2D)).Prepend(typeof(SpriteRenderer)).ToArray());
            body.tag = tag;
            body.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
            return body;
        }

        private static GameObject Make(string name, Transform parent, params Type[] components) =>
            Make(name, parent, Vector2.zero, components);

        private static GameObject Make(string name, Transform parent, Vector2 position, params Type[] components)
        {
            var gameObject = new GameObject(name, components);
            // Parent is set before position, so with a parent the position is relative to it.
            gameObject.transform.SetParent(parent);
            gameObject.transform.localPosition = position;
            return gameObject;
        }

        private static GameObject Ui(string name, Transform parent, params Type[] components) =>
            Make(name, parent, components.Prepend(typeof(RectTransform)).ToArray());

        private static GameObject Inactive(Component component) => Inactive(component.gameObject);

        private static GameObject Inactive(GameObject gameObject)
        {
            // Returns the GameObject, not the component, so fields filled through Inactive receive
            // GameObjects.
            gameObject.SetActive(false);
            return gameObject;
        }

        /// <summary>
        /// The sprite carries only a name, which show prints next to the image or renderer.
        /// </summary>
        private static Sprite Placeholder(string name) => new() { name = name };
    }
}
