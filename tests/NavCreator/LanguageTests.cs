/*
 * Checks that the language in Config.ini sets the texts of the main window's menu, dialog and
 * messages, and that choosing a language from the menu stores it and asks for a restart.
 */
using System.IO;
using System.Windows.Forms;
using NavCreator;
using Xunit;

namespace Tests
{
    public class LanguageTests
    {
        [Theory]
        [InlineData("en", "&Project", "New project", "No project open .. please open or create a project first!")]
        [InlineData("it", "&Progetto", "Nuovo progetto", "Nessun progetto aperto .. occorre aprire o creare prima un progetto!")]
        public void MainWindowDialogAndMessagesComeInConfiguredLanguage(string language, string projectMenu, string dialog, string message)
        {
            Ui.NewDocuments(language);
            var form = Ui.Show();
            Assert.Equal(projectMenu, Ui.Get<ToolStripMenuItem>(form, "progettoToolStripMenuItem").Text);
            Assert.Equal(new[] { dialog }, Ui.Answer(DialogResult.Cancel, () => Ui.Click(form, "tsbNew")));
            // With no project open, adding audio shows the no-project message in that language.
            Assert.Equal(new[] { message }, Ui.Answer(DialogResult.OK, () => Ui.Click(form, "tsbButtonNewAudio")));
            Assert.Equal(language == "it", Ui.Get<ToolStripMenuItem>(form, "tsmLanguageItalian").Checked);
            form.Close();
        }

        [Fact]
        public void LanguageMenuStoresChoiceAndAsksToRestart()
        {
            Ui.NewDocuments("en");
            var form = Ui.Show();
            // The restart question is answered No, so the window stays open for the menu checks.
            var texts = Ui.Answer(DialogResult.No, () => Ui.Click(form, "tsmLanguageItalian"));
            Assert.Equal(new[] { Strings.AppRestart }, texts);
            // The choice is written to Config.ini even though the application was not restarted.
            Assert.Contains("Language=it", File.ReadAllText(Ui.Documents + "/Config.ini"));
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "tsmLanguageItalian").Checked);
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "tsmLanguageEnglish").Checked);
            form.Close();
        }
    }
}
