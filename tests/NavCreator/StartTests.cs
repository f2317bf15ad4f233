/*
 * Two xUnit tests drive the main window through the Ui helpers, reading its private controls by
 * name. Each test first rebuilds the Documents folder. The second test creates a project, closes
 * the window, and reopens it on the returned .nbp path to check what loads.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsWithoutProject()
        {
            // Deleting and refilling the folder keeps leftovers from earlier tests from changing
            // what the window finds.
            Ui.NewDocuments();
            using (var form = Ui.Show())
            {
                Assert.True(form.Visible);
                Assert.False(Ui.Get<ToolStripButton>(form, "tsbSaveAs").Enabled);
                var effects = Ui.Get<ListView>(form, "lvEffects").Items.Cast<ListViewItem>().Select(i => i.Tag);
                Assert.Equal(new[] { "NavCreator.HighPassFilter", "NavCreator.BandPassFilter", "NavCreator.LowPassFilter" }, effects);
                // The basic symbols are bound before any project opens.
                Assert.True(Ui.Get<DataGridView>(form, "dgvNotation").Rows.Count > 10);
                Assert.True(Directory.Exists(Ui.Documents + "/My Navigators"));
            }
        }

        [Fact]
        public void NewProjectFromShippedFilesOpensWithItsGroupsAndTags()
        {
            Ui.NewDocuments();
            string project;
            using (var form = Ui.Show())
            {
                project = Ui.CreateProject(form);
                form.Close();
            }
            // This window starts from the project file path alone, so the checks cover what was
            // saved.
            using (var form = Ui.Show(project))
            {
                var tags = Ui.Get<ListView>(form, "lvTags");
                Assert.Equal(new[] { "Start/Stop", "Corners", "Links", "Distances", "Attributes", "Warnings" }, tags.Groups.Cast<ListViewGroup>().Select(g => g.Name));
                Assert.Equal(35, tags.Items.Count);
                // Tag items are keyed by the MD5 hash of their text, so this key finds the "left
                // 3" item.
                Assert.Equal("left 3", tags.Items[global::NavCreator.Hashing.MD5Hash("left 3")].Text);
                Assert.True(Ui.Get<ToolStripButton>(form, "tsbSaveAs").Enabled);
            }
        }
    }
}
