/*
 * Drives the effects tab and the tester window of the main form. AddEffect brings the effects tab
 * forward and double-clicks a plugin in lvEffects, which appends it to lvEffectsChain; the chain's
 * items carry the EffectPlugin instances in their Tag, next to an IN row whose Tag is empty. The
 * chain is written to the project's AudioProcessing section as one JSON object per entry, with
 * Plugin, Name and Settings, which Saved parses back. Processed playback is measured with
 * ClipTagTests.Play and Peak. The tester window is reached through tsbTest and the form's _tester
 * field, and tags are dropped onto its tagList by calling tagList_DragDrop directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NavCreator;
using Newtonsoft.Json.Linq;
using Xunit;
using IniFile = MIVENOR.IniFile;

namespace Tests
{
    /// <summary>
    /// The effects chain and its windows, processed playback, and the tester window.
    /// </summary>
    public class EffectsTesterTests
    {
        [Fact]
        public void EffectsChainIsSavedAndReloadedInOrder()
        {
            using (var form = ClipTagTests.Open())
            {
                AddEffect(form, "NavCreator.LowPassFilter");
                AddEffect(form, "NavCreator.HighPassFilter");
                // The saved entries follow the order in which the effects were added.
                Assert.Equal(new[] { "NavCreator.LowPassFilter", "NavCreator.HighPassFilter" }, Saved(form).Select(e => (string)e["Plugin"]));
                Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsbSaveAs"));
                ClipTagTests.Close(form);
            }
            // An entry whose plugin cannot be made is left out, and the others still make the chain.
            new IniFile(ClipTagTests.Project).Write("3", "{Plugin:\"NavCreator.Missing\", Name:\"x\"}", "AudioProcessing");
            NavigatorBuilder reopened = null;
            // The window is assigned inside the action, so the message box raised while the
            // project loads is answered and its text collected.
            var texts = Ui.Answer(DialogResult.OK, () => reopened = Ui.Show(ClipTagTests.Project));
            using (var form = reopened)
            {
                Assert.Equal(new[] { "Impossibile creare un'istanza di NavCreator.Missing" }, texts);
                Assert.Equal(new[] { "LowPassFilter", "HighPassFilter" }, Effects(form).Select(e => e.GetType().Name));
                // The static chain that SoundProcessor keeps also holds only the two effects that
                // could be created.
                Assert.Equal(2, Ui.Get<EffectsChain>(typeof(SoundProcessor), "_theEffectsChain").Count);
                ClipTagTests.Close(form);
            }
        }

        [Fact]
        public void EffectWindowAppliesAndSavesItsSettings()
        {
            using (var form = ClipTagTests.Open())
            {
                AddEffect(form, "NavCreator.LowPassFilter");
                var effect = Effects(form).Single();
                // Selects the chain row whose Tag is that effect, so tsmOpenPlugin opens that
                // effect's PluginForm.
                Ui.Get<ListView>(form, "lvEffectsChain").Items.Cast<ListViewItem>().Single(i => i.Tag == effect).Selected = true;
                Ui.Click(form, "tsmOpenPlugin");
                var window = effect.PluginForm;
                Assert.True(window.Visible);
                ((TrackBar)window.Controls.Find("tbGain", true).Single()).Value = 200;
                Ui.Click(window, "tsbApply");
                // After Apply, the value 200 on tbGain is saved as Gain 2 in the entry's Settings.
                Assert.Equal(2f, (float)Saved(form).Single()["Settings"]["Gain"]);
                window.Close();
                ClipTagTests.Close(form);
            }
        }

        [Fact]
        public void RemovingAnEffectSavesTheChainButNeverRemovesTheInRow()
        {
            using (var form = ClipTagTests.Open())
            {
                AddEffect(form, "NavCreator.LowPassFilter");
                var chain = Ui.Get<ListView>(form, "lvEffectsChain");
                // Ordering by Tag != null puts the IN row, whose Tag is null, first, so its
                // removal is tried before the effect's. ToList takes a copy because removals
                // change the collection.
                foreach (var item in chain.Items.Cast<ListViewItem>().OrderBy(i => i.Tag != null).ToList())
                {
                    item.Selected = true;
                    Ui.Click(form, "tsmRemoveEffect");
                }
                Assert.Equal(new[] { "IN" }, chain.Items.Cast<ListViewItem>().Select(i => i.Text));
                // With the only effect gone, AudioProcessing is left empty.
                Assert.Empty(Saved(form));
                ClipTagTests.Close(form);
            }
        }

        [Fact]
        public void PlaybackGoesThroughTheEffectsChain()
        {
            using (var form = ClipTagTests.Open(("a", 0.5f)))
            {
                var lvFiles = Ui.Get<ListView>(form, "lvFiles");
                ClipTagTests.Select(lvFiles, "a");
                // Plays the clip before any effect is in the chain, as the baseline.
                var clean = ClipTagTests.Play(form, () => Ui.Call(form, "lvFiles_DoubleClick", lvFiles, EventArgs.Empty), 1);
                // The low pass at 100 Hz takes most of the 440 Hz clip away.
                AddEffect(form, "NavCreator.LowPassFilter");
                var processed = ClipTagTests.Play(form, () => Ui.Call(form, "lvFiles_DoubleClick", lvFiles, EventArgs.Empty), 1);
                Assert.Equal(0.5, ClipTagTests.Peak(clean[0]), 2);
                // The same 0.5 clip peaks below 0.2 once it passes through the low pass.
                Assert.True(ClipTagTests.Peak(processed[0]) < 0.2);
                ClipTagTests.Close(form);
            }
        }

        [Fact]
        public void TesterWindowIsOneWindowThatHidesOnClose()
        {
            using (var form = ClipTagTests.Open())
            {
                var tester = Tester(form);
                Assert.True(tester.Visible);
                tester.Close();
                Ui.Pump();
                // Closing hides the tester instead of disposing of it.
                Assert.False(tester.Visible || tester.IsDisposed);
                // Pressing tsbTest again shows the same instance.
                Assert.Same(tester, Tester(form));
                Assert.True(tester.Visible);
                tester.Hide();
                ClipTagTests.Close(form);
            }
        }

        [Fact]
        public void DroppedTagsMakeAPhraseOfCleanAndProcessedAudio()
        {
            using (var form = ClipTagTests.Open(("a", 0.5f), ("b", 0.5f)))
            {
                ClipTagTests.Link(form, "a", "left 3", 0);
                ClipTagTests.Link(form, "b", "into", 0);
                var tester = Tester(form);
                Drop(form, "left 3");
                Drop(form, "into");
                // A tag without a clip is refused.
                Assert.Equal(new[] { NavCreator.Strings.NoTagAudio }, Ui.Answer(DialogResult.OK, () => Drop(form, "jump")));
                Assert.Equal(new[] { "left 3", "into" }, Ui.Get<Control>(tester, "tagList").Controls.Cast<Control>().Select(c => c.Text));
                // Two 50 ms clips give a phrase of 0.1 s, in both the clean and the processed
                // views.
                Assert.Equal(0.1, Ui.Get<WavView>(tester, "_wvClean").Duration, 3);
                Assert.Equal(0.1, Ui.Get<WavView>(tester, "_wvProcessed").Duration, 3);

                // A clip linked to another tag takes its word along; a clip edited outside is
                // heard in the phrase at once.
                var words = Ui.Get<Control>(tester, "tagList").Controls;
                ClipTagTests.Link(form, "b", "jump", 0);
                // Linking b to jump puts jump in place of into in the phrase, at the same
                // position.
                Assert.Equal(new[] { "left 3", "jump" }, words.Cast<Control>().Select(c => c.Text));
                // Rewrites a as a 100 ms clip, so the phrase should grow by 50 ms.
                ClipTagTests.Wav(form.WorkPath + "a.wav", 0.5f, 100);
                // Turns on the external audio editor option in Config.ini.
                new IniFile(Ui.Documents + "/Config.ini").Write("AudioEditor", "true", "Options");
                ClipTagTests.Tag(form, "left 3").Selected = true;
                Ui.Click(form, "txtTagEditExternalEditor");
                // The phrase now lasts 0.1 + 0.05 = 0.15 s.
                Assert.Equal(0.15, Ui.Get<WavView>(tester, "_wvClean").Duration, 3);

                // A cleared phrase leaves nothing to play.
                Ui.Get<Button>(tester, "btnClear").PerformClick();
                var folder = Directory.CreateDirectory(Ui.Documents + "/Played after clear").FullName;
                Environment.SetEnvironmentVariable("NAVCREATOR_AUDIO_OUT", folder);
                Ui.Get<Button>(tester, "btnPlay").PerformClick();
                Ui.Pump(300);
                Environment.SetEnvironmentVariable("NAVCREATOR_AUDIO_OUT", null);
                // No file in the folder means Play found nothing to play.
                Assert.Empty(Directory.GetFiles(folder));
                tester.Hide();
                ClipTagTests.Close(form);
            }
        }

        private static TesterWindow Tester(NavigatorBuilder form)
        {
            Ui.Click(form, "tsbTest");
            Ui.Pump();
            return Ui.Get<TesterWindow>(form, "_tester");
        }

        /// <summary>
        /// The drop the tester's word list gets when a tag is dragged from lvTags.
        /// </summary>
        private static void Drop(NavigatorBuilder form, string tag)
        {
            var tester = Ui.Get<TesterWindow>(form, "_tester");
            // The drag data wraps the tag's ListViewItem, as a drag from lvTags would.
            Ui.Call(tester, "tagList_DragDrop", Ui.Get<Control>(tester, "tagList"), new DragEventArgs(new DataObject(ClipTagTests.Tag(form, tag)), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
        }

        private static void AddEffect(NavigatorBuilder form, string plugin)
        {
            // The effects live on their own tab: the lists select only once it is shown.
            var effects = Ui.Get<ListView>(form, "lvEffects");
            Control page = effects;
            // Walks up the parents until it reaches the TabPage that holds the list.
            while (!(page is TabPage))
                page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            Ui.Pump();
            effects.SelectedItems.Clear();
            // Each item's Tag holds the plugin's type name. Single throws unless exactly one item
            // matches.
            effects.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == plugin).Selected = true;
            Ui.Call(form, "lvEffects_DoubleClick", effects, EventArgs.Empty);
        }

        private static EffectPlugin[] Effects(NavigatorBuilder form)
            => Ui.Get<ListView>(form, "lvEffectsChain").Items.Cast<ListViewItem>().Select(i => i.Tag).OfType<EffectPlugin>().ToArray();

        /// <summary>
        /// The project's [AudioProcessing] entries in their order.
        /// </summary>
        private static JObject[] Saved(NavigatorBuilder form)
            => Ui.Get<IniFile>(form, "_project").ReadKeysInSection("AudioProcessing").Values.Select(JObject.Parse).ToArray();
    }
}
