/*
 * Main window that manages a navigator project: audio files, tags, notation and style options. The
 * constructor reads Config.ini and Systems.ini from the program folder under the user's documents.
 * On Load it starts a background update check, lists audio inputs, builds the basic symbol
 * notation and, when a file was given, opens that project. LoadProject binds the project INI and
 * its sibling tag list, then fills the info fields, files and tags, notation options and effects
 * chain before preparing the shared Notation state. The basic notation list is created once by
 * InitNotation and later merged with each project's own entries, so InitNotation must run before
 * any project is loaded. Unsaved changes are detected by comparing file write times against
 * _dateTimeSaved and by checking the _newAudioRecorded flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NAudio.Wave;
using Newtonsoft.Json;
using MIVENOR;
using MIVENOR.Configuration;
using MIVENOR.Web;

namespace NavCreator
{
    public partial class NavigatorBuilder : Form
    {
        /// <summary>
        /// Win32 list-view hit-test message; GetGroupFromPoint sends it to lvTags with a client
        /// point and reads back the returned index and flags.
        /// </summary>
        private const int LVM_HITTEST = 0x1012;
        /// <summary>
        /// Extended hit-test flag set in LVHITTESTINFO.flags when the point lies on a group header
        /// rather than on an item.
        /// </summary>
        private const int LVHT_EX_GROUP_HEADER = 0x10000000;

        /// <summary>
        /// The struct is passed by reference so the control can write its hit flags back into it;
        /// the int result is the index the hit test reports, or -1.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref LVHITTESTINFO ht);

        private IComparer _lvFilesColumnSorter;
        private IComparer _lvTagsColumnSorter;
        /// <summary>
        /// Index into lvFiles of the file being played; -1 means nothing is playing.
        /// </summary>
        private int _currentlyPlayingFileIndex = -1;
        private TesterWindow _tester;
        private PlayMode _playMode;
        private ListViewItem _lviDraggedItem;
        private string _fileToOpen;
        private string _licenseKeyFile;
        private string _notationBeingEdited;
        private string _projectFileName;
        private WaveFileReader _outReader;
        private WaveFileWriter _outWriter;
        private MemoryStream _outStream;
        /// <summary>
        /// Created once in the constructor with the form's handle; its PlaybackStopped event is
        /// routed to AudioOutput_PlaybackStopped.
        /// </summary>
        private WaveOut _audioOut;
        /// <summary>
        /// _config and _systems are opened in the constructor from the program folder under the
        /// user's documents; _config also holds the UI language and receives the MRU project path.
        /// </summary>
        private IniFile _config;
        private IniFile _systems;
        /// <summary>
        /// _project and _tagList are replaced together by LoadProject; the tag list file sits next
        /// to the project file with the .not extension.
        /// </summary>
        private IniFile _project;
        private IniFile _tagList;
        /// <summary>
        /// Read by ProjectModified together with _dateTimeSaved; LoadProject resets it to false.
        /// </summary>
        private bool _newAudioRecorded;
        /// <summary>
        /// Time of the last load; ProjectModified treats any later write to the project or tag list
        /// file as an unsaved change.
        /// </summary>
        private DateTime _dateTimeSaved;
        private ControlScrollListener _processListViewScrollListener;
        private Dictionary<string, int> _projectCache;

        /// <summary>
        /// Basic symbol notation bound to dgvNotation: filled by InitNotation, then merged with
        /// project entries by LoadNotation and published as Notation.BasicNotation.
        /// </summary>
        private DictionaryBindingList<string, string> _notation;
        private readonly DownloadManager _downloadManager = new DownloadManager(60000);
        private bool _ctrlPressed;
        private bool _searchBoxActive;

        private IContainer components;
        private FolderBrowserDialog folderBrowserDialog1;
        private ColumnHeader colFilename;
        private ListView lvFiles;
        private ColumnHeader colAssigned;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem progettoToolStripMenuItem;
        private ToolStripMenuItem creaNuovoToolStripMenuItem;
        private ToolStripMenuItem apriToolStripMenuItem;
        private ToolStripMenuItem tsmReloadFolder;
        private ToolTip toolTip1;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbNew;
        private ToolStripButton tsbOpen;
        private ToolStripButton tsbReloadFolder;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbSaveAs;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem tsmBuildNavigator;
        private ToolStripButton tsbBuildNavigator;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox tsbAudioSource;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbButtonNewAudio;
        private ContextMenuStrip contextVoiceItem;
        private ToolStripMenuItem recordNewToolStripMenuItem;
        private ToolStripMenuItem deleteFileToolStripMenuItem;
        private ToolStripMenuItem ascoltaToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Panel panel2;
        private SplitContainer splitContainer1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem tsmAbout;
        private ToolStripMenuItem tsmWebsite;
        private ToolStripSeparator toolStripSeparator4;
        private SplitContainer splitContainer2;
        private ListView lvEffects;
        private ImageList imageListEffects;
        private ListView lvEffectsChain;
        private ContextMenuStrip contextMenuEffectsChain;
        private ToolStripMenuItem tsmOpenPlugin;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsmRemoveEffect;
        private ToolStripButton tsbTest;
        private ListView lvTags;
        private ColumnHeader colTag;
        private ColumnHeader colRefCount;
        private ToolStripMenuItem tmsUnlinkTag;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton tsbSmallIconsView;
        private ToolStripButton tsbDetailView;
        private ToolStripButton tsbAddTag;
        private ColumnHeader colNumber;
        private ToolStripMenuItem tsmLinkNewTag;
        private ToolStripMenuItem tsmPlaySequence;
        private ToolStripMenuItem tsmExportTagList;
        private ColumnHeader colTagKey;
        private ToolStripButton tsbTileView;
        private ToolStripButton tsbListView;
        private ToolStripStatusLabel statusInfo;
        private ToolStripStatusLabel registrationStatus;
        private StatusStrip statusBar;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem tsmFindReplace;
        private ToolStripMenuItem tsmReHash;
        private ToolStripTextBox tstxtFindTag;
        private ToolStripButton tsbFindTag;
        private ToolStripMenuItem tsmSaveProject;
        private ToolStripButton tsbRefreshAudioSources;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem tsmLanguageItalian;
        private ToolStripMenuItem tsmLanguageEnglish;
        private TabPage tabPage3;
        private DataGridView dgvNotation;
        private Panel panel1;
        private Panel panel3;
        private Panel panel5;
        private DataGridViewTextBoxColumn dgcNotation;
        private DataGridViewTextBoxColumn dgcTag;
        private TabPage tabPage4;
        private GroupBox groupBox2;
        private TextBox txtAuthorWebsite;
        private Label label11;
        private TextBox txtAuthorEmail;
        private Label label1;
        private Label label10;
        private TextBox txtVersionMinor;
        private TextBox txtVersionMajor;
        private Label label8;
        private TextBox txtAuthor;
        private Label label9;
        private Label label7;
        private ComboBox cmbAuthorNation;
        private Label label6;
        private ToolStripMenuItem programmaToolStripMenuItem;
        private ToolStripMenuItem tsmProgramSettings;
        private ToolStripButton tsbFindReplace;
        private GroupBox groupBox3;
        private TextBox txtNavigatorName;
        private Label label15;
        private TextBox txtNotes;
        private Label label17;
        private Label label18;
        private ComboBox cmbLanguage;
        private TextBox txtDialect;
        private Label label12;
        private BackgroundWorker bgwRenameSymbol;
        private ToolStripProgressBar pbWorkerProgress;
        private ToolStripSeparator toolStripSeparator7;
        private GroupBox groupBox4;
        private TextBox txtSymbolDescription;
        private PictureBox pbSymbolIcon;
        private Label lblSymbolName;
        private Label label13;
        private ToolStripMenuItem menuItemDuplicateFile;
        private TabPage tabPage5;
        private ComboBox cmbCornersClassification;
        private CheckBox chkUseSlights;
        private CheckBox chkUseSquares;
        private CheckBox chkUseHairpins;
        private Label label14;
        private GroupBox groupBox1;
        private Button btnWarningsFollow;
        private Button btnWarningsPreceed;
        private Button btnAttributesFollow;
        private Button btnAttributesPreceed;
        private Button btnDirectionsFollow;
        private Button btnDirectionsPreceed;
        private Label label4;
        private Label label3;
        private Label label2;
        private GroupBox groupBox6;
        private NumericUpDown nudHardestValue;
        private NumericUpDown nudEasiestValue;
        private Label label19;
        private Label label16;
        private GroupBox groupBox7;
        private Label label20;
        private NumericUpDown nudAudioEngineCompensation;
        private Button btnDifficultiesFollow;
        private Button btnDifficultiesPreceed;
        private Label label21;
        private GroupBox groupBox8;
        private ComboBox cmbDistancesRounding;
        private Label label22;
        private ImageList imgListSymbols;
        private ComboBox cmbImmediately;
        private Label label25;
        private ComboBox cmbOpensTightens;
        private Label label23;
        private Label label26;
        private NumericUpDown nudMaxImplementedDistance;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem tsmImportTags;
        private ToolStripMenuItem tsmUpgradeNotation;
        private ToolStripMenuItem tsmGroups;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem tsmRemoveIncongruentTags;
        private ToolStripMenuItem tsmRenameTag;
        private ToolStripMenuItem tsmRemoveTag;
        private ToolStripMenuItem tsmRecordAudioForTag;
        private ToolStripMenuItem txtTagEditExternalEditor;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem tsmTagListen;
        private ContextMenuStrip contextTags;
        private ToolStripMenuItem tsmMarkAsGood;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem tsmRemoveUnusedAudio;
        private ToolStripMenuItem tsmRevert;
        private ToolStripSeparator toolStripSeparator15;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem tsmMarkAsOutdated;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem tsmRecordAudioHighSpeed;
        private Label label30;
        private NumericUpDown nudLongDistance;
        private Label label29;
        private NumericUpDown nudMediumDistance;
        private Label label28;
        private NumericUpDown nudShortDistance;
        private Label label27;
        private NumericUpDown nudZeroDistance;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem tsmEditUsingExtEditorHS;
        private ToolStripMenuItem tsmRemoveMark;
        private ComboBox cmbLinksStyle;
        private Label label31;
        private ToolStripMenuItem menuItemOpenAudioWorkFolder;
        private ToolStripButton tsbRecordingProperties;
        private ToolStripMenuItem tsmAudioSettings;
        private ImageList imageList;
        private ToolStripMenuItem tsmExplainTag;
        private Panel panel4;
        private Label label5;
        private TextBox txtFindSymbol;
        private ToolStripSeparator toolStripSeparator13;
        private GroupBox groupBox5;
        private CheckBox chkRandomize;

        /// <summary>
        /// The UI culture is set before InitializeComponent so that the localized resources loaded
        /// by the designer code follow the saved Language setting; with no setting the culture is
        /// Italian ("it"). The file to open is only stored here and is opened later by the Load
        /// handler, after the notation list exists.
        /// </summary>
        public NavigatorBuilder(string fileToOpen = null)
        {
            _config = new IniFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" +
                                  Program.Name + "\\Config.ini");
            _systems = new IniFile(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" +
                                  Program.Name + "\\Systems.ini");

            var defaultLanguage = _config.Read("Language");
            Thread.CurrentThread.CurrentUICulture =
                new System.Globalization.CultureInfo(string.IsNullOrEmpty(defaultLanguage) ? "it" : defaultLanguage);
            InitializeComponent();
            // Receives the raw setting rather than the "it" fallback, so an empty value is passed
            // as is.
            CheckLanguageMenu(defaultLanguage);

            _lvFilesColumnSorter = new DefaultListViewSorter();
            lvFiles.ListViewItemSorter = _lvFilesColumnSorter;
            _lvTagsColumnSorter = new DefaultListViewSorter();
            lvTags.ListViewItemSorter = _lvTagsColumnSorter;

            // Reading Handle forces creation of the window handle, which is handed to NAudio's
            // WaveOut for its playback callbacks.
            _audioOut = new WaveOut(Handle);
            _audioOut.PlaybackStopped += AudioOutput_PlaybackStopped;

            _fileToOpen = fileToOpen;
        }

        /// <summary>
        /// Project's work folder, set by LoadProject to the "work" subfolder beside the project
        /// file, with a trailing backslash.
        /// </summary>
        public string WorkPath { get; private set; }

        /// <summary>
        /// Returns the lvTags group whose header lies under a client-coordinate point, or null when
        /// the point is not on a header. The reported index is shifted down by one and clamped to
        /// the valid group range: with two groups, an index of 3 gives min(2, 1) = group 1, and an
        /// index of 0 gives group 0.
        /// </summary>
        public ListViewGroup GetGroupFromPoint(Point p)
        {
            var hitTestInfo = new LVHITTESTINFO() { pt_x = p.X, pt_y = p.Y };
            var idx = SendMessage(lvTags.Handle, LVM_HITTEST, -1, ref hitTestInfo);
            // A hit counts only when an index came back and the group-header bit is set; a hit on
            // a plain item returns null.
            if (idx != -1 && (hitTestInfo.flags & LVHT_EX_GROUP_HEADER) > 0)
            {
                return lvTags.Groups[(idx - 1 >= 0) ? Math.Min(idx - 1, lvTags.Groups.Count - 1) : 0];
            }

            return null;
        }

        public event EventHandler<FileChangedEventArgs> FileAudioChanged;
        public event EventHandler<FileTagChangedEventArgs> FileTagChanged;
        /// <summary>
        /// ProjectChanged is raised by LoadProject with the path of the newly loaded project file.
        /// </summary>
        public event EventHandler<string> ProjectChanged;

        /// <summary>
        /// False while no project is loaded. Otherwise true when new audio was recorded, or when
        /// either the project file or the tag list file was written after the last load time.
        /// </summary>
        private bool ProjectModified => _project != null && (_newAudioRecorded ||
                                        File.GetLastWriteTime(_project.Path) > _dateTimeSaved ||
                                        File.GetLastWriteTime(_tagList.Path) > _dateTimeSaved);

        #region Updater

        private async Task CheckModUpdatesAsync()
        {
            var versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            var version = new Version(versionInfo.FileVersion);
            // A failed download ends the check with no message.
            if (await _downloadManager.DownloadFile(Strings.WebUpdateUrl, "update.ini"))
            {
                var update = new IniFile("update.ini");
                var latestRelease = new Version(update.Read("LatestVersion", "Updates") ?? "0.0.0.0");
                if (latestRelease > version)
                {
                    var prompt = string.Format(Strings.UpdateAvailable, latestRelease);
                    if (MessageBox.Show(this, prompt, Strings.Warning, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        Process.Start(Strings.WebsiteUrl);
                    }
                }
            }
        }

        #endregion

        #region Form events

        /// <summary>
        /// Order matters here: InitNotation creates the list that LoadNotation merges project
        /// entries into, so the project passed to the constructor is opened only after it.
        /// </summary>
        private void NavigatorBuilder_Load(object sender, EventArgs e)
        {
#pragma warning disable 4014
            CheckModUpdatesAsync();
#pragma warning restore 4014

            LoadAudioSources();

            ListViewHelper.EnableDoubleBuffer(lvTags);

            // Set dll-qualified class names as tags for available effects
            lvEffects.Items[0].Tag = "NavCreator.HighPassFilter";
            // The tags are matched to the first three designer items by position, so reordering
            // lvEffects changes which filter class each entry names.
            lvEffects.Items[1].Tag = "NavCreator.BandPassFilter";
            lvEffects.Items[2].Tag = "NavCreator.LowPassFilter";

            // Repaints lvTags on every scroll notification from the listener.
            _processListViewScrollListener = new ControlScrollListener(lvTags);
            _processListViewScrollListener.ControlScrolled += _processListViewScrollListener_ControlScrolled;

            InitNotation();

            // Without a file argument the form starts with no project loaded.
            if (_fileToOpen == null) return;
            OpenProjectByName(_fileToOpen, true);
        }

        private void _processListViewScrollListener_ControlScrolled(object sender, EventArgs e)
        {
            lvTags.Refresh();
        }

        #endregion

        #region Notation

        /// <summary>
        /// Opens BasicSymbols.ini in the Navigator Builder folder under the user's documents; each
        /// call creates a new IniFile.
        /// </summary>
        private IniFile GetBasicSymbolsIni()
        {
            return new IniFile(
                string.Format("{0}\\Navigator Builder\\BasicSymbols.ini",
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal))
            );
        }

        /// <summary>
        /// Rebuilds the basic notation from the Symbols section, sorted by key, and binds it to the
        /// notation grid. A new list replaces any earlier one, so entries merged from a project are
        /// dropped if this runs again.
        /// </summary>
        private void InitNotation()
        {
            _notation = new DictionaryBindingList<string, string>();
            //!! OrderBy Alphabetically
            foreach (KeyValuePair<string, string> kvp in GetBasicSymbolsIni().ReadKeysInSection("Symbols").OrderBy(kv => kv.Key))
            {
                _notation.Add(kvp.Key, kvp.Value);
            }

            dgvNotation.DataSource = _notation;
        }

        /// <summary>
        /// Reads the tag list as a Configuration and applies four of its sections: Notation entries
        /// are merged into _notation, Syntax sets the precede/follow button pairs, and System and
        /// Style fill the option controls. A missing section is added first so every lookup finds a
        /// key, and each option falls back to its default when its own key is absent.
        /// </summary>
        private void LoadNotation()
        {
            var tagList = new Configuration(_tagList.Path, false);
            if (!tagList.Keys.ContainsKey("Notation"))
            {
                tagList.AddKey("Notation");
            }

            // Project entries are applied in key order through SetKeyValue on the list that
            // already holds the basic symbols.
            var notation = tagList.Keys["Notation"].OrderBy(kv => kv.Key);
            if (notation != null)
            {
                foreach (KeyValuePair<string, string> kvp in notation)
                {
                    try
                    {
                        _notation.SetKeyValue(new EditableKeyValuePair<string, string>(kvp.Key, kvp.Value));
                    }
                    catch (Exception) // duplicate does not need to be displayed
                    {
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Cannot load notation");
            }

            if (!tagList.Keys.ContainsKey("Syntax"))
            {
                tagList.AddKey("Syntax");
            }

            var syntaxOptions = tagList.Keys["Syntax"];
            if (syntaxOptions != null)
            {
                // Difficulties is read once into a flag: a stored 1 means follow, while any other
                // number or a missing key means precede. The flag is copied to
                // Notation.DifficultiesFollow even when the key is absent, so it becomes false.
                var difficultiesFollows = syntaxOptions.ContainsKey("Difficulties") &&
                                          Convert.ToInt32(syntaxOptions["Difficulties"]) == 1;
                if (syntaxOptions.ContainsKey("Difficulties"))
                {
                    SetSyntaxOption(btnDifficultiesPreceed, btnDifficultiesFollow, difficultiesFollows);
                }

                // Each remaining syntax key changes its button pair only when present; otherwise
                // the buttons keep their earlier state.
                if (syntaxOptions.ContainsKey("Directions"))
                {
                    SetSyntaxOption(btnDirectionsPreceed, btnDirectionsFollow,
                        Convert.ToInt32(syntaxOptions["Directions"]) == 1);
                }

                if (syntaxOptions.ContainsKey("Attributes"))
                {
                    SetSyntaxOption(btnAttributesPreceed, btnAttributesFollow,
                        Convert.ToInt32(syntaxOptions["Attributes"]) == 1);
                }

                if (syntaxOptions.ContainsKey("Warnings"))
                {
                    SetSyntaxOption(btnWarningsPreceed, btnWarningsFollow,
                        Convert.ToInt32(syntaxOptions["Warnings"]) == 1);
                }

                Notation.DifficultiesFollow = difficultiesFollows;
            }

            if (!tagList.Keys.ContainsKey("System"))
            {
                tagList.AddKey("System");
            }

            var systemOptions = tagList.Keys["System"];
            if (systemOptions != null)
            {
                // All six controls share one try block, so the first value that fails to convert,
                // or is out of range for its control, stops the rest; the later controls keep what
                // they showed before.
                try
                {
                    cmbCornersClassification.SelectedIndex = Convert.ToInt32(IniFile.GetValueOrDefault(systemOptions, "CornersClassification", "0"));
                    // With no keys the defaults are hardest 1 and easiest 6; a stored "abc" for
                    // HardestValue throws here and leaves EasiestValue and the three checkboxes
                    // unchanged.
                    nudHardestValue.Value = Convert.ToInt32(IniFile.GetValueOrDefault(systemOptions, "HardestValue", "1"));
                    nudEasiestValue.Value = Convert.ToInt32(IniFile.GetValueOrDefault(systemOptions, "EasiestValue", "6"));
                    chkUseHairpins.Checked = Convert.ToBoolean(IniFile.GetValueOrDefault(systemOptions, "UseHairpins", "True"));
                    chkUseSquares.Checked = Convert.ToBoolean(IniFile.GetValueOrDefault(systemOptions, "UseSquares", "True"));
                    chkUseSlights.Checked = Convert.ToBoolean(IniFile.GetValueOrDefault(systemOptions, "UseSlights", "True"));
                }
                catch (Exception)
                {
                    // Non-existent option, or invalid value
                }
            }

            if (!tagList.Keys.ContainsKey("Style"))
            {
                tagList.AddKey("Style");
            }

            var styleOptions = tagList.Keys["Style"];
            if (styleOptions != null)
            {
                // Same single-try pattern: one bad value stops the remaining style controls from
                // being set.
                try
                {
                    cmbDistancesRounding.SelectedIndex = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "DistancesRounding", "0"));
                    cmbImmediately.SelectedIndex = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "Immediately", "0"));
                    cmbOpensTightens.SelectedIndex = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "OpensTightens", "0"));
                    // The distance defaults are 0, 20, 40 and 60, with a maximum of 250; a value
                    // outside a NumericUpDown's range throws and ends the block.
                    nudMaxImplementedDistance.Value = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "MaxImplementedDistance", "250"));
                    nudZeroDistance.Value = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "ZeroDistance", "0"));
                    nudShortDistance.Value = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "ShortDistance", "20"));
                    nudMediumDistance.Value = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "MediumDistance", "40"));
                    nudLongDistance.Value = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "LongDistance", "60"));
                    cmbLinksStyle.SelectedIndex = Convert.ToInt32(IniFile.GetValueOrDefault(styleOptions, "LinksStyle", "1"));
                    chkRandomize.Checked = Convert.ToBoolean(IniFile.GetValueOrDefault(styleOptions, "Randomize", "True"));
                }
                catch (Exception)
                {
                    // Non-existent option, or invalid value
                }
            }


            // Published only after the project's notation entries have been merged in.
            Notation.BasicNotation = _notation;
        }

        /// <summary>
        /// Sums the character codes of the decimal text of v: 12 becomes "12" and gives 49 + 50 =
        /// 99. For a negative value the '-' sign (code 45) is counted too.
        /// </summary>
        private int VerifyCheckSum(int v)
        {
            var sv = Convert.ToString(v);
            var a = 0;
            foreach (var c in sv.ToCharArray())
            {
                a += Convert.ToInt32(c);
            }
            return a;
        }

        #endregion

        /// <summary>
        /// Lists only the input devices that support WAVE_FORMAT_4M16 and selects the first one.
        /// When none qualifies, setting SelectedIndex to 0 on the empty list throws, the catch
        /// swallows it, and the no-sources message is shown; the early return keeps that message
        /// from appearing on success.
        /// </summary>
        private void LoadAudioSources()
        {
            try
            {
                var sources = SoundProcessor.GetAudioSources();
                tsbAudioSource.Items.Clear();
                foreach (var source in sources)
                {
                    if (source.SupportsWaveFormat(SupportedWaveFormat.WAVE_FORMAT_4M16))
                    {
                        tsbAudioSource.Items.Add(source.ProductName);
                    }
                }

                tsbAudioSource.SelectedIndex = 0;
                return;
            }
            catch (Exception)
            {
            }

            MessageBox.Show(this, Strings.NoAudioSources);
        }

        /// <summary>
        /// Fills lvTags with one group per non-reserved section of the tag list and one item per
        /// entry, sorted by value. Each item shows the value, a "0" count column and the key; its
        /// Name is the key and its Tag joins group and value, so entry k1 = Left in group Corners
        /// gets the Tag "Corners.Left".
        /// </summary>
        private void LoadTagList(Configuration tagList)
        {
            try
            {
                // BeginUpdate comes before the clears so the emptied list is not redrawn while it
                // is rebuilt.
                lvTags.BeginUpdate();
                lvTags.Groups.Clear();
                lvTags.Items.Clear();
                Cursor.Current = Cursors.WaitCursor;
                // Items are collected in a detached list and added in a single AddRange, which
                // keeps per-item refresh out of the loop.
                var items = new List<ListViewItem>();
                foreach (var group in tagList.Keys.Keys)
                {
                    // Skip reserved sections
                    if (Notation.IsReservedGroup(group))
                    {
                        continue;
                    }

                    var listViewGroup = new ListViewGroup(group, group);
                    var sortedTags = tagList.Keys[group].OrderBy(t => t.Value);
                    lvTags.Groups.Add(listViewGroup);
                    foreach (var keyVal in sortedTags)
                    {
                        var lvi = new ListViewItem(listViewGroup) { Text = keyVal.Value, SubItems = { "0" } };
                        lvi.SubItems.Add(keyVal.Key);
                        lvi.Name = keyVal.Key;
                        lvi.ImageKey = "tag";
                        lvi.Tag = group + "." + keyVal.Value;

                        items.Add(lvi);
                    }
                }

                // Any exception leaves the list partly filled or empty, and is shown. The finally
                // block always restores the cursor and ends the update.
                lvTags.Items.AddRange(items.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                lvTags.EndUpdate();
            }
        }

        /// <summary>
        /// Relists lvFiles from the files directly inside path, without subfolders. Each item shows
        /// the name without its extension and a "?" assignment column, and keeps the full path as
        /// its Tag. It also deletes the Voices and Project sections of _project, so a project must
        /// already be loaded.
        /// </summary>
        private void Open(string path)
        {
            lvFiles.Items.Clear();
            _project.DeleteSection("Voices");
            _project.DeleteSection("Project");

            var files = Directory.GetFiles(path);
            foreach (var file in files)
            {
                lvFiles.Items.Add(new ListViewItem(Path.GetFileNameWithoutExtension(file))
                    { SubItems = { "?" }, Tag = file });
            }
        }

        /// <summary>
        /// Binds a project file and everything derived from it. For D:\p\Rally.ini the tag list is
        /// D:\p\Rally.not and WorkPath is D:\p\work\. Any exception is shown in a message box, and
        /// fields assigned before the failure keep their new values.
        /// </summary>
        private void LoadProject(string projectFile)
        {
            try
            {
                _project = new IniFile(projectFile);
                var name = Path.GetFileNameWithoutExtension(projectFile);
                var path = Path.GetDirectoryName(projectFile);
                _tagList = new IniFile(path + "\\" + name + ".not");
                WorkPath = path + "\\work\\";

                var navigatorName = _project.Read("Name", "Project");

                // The loaders run in this order, and Notation.PrepareRegexes is called after
                // LoadNotation has set Notation.BasicNotation and the syntax flags.
                LoadProjectInfo();
                LoadFilesAndTags();
                LoadNotation();
                LoadEffectsChain();

                Notation.PrepareRegexes();

                EnableProjectControls(true);

                Text = Assembly.GetExecutingAssembly().GetName().Name + " - " + navigatorName;
                // The path is recorded as MRU and the save baseline is reset, so a freshly opened
                // project is not reported as modified until one of its files is written again.
                _config.Write("MRU", _project.Path, null);
                _newAudioRecorded = false;
                _dateTimeSaved = DateTime.Now;
                ProjectChanged?.Invoke(this, _project.Path);
                tsmSaveProject.Enabled = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message);
            }
        }

        /// <summary>
        /// Copies the Project and Info values into the info tab, using empty text for missing keys.
        /// Notes store line breaks as the two characters backslash and n; a stored a\nb gives two
        /// lines, and empty lines are dropped.
        /// </summary>
        private void LoadProjectInfo()
        {
            txtNavigatorName.Text = _project.Read("Name", "Project") ?? string.Empty;
            txtNotes.Lines = (_project.Read("Notes", "Info") ?? string.Empty).Split(new[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);
            cmbLanguage.Text = _project.Read("Language", "Info") ?? string.Empty;
            txtDialect.Text = _project.Read("Dialect", "Info") ?? string.Empty;
            txtAuthor.Text = _project.Read("AuthorName", "Info") ?? string.Empty;
            cmbAuthorNation.Text = _project.Read("AuthorNation", "Info") ?? string.Empty;
            txtAuthorEmail.Text = _project.Read("AuthorEmail", "Info") ?? string.Empty;
            txtAuthorWebsite.Text = _project.Read("AuthorWebsite", "Info") ?? string.Empty;
            txtVersionMinor.Text = _project.Read("VersionMinor", "Info") ?? string.Empty;
            txtVersionMajor.Text = _project.Read("VersionMajor", "Info") ?? string.Empty;
            // A missing compensation reads as 0; a non-numeric value throws, and the exception is
            // caught by LoadProject.
            nudAudioEngineCompensation.Value = Convert.ToInt32(_project.Read("AudioEngineCompensation", "Info") ?? "0");
        }



    }
}
