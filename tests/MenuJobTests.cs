/*
 * Drives the menu scene end to end through the Play helper, which reseeds Random, restarts the
 * host's Player and feeds it text commands such as "button X", "hover X", "slider X v" and "frames
 * n" in order. Assertions read the live scene: IsActive and Get go through GameObject.Find, so
 * only active objects count. Player.Show supplies a text dump of the scene, which the tree test
 * parses. Each test calls Play.Start first, so none relies on another's scene.
 */
using System.Linq;
using Game;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests
{
    /// <summary>
    /// Jobs 1 to 6, run through the host from the menu scene.
    /// </summary>
    public class MenuJobTests
    {
        [Fact]
        public void MenuShowsOnePanelAtATime()
        {
            Play.Start();
            Assert.True(Play.IsActive("ButtonPanel"));
            // A false result here means the panel is hidden or absent, since GameObject.Find skips
            // inactive objects.
            Assert.False(Play.IsActive("SettingPanel") || Play.IsActive("FamilyTree"));

            Play.Run("button SettingsButton");
            Assert.True(Play.IsActive("SettingPanel"));
            Assert.False(Play.IsActive("ButtonPanel") || Play.IsActive("FamilyTree"));

            // Commands in one Run execute in order: back to the button panel first, then the tree
            // button is pressed.
            Play.Run("button BackButton", "button OpenTreeButton");
            Assert.True(Play.IsActive("FamilyTree"));
            Assert.False(Play.IsActive("ButtonPanel") || Play.IsActive("SettingPanel"));

            Play.Run("button TreeBackButton");
            Assert.True(Play.IsActive("ButtonPanel"));
            Assert.False(Play.IsActive("FamilyTree"));
        }

        [Fact]
        public void HoverShowsTheButtonsPromptAndLeavingHidesIt()
        {
            Play.Start("hover SettingsButton");
            Assert.True(Play.IsActive("SettingsText") && Play.IsActive("PromptBackground"));
            // Only the hovered button's own prompt text shows; the other buttons' texts stay
            // hidden.
            Assert.False(Play.IsActive("GameStartText"));

            Play.Run("leave SettingsButton");
            Assert.False(Play.IsActive("SettingsText") || Play.IsActive("PromptBackground"));
        }

        [Fact]
        public void SlidersShowAndChangeTheAudioVolumes()
        {
            Play.Start("button SettingsButton");
            // A fresh start shows these volumes as soon as the settings panel opens.
            Assert.Equal(0.8f, Play.Get<Slider>("MusicSlider").value);
            Assert.Equal(0.6f, Play.Get<Slider>("EffectSlider").value);

            Play.Run("slider MusicSlider 0.3", "slider EffectSlider 0.1");
            // The slider value must reach the volumes in two places: the project-wide audio
            // service and the AudioSource components named Music and Effects.
            var audio = ProjectContext.Instance.Container.Resolve<IAudioService>();
            Assert.Equal(0.3f, audio.MusicVolume);
            Assert.Equal(0.1f, audio.EffectVolume);
            Assert.Equal(0.3f, Play.Get<AudioSource>("Music").volume);
            Assert.Equal(0.1f, Play.Get<AudioSource>("Effects").volume);
        }

        [Fact]
        public void TreeShowsTheSampleLineOneRowAGeneration()
        {
            Play.Start("button OpenTreeButton");
            var lines = Player.Show();
            var names = lines.Where(l => l.Contains("FamilyCatNode(Clone)/Name")).ToList();
            Assert.Equal(9, names.Count);
            Assert.Contains("text \"Cat 9\"", names.Last());

            // Five rows, the youngest cat alone on the last one.
            var rows = lines.Where(l => l.EndsWith("FamilyCatNode(Clone)") || l.Contains("FamilyCatNode(Clone)  "))
                .Select(l => l.Split("  ")[1]).Select(p => p.Split(", ")[1]).Distinct().ToList();
            // Each node line is split on two spaces to get its position field, then on ", " to get
            // the second coordinate; five distinct heights means five rows for nine cats.
            Assert.Equal(5, rows.Count);
            // A line a pair, and a connector a generation: straight below the centred first pair,
            // an elbow of three from each later pair.
            Assert.Equal(4 + 1 + 3 * 3, lines.Count(l => l.Contains("Line(Clone)")));
            Assert.Contains(lines, l => l.Contains("Icon") && l.Contains("image cat_icon_1"));
        }

        [Fact]
        public void StartGameLoadsTheLevelAndExitQuits()
        {
            Play.Start("button StartGameButton");
            // The Cat object's presence and the missing button panel show the level has replaced
            // the menu.
            Assert.True(Play.IsActive("Cat"));
            Assert.False(Play.IsActive("ButtonPanel"));

            // Play.Start restarts from the menu, so Exit is pressed on a fresh menu, not inside
            // the level.
            Play.Start("button ExitButton");
            Assert.True(Player.HasQuit);
        }

        [Fact]
        public void BackgroundBreathesInAndOutForEver()
        {
            Play.Start();
            var background = GameObject.Find("Background").transform;
            // Starts at 1, the scale the background holds at rest.
            float largest = 1f;
            for (int frame = 0; frame < 400; frame++)
            {
                Play.Run("frames 1");
                largest = Mathf.Max(largest, background.localScale.x);
                // The hundredth frame is at the peak scale of 1.1, checked to two decimals.
                if (frame == 99)
                    Assert.Equal(1.1f, background.localScale.x, 2);
            }

            Assert.Equal(1.1f, largest, 2);
            // After 400 frames the scale has grown no larger than 1.1 and is back at 1.
            Assert.Equal(1f, background.localScale.x, 2);
        }
    }
}
