/*
 * Drives the main NavigatorBuilder window through the shared Ui helper. Open gives each test a
 * fresh documents folder and a new project, writes sine clips into its work folder, and rescans so
 * they are listed. Tests reach private controls and fields by name and call private handlers such
 * as lvTags_DragDrop directly, apart from one drag whose pointer moves come from xdotool. Clips
 * and tags are found in their list views by the MD5 hash of their text, the same hash the project
 * IniFile stores links under. Play routes playback into wav files through NAVCREATOR_AUDIO_OUT,
 * and Peak tells the clips apart by amplitude.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using NavCreator;
using Xunit;
using Core = MIVENOR.Core;
using IniFile = MIVENOR.IniFile;

namespace Tests
{
    /// <summary>
    /// Clips and tags in the main window: links, unlink, delete, duplicate, tag moves, playback,
    /// tag marks and the notation tab.
    /// </summary>
    public class ClipTagTests
    {
        [Fact]
        public void LinksNormalThenFastClipAndRefusesAThird()
        {
            using (var form = Open(("a", 0.5f), ("b", 0.5f), ("c", 0.5f)))
            {
                var tag = Tag(form, "left 3");
                // The third clip is refused, and the normal clip may not leave its fast clip alone.
                foreach (var (clip, target) in new[] { ("a", "left 3"), ("b", "left 3"), ("c", "left 3"), ("a", "left 4") })
                {
                    // Select clears the earlier selection, so each pass drops only this clip; Drop
                    // calls the drop handler directly, aimed at the target tag's screen position
                    // with Link as the effect.
                    Select(Ui.Get<ListView>(form, "lvFiles"), clip);
                    Drop(form, Tag(form, target), DragDropEffects.Link);
                }
                var project = Ui.Get<IniFile>(form, "_project");
                Assert.Equal(tag.Name, project.Read(Hashing.MD5Hash("a"), "Voices"));
                Assert.Equal(tag.Name, project.Read(Hashing.MD5Hash("b"), "VoicesFast"));
                // The ?? checks both sections at once: c must be in neither, so the third clip
                // left no link at all.
                Assert.Null(project.Read(Hashing.MD5Hash("c"), "Voices") ?? project.Read(Hashing.MD5Hash("c"), "VoicesFast"));
                // The tag's second column reads 2 for its two clips, and its image becomes tag2ok.
                Assert.Equal(new[] { "2", "tag2ok" }, new[] { tag.SubItems[1].Text, tag.ImageKey });
                Assert.Equal("?", File(form, "c").SubItems[2].Text);
                // The last pass was refused, so left 4 still has no clip and a stays on left 3.
                Assert.Equal("0", Tag(form, "left 4").SubItems[1].Text);
                Close(form);
            }
        }

        [Fact]
        public void UnlinkingATagDropsBothItsClips()
        {
            using (var form = Open(("a", 0.5f), ("b", 0.5f)))
            {
                // Speed 0 and speed 1 give the tag one clip in each of the Voices and VoicesFast
                // sections that are checked below.
                var tag = Link(form, "a", "left 3", 0);
                Link(form, "b", "left 3", 1);
                tag.Selected = true;
                Ui.Click(form, "tmsUnlinkTag");
                var project = Ui.Get<IniFile>(form, "_project");
                Assert.Empty(project.GetKeyValuesPair("Voices"));
                Assert.Empty(project.GetKeyValuesPair("VoicesFast"));
                // Unlinking the tag clears both links and returns it to a count of 0 and the plain
                // tag image.
                Assert.Equal(new[] { "0", "tag" }, new[] { tag.SubItems[1].Text, tag.ImageKey });
                Assert.Equal("?", File(form, "b").SubItems[1].Text);
                Close(form);
            }
        }

        [Fact]
        public void DeletingALinkedClipAsksThenRemovesFileAndLinks()
        {
            using (var form = Open(("a", 0.5f)))
            {
                var tag = Link(form, "a", "left 3", 0);
                Select(Ui.Get<ListView>(form, "lvFiles"), "a");
                // The message box is answered No, so the wav is kept on disk.
                Ui.Answer(DialogResult.No, () => Ui.Click(form, "deleteFileToolStripMenuItem"));
                Assert.True(System.IO.File.Exists(form.WorkPath + "a.wav"));
                var texts = Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "deleteFileToolStripMenuItem"));
                // Only one question is asked even though the clip is linked: the SureConfirm text.
                Assert.Equal(new[] { NavCreator.Strings.SureConfirm }, texts);
                Assert.False(System.IO.File.Exists(form.WorkPath + "a.wav"));
                Assert.Empty(Ui.Get<ListView>(form, "lvFiles").Items);
                // The clip's link is gone from the project too, and the tag's count drops back to
                // 0.
                Assert.Null(Ui.Get<IniFile>(form, "_project").Read(Hashing.MD5Hash("a"), "Voices"));
                Assert.Equal("0", tag.SubItems[1].Text);
                Close(form);
            }
        }

        [Fact]
        public void DuplicatingAsFastMakesAnHsCopyThenNumberedCopies()
        {
            using (var form = Open(("turn", 0.5f)))
            {
                // The same clip is duplicated twice: the first copy gets the _hs suffix, and the
                // second, with turn_hs already present, gets _1.
                foreach (var copy in new[] { "turn_hs", "turn_1" })
                {
                    Select(Ui.Get<ListView>(form, "lvFiles"), "turn");
                    Ui.Click(form, "menuItemDuplicateFile");
                    Assert.NotNull(File(form, copy));
                    // Each copy must have the same byte length as the original wav.
                    Assert.Equal(new FileInfo(form.WorkPath + "turn.wav").Length, new FileInfo(form.WorkPath + copy + ".wav").Length);
                }
                Close(form);
            }
        }

        [Fact]
        public void MovingATagChangesItsSectionAndDropsTheEmptiedGroup()
        {
            using (var form = Open())
            {
                var tagList = Ui.Get<IniFile>(form, "_tagList");
                // Adds tag solo as the only entry of a new group Solo: the key is the hash of the
                // tag text, the value the text, the section the group. Rescan then lists it.
                tagList.Write(Hashing.MD5Hash("solo"), "solo", "Solo");
                Ui.Click(form, "tsbReloadFolder");
                var lvTags = Ui.Get<ListView>(form, "lvTags");
                var target = lvTags.PointToScreen(Tag(form, "left 3").Position);
                // A real drag: the pointer is moved onto the target and released while ItemDrag's
                // DoDragDrop runs.
                new Thread(() =>
                {
                    // The one-second wait lets ItemDrag reach DoDragDrop before the pointer moves,
                    // because Ui.Call below does not return until the drag ends.
                    Thread.Sleep(1000);
                    // Moves the pointer just past the target item's corner, nudges it by one
                    // pixel, then presses and releases button 1 there.
                    Process.Start("xdotool", $"mousemove {target.X + 5} {target.Y + 5} sleep 0.3 mousemove {target.X + 6} {target.Y + 6} sleep 0.3 mousedown 1 sleep 0.2 mouseup 1").WaitForExit();
                }).Start();
                Ui.Call(form, "lvTags_ItemDrag", lvTags, new ItemDragEventArgs(MouseButtons.Left, Tag(form, "solo")));
                // Pumps pending messages so the updates made by the drop reach the form before the
                // checks.
                Ui.Pump();
                Assert.Equal("solo", tagList.Read(Hashing.MD5Hash("solo"), "Corners"));
                // The Solo section is deleted once its only tag has moved out.
                Assert.DoesNotContain("Solo", tagList.ReadSections());
                Assert.Equal("Corners", Tag(form, "solo").Group.Name);
                // The only tag of a group dropped back onto its group stays there.
                tagList.Write(Hashing.MD5Hash("alone"), "alone", "Alone");
                Ui.Click(form, "tsbReloadFolder");
                // Drop carries no drag data, so the dragged item is written straight into the
                // form's private _lviDraggedItem field by reflection.
                form.GetType().GetField("_lviDraggedItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, Tag(form, "alone"));
                Drop(form, Tag(form, "alone"), DragDropEffects.Move);
                // The tag keeps its Alone entry, so the group is neither emptied nor dropped.
                Assert.Equal("alone", tagList.Read(Hashing.MD5Hash("alone"), "Alone"));
                Close(form);
            }
        }

        [Fact]
        public void MovingATagIntoStartStopIsRefused()
        {
            using (var form = Open())
            {
                // The drop lands on tag go, and the only message shown is GroupIsReserved.
                var texts = Ui.Answer(DialogResult.OK, () => Drop(form, Tag(form, "go"), DragDropEffects.Move));
                Assert.Equal(new[] { NavCreator.Strings.GroupIsReserved }, texts);
                Assert.Equal("Links", Tag(form, "into").Group.Name);
                Close(form);
            }
        }

        [Fact]
        public void ListenPlaysTheSelectedClip()
        {
            using (var form = Open(("a", 0.25f), ("b", 0.5f)))
            {
                var played = Play(form, () =>
                {
                    Select(Ui.Get<ListView>(form, "lvFiles"), "b");
                    Ui.Click(form, "ascoltaToolStripMenuItem1");
                }, 1);
                // The peak of 0.5, to two decimals, shows that clip b was played and not a, whose
                // amplitude is 0.25.
                Assert.Equal(0.5, Peak(played[0]), 2);
                // A second clip asked for while one plays stops it, with no error.
                var lvFiles = Ui.Get<ListView>(form, "lvFiles");
                var texts = Ui.Answer(DialogResult.OK, () =>
                {
                    Select(lvFiles, "a");
                    Ui.Call(form, "lvFiles_DoubleClick", lvFiles, EventArgs.Empty);
                    Select(lvFiles, "b");
                    Ui.Call(form, "lvFiles_DoubleClick", lvFiles, EventArgs.Empty);
                    // Gives the second start and the stop of the first 300 ms of message pumping
                    // before the checks.
                    Ui.Pump(300);
                });
                Assert.Empty(texts);
                // An index of -1 means no clip is playing once both requests have run.
                Assert.Equal(-1, Ui.Get<int>(form, "_currentlyPlayingFileIndex"));
                Close(form);
            }
        }

        [Fact]
        public void PlaySequencePlaysEveryClipInOrder()
        {
            using (var form = Open(("c", 0.6f), ("a", 0.2f), ("b", 0.4f)))
            {
                var played = Play(form, () => Ui.Click(form, "tsmPlaySequence"), 3);
                // The clips are written in the order c, a, b with peaks 0.6, 0.2 and 0.4. With the
                // played files sorted by name, peaks of 0.2, 0.4 and 0.6 mean they were played as
                // a, b, c and not in the order they were written.
                Assert.Equal(new[] { 0.2, 0.4, 0.6 }, played.Select(f => Math.Round(Peak(f), 2)));
                // When the sequence ends, the play mode is back to STOP.
                Assert.Equal("STOP", Ui.Get<object>(form, "_playMode").ToString());
                Close(form);
            }
        }

        [Fact]
        public void OutdatedMarkIsStoredComesBackOnReopenAndIsRemoved()
        {
            using (var form = Open(("a", 0.5f)))
            {
                Link(form, "a", "left 3", 0).Selected = true;
                Ui.Click(form, "tsmMarkAsOutdated");
                Assert.Equal("tagnotok", Tag(form, "left 3").ImageKey);
                // The mark is also stored in the project's ImageKeys section under the tag's hash.
                Assert.Equal("tagnotok", Ui.Get<IniFile>(form, "_project").Read(Hashing.MD5Hash("left 3"), "ImageKeys"));
                // Save As, answered OK, leaves the project at the Project path that the second
                // window opens.
                Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsbSaveAs"));
                Close(form);
            }
            using (var form = Ui.Show(Project))
            {
                var tag = Tag(form, "left 3");
                Assert.Equal("tagnotok", tag.ImageKey);
                tag.Selected = true;
                Ui.Click(form, "tsmRemoveMark");
                // Removing the mark gives back tagok, and the ImageKeys entry is deleted instead
                // of being set to tagok.
                Assert.Equal("tagok", tag.ImageKey);
                Assert.Null(Ui.Get<IniFile>(form, "_project").Read(tag.Name, "ImageKeys"));
                Close(form);
            }
        }

        [Fact]
        public void NotationTabListsFindsSymbolsAndExplainsATag()
        {
            using (var form = Open())
            {
                var grid = Ui.Get<DataGridView>(form, "dgvNotation");
                var symbols = new IniFile(Ui.Documents + "/BasicSymbols.ini").ReadKeysInSection("Symbols");
                // Both sides are sorted, so only the set of values counts. The grid's empty new
                // row is left out.
                Assert.Equal(symbols.Values.OrderBy(v => v), grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(Value).OrderBy(v => v));
                var find = Ui.Get<TextBox>(form, "txtFindSymbol");
                find.Text = "Crest";
                // Enter starts the search, and the mixed-case Crest finds the row with value
                // crest.
                Ui.Call(form, "txtFindSymbol_KeyDown", find, new KeyEventArgs(Keys.Enter));
                Assert.Contains("crest", grid.SelectedRows.Cast<DataGridViewRow>().Select(Value));
                find.Text = "nowhere";
                Assert.Equal(new[] { NavCreator.Strings.SymbolNotFound }, Ui.Answer(DialogResult.OK, () => Ui.Call(form, "txtFindSymbol_KeyDown", find, new KeyEventArgs(Keys.Enter))));

                Tag(form, "left 3").Selected = true;
                var texts = Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsmExplainTag"));
                // The explanation box shows exactly the text of Core.GetExplanation for the tag,
                // which begins with the left direction.
                Assert.Equal(new[] { Core.GetExplanation("left 3") }, texts);
                Assert.StartsWith("left: Direction.Left", texts[0]);
                Close(form);
            }
        }

        /// <summary>
        /// The project file that a saved project is reopened from in the mark and effects-chain
        /// tests.
        /// </summary>
        internal static string Project => Ui.Documents + "/My Navigators/Rally/Rally.nbp";

        /// <summary>
        /// A new project whose work folder holds the clips (50 ms of a 440 Hz sine at the
        /// amplitude), listed by the Rescan button.
        /// </summary>
        internal static NavigatorBuilder Open(params (string name, float amplitude)[] clips)
        {
            // NewDocuments comes first, so no test sees files from another. The clips are written
            // only after CreateProject has given the form its WorkPath.
            Ui.NewDocuments();
            var form = Ui.Show();
            Ui.CreateProject(form);
            foreach (var clip in clips)
                Wav(form.WorkPath + clip.name + ".wav", clip.amplitude);
            Ui.Click(form, "tsbReloadFolder");
            return form;
        }

        /// <summary>
        /// Writes 44.1 kHz 16-bit mono, with 44100 * milliseconds / 1000 samples. The
        /// multiplication comes before the division, so 50 ms gives 2205 samples and 100 ms gives
        /// 4410. Scaling the sine by the amplitude makes Peak read back about that amplitude.
        /// </summary>
        internal static void Wav(string path, float amplitude, int milliseconds = 50)
        {
            using (var writer = new WaveFileWriter(path, new WaveFormat(44100, 16, 1)))
                for (int i = 0; i < 44100 * milliseconds / 1000; i++)
                    writer.WriteSample(amplitude * (float)Math.Sin(2 * Math.PI * 440 * i / 44100));
        }

        /// <summary>
        /// A normal close, answering Yes when it warns about unsaved changes.
        /// </summary>
        internal static void Close(Form form) => Ui.Answer(DialogResult.Yes, form.Close);

        /// <summary>
        /// The list's item keys are hashes of the tag text. The key indexer gives null for a text
        /// with no item.
        /// </summary>
        internal static ListViewItem Tag(NavigatorBuilder form, string text) => Ui.Get<ListView>(form, "lvTags").Items[Hashing.MD5Hash(text)];

        private static ListViewItem File(NavigatorBuilder form, string name) => Ui.Get<ListView>(form, "lvFiles").Items[Hashing.MD5Hash(name)];

        /// <summary>
        /// The notation grid's rows are bound to EditableKeyValuePair objects, and this reads the
        /// value of one.
        /// </summary>
        private static string Value(DataGridViewRow row) => ((EditableKeyValuePair<string, string>)row.DataBoundItem).Value;

        internal static void Select(ListView list, string text)
        {
            list.SelectedItems.Clear();
            // Matches the visible text exactly. First throws when no item has that text.
            list.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
        }

        internal static ListViewItem Link(NavigatorBuilder form, string clip, string tag, int speed)
        {
            // Calls the private link method with the clip's item, the tag's hash and the speed,
            // then returns the tag's item so its updated columns can be read.
            Ui.Call(form, "CreateFileTagLink", File(form, clip), Hashing.MD5Hash(tag), null, speed);
            return Tag(form, tag);
        }

        /// <summary>
        /// The drop lvTags gets when a drag is released on the item.
        /// </summary>
        private static void Drop(NavigatorBuilder form, ListViewItem target, DragDropEffects effect)
        {
            var lvTags = Ui.Get<ListView>(form, "lvTags");
            // DragEventArgs takes screen coordinates, so the item's position in the client area is
            // converted to where a real drop would report it.
            var point = lvTags.PointToScreen(target.Position);
            Ui.Call(form, "lvTags_DragDrop", lvTags, new DragEventArgs(null, 0, point.X, point.Y, effect, effect));
        }

        /// <summary>
        /// Runs the action with the sound-device stand-in writing what it plays to a new folder,
        /// and waits until that many clips have been played through.
        /// </summary>
        internal static string[] Play(NavigatorBuilder form, Action action, int count)
        {
            // A new folder for each call, so files from earlier playback are never counted.
            var folder = Directory.CreateDirectory(Ui.Documents + "/Played " + Guid.NewGuid()).FullName;
            Environment.SetEnvironmentVariable("NAVCREATOR_AUDIO_OUT", folder);
            try
            {
                action();
                var until = DateTime.Now.AddSeconds(10);
                // && binds tighter than ||. Pumping goes on while fewer than count files exist, or
                // while a clip is still playing in a mode other than STOP. The whole wait is
                // capped at ten seconds.
                while (DateTime.Now < until && (Directory.GetFiles(folder).Length < count || Ui.Get<int>(form, "_currentlyPlayingFileIndex") != -1 && Ui.Get<object>(form, "_playMode").ToString() != "STOP"))
                    Ui.Pump(50);
                // Sorted by file name, so a sequence comes back in the order it was written.
                return Directory.GetFiles(folder).OrderBy(f => f).ToArray();
            }
            finally
            {
                // Cleared in finally, so actions after Play write no audio files, even when the
                // action throws.
                Environment.SetEnvironmentVariable("NAVCREATOR_AUDIO_OUT", null);
            }
        }

        internal static double Peak(string file)
        {
            using (var reader = new WaveFileReader(file))
            {
                // Starts at 0, so an empty file reports a peak of 0.
                float peak = 0;
                float[] frame;
                while ((frame = reader.ReadNextSampleFrame()) != null)
                    peak = Math.Max(peak, Math.Abs(frame[0]));
                return peak;
            }
        }
    }
}
