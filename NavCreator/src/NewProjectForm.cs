using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MIVENOR;

namespace NavCreator
{
    public partial class NewProjectForm : Form
    {
        private readonly string _basePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + Program.Name;
        private Dictionary<string, string> _tagLists;
        private bool _folderChosen;

        /// <summary>
        /// project is the open project, or null; with one open, the folder browser starts in the
        /// folder that holds its project folder.
        /// </summary>
        public NewProjectForm(IniFile project)
        {
            InitializeComponent();

            if (project != null)
                folderBrowserDialog.SelectedPath = Path.GetDirectoryName(Path.GetDirectoryName(project.Path));
        }

        public string NavigatorName => txtNavigatorName.Text.Trim();

        public string ProjectPath => txtPath.Text;

        /// <summary>
        /// Full path of the chosen tag list, or null when Notations.ini lists none.
        /// </summary>
        public string TagList => cmbTagList.SelectedItem == null ? null :
            _basePath + "\\Notations\\" + _tagLists[(string)cmbTagList.SelectedItem];

        private void NewProjectForm_Load(object sender, EventArgs e)
        {
            // Keys are the names shown, values the paths relative to the Notations folder.
            _tagLists = new IniFile(_basePath + "\\Notations.ini").ReadKeysInSection("Notations");
            foreach (var name in _tagLists.Keys)
                cmbTagList.Items.Add(name);
            if (cmbTagList.Items.Count > 0)
                cmbTagList.SelectedIndex = 0;
            txtNavigatorName_TextChanged(sender, e);
        }

        private void txtNavigatorName_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = NavigatorName.Length > 0;
            // Until a folder is chosen, the project gets a folder named after the navigator under
            // My Navigators.
            if (!_folderChosen)
                txtPath.Text = _basePath + "\\My Navigators\\" + NavigatorName;
        }

        private void btnChoosePath_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.Description = Strings.SelectTheProjectFolder;
            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
                return;
            _folderChosen = true;
            txtPath.Text = folderBrowserDialog.SelectedPath;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // CreateProject writes the project and its audio and work folders in here, so the
                // folder must exist when the dialog returns.
                Directory.CreateDirectory(ProjectPath);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
    }
}
