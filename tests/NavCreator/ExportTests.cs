/*
 * Runs the navigator export from the Build menu and checks what it writes: the codriver.ini clip
 * index, codriver.wav, the Systems.ini entry, and a .cdrv zip named after the project GUID. Export
 * waits for the ExportForm through RecorderTests.WhenShown, sets the no-audio box and the name,
 * presses OK, and pumps until exportWorker is done, collecting every message-box text. The second
 * test calls the private ExportSystems on an ExportForm built from files alone. It shows which
 * system a tag list's [System] section maps to.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using MIVENOR.Configuration;
using NAudio.Wave;
using NavCreator;
using Xunit;

namespace Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Opens the export from the Build menu, runs it with btnOK and returns the texts of the
        /// message boxes it shows.
        /// </summary>
        static List<string> Export(NavigatorBuilder form, bool noAudio, string name = null)
        {
            List<string> texts = null;
            RecorderTests.WhenShown<ExportForm>(() => Ui.Click(form, "tsmBuildNavigator"), export =>
            {
                Ui.Get<CheckBox>(export, "chkNoAudioExport").Checked = noAudio;
                if (name != null)
                    Ui.Get<TextBox>(export, "txtNavigatorName").Text = name;
                texts = Ui.Answer(DialogResult.OK, () =>
                {
                    Ui.Get<Button>(export, "btnOK").PerformClick();
                    // The do-while pumps at least once before IsBusy is read, so a worker that has
                    // not yet started is not taken as finished. The extra 300 ms lets the result
                    // message appear.
                    do
                        Ui.Pump(100);
                    while (Ui.Get<BackgroundWorker>(export, "exportWorker").IsBusy);
                    Ui.Pump(300);
                });
            });
            return texts;
        }

        /// <summary>
        /// Writes a clip of that many samples, each at 0.25.
        /// </summary>
        static void Wav(string file, int samples) => File.WriteAllBytes(file, RulesTests.Wav(Enumerable.Repeat(0.25f, samples)).ToArray());

        [Fact]
        public void ExportWritesTheClipIndexTheSystemAndTheArchive()
        {
            Ui.NewDocuments();
            using var form = Ui.Show();
            // CreateProject returns the project file path, and the work folder lies beside it.
            var work = Path.GetDirectoryName(Ui.CreateProject(form, "Rally Test")) + "/work/";
            Wav(work + "1.wav", 2000);
            Wav(work + "2.wav", 3000);
            Wav(work + "3.wav", 1000);
            Ui.Click(form, "tsmReloadFolder");
            var files = Ui.Get<ListView>(form, "lvFiles").Items;
            var tag = Hashing.MD5Hash("left 3");
            // Clip 1 (2000 samples) becomes the normal clip and clip 2 (3000 samples) the fast
            // one. Clip 3 stays unlinked.
            Ui.Call(form, "CreateFileTagLink", files[Hashing.MD5Hash("1")], tag, null, 0);
            Ui.Call(form, "CreateFileTagLink", files[Hashing.MD5Hash("2")], tag, null, 1);
            var project = Ui.Get<global::MIVENOR.IniFile>(form, "_project");
            var exportPath = Ui.Documents + "/Export";
            project.Write("ExportPath", exportPath, "Project");
            // Classification 3 is scale 0: with easiest 1 and hardest 6 the shipped "Rally 1-6".
            Ui.Get<ComboBox>(form, "cmbCornersClassification").SelectedIndex = 3;
            Ui.Get<NumericUpDown>(form, "nudEasiestValue").Value = 1;
            Ui.Get<NumericUpDown>(form, "nudHardestValue").Value = 6;

            var folder = exportPath + "/Rally-Test/";
            // Without audio, the export leaves a folder holding codriver.ini but no wav, and
            // writes no archive.
            Assert.Contains(Strings.NavigatorExported, Export(form, true));
            Assert.True(File.Exists(folder + "codriver.ini"));
            Assert.False(File.Exists(folder + "codriver.wav"));
            Assert.Empty(Directory.GetFiles(exportPath, "*.cdrv"));

            Assert.Contains(Strings.NavigatorExported, Export(form, false));
            // With audio, the folder is packed into the .cdrv archive and is no longer there.
            Assert.False(Directory.Exists(folder));
            var unzipped = Ui.Documents + "/Unzipped";
            ZipFile.ExtractToDirectory(exportPath + "/" + project.Read("GUID", "Project") + ".cdrv", unzipped);
            folder = unzipped + "/Rally-Test/";
            // The unlinked clip adds nothing: the two linked ones lie end to end, in either order.
            var codriver = new Configuration(folder + "codriver.ini", false);
            var normal = codriver.GetValue("Set 0", tag);
            Assert.Contains(normal, new[] { "{Start: 0, Length: 2000}", "{Start: 3000, Length: 2000}" });
            // Whichever clip comes first, the other starts where it ends: normal at 0 puts fast at
            // 2000, and normal at 3000 puts fast at 0.
            Assert.Equal(normal.StartsWith("{Start: 0") ? "{Start: 2000, Length: 3000}" : "{Start: 0, Length: 3000}", codriver.GetValue("Set 1", tag));
            Assert.Equal("{Group: \"Corners\", Name: \"left 3\"}", codriver.GetValue("TagList", tag));
            using (var reader = new WaveFileReader(folder + "codriver.wav"))
                Assert.Equal(5000, reader.SampleCount);
            var systems = new Configuration(folder + "Systems.ini", false);
            Assert.Equal("0", systems.GetValue("Rally Test", "Scale"));
            // The Rally Test section holds scale 0 and its difficulty formula.
            Assert.Equal("22*x-4", systems.GetValue("Rally Test", "Difficulty"));

            // The name typed in the export window names the folder; a wav the export would
            // overwrite there is asked about first (not answered Yes here: nothing is exported).
            Assert.Contains(Strings.NavigatorExported, Export(form, true, "Rally Two"));
            Assert.True(File.Exists(exportPath + "/Rally-Two/codriver.ini"));
            File.WriteAllText(exportPath + "/Rally-Two/codriver.wav", "old");
            // The message is matched on the text of FileExists before its first placeholder.
            // Backslashes become slashes before the path is looked for.
            Assert.Contains(Export(form, false, "Rally Two"), t => t.StartsWith(Strings.FileExists.Split('{')[0]) && t.Replace('\\', '/').Contains("/Rally-Two/codriver.wav"));
            Assert.Equal("old", File.ReadAllText(exportPath + "/Rally-Two/codriver.wav"));
            // A failure inside the export is shown as an error.
            Directory.Delete(work, true);
            // An error message begins with the Error text followed by a newline.
            Assert.Contains(Export(form, true), t => t.StartsWith(Strings.Error + "\n"));

            project.Write("Name", "", "Project");
            // With an empty project name, the build stops at the NoProjectName message.
            Assert.Equal(new[] { Strings.NoProjectName }, Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsmBuildNavigator")));
            Ui.Answer(DialogResult.Yes, form.Close);
        }

        [Fact]
        public void SystemIsTheFirstShippedOneMatchingTheMappedScale()
        {
            Ui.NewDocuments();
            var tagList = Ui.Documents + "/list.not";
            var project = new global::MIVENOR.IniFile(Ui.Documents + "/p.nbp");
            project.Write("Name", "N", "Project");
            // Writes the given lines as the [System] section of the tag list, runs ExportSystems
            // into a new Configuration, and returns the scale and difficulty stored under the
            // project name N.
            string Difficulty(string system)
            {
                File.WriteAllText(tagList, "[System]\r\n" + system);
                var systems = new Configuration(Ui.Documents + "/out.ini", false);
                Ui.Call(new ExportForm(null, new global::MIVENOR.IniFile(Ui.Documents + "/Systems.ini"), project, tagList), "ExportSystems", systems);
                return systems.GetValue("N", "Scale") + " " + systems.GetValue("N", "Difficulty");
            }
            // Classification 0 is scale 3: all settings match "Rally 6-1".
            Assert.Equal("3 150-22*x", Difficulty("CornersClassification=0\r\nUseHairpins=True\r\nUseSquares=True\r\nUseSlights=True\r\n"));
            // No system has scale 0 with easiest 6: the scale alone picks "Rally 1-6".
            Assert.Equal("0 22*x-4", Difficulty("CornersClassification=3\r\nEasiestValue=6\r\nHardestValue=1\r\n"));
        }
    }
}
