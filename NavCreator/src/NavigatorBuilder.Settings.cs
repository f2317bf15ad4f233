/*
 * Downloads the notation definition files in the background, keeps the style and system settings
 * in sync with the ini-backed tag list, and handles assorted menu, toolbar, key and list events of
 * the builder form. The download runs on a thread-pool task, reports progress through IProgress,
 * and uses Invoke to show its error dialogs on the UI thread. Numeric controls write their own
 * value as soon as it changes, while SaveSettings writes the whole set at once. The
 * _searchBoxActive flag keeps focus in the tag search box until Escape or a mouse click on either
 * list clears it.
 */
using NAudio.Dsp;
using NAudio.Utils;
using NAudio.Wave;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using MIVENOR;
using static MIVENOR.Core;
using static MIVENOR.Strings;

namespace NavCreator
{
    public partial class NavigatorBuilder : Form
    {
        /// <summary>
        /// Awaiting the returned task waits for the whole download. A failure before the
        /// definitions loop shows one error and stops, while a failure on one definition file shows
        /// an error and moves on to the next.
        /// </summary>
        private Task DownloadDefinitions(IProgress<int> progress) => Task.Run(() =>
        {
            // Declared outside the try so both catch blocks can name the file being fetched; it is
            // still null if the failure comes before the first file name is set.
            string filename = null;
            try
            {
                using (var client = new WebClient())
                {
                    // Both ini files go in "Navigator Builder" under the user's Documents folder,
                    // and the definitions go in its Notations subfolder.
                    var docpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    var platformPath = $"{docpath}\\Navigator Builder";
                    var path = $"{docpath}\\Navigator Builder\\Notations";

                    string address = "https://downloads.navigator.example/navigator/downloads/builder";

                    filename = "BasicSymbols.ini";
                    // The total counts the two top-level files plus the .ini files already in
                    // Notations, then the remote list once it is read. With 3 local files,
                    // numfiles is 5, so the first two reports are 20 and 40. A missing Notations
                    // folder is made first.
                    Directory.CreateDirectory(path);
                    int numfiles = 2 + Directory.GetFiles(path, "*.ini").Length;
                    // Each file is written only once it has been downloaded whole, so a failed
                    // download leaves the local copy as it was.
                    File.WriteAllBytes($"{platformPath}\\BasicSymbols.ini", client.DownloadData($"{address}/{filename}"));
                    // Multiplying before dividing keeps integer division from truncating the share
                    // to zero.
                    progress.Report(100 * 1 / numfiles);
                    // start with the Notation.ini
                    var localName = $"{platformPath}\\Notations.ini";
                    File.WriteAllBytes(localName, client.DownloadData($"{address}/Notations.ini"));
                    progress.Report(100 * 2 / numfiles);

                    // then download all the definitions
                    var iniFile = new IniFile(localName);
                    // Each key in the Notations section maps to a definition file path relative to
                    // the remote notations folder and to the local Notations folder.
                    var dict = iniFile.ReadKeysInSection("Notations");
                    // The estimate is replaced by the remote count. With 4 entries numfiles
                    // becomes 6 and n starts at 1, so downloads that succeed report 33, 50, 66 and
                    // 83.
                    numfiles = 2 + dict.Count;

                    // Ending the root with exactly one separator means the prefix test below
                    // cannot match a sibling folder such as "Notations2".
                    var notationsRoot = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

                    int n = 1;
                    foreach (var kv in dict)
                    {
                        // Set before the inner try so the per-file error message names this entry.
                        filename = Path.GetFileName(kv.Value);
                        try
                        {
                            var remote = $"{address}/notations/{kv.Value}";
                            // GetFullPath resolves any ".." segments in the entry, so the check
                            // below tests the real target.
                            var local = Path.GetFullPath($"{path}\\{kv.Value}");
                            // An entry that resolves outside Notations is skipped with no
                            // download, no progress report and no message.
                            if (!local.StartsWith(notationsRoot, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                            // No folders are created here, so an entry pointing into a missing
                            // subfolder makes the write throw, and the inner catch reports it.
                            File.WriteAllBytes(local, client.DownloadData(remote));
                            n++;
                            progress.Report(100 * n / numfiles);
                        }
                        catch (Exception ex)
                        {
                            // Invoke blocks this worker until the modal dialog is dismissed, so
                            // the remaining downloads wait for the user.
                            this.Invoke(new MethodInvoker(() =>
                            {
                                MessageBox.Show(this, string.Format(Strings.ErrorWhileDownloading, filename, ex.Message), Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }));
                        }
                    }

                }
            }
            catch (Exception e)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(this, string.Format(Strings.ErrorWhileDownloading, filename, e.Message), Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        });

        /// <summary>
        /// Each numeric handler writes its value at once, and the null-conditional call skips the
        /// write while no tag list is loaded; distances go under StStyle, hardest and easiest
        /// values under StSystem.
        /// </summary>
        private void nudZeroDistance_ValueChanged(object sender, EventArgs e) => _tagList?.Write(StZeroDistance, Convert.ToString(nudZeroDistance.Value), StStyle);

        private void nudShortDistance_ValueChanged(object sender, EventArgs e) => _tagList?.Write(StShortDistance, Convert.ToString(nudShortDistance.Value), StStyle);

        private void nudHardestValue_ValueChanged(object sender, EventArgs e) => _tagList?.Write(StHardestValue, Convert.ToString(nudHardestValue.Value), StSystem);

        private void nudEasiestValue_ValueChanged(object sender, EventArgs e) => _tagList?.Write(StEasiestValue, Convert.ToString(nudEasiestValue.Value), StSystem);

        private void nudMediumDistance_ValueChanged(object sender, EventArgs e) => _tagList?.Write(StMediumDistance, Convert.ToString(nudMediumDistance.Value), StStyle);

        private void nudLongDistance_ValueChanged(object sender, EventArgs e) => _tagList?.Write(StLongDistance, Convert.ToString(nudLongDistance.Value), StStyle);

        private void SaveSettings()
        {
            // Nothing is saved unless _tagList is an IniFile.
            if (_tagList is IniFile ini)
            {
                // Combo boxes are stored by SelectedIndex, so the order of their items is part of
                // the stored format, and -1 is written when nothing is selected.
                ini.Write(StDistancesRounding, Convert.ToString(cmbDistancesRounding.SelectedIndex), StStyle);
                ini.Write(StOpensTightens, Convert.ToString(cmbOpensTightens.SelectedIndex), StStyle);
                ini.Write(StLinksStyle, Convert.ToString(cmbLinksStyle.SelectedIndex), StStyle);
                ini.Write(StImmediately, Convert.ToString(cmbImmediately.SelectedIndex), StStyle);
                ini.Write(StZeroDistance, Convert.ToString(nudZeroDistance.Value), StStyle);
                ini.Write(StShortDistance, Convert.ToString(nudShortDistance.Value), StStyle);
                ini.Write(StMediumDistance, Convert.ToString(nudMediumDistance.Value), StStyle);
                ini.Write(StLongDistance, Convert.ToString(nudLongDistance.Value), StStyle);
                // Convert.ToString on a bool gives "True" or "False".
                ini.Write(StRandomize, Convert.ToString(chkRandomize.Checked), StStyle);
                ini.Write(StMaxImplementedDistance, Convert.ToString(nudMaxImplementedDistance.Value), StStyle);
                ini.Write(StHardestValue, Convert.ToString(nudHardestValue.Value), StSystem);
                ini.Write(StEasiestValue, Convert.ToString(nudEasiestValue.Value), StSystem);
                ini.Write(StCornersClassification, Convert.ToString(cmbCornersClassification.SelectedIndex), StSystem);
                ini.Write(StUseHairpins, Convert.ToString(chkUseHairpins.Checked), StSystem);
                ini.Write(StUseSquares, Convert.ToString(chkUseSquares.Checked), StSystem);
                ini.Write(StUseSlights, Convert.ToString(chkUseSlights.Checked), StSystem);
            }
        }

        private void nudMaxImplementedDistance_ValueChanged(object sender, EventArgs e) => _tagList?.Write(StMaxImplementedDistance, Convert.ToString(nudMaxImplementedDistance.Value), StStyle);

        /// <summary>
        /// Unlike the other settings, this value goes to the project file, under StInfo.
        /// </summary>
        private void nudAudioEngineCompensation_ValueChanged(object sender, EventArgs e) => _project?.Write(StAudioEngineCompensation, Convert.ToString(nudAudioEngineCompensation.Value), StInfo);

        private void menuItemDuplicateAsFast_Click(object sender, EventArgs e)
        {
            if (lvFiles.SelectedItems.Count > 0)
            {
                // The list item text is the file name without extension, and WorkPath is joined by
                // plain concatenation, so it has to end with a separator.
                var path = WorkPath + lvFiles.SelectedItems[0].Text + ".wav";
                int i = 1;
                var onlyName = Path.GetFileNameWithoutExtension(path);
                var newFile = WorkPath + onlyName + "_hs.wav";
                // Strips a trailing underscore and any digits, so "turn_2" gives "turn" and so
                // does "turn_".
                string baseName = Regex.Replace(onlyName, @"_([0-9])*$", string.Empty);
                // Copying "turn" first tries "turn_hs.wav", and if that exists it tries
                // "turn_1.wav", "turn_2.wav" and so on until a free name is found.
                while (File.Exists(newFile))
                {
                    newFile = WorkPath + baseName + "_" + i.ToString() + ".wav";
                    ++i;
                }
                // The new file is picked up by reloading the file and tag lists.
                File.Copy(path, newFile);
                LoadFilesAndTags();
            }
        }

        private void menuItemOpenAudioWorkFolder_Click(object sender, EventArgs e)
        {
            try { Process.Start(WorkPath); }
            catch (Exception ex)
            {
                MessageBox.Show(WorkPath + ": " + ex.Message);
            }
        }

        private void NavigatorBuilder_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

        }

        /// <summary>
        /// Releasing any key clears the Ctrl flag.
        /// </summary>
        private void NavigatorBuilder_KeyUp(object sender, KeyEventArgs e) => _ctrlPressed = false;

        private void tsbRecordingProperties_Click(object sender, EventArgs e) => OpenAudioSettings();
        private void tsmAudioSettings_Click(object sender, EventArgs e) => OpenAudioSettings();

        private void OpenAudioSettings()
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // Opens the Windows Sound control panel on page index 1.
                startInfo.FileName = @"rundll32.exe ";
                startInfo.UseShellExecute = true;
                startInfo.Arguments = @"Shell32.dll,Control_RunDLL Mmsys.cpl,,1";
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tstxtFindTag_Enter(object sender, EventArgs e)
        {
            _searchBoxActive = true;
        }

        /// <summary>
        /// While the flag is set, leaving the box pulls focus straight back, so the box holds focus
        /// until Escape or a list click clears the flag.
        /// </summary>
        private void tstxtFindTag_Leave(object sender, EventArgs e)
        {
            if (!_searchBoxActive)
            {
                return;
            }
            tstxtFindTag.Focus();
        }

        private void toolStrip1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                _searchBoxActive = false;
            }
        }

        private void lvTags_MouseDown(object sender, MouseEventArgs e) => _searchBoxActive = false;

        private void lvFiles_MouseDown(object sender, MouseEventArgs e) => _searchBoxActive = false;

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) 
        {
            // Tag search applies only to the first tab, so the box is disabled on every other tab.
            tstxtFindTag.Enabled = tabControl1.SelectedIndex == 0;
        }
        
        private void tsmExplainTag_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure, including one from GetExplanation, is swallowed, and nothing is
                // shown when the explanation is empty.
                if (lvTags.SelectedItems.Count <= 0) { return; }
                var tag = lvTags.SelectedItems[0].Text;
                var description = GetExplanation(tag);
                if (!string.IsNullOrEmpty(description))
                {
                    MessageBox.Show(this, description, "?");
                }
            }
            catch { }
        }

        private void txtFindSymbol_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    string symbol = txtFindSymbol.Text;
                    bool found = false;
                    // Matches on each row's Value, not its key, ignoring case; the first match is
                    // selected and scrolled to the top of the grid.
                    foreach (DataGridViewRow item in dgvNotation.Rows)
                    {
                        // A row bound to any other type makes this cast throw, and the catch below
                        // shows the exception message.
                        var kv = (EditableKeyValuePair<string, string>)item.DataBoundItem;
                        if (symbol.Equals(kv.Value, StringComparison.InvariantCultureIgnoreCase))
                        {
                            item.Selected = true;
                            dgvNotation.FirstDisplayedScrollingRowIndex = dgvNotation.SelectedRows[0].Index;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        MessageBox.Show(Strings.SymbolNotFound);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
