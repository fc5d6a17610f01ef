/*
 * Runs the game from text commands. Start resets the engine loop, registers the menu builder under
 * build index 0 and the level builder under 1, builds the project context, loads scene 0 and runs
 * one frame. Execute splits a line into words. "frames" runs frames until the count ends or
 * HasQuit turns true, "axis" and "show" return without a frame, and click, key and object commands
 * each end with exactly one frame. Show walks the active hierarchy depth-first and prints one line
 * per object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's loop: registers the two scenes, loads the menu and carries out the commands;
    /// each input command lasts one frame.
    /// </summary>
    public static class Player
    {
        public static bool HasQuit { get; private set; }

        public static void Start()
        {
            EngineLoop.Reset();
            HasQuit = false;
            // Removing the handler before adding it keeps a repeated Start from subscribing OnQuit
            // twice.
            Application.quitting -= OnQuit;
            Application.quitting += OnQuit;

            EngineLoop.RegisterScene(0, Scenes.BuildMenu);
            EngineLoop.RegisterScene(1, Scenes.BuildLevel);
            EngineLoop.Build(Scenes.BuildProjectContext);
            SceneManager.LoadScene(0);
            // One frame runs right after loading, before the first command is read.
            EngineLoop.Frame();
        }

        public static void Execute(string line)
        {
            // RemoveEmptyEntries makes repeated spaces harmless, and a blank line gives no words
            // and is ignored.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;

            switch (words[0])
            {
                case "frames":
                    // HasQuit is checked before each frame, so with "frames 5" and a quit during
                    // the second frame only two frames run.
                    for (int i = int.Parse(words[1]); i > 0 && !HasQuit; i--)
                        EngineLoop.Frame();
                    return;
                // The new axis values are read only when a later command runs a frame.
                case "axis":
                    Input.SetAxis("Horizontal", Number(words[1]));
                    Input.SetAxis("Vertical", Number(words[2]));
                    return;
                case "show":
                    Show().ForEach(Console.WriteLine);
                    return;
                case "click":
                    // World x and y are turned into a screen point through the object named "Main
                    // Camera", which both scene builders create.
                    var camera = GameObject.Find("Main Camera").GetComponent<Camera>();
                    Input.PressMouseButton(camera.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0f)));
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                default:
                    var target = GameObject.Find(words.Length > 1 ? words[1] : "");
                    // GameObject.Find returns only active objects, so a hidden or missing target
                    // prints a message and no frame runs.
                    if (target == null)
                    {
                        Console.WriteLine($"no active object to {line}");
                        return;
                    }

                    // Act prints its own message for an unknown verb, but the frame below still
                    // runs.
                    Act(words, target);
                    break;
            }

            EngineLoop.Frame();
        }

        /// <summary>
        /// One line for each active object: its path, position, and what it shows.
        /// </summary>
        public static List<string> Show()
        {
            var lines = new List<string>();
            foreach (var root in EngineLoop.RootObjects)
                Describe(root.transform, "", lines);
            return lines;
        }

        private static void Act(string[] words, GameObject target)
        {
            switch (words[0])
            {
                case "button":
                    target.GetComponent<Button>().onClick.Invoke();
                    break;
                case "hover":
                    foreach (var handler in target.GetComponents<IPointerEnterHandler>())
                        handler.OnPointerEnter(new PointerEventData());
                    break;
                case "leave":
                    foreach (var handler in target.GetComponents<IPointerExitHandler>())
                        handler.OnPointerExit(new PointerEventData());
                    break;
                case "slider":
                    // The value is the third word, because the second word names the object, so
                    // "slider MusicSlider 0.25" sets 0.25.
                    target.GetComponent<Slider>().value = Number(words[2]);
                    break;
                default:
                    Console.WriteLine($"unknown command: {string.Join(' ', words)}");
                    break;
            }
        }

        private static void Describe(Transform transform, string parentPath, List<string> lines)
        {
            // An inactive object is skipped together with its whole subtree.
            if (!transform.gameObject.activeInHierarchy)
                return;

            // Paths build from the root down, so Health under Canvas prints as "/Canvas/Health".
            string path = parentPath + "/" + transform.gameObject.name;
            // The cast to Vector2 drops z, so a camera at (0, 0, -10) prints only its x and y.
            var parts = new List<string> { path, ((Vector2)transform.position).ToString() };
            // Scale is printed only when x differs from 1, so 0.5 prints as "scale 0.5".
            if (transform.localScale.x != 1f)
                parts.Add($"scale {transform.localScale.x:0.###}");

            foreach (var component in transform.gameObject.GetComponents<Component>())
            {
                parts.Add(component switch
                {
                    SpriteRenderer renderer => $"sprite {renderer.sprite?.name ?? "none"}{(renderer.flipX ? " flipped" : "")}",
                    TMP_Text text => $"text \"{text.text}\"",
                    Image image => $"image {image.sprite?.name ?? "blank"}{(image.enabled ? "" : " hidden")}",
                    CanvasGroup group => $"alpha {group.alpha:0.##}",
                    Slider slider => $"slider {slider.value:0.##}",
                    AudioSource source => $"volume {source.volume:0.##}{(source.mute ? " muted" : "")}",
                    _ => null
                });
            }

            // Components with no case above map to null and are dropped here, and the parts are
            // joined with two spaces.
            lines.Add(string.Join("  ", parts.Where(part => part != null)));
            for (int i = 0; i < transform.childCount; i++)
                Describe(transform.GetChild(i), path, lines);
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
        /// </summary>
        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        private static void OnQuit()
        {
            // Setting HasQuit stops both the frames loop and the command reading loop.
            HasQuit = true;
            Console.WriteLine("Application quit");
        }
    }
}
