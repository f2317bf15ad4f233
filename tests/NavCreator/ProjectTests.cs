/*
 * Drives the NavCreator main window through a project's whole life: creating one, saving,
 * reopening, recovering an unsaved session, reverting, closing, opening a dropped file,
 * round-tripping the info, system, style and syntax settings, and two network paths that must end
 * without hanging. Each test builds a fresh project with NewProject or Ui.CreateProject. It
 * reopens the project with Open, which also collects the message box texts shown while the window
 * comes up. It then clicks or calls named controls and members through Ui. The tests read the .nbp
 * project and the .not tag list back with IniFile, then check the reloaded controls. Disposing a
 * form without Close ends a session the way a crash would, so the next open offers recovery.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MIVENOR;
using NAudio.Wave;
using NavCreator;
using Xunit;

namespace Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// Properties rather than fields, so the resource text is looked up at each use and the
        /// prompts are compared with the program's own strings instead of literals.
        /// </summary>
        static string Recover => global::NavCreator.Strings.WantToRecoverNonSavedFile;
        static string ChangesLost => global::NavCreator.Strings.AllChangesWillBeLost;

        /// <summary>
        /// A tenth of a second of silence, 16-bit mono 44.1 kHz.
        /// </summary>
        static void Wav(string path)
        {
            // 8820 zero bytes are 4410 16-bit samples, which at 44100 samples per second is 0.1 s;
            // disposing the writer completes the WAV header.
            using (var writer = new WaveFileWriter(path, new WaveFormat(44100, 16, 1)))
                writer.Write(new byte[8820], 0, 8820);
        }

        /// <summary>
        /// The project's work folder, with a trailing slash so a file name can be appended; for
        /// /docs/My Navigators/Rally/Rally.nbp it gives /docs/My Navigators/Rally/work/.
        /// </summary>
        static string Work(string project) => Path.GetDirectoryName(project) + "/work/";

        /// <summary>
        /// The form is captured through the closure because Ui.Answer returns the texts of the
        /// prompts, such as the recovery question that answer replies to, and not the lambda's
        /// result; callers close or dispose the returned form themselves.
        /// </summary>
        static (NavigatorBuilder form, List<string> texts) Open(string project, DialogResult answer = DialogResult.Yes)
        {
            // Must start as null because it is only assigned inside the lambda.
            NavigatorBuilder form = null;
            var texts = Ui.Answer(answer, () => form = Ui.Show(project));
            return (form, texts);
        }

        /// <summary>
        /// A new project, closed normally, so that opening it again offers no recovery.
        /// </summary>
        static string NewProject()
        {
            Ui.NewDocuments();
            using (var form = Ui.Show())
            {
                var project = Ui.CreateProject(form);
                // Close, not Dispose, ends the session normally, which is what lets callers expect
                // an empty list of prompts on the next open.
                form.Close();
                return project;
            }
        }

        /// <summary>
        /// Compensation serves as the marker of which copy was loaded: a new project has 0, so any
        /// other value comes from the session that set it.
        /// </summary>
        static NumericUpDown Compensation(Form form) => Ui.Get<NumericUpDown>(form, "nudAudioEngineCompensation");

        /// <summary>
        /// Runs the action; the modal T it opens is handed to drive, then cancelled unless drive
        /// closed it; any other modal window is answered OK.
        /// </summary>
        static void Drive<T>(Action<T> drive, Action action) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread while the modal dialog's own message
            // loop runs, which is how the handler reaches a dialog that action is blocked on.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, because setting DialogResult closes a modal form
                    // and changes Application.OpenForms during the loop.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (form is T dialog)
                            drive(dialog);
                        // A T that drive closed already has a result and is left alone; one still
                        // at None is cancelled so action can return, and any other modal box is
                        // accepted with OK.
                        if (form.DialogResult == DialogResult.None)
                            form.DialogResult = form is T ? DialogResult.Cancel : DialogResult.OK;
                    }
                };
                timer.Start();
                // Called inside the using so the timer keeps ticking until the modal loop has
                // returned.
                action();
            }
        }

        [Fact]
        public void NewProjectDialogCreatesTheNamedProjectInMyNavigators()
        {
            Ui.NewDocuments();
            var okEnabled = new List<bool>();
            string path = null;
            using (var form = Ui.Show())
            {
                // The OK button is sampled on opening, after a blank name and after a real name;
                // the expected false, false, true shows that whitespace alone does not count as a
                // name.
                Drive<NewProjectForm>(dialog =>
                {
                    var name = Ui.Get<TextBox>(dialog, "txtNavigatorName");
                    var ok = Ui.Get<Button>(dialog, "btnOK");
                    okEnabled.Add(ok.Enabled);
                    name.Text = "  ";
                    okEnabled.Add(ok.Enabled);
                    name.Text = "Rally";
                    okEnabled.Add(ok.Enabled);
                    // Read before OK closes the dialog; it must follow the typed name and end in
                    // My Navigators/Rally.
                    path = Ui.Get<TextBox>(dialog, "txtPath").Text;
                    ok.PerformClick();
                }, () => Ui.Click(form, "tsbNew"));
                // Processes pending window messages before the assertions run.
                Ui.Pump();

                Assert.Equal(new[] { false, false, true }, okEnabled);
                // Backslashes are turned into slashes so the comparison holds whichever separator
                // the path uses.
                Assert.Equal(Ui.Documents + "/My Navigators/Rally", path.Replace('\\', '/'));
                var project = new IniFile(Ui.Documents + "/My Navigators/Rally/Rally.nbp");
                Assert.Equal("Rally", project.Read("Name", "Project"));
                // The GUID has no fixed value, so the test only checks that it parses.
                Assert.True(Guid.TryParse(project.Read("GUID", "Project"), out _));
                Assert.Equal("Rally", Ui.Get<TextBox>(form, "txtNavigatorName").Text);
                Assert.EndsWith(" - Rally", form.Text);
                form.Close();
            }
        }

        [Fact]
        public void SaveCopiesWorkAudioAndWritesProjectAndTagList()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            Wav(Work(project) + "clip.wav");
            // The two values end up in different files: compensation in the .nbp [Info] section,
            // zero distance in the .not tag list [Style] section.
            Compensation(form).Value = 12;
            Ui.Get<NumericUpDown>(form, "nudZeroDistance").Value = 5;

            // A successful Save As shows exactly one box, the saved message, answered with OK.
            var texts = Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsbSaveAs"));

            Assert.Equal(new[] { global::NavCreator.Strings.ProjectSaved }, texts);
            // The clip placed in work is copied into the project's audio folder.
            Assert.True(File.Exists(Path.GetDirectoryName(project) + "/audio/clip.wav"));
            Assert.Equal("12", new IniFile(project).Read("AudioEngineCompensation", "Info"));
            Assert.True(Guid.TryParse(new IniFile(project).Read("GUID", "Project"), out _));
            Assert.Equal("5", new IniFile(Path.ChangeExtension(project, ".not")).Read("ZeroDistance", "Style"));
            // A session ended by a crash after its save is not offered for recovery.
            form.Dispose();
            (form, texts) = Open(project);
            Assert.Empty(texts);
            // The compensation and the clip both come from the saved project, since no recovery
            // was offered.
            Assert.Equal(12, Compensation(form).Value);
            Assert.Equal("clip", Ui.Get<ListView>(form, "lvFiles").Items[0].Text);
            form.Close();
        }

        [Fact]
        public void UnsavedSessionIsOfferedForRecoveryAndNotAfterANormalClose()
        {
            var project = NewProject();
            var (form, texts) = Open(project);
            // A project that was closed normally opens without any prompt.
            Assert.Empty(texts);
            // Disposing the form after this change leaves an unsaved session behind.
            Compensation(form).Value = 7;
            form.Dispose();

            // No: the saved project opens as it was.
            (form, texts) = Open(project, DialogResult.No);
            Assert.Equal(new[] { Recover }, texts);
            // Declining recovery loads the saved 0, not the 7 left by the crashed session.
            Assert.Equal(0, Compensation(form).Value);
            // A second crashed session, now holding a clip in work, is what the Yes answer below
            // brings back.
            Compensation(form).Value = 9;
            Wav(Work(project) + "clip.wav");
            form.Dispose();

            // Yes: the working copy and its clips come back.
            (form, texts) = Open(project);
            Assert.Equal(new[] { Recover }, texts);
            Assert.Equal(9, Compensation(form).Value);
            Assert.Equal("clip", Ui.Get<ListView>(form, "lvFiles").Items[0].Text);
            // Closing the recovered session shows no box, and because the close is normal the next
            // open is silent.
            Assert.Empty(Ui.Answer(DialogResult.Yes, form.Close));

            (form, texts) = Open(project);
            Assert.Empty(texts);
            form.Close();
        }

        [Fact]
        public void RecoveryRefusesAWorkFolderWithFewerClipsThanTheSavedAudio()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            // The save copies the clip into audio, and the normal close ends that session.
            Wav(Work(project) + "clip.wav");
            Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsbSaveAs"));
            form.Close();
            (form, _) = Open(project);
            // The clip is deleted from work before the crash, so the session left behind has fewer
            // clips than the saved audio folder.
            File.Delete(Work(project) + "clip.wav");
            form.Dispose();

            var (opened, texts) = Open(project);

            // Recovery is offered and then refused with an error, while the saved audio is kept.
            Assert.Equal(new[] { Recover, "Cannot create the work copy" }, texts);
            Assert.True(File.Exists(Path.GetDirectoryName(project) + "/audio/clip.wav"));
            opened.Close();
        }

        [Fact]
        public void RescanListsANewWavAndKeepsTheLinkOfALinkedOne()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            var files = Ui.Get<ListView>(form, "lvFiles");
            // Tags are keyed by the MD5 hash of their text, and clips by the hash of their file
            // name without extension, as the lvFiles lookups below show.
            var left3 = Hashing.MD5Hash("left 3");
            Wav(Work(project) + "a.wav");
            Wav(Work(project) + "b.wav");
            // Writes the link straight into the Voices section of the private _project field, with
            // the clip's hash as key and the tag's hash as value.
            Ui.Get<IniFile>(form, "_project").Write(Hashing.MD5Hash("b"), left3, "Voices");

            // Two rescans show that the counts are rebuilt rather than added to: after both, left
            // 3 is still used once.
            Ui.Click(form, "tsbReloadFolder");
            Ui.Click(form, "tsbReloadFolder");

            // A clip with no link shows ? in its tag column.
            Assert.Equal("?", files.Items[Hashing.MD5Hash("a")].SubItems[1].Text);
            Assert.Equal("left 3", files.Items[Hashing.MD5Hash("b")].SubItems[1].Text);
            // The counts start again from zero on each rescan.
            Assert.Equal("1", Ui.Get<ListView>(form, "lvTags").Items[left3].SubItems[1].Text);
            Ui.Answer(DialogResult.Yes, form.Close);
        }

        [Fact]
        public void RevertReopensTheSavedProjectWithoutOfferingRecovery()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            Compensation(form).Value = 4;
            Wav(Work(project) + "clip.wav");
            // The rescan lists the new clip, so the revert below has a clip to drop.
            Ui.Click(form, "tsbReloadFolder");

            // Answering No to the warning keeps the change at 4.
            Assert.Equal(new[] { ChangesLost }, Ui.Answer(DialogResult.No, () => Ui.Click(form, "tsmRevert")));
            Assert.Equal(4, Compensation(form).Value);

            // Yes reloads the saved project: compensation goes back to 0, the list is emptied and
            // work/clip.wav is removed, with ChangesLost as the only prompt, so no recovery is
            // offered.
            Assert.Equal(new[] { ChangesLost }, Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "tsmRevert")));
            Assert.Equal(0, Compensation(form).Value);
            Assert.Empty(Ui.Get<ListView>(form, "lvFiles").Items);
            Assert.False(File.Exists(Work(project) + "clip.wav"));
            form.Close();
        }

        [Fact]
        public void RevertRightAfterNewProjectReopensIt()
        {
            Ui.NewDocuments();
            using (var form = Ui.Show())
            {
                // Right after creation the only saved state is the new project itself; the name
                // Rally coming back shows that it was reopened.
                Ui.CreateProject(form);
                Compensation(form).Value = 4;

                var texts = Ui.Answer(DialogResult.Yes, () => Ui.Click(form, "tsmRevert"));

                Assert.Equal(new[] { ChangesLost }, texts);
                Assert.Equal(0, Compensation(form).Value);
                Assert.Equal("Rally", Ui.Get<TextBox>(form, "txtNavigatorName").Text);
                form.Close();
            }
        }

        [Fact]
        public void ClosingAModifiedProjectAsksAndANormalCloseStampsIt()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            Compensation(form).Value = 6;

            // No to the warning cancels the close and the window stays visible; Yes closes and
            // disposes it.
            Assert.Equal(new[] { ChangesLost }, Ui.Answer(DialogResult.No, form.Close));
            Assert.True(form.Visible);
            Assert.Equal(new[] { ChangesLost }, Ui.Answer(DialogResult.Yes, form.Close));
            Assert.True(form.IsDisposed);

            // That confirmed close counts as normal, so the next open offers no recovery.
            var texts = Open(project).texts;
            Assert.Empty(texts);
        }

        [Fact]
        public void ADroppedProjectFileOpens()
        {
            var project = NewProject();
            using (var form = Ui.Show())
            {
                // The data a file drag carries: a FileDrop array with one path, all effects
                // allowed, and Effect starting at None.
                DragEventArgs Drop(string file) => new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                var enter = Drop(project);
                Ui.Call(form, "OnDragEnter", enter);
                // Entering with a .nbp sets Effect to All, which accepts the drop.
                Assert.Equal(DragDropEffects.All, enter.Effect);

                // Dropping the .not tag list opens nothing, so Save As stays disabled.
                Ui.Call(form, "OnDragDrop", Drop(Path.ChangeExtension(project, ".not")));
                Assert.False(Ui.Get<ToolStripButton>(form, "tsbSaveAs").Enabled);

                Ui.Call(form, "OnDragDrop", Drop(project));
                Assert.Equal("Rally", Ui.Get<TextBox>(form, "txtNavigatorName").Text);
                Assert.True(Ui.Get<ToolStripButton>(form, "tsbSaveAs").Enabled);
                form.Close();
            }
        }

        [Fact]
        public void ProjectInfoIsSavedAndComesBack()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            var info = new Dictionary<string, string>
            {
                { "txtNavigatorName", "Rally Italia" }, { "cmbLanguage", "Italiano" }, { "txtDialect", "Toscano" },
                { "txtAuthor", "Ada" }, { "cmbAuthorNation", "Italia" }, { "txtAuthorEmail", "ada@example.org" },
                { "txtAuthorWebsite", "ada.example.org" }, { "txtVersionMajor", "2" }, { "txtVersionMinor", "3" }
            };
            foreach (var kv in info)
                Ui.Get<Control>(form, kv.Key).Text = kv.Value;
            // Notes span several lines and are stored on one line with a literal backslash-n
            // between them.
            Ui.Get<TextBox>(form, "txtNotes").Lines = new[] { "one", "two" };

            Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsmSaveProject"));
            form.Close();

            var ini = new IniFile(project);
            Assert.Equal("Rally Italia", ini.Read("Name", "Project"));
            Assert.Equal("Ada", ini.Read("AuthorName", "Info"));
            // In the ini the separator is the two characters backslash and n; the C# literal
            // escapes the backslash.
            Assert.Equal("one\\ntwo", ini.Read("Notes", "Info"));
            (form, _) = Open(project);
            Assert.All(info, kv => Assert.Equal(kv.Value, Ui.Get<Control>(form, kv.Key).Text));
            Assert.Equal(new[] { "one", "two" }, Ui.Get<TextBox>(form, "txtNotes").Lines);
            Assert.EndsWith(" - Rally Italia", form.Text);
            form.Close();
        }

        [Fact]
        public void SystemAndStyleSettingsGoToTheTagListAndComeBack()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            var combos = new[] { "cmbCornersClassification", "cmbDistancesRounding", "cmbImmediately", "cmbOpensTightens", "cmbLinksStyle" };
            var numbers = new Dictionary<string, int>
            {
                { "nudHardestValue", 2 }, { "nudEasiestValue", 5 }, { "nudMaxImplementedDistance", 200 },
                { "nudZeroDistance", 10 }, { "nudShortDistance", 30 }, { "nudMediumDistance", 50 }, { "nudLongDistance", 70 }
            };
            foreach (var name in combos)
                Ui.Get<ComboBox>(form, name).SelectedIndex = name == "cmbLinksStyle" ? 0 : 1;
            foreach (var kv in numbers)
                Ui.Get<NumericUpDown>(form, kv.Key).Value = kv.Value;
            Ui.Get<CheckBox>(form, "chkRandomize").Checked = false;
            Ui.Get<CheckBox>(form, "chkUseSquares").Checked = false;

            // The export writes the combos and check boxes; the save keeps the tag list.
            Ui.Answer(DialogResult.Cancel, () => Ui.Click(form, "tsbBuildNavigator"));
            Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsbSaveAs"));
            form.Close();

            var tagList = new IniFile(Path.ChangeExtension(project, ".not"));
            Assert.Equal("False", tagList.Read("Randomize", "Style"));
            Assert.Equal("2", tagList.Read("HardestValue", "System"));
            (form, _) = Open(project);
            Assert.All(combos, name => Assert.Equal(name == "cmbLinksStyle" ? 0 : 1, Ui.Get<ComboBox>(form, name).SelectedIndex));
            Assert.All(numbers, kv => Assert.Equal(kv.Value, Ui.Get<NumericUpDown>(form, kv.Key).Value));
            Assert.False(Ui.Get<CheckBox>(form, "chkRandomize").Checked);
            Assert.False(Ui.Get<CheckBox>(form, "chkUseSquares").Checked);
            // A box the test never touched comes back checked.
            Assert.True(Ui.Get<CheckBox>(form, "chkUseHairpins").Checked);
            form.Close();
        }

        [Fact]
        public void SyntaxButtonsStoreTheirChoiceInTheTagList()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            // DifficultiesFollow is static, so it is shared by every form and test; it starts true
            // here.
            Assert.True(Notation.DifficultiesFollow);
            // Raises the button's Click by calling its protected OnClick.
            void Click(string button) => Ui.Call(Ui.Get<Button>(form, button), "OnClick", EventArgs.Empty);

            Click("btnDifficultiesPreceed");
            Click("btnWarningsFollow");

            Assert.False(Notation.DifficultiesFollow);
            Assert.Equal(SystemColors.Highlight, Ui.Get<Button>(form, "btnWarningsFollow").BackColor);
            Assert.Equal(SystemColors.Control, Ui.Get<Button>(form, "btnWarningsPreceed").BackColor);
            // The choice is written at once to the working tag list, named with ~ before the
            // project name, and not to Rally.not.
            var workTagList = new IniFile(Path.GetDirectoryName(project) + "/~Rally.not");
            // Precede is stored as 0 and follow as 1.
            Assert.Equal("0", workTagList.Read("Difficulties", "Syntax"));
            Assert.Equal("1", workTagList.Read("Warnings", "Syntax"));

            Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsbSaveAs"));
            form.Close();
            // The static is reset before reopening, so a false after the load can only come from
            // the saved tag list.
            Notation.DifficultiesFollow = true;
            (form, _) = Open(project);
            Assert.False(Notation.DifficultiesFollow);
            Assert.Equal(SystemColors.Highlight, Ui.Get<Button>(form, "btnDifficultiesPreceed").BackColor);
            Assert.Equal(SystemColors.Highlight, Ui.Get<Button>(form, "btnWarningsFollow").BackColor);
            form.Close();
        }

        [Fact]
        public void DefinitionsDownloadErrorIsShownAndLocalFilesStay()
        {
            var project = NewProject();
            var (form, _) = Open(project);
            var files = new[] { "/BasicSymbols.ini", "/Notations.ini", "/Notations/English.ini" };
            // A missing file reads as null, so the before and after lists compare whether each
            // file exists as well as its content.
            string Read(string file) => File.Exists(Ui.Documents + file) ? File.ReadAllText(Ui.Documents + file) : null;
            var before = files.Select(Read).ToList();
            var progress = Ui.Get<ToolStripProgressBar>(form, "pbWorkerProgress");
            // Set to 1 so that the loop below can see the handler put it back to 0.
            progress.Value = 1;
            var watch = Stopwatch.StartNew();

            // The handler puts the bar back to 0 once the download has ended.
            var texts = Ui.Answer(DialogResult.OK, () =>
            {
                Ui.Click(form, "tsmUpgradeNotation");
                // Waits at most 60 s, pumping messages so the download's completion can run on the
                // UI thread; the assertion then requires less than 30 s.
                while (progress.Value != 0 && watch.Elapsed.TotalSeconds < 60)
                    Ui.Pump(100);
            });

            Assert.True(watch.Elapsed.TotalSeconds < 30, watch.Elapsed.ToString());
            Assert.Equal(new[] { global::NavCreator.Strings.ErrorWhileDownloading }, texts);
            // The local definition files are unchanged, including any that did not exist.
            Assert.Equal(before, files.Select(Read));
            form.Close();
        }

        [Fact]
        public void UpdateCheckOfflineEndsQuietly()
        {
            Ui.NewDocuments();
            using (var form = Ui.Show())
            {
                System.Threading.Tasks.Task check = null;
                var texts = Ui.Answer(DialogResult.OK, () =>
                {
                    // The update check is called by name, and the Task it returns is polled.
                    check = (System.Threading.Tasks.Task)Ui.Call(form, "CheckModUpdatesAsync");
                    var until = DateTime.Now.AddSeconds(60);
                    // Pumping lets work posted back to the UI thread run, and the 60 s limit
                    // bounds the wait.
                    while (!check.IsCompleted && DateTime.Now < until)
                        Ui.Pump(100);
                });

                // Offline, the check shows no box and ends as RanToCompletion, not Faulted.
                Assert.Empty(texts);
                Assert.Equal(System.Threading.Tasks.TaskStatus.RanToCompletion, check.Status);
                form.Close();
            }
        }
    }
}
