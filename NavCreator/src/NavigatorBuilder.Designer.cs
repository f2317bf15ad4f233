namespace NavCreator
{
    partial class NavigatorBuilder
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigatorBuilder));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(resources.GetString("lvEffects.Items"), "hpf");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(resources.GetString("lvEffects.Items1"), "bpf");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(resources.GetString("lvEffects.Items2"), "lpf");
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListEffects = new System.Windows.Forms.ImageList(this.components);
            this.imgListSymbols = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.bgwRenameSymbol = new System.ComponentModel.BackgroundWorker();
            this.creaNuovoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.apriToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRevert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmReloadFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBuildNavigator = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmImportTags = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportTagList = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpgradeNotation = new System.Windows.Forms.ToolStripMenuItem();
            this.progettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFindReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReHash = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRemoveIncongruentTags = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemoveUnusedAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProgramSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAudioSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmLanguageItalian = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLanguageEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.programmaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbReloadFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbBuildNavigator = new System.Windows.Forms.ToolStripButton();
            this.tsbTest = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsbAudioSource = new System.Windows.Forms.ToolStripComboBox();
            this.tsbRefreshAudioSources = new System.Windows.Forms.ToolStripButton();
            this.tsbRecordingProperties = new System.Windows.Forms.ToolStripButton();
            this.tsbButtonNewAudio = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAddTag = new System.Windows.Forms.ToolStripButton();
            this.tsbSmallIconsView = new System.Windows.Forms.ToolStripButton();
            this.tsbDetailView = new System.Windows.Forms.ToolStripButton();
            this.tsbTileView = new System.Windows.Forms.ToolStripButton();
            this.tsbListView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tstxtFindTag = new System.Windows.Forms.ToolStripTextBox();
            this.tsbFindTag = new System.Windows.Forms.ToolStripButton();
            this.tsbFindReplace = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.statusInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.pbWorkerProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.registrationStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.ascoltaToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPlaySequence = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.recordNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDuplicateFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLinkNewTag = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOpenAudioWorkFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextVoiceItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmTagListen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRecordAudioForTag = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRecordAudioHighSpeed = new System.Windows.Forms.ToolStripMenuItem();
            this.txtTagEditExternalEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmEditUsingExtEditorHS = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsUnlinkTag = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmMarkAsGood = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMarkAsOutdated = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemoveMark = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRenameTag = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemoveTag = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmExplainTag = new System.Windows.Forms.ToolStripMenuItem();
            this.contextTags = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmOpenPlugin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRemoveEffect = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuEffectsChain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.colFilename = new System.Windows.Forms.ColumnHeader();
            this.colAssigned = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colTag = new System.Windows.Forms.ColumnHeader();
            this.colRefCount = new System.Windows.Forms.ColumnHeader();
            this.colTagKey = new System.Windows.Forms.ColumnHeader();
            this.colNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.lvTags = new System.Windows.Forms.ListView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.lvEffects = new System.Windows.Forms.ListView();
            this.lvEffectsChain = new System.Windows.Forms.ListView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dgcNotation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvNotation = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.txtFindSymbol = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pbSymbolIcon = new System.Windows.Forms.PictureBox();
            this.lblSymbolName = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSymbolDescription = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.txtNavigatorName = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtDialect = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtAuthor = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbAuthorNation = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAuthorEmail = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtAuthorWebsite = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtVersionMajor = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtVersionMinor = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.nudAudioEngineCompensation = new System.Windows.Forms.NumericUpDown();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDirectionsPreceed = new System.Windows.Forms.Button();
            this.btnDirectionsFollow = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAttributesPreceed = new System.Windows.Forms.Button();
            this.btnAttributesFollow = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnWarningsPreceed = new System.Windows.Forms.Button();
            this.btnWarningsFollow = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.btnDifficultiesPreceed = new System.Windows.Forms.Button();
            this.btnDifficultiesFollow = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbCornersClassification = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.nudHardestValue = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.nudEasiestValue = new System.Windows.Forms.NumericUpDown();
            this.chkUseHairpins = new System.Windows.Forms.CheckBox();
            this.chkUseSquares = new System.Windows.Forms.CheckBox();
            this.chkUseSlights = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cmbDistancesRounding = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmbImmediately = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbOpensTightens = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cmbLinksStyle = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.nudMaxImplementedDistance = new System.Windows.Forms.NumericUpDown();
            this.label27 = new System.Windows.Forms.Label();
            this.nudZeroDistance = new System.Windows.Forms.NumericUpDown();
            this.label28 = new System.Windows.Forms.Label();
            this.nudShortDistance = new System.Windows.Forms.NumericUpDown();
            this.label29 = new System.Windows.Forms.Label();
            this.nudMediumDistance = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.nudLongDistance = new System.Windows.Forms.NumericUpDown();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.chkRandomize = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.contextVoiceItem.SuspendLayout();
            this.contextTags.SuspendLayout();
            this.contextMenuEffectsChain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotation)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSymbolIcon)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAudioEngineCompensation)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHardestValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEasiestValue)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxImplementedDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZeroDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShortDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMediumDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLongDistance)).BeginInit();
            this.groupBox8.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "wav");
            this.imageList.Images.SetKeyName(1, "tag");
            this.imageList.Images.SetKeyName(2, "tagok");
            this.imageList.Images.SetKeyName(3, "tag2ok");
            this.imageList.Images.SetKeyName(4, "tagnotok");
            // 
            // imageListEffects
            // 
            this.imageListEffects.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListEffects.ImageStream")));
            this.imageListEffects.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListEffects.Images.SetKeyName(0, "in");
            this.imageListEffects.Images.SetKeyName(1, "hpf");
            this.imageListEffects.Images.SetKeyName(2, "bpf");
            this.imageListEffects.Images.SetKeyName(3, "lpf");
            // 
            // imgListSymbols
            // 
            this.imgListSymbols.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgListSymbols.ImageSize = new System.Drawing.Size(32, 32);
            this.imgListSymbols.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolTip1
            // 
            // 
            // folderBrowserDialog1
            // 
            // 
            // openFileDialog1
            // 
            // 
            // saveFileDialog1
            // 
            // 
            // bgwRenameSymbol
            // 
            this.bgwRenameSymbol.WorkerReportsProgress = true;
            // 
            // creaNuovoToolStripMenuItem
            // 
            resources.ApplyResources(this.creaNuovoToolStripMenuItem, "creaNuovoToolStripMenuItem");
            this.creaNuovoToolStripMenuItem.Name = "creaNuovoToolStripMenuItem";
            this.creaNuovoToolStripMenuItem.Click += new System.EventHandler(this.creaNuovoToolStripMenuItem_Click);
            // 
            // apriToolStripMenuItem
            // 
            resources.ApplyResources(this.apriToolStripMenuItem, "apriToolStripMenuItem");
            this.apriToolStripMenuItem.Name = "apriToolStripMenuItem";
            this.apriToolStripMenuItem.Click += new System.EventHandler(this.apriToolStripMenuItem_Click);
            // 
            // tsmSaveProject
            // 
            resources.ApplyResources(this.tsmSaveProject, "tsmSaveProject");
            this.tsmSaveProject.Enabled = false;
            this.tsmSaveProject.Name = "tsmSaveProject";
            this.tsmSaveProject.Click += new System.EventHandler(this.tsbSaveAs_Click);
            // 
            // tsmRevert
            // 
            resources.ApplyResources(this.tsmRevert, "tsmRevert");
            this.tsmRevert.Enabled = false;
            this.tsmRevert.Name = "tsmRevert";
            this.tsmRevert.Click += new System.EventHandler(this.tsmRevert_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // tsmReloadFolder
            // 
            resources.ApplyResources(this.tsmReloadFolder, "tsmReloadFolder");
            this.tsmReloadFolder.Enabled = false;
            this.tsmReloadFolder.Name = "tsmReloadFolder";
            this.tsmReloadFolder.Click += new System.EventHandler(this.rilevaNuoviFileToolStripMenuItem_Click);
            // 
            // tsmBuildNavigator
            // 
            resources.ApplyResources(this.tsmBuildNavigator, "tsmBuildNavigator");
            this.tsmBuildNavigator.Enabled = false;
            this.tsmBuildNavigator.Name = "tsmBuildNavigator";
            this.tsmBuildNavigator.Click += new System.EventHandler(this.costruisciNavigatoreToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // tsmImportTags
            // 
            resources.ApplyResources(this.tsmImportTags, "tsmImportTags");
            this.tsmImportTags.Enabled = false;
            this.tsmImportTags.Name = "tsmImportTags";
            // 
            // tsmExportTagList
            // 
            resources.ApplyResources(this.tsmExportTagList, "tsmExportTagList");
            this.tsmExportTagList.Enabled = false;
            this.tsmExportTagList.Name = "tsmExportTagList";
            // 
            // tsmUpgradeNotation
            // 
            resources.ApplyResources(this.tsmUpgradeNotation, "tsmUpgradeNotation");
            this.tsmUpgradeNotation.Enabled = false;
            this.tsmUpgradeNotation.Name = "tsmUpgradeNotation";
            this.tsmUpgradeNotation.Click += new System.EventHandler(this.tsmUpgradeNotation_Click);
            // 
            // progettoToolStripMenuItem
            // 
            resources.ApplyResources(this.progettoToolStripMenuItem, "progettoToolStripMenuItem");
            this.progettoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.creaNuovoToolStripMenuItem,
            this.apriToolStripMenuItem,
            this.tsmSaveProject,
            this.tsmRevert,
            this.toolStripSeparator15,
            this.tsmReloadFolder,
            this.tsmBuildNavigator,
            this.toolStripSeparator9,
            this.tsmImportTags,
            this.tsmExportTagList,
            this.tsmUpgradeNotation});
            this.progettoToolStripMenuItem.Name = "progettoToolStripMenuItem";
            // 
            // tsmFindReplace
            // 
            resources.ApplyResources(this.tsmFindReplace, "tsmFindReplace");
            this.tsmFindReplace.Enabled = false;
            this.tsmFindReplace.Name = "tsmFindReplace";
            // 
            // tsmReHash
            // 
            resources.ApplyResources(this.tsmReHash, "tsmReHash");
            this.tsmReHash.Enabled = false;
            this.tsmReHash.Name = "tsmReHash";
            // 
            // tsmGroups
            // 
            resources.ApplyResources(this.tsmGroups, "tsmGroups");
            this.tsmGroups.Enabled = false;
            this.tsmGroups.Name = "tsmGroups";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // tsmRemoveIncongruentTags
            // 
            resources.ApplyResources(this.tsmRemoveIncongruentTags, "tsmRemoveIncongruentTags");
            this.tsmRemoveIncongruentTags.Enabled = false;
            this.tsmRemoveIncongruentTags.Name = "tsmRemoveIncongruentTags";
            // 
            // tsmRemoveUnusedAudio
            // 
            resources.ApplyResources(this.tsmRemoveUnusedAudio, "tsmRemoveUnusedAudio");
            this.tsmRemoveUnusedAudio.Enabled = false;
            this.tsmRemoveUnusedAudio.Name = "tsmRemoveUnusedAudio";
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFindReplace,
            this.tsmReHash,
            this.tsmGroups,
            this.toolStripSeparator11,
            this.tsmRemoveIncongruentTags,
            this.tsmRemoveUnusedAudio});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // tsmProgramSettings
            // 
            resources.ApplyResources(this.tsmProgramSettings, "tsmProgramSettings");
            this.tsmProgramSettings.Name = "tsmProgramSettings";
            // 
            // tsmAudioSettings
            // 
            resources.ApplyResources(this.tsmAudioSettings, "tsmAudioSettings");
            this.tsmAudioSettings.Name = "tsmAudioSettings";
            this.tsmAudioSettings.Click += new System.EventHandler(this.tsmAudioSettings_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // tsmLanguageItalian
            // 
            resources.ApplyResources(this.tsmLanguageItalian, "tsmLanguageItalian");
            this.tsmLanguageItalian.Name = "tsmLanguageItalian";
            this.tsmLanguageItalian.Click += new System.EventHandler(this.tsmLanguageItalian_Click);
            // 
            // tsmLanguageEnglish
            // 
            resources.ApplyResources(this.tsmLanguageEnglish, "tsmLanguageEnglish");
            this.tsmLanguageEnglish.Name = "tsmLanguageEnglish";
            this.tsmLanguageEnglish.Click += new System.EventHandler(this.tsmLanguageEnglish_Click);
            // 
            // languageToolStripMenuItem
            // 
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmLanguageItalian,
            this.tsmLanguageEnglish});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            // 
            // programmaToolStripMenuItem
            // 
            resources.ApplyResources(this.programmaToolStripMenuItem, "programmaToolStripMenuItem");
            this.programmaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmProgramSettings,
            this.tsmAudioSettings,
            this.toolStripSeparator10,
            this.languageToolStripMenuItem});
            this.programmaToolStripMenuItem.Name = "programmaToolStripMenuItem";
            // 
            // tsmWebsite
            // 
            resources.ApplyResources(this.tsmWebsite, "tsmWebsite");
            this.tsmWebsite.Name = "tsmWebsite";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // tsmAbout
            // 
            resources.ApplyResources(this.tsmAbout, "tsmAbout");
            this.tsmAbout.Name = "tsmAbout";
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmWebsite,
            this.toolStripSeparator4,
            this.tsmAbout});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progettoToolStripMenuItem,
            this.toolStripMenuItem3,
            this.programmaToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Size = new System.Drawing.Size(1180, 24);
            this.menuStrip1.Name = "menuStrip1";
            // 
            // tsbNew
            // 
            resources.ApplyResources(this.tsbNew, "tsbNew");
            this.tsbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
            // 
            // tsbOpen
            // 
            resources.ApplyResources(this.tsbOpen, "tsbOpen");
            this.tsbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Click += new System.EventHandler(this.tsbOpen_Click);
            // 
            // tsbSaveAs
            // 
            resources.ApplyResources(this.tsbSaveAs, "tsbSaveAs");
            this.tsbSaveAs.Enabled = false;
            this.tsbSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSaveAs.Name = "tsbSaveAs";
            this.tsbSaveAs.Click += new System.EventHandler(this.tsbSaveAs_Click);
            // 
            // tsbReloadFolder
            // 
            resources.ApplyResources(this.tsbReloadFolder, "tsbReloadFolder");
            this.tsbReloadFolder.Enabled = false;
            this.tsbReloadFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbReloadFolder.Name = "tsbReloadFolder";
            this.tsbReloadFolder.Click += new System.EventHandler(this.tsbRescan_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tsbBuildNavigator
            // 
            resources.ApplyResources(this.tsbBuildNavigator, "tsbBuildNavigator");
            this.tsbBuildNavigator.Enabled = false;
            this.tsbBuildNavigator.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbBuildNavigator.Name = "tsbBuildNavigator";
            this.tsbBuildNavigator.Click += new System.EventHandler(this.tsbBuildNavigator_Click);
            // 
            // tsbTest
            // 
            resources.ApplyResources(this.tsbTest, "tsbTest");
            this.tsbTest.Enabled = false;
            this.tsbTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTest.Name = "tsbTest";
            this.tsbTest.Click += new System.EventHandler(this.tsbTest_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // tsbAudioSource
            // 
            this.tsbAudioSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsbAudioSource.Size = new System.Drawing.Size(170, 23);
            this.tsbAudioSource.Name = "tsbAudioSource";
            // 
            // tsbRefreshAudioSources
            // 
            resources.ApplyResources(this.tsbRefreshAudioSources, "tsbRefreshAudioSources");
            this.tsbRefreshAudioSources.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRefreshAudioSources.Name = "tsbRefreshAudioSources";
            this.tsbRefreshAudioSources.Click += new System.EventHandler(this.tsbRefreshAudioSources_Click);
            // 
            // tsbRecordingProperties
            // 
            resources.ApplyResources(this.tsbRecordingProperties, "tsbRecordingProperties");
            this.tsbRecordingProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRecordingProperties.Name = "tsbRecordingProperties";
            this.tsbRecordingProperties.Click += new System.EventHandler(this.tsbRecordingProperties_Click);
            // 
            // tsbButtonNewAudio
            // 
            resources.ApplyResources(this.tsbButtonNewAudio, "tsbButtonNewAudio");
            this.tsbButtonNewAudio.Enabled = false;
            this.tsbButtonNewAudio.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbButtonNewAudio.Name = "tsbButtonNewAudio";
            this.tsbButtonNewAudio.Click += new System.EventHandler(this.tsbButtonNewAudio_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // tsbAddTag
            // 
            resources.ApplyResources(this.tsbAddTag, "tsbAddTag");
            this.tsbAddTag.Enabled = false;
            this.tsbAddTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddTag.Name = "tsbAddTag";
            // 
            // tsbSmallIconsView
            // 
            resources.ApplyResources(this.tsbSmallIconsView, "tsbSmallIconsView");
            this.tsbSmallIconsView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSmallIconsView.Name = "tsbSmallIconsView";
            // 
            // tsbDetailView
            // 
            resources.ApplyResources(this.tsbDetailView, "tsbDetailView");
            this.tsbDetailView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDetailView.Name = "tsbDetailView";
            // 
            // tsbTileView
            // 
            resources.ApplyResources(this.tsbTileView, "tsbTileView");
            this.tsbTileView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTileView.Name = "tsbTileView";
            // 
            // tsbListView
            // 
            resources.ApplyResources(this.tsbListView, "tsbListView");
            this.tsbListView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbListView.Name = "tsbListView";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // tstxtFindTag
            // 
            this.tstxtFindTag.Size = new System.Drawing.Size(120, 23);
            this.tstxtFindTag.Name = "tstxtFindTag";
            this.tstxtFindTag.Enter += new System.EventHandler(this.tstxtFindTag_Enter);
            this.tstxtFindTag.Leave += new System.EventHandler(this.tstxtFindTag_Leave);
            // 
            // tsbFindTag
            // 
            resources.ApplyResources(this.tsbFindTag, "tsbFindTag");
            this.tsbFindTag.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFindTag.Name = "tsbFindTag";
            // 
            // tsbFindReplace
            // 
            resources.ApplyResources(this.tsbFindReplace, "tsbFindReplace");
            this.tsbFindReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFindReplace.Name = "tsbFindReplace";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbOpen,
            this.tsbSaveAs,
            this.tsbReloadFolder,
            this.toolStripSeparator1,
            this.tsbBuildNavigator,
            this.tsbTest,
            this.toolStripSeparator2,
            this.toolStripLabel1,
            this.tsbAudioSource,
            this.tsbRefreshAudioSources,
            this.tsbRecordingProperties,
            this.tsbButtonNewAudio,
            this.toolStripSeparator6,
            this.tsbAddTag,
            this.tsbSmallIconsView,
            this.tsbDetailView,
            this.tsbTileView,
            this.tsbListView,
            this.toolStripSeparator13,
            this.tstxtFindTag,
            this.tsbFindTag,
            this.tsbFindReplace});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Size = new System.Drawing.Size(1180, 25);
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.toolStrip1_PreviewKeyDown);
            // 
            // statusInfo
            // 
            this.statusInfo.Spring = true;
            this.statusInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusInfo.Name = "statusInfo";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // pbWorkerProgress
            // 
            this.pbWorkerProgress.Size = new System.Drawing.Size(150, 16);
            this.pbWorkerProgress.Name = "pbWorkerProgress";
            // 
            // registrationStatus
            // 
            this.registrationStatus.Name = "registrationStatus";
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusInfo,
            this.toolStripSeparator7,
            this.pbWorkerProgress,
            this.registrationStatus});
            this.statusBar.Location = new System.Drawing.Point(0, 698);
            this.statusBar.Size = new System.Drawing.Size(1180, 22);
            this.statusBar.Name = "statusBar";
            // 
            // ascoltaToolStripMenuItem1
            // 
            resources.ApplyResources(this.ascoltaToolStripMenuItem1, "ascoltaToolStripMenuItem1");
            this.ascoltaToolStripMenuItem1.Name = "ascoltaToolStripMenuItem1";
            this.ascoltaToolStripMenuItem1.Click += new System.EventHandler(this.ascoltaToolStripMenuItem_Click);
            // 
            // tsmPlaySequence
            // 
            resources.ApplyResources(this.tsmPlaySequence, "tsmPlaySequence");
            this.tsmPlaySequence.Name = "tsmPlaySequence";
            this.tsmPlaySequence.Click += new System.EventHandler(this.tsmPlaySequence_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // recordNewToolStripMenuItem
            // 
            resources.ApplyResources(this.recordNewToolStripMenuItem, "recordNewToolStripMenuItem");
            this.recordNewToolStripMenuItem.Name = "recordNewToolStripMenuItem";
            this.recordNewToolStripMenuItem.Click += new System.EventHandler(this.recordNewToolStripMenuItem_Click);
            // 
            // menuItemDuplicateFile
            // 
            resources.ApplyResources(this.menuItemDuplicateFile, "menuItemDuplicateFile");
            this.menuItemDuplicateFile.Name = "menuItemDuplicateFile";
            this.menuItemDuplicateFile.Click += new System.EventHandler(this.menuItemDuplicateAsFast_Click);
            // 
            // tsmLinkNewTag
            // 
            resources.ApplyResources(this.tsmLinkNewTag, "tsmLinkNewTag");
            this.tsmLinkNewTag.Name = "tsmLinkNewTag";
            // 
            // menuItemOpenAudioWorkFolder
            // 
            resources.ApplyResources(this.menuItemOpenAudioWorkFolder, "menuItemOpenAudioWorkFolder");
            this.menuItemOpenAudioWorkFolder.Name = "menuItemOpenAudioWorkFolder";
            this.menuItemOpenAudioWorkFolder.Click += new System.EventHandler(this.menuItemOpenAudioWorkFolder_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // deleteFileToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteFileToolStripMenuItem, "deleteFileToolStripMenuItem");
            this.deleteFileToolStripMenuItem.Name = "deleteFileToolStripMenuItem";
            this.deleteFileToolStripMenuItem.Click += new System.EventHandler(this.deleteFileToolStripMenuItem_Click);
            // 
            // contextVoiceItem
            // 
            this.contextVoiceItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ascoltaToolStripMenuItem1,
            this.tsmPlaySequence,
            this.toolStripSeparator3,
            this.recordNewToolStripMenuItem,
            this.menuItemDuplicateFile,
            this.tsmLinkNewTag,
            this.menuItemOpenAudioWorkFolder,
            this.toolStripSeparator8,
            this.deleteFileToolStripMenuItem});
            this.contextVoiceItem.Name = "contextVoiceItem";
            // 
            // tsmTagListen
            // 
            resources.ApplyResources(this.tsmTagListen, "tsmTagListen");
            this.tsmTagListen.Name = "tsmTagListen";
            this.tsmTagListen.Click += new System.EventHandler(this.tsmTagListen_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // tsmRecordAudioForTag
            // 
            resources.ApplyResources(this.tsmRecordAudioForTag, "tsmRecordAudioForTag");
            this.tsmRecordAudioForTag.Name = "tsmRecordAudioForTag";
            this.tsmRecordAudioForTag.Click += new System.EventHandler(this.tsmRecordAudioForTag_Click);
            // 
            // tsmRecordAudioHighSpeed
            // 
            resources.ApplyResources(this.tsmRecordAudioHighSpeed, "tsmRecordAudioHighSpeed");
            this.tsmRecordAudioHighSpeed.Name = "tsmRecordAudioHighSpeed";
            this.tsmRecordAudioHighSpeed.Click += new System.EventHandler(this.tsmRecordAudioHighSpeed_Click);
            // 
            // txtTagEditExternalEditor
            // 
            resources.ApplyResources(this.txtTagEditExternalEditor, "txtTagEditExternalEditor");
            this.txtTagEditExternalEditor.Name = "txtTagEditExternalEditor";
            this.txtTagEditExternalEditor.Click += new System.EventHandler(this.txtTagEditExternalEditor_Click);
            // 
            // tsmEditUsingExtEditorHS
            // 
            resources.ApplyResources(this.tsmEditUsingExtEditorHS, "tsmEditUsingExtEditorHS");
            this.tsmEditUsingExtEditorHS.Name = "tsmEditUsingExtEditorHS";
            this.tsmEditUsingExtEditorHS.Click += new System.EventHandler(this.tsmEditUsingExtEditorHS_Click);
            // 
            // tmsUnlinkTag
            // 
            resources.ApplyResources(this.tmsUnlinkTag, "tmsUnlinkTag");
            this.tmsUnlinkTag.Name = "tmsUnlinkTag";
            this.tmsUnlinkTag.Click += new System.EventHandler(this.tmsUnlinkTag_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // tsmMarkAsGood
            // 
            resources.ApplyResources(this.tsmMarkAsGood, "tsmMarkAsGood");
            this.tsmMarkAsGood.Name = "tsmMarkAsGood";
            // 
            // tsmMarkAsOutdated
            // 
            resources.ApplyResources(this.tsmMarkAsOutdated, "tsmMarkAsOutdated");
            this.tsmMarkAsOutdated.Name = "tsmMarkAsOutdated";
            this.tsmMarkAsOutdated.Click += new System.EventHandler(this.tsmMarkAsOutdated_Click);
            // 
            // tsmRemoveMark
            // 
            resources.ApplyResources(this.tsmRemoveMark, "tsmRemoveMark");
            this.tsmRemoveMark.Name = "tsmRemoveMark";
            this.tsmRemoveMark.Click += new System.EventHandler(this.tsmRemoveMark_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            // 
            // tsmRenameTag
            // 
            resources.ApplyResources(this.tsmRenameTag, "tsmRenameTag");
            this.tsmRenameTag.Name = "tsmRenameTag";
            // 
            // tsmRemoveTag
            // 
            resources.ApplyResources(this.tsmRemoveTag, "tsmRemoveTag");
            this.tsmRemoveTag.Name = "tsmRemoveTag";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // tsmExplainTag
            // 
            resources.ApplyResources(this.tsmExplainTag, "tsmExplainTag");
            this.tsmExplainTag.Name = "tsmExplainTag";
            this.tsmExplainTag.Click += new System.EventHandler(this.tsmExplainTag_Click);
            // 
            // contextTags
            // 
            this.contextTags.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmTagListen,
            this.toolStripSeparator12,
            this.tsmRecordAudioForTag,
            this.tsmRecordAudioHighSpeed,
            this.txtTagEditExternalEditor,
            this.tsmEditUsingExtEditorHS,
            this.tmsUnlinkTag,
            this.toolStripSeparator16,
            this.tsmMarkAsGood,
            this.tsmMarkAsOutdated,
            this.tsmRemoveMark,
            this.toolStripSeparator17,
            this.tsmRenameTag,
            this.tsmRemoveTag,
            this.toolStripSeparator14,
            this.tsmExplainTag});
            this.contextTags.Name = "contextTags";
            // 
            // tsmOpenPlugin
            // 
            resources.ApplyResources(this.tsmOpenPlugin, "tsmOpenPlugin");
            this.tsmOpenPlugin.Name = "tsmOpenPlugin";
            this.tsmOpenPlugin.Click += new System.EventHandler(this.tsmOpenPlugin_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // tsmRemoveEffect
            // 
            resources.ApplyResources(this.tsmRemoveEffect, "tsmRemoveEffect");
            this.tsmRemoveEffect.Name = "tsmRemoveEffect";
            this.tsmRemoveEffect.Click += new System.EventHandler(this.tsmRemoveEffect_Click);
            // 
            // contextMenuEffectsChain
            // 
            this.contextMenuEffectsChain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOpenPlugin,
            this.toolStripSeparator5,
            this.tsmRemoveEffect});
            this.contextMenuEffectsChain.Name = "contextMenuEffectsChain";
            // 
            // colFilename
            // 
            resources.ApplyResources(this.colFilename, "colFilename");
            this.colFilename.Width = 200;
            // 
            // colAssigned
            // 
            resources.ApplyResources(this.colAssigned, "colAssigned");
            this.colAssigned.Width = 200;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            this.columnHeader1.Width = 120;
            // 
            // lvFiles
            // 
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFilename,
            this.colAssigned,
            this.columnHeader1});
            this.lvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.MultiSelect = false;
            this.lvFiles.SmallImageList = this.imageList;
            this.lvFiles.LargeImageList = this.imageList;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.DoubleClick += new System.EventHandler(this.lvFiles_DoubleClick);
            this.lvFiles.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvFiles_ItemDrag_1);
            this.lvFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvFiles_MouseClick);
            this.lvFiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvFiles_MouseDown);
            // 
            // colTag
            // 
            resources.ApplyResources(this.colTag, "colTag");
            this.colTag.Width = 220;
            // 
            // colRefCount
            // 
            resources.ApplyResources(this.colRefCount, "colRefCount");
            this.colRefCount.Width = 50;
            // 
            // colTagKey
            // 
            resources.ApplyResources(this.colTagKey, "colTagKey");
            this.colTagKey.Width = 120;
            // 
            // colNumber
            // 
            // 
            // columnHeader4
            // 
            // 
            // columnHeader5
            // 
            // 
            // columnHeader6
            // 
            // 
            // lvTags
            // 
            this.lvTags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTag,
            this.colRefCount,
            this.colTagKey});
            this.lvTags.AllowDrop = true;
            this.lvTags.ContextMenuStrip = this.contextTags;
            this.lvTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTags.FullRowSelect = true;
            this.lvTags.HideSelection = false;
            this.lvTags.MultiSelect = false;
            this.lvTags.SmallImageList = this.imageList;
            this.lvTags.LargeImageList = this.imageList;
            this.lvTags.View = System.Windows.Forms.View.Details;
            this.lvTags.UseCompatibleStateImageBehavior = false;
            this.lvTags.Name = "lvTags";
            this.lvTags.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvTags_DragDrop);
            this.lvTags.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvTags_DragEnter);
            this.lvTags.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvTags_ItemDrag);
            this.lvTags.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTags_MouseDown);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvFiles);
            this.splitContainer1.Panel2.Controls.Add(this.lvTags);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Size = new System.Drawing.Size(1172, 640);
            this.splitContainer1.SplitterDistance = 600;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Name = "tabPage1";
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            this.columnHeader3.Width = 200;
            // 
            // lvEffects
            // 
            this.lvEffects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lvEffects.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3});
            this.lvEffects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEffects.HideSelection = false;
            this.lvEffects.MultiSelect = false;
            this.lvEffects.LargeImageList = this.imageListEffects;
            this.lvEffects.SmallImageList = this.imageListEffects;
            this.lvEffects.View = System.Windows.Forms.View.List;
            this.lvEffects.UseCompatibleStateImageBehavior = false;
            this.lvEffects.Name = "lvEffects";
            this.lvEffects.DoubleClick += new System.EventHandler(this.lvEffects_DoubleClick);
            this.lvEffects.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvEffects_ItemDrag);
            // 
            // lvEffectsChain
            // 
            this.lvEffectsChain.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.lvEffectsChain.AllowDrop = true;
            this.lvEffectsChain.CheckBoxes = true;
            this.lvEffectsChain.ContextMenuStrip = this.contextMenuEffectsChain;
            this.lvEffectsChain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEffectsChain.HideSelection = false;
            this.lvEffectsChain.MultiSelect = false;
            this.lvEffectsChain.LargeImageList = this.imageListEffects;
            this.lvEffectsChain.SmallImageList = this.imageListEffects;
            this.lvEffectsChain.View = System.Windows.Forms.View.List;
            this.lvEffectsChain.UseCompatibleStateImageBehavior = false;
            this.lvEffectsChain.Name = "lvEffectsChain";
            this.lvEffectsChain.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvEffectsChain_DragDrop);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lvEffects);
            this.splitContainer2.Panel2.Controls.Add(this.lvEffectsChain);
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Size = new System.Drawing.Size(1172, 640);
            this.splitContainer2.SplitterDistance = 300;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.splitContainer2);
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Name = "tabPage2";
            // 
            // dgcNotation
            // 
            this.dgcNotation.DataPropertyName = "Key";
            this.dgcNotation.Width = 250;
            this.dgcNotation.Name = "dgcNotation";
            resources.ApplyResources(this.dgcNotation, "dgcNotation");
            // 
            // dgcTag
            // 
            this.dgcTag.DataPropertyName = "Value";
            this.dgcTag.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgcTag.Name = "dgcTag";
            resources.ApplyResources(this.dgcTag, "dgcTag");
            // 
            // dgvNotation
            // 
            this.dgvNotation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgcNotation,
            this.dgcTag});
            this.dgvNotation.AutoGenerateColumns = false;
            this.dgvNotation.AllowUserToAddRows = false;
            this.dgvNotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNotation.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvNotation.RowHeadersVisible = false;
            this.dgvNotation.Name = "dgvNotation";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvNotation);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Location = new System.Drawing.Point(6, 9);
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            // 
            // txtFindSymbol
            // 
            this.txtFindSymbol.Location = new System.Drawing.Point(90, 6);
            this.txtFindSymbol.Size = new System.Drawing.Size(200, 20);
            this.txtFindSymbol.Name = "txtFindSymbol";
            this.txtFindSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFindSymbol_KeyDown);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label5);
            this.panel4.Controls.Add(this.txtFindSymbol);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Size = new System.Drawing.Size(300, 32);
            this.panel4.Name = "panel4";
            // 
            // pbSymbolIcon
            // 
            this.pbSymbolIcon.Location = new System.Drawing.Point(10, 20);
            this.pbSymbolIcon.Size = new System.Drawing.Size(32, 32);
            this.pbSymbolIcon.TabStop = false;
            this.pbSymbolIcon.Name = "pbSymbolIcon";
            // 
            // lblSymbolName
            // 
            this.lblSymbolName.Location = new System.Drawing.Point(50, 20);
            this.lblSymbolName.AutoSize = true;
            this.lblSymbolName.Name = "lblSymbolName";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Location = new System.Drawing.Point(10, 60);
            this.label13.AutoSize = true;
            this.label13.Name = "label13";
            // 
            // txtSymbolDescription
            // 
            this.txtSymbolDescription.Location = new System.Drawing.Point(10, 80);
            this.txtSymbolDescription.Size = new System.Drawing.Size(260, 200);
            this.txtSymbolDescription.Multiline = true;
            this.txtSymbolDescription.ReadOnly = true;
            this.txtSymbolDescription.Name = "txtSymbolDescription";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.pbSymbolIcon);
            this.groupBox4.Controls.Add(this.lblSymbolName);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.txtSymbolDescription);
            this.groupBox4.Location = new System.Drawing.Point(5, 5);
            this.groupBox4.Size = new System.Drawing.Size(280, 300);
            this.groupBox4.Name = "groupBox4";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Size = new System.Drawing.Size(290, 300);
            this.panel3.Name = "panel3";
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Size = new System.Drawing.Size(300, 4);
            this.panel5.Name = "panel5";
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.panel5);
            this.tabPage3.Controls.Add(this.panel3);
            this.tabPage3.Controls.Add(this.panel4);
            this.tabPage3.UseVisualStyleBackColor = true;
            this.tabPage3.Name = "tabPage3";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Location = new System.Drawing.Point(10, 25);
            this.label15.AutoSize = true;
            this.label15.Name = "label15";
            // 
            // txtNavigatorName
            // 
            this.txtNavigatorName.Location = new System.Drawing.Point(110, 22);
            this.txtNavigatorName.Size = new System.Drawing.Size(300, 20);
            this.txtNavigatorName.Name = "txtNavigatorName";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Location = new System.Drawing.Point(10, 52);
            this.label18.AutoSize = true;
            this.label18.Name = "label18";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.Items.AddRange(new object[] {
            resources.GetString("cmbLanguage.Items"),
            resources.GetString("cmbLanguage.Items1"),
            resources.GetString("cmbLanguage.Items2"),
            resources.GetString("cmbLanguage.Items3"),
            resources.GetString("cmbLanguage.Items4")});
            this.cmbLanguage.Location = new System.Drawing.Point(110, 49);
            this.cmbLanguage.Size = new System.Drawing.Size(150, 21);
            this.cmbLanguage.Name = "cmbLanguage";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Location = new System.Drawing.Point(10, 79);
            this.label12.AutoSize = true;
            this.label12.Name = "label12";
            // 
            // txtDialect
            // 
            this.txtDialect.Location = new System.Drawing.Point(110, 76);
            this.txtDialect.Size = new System.Drawing.Size(150, 20);
            this.txtDialect.Name = "txtDialect";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Location = new System.Drawing.Point(10, 106);
            this.label17.AutoSize = true;
            this.label17.Name = "label17";
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(110, 103);
            this.txtNotes.Size = new System.Drawing.Size(300, 80);
            this.txtNotes.Multiline = true;
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Name = "txtNotes";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.txtNavigatorName);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.cmbLanguage);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.txtDialect);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.txtNotes);
            this.groupBox3.Location = new System.Drawing.Point(10, 10);
            this.groupBox3.Size = new System.Drawing.Size(430, 200);
            this.groupBox3.Name = "groupBox3";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Location = new System.Drawing.Point(10, 25);
            this.label9.AutoSize = true;
            this.label9.Name = "label9";
            // 
            // txtAuthor
            // 
            this.txtAuthor.Location = new System.Drawing.Point(110, 22);
            this.txtAuthor.Size = new System.Drawing.Size(300, 20);
            this.txtAuthor.Name = "txtAuthor";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Location = new System.Drawing.Point(10, 52);
            this.label6.AutoSize = true;
            this.label6.Name = "label6";
            // 
            // cmbAuthorNation
            // 
            this.cmbAuthorNation.Items.AddRange(new object[] {
            resources.GetString("cmbAuthorNation.Items"),
            resources.GetString("cmbAuthorNation.Items1"),
            resources.GetString("cmbAuthorNation.Items2"),
            resources.GetString("cmbAuthorNation.Items3"),
            resources.GetString("cmbAuthorNation.Items4"),
            resources.GetString("cmbAuthorNation.Items5")});
            this.cmbAuthorNation.Location = new System.Drawing.Point(110, 49);
            this.cmbAuthorNation.Size = new System.Drawing.Size(150, 21);
            this.cmbAuthorNation.Name = "cmbAuthorNation";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Location = new System.Drawing.Point(10, 79);
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            // 
            // txtAuthorEmail
            // 
            this.txtAuthorEmail.Location = new System.Drawing.Point(110, 76);
            this.txtAuthorEmail.Size = new System.Drawing.Size(300, 20);
            this.txtAuthorEmail.Name = "txtAuthorEmail";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Location = new System.Drawing.Point(10, 106);
            this.label11.AutoSize = true;
            this.label11.Name = "label11";
            // 
            // txtAuthorWebsite
            // 
            this.txtAuthorWebsite.Location = new System.Drawing.Point(110, 103);
            this.txtAuthorWebsite.Size = new System.Drawing.Size(300, 20);
            this.txtAuthorWebsite.Name = "txtAuthorWebsite";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Location = new System.Drawing.Point(10, 133);
            this.label7.AutoSize = true;
            this.label7.Name = "label7";
            // 
            // txtVersionMajor
            // 
            this.txtVersionMajor.Location = new System.Drawing.Point(110, 130);
            this.txtVersionMajor.Size = new System.Drawing.Size(40, 20);
            this.txtVersionMajor.Name = "txtVersionMajor";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Location = new System.Drawing.Point(152, 133);
            this.label8.AutoSize = true;
            this.label8.Name = "label8";
            // 
            // txtVersionMinor
            // 
            this.txtVersionMinor.Location = new System.Drawing.Point(160, 130);
            this.txtVersionMinor.Size = new System.Drawing.Size(40, 20);
            this.txtVersionMinor.Name = "txtVersionMinor";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Location = new System.Drawing.Point(210, 133);
            this.label10.AutoSize = true;
            this.label10.Name = "label10";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.txtAuthor);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmbAuthorNation);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtAuthorEmail);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.txtAuthorWebsite);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.txtVersionMajor);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtVersionMinor);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Location = new System.Drawing.Point(10, 220);
            this.groupBox2.Size = new System.Drawing.Size(430, 165);
            this.groupBox2.Name = "groupBox2";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Location = new System.Drawing.Point(10, 25);
            this.label20.AutoSize = true;
            this.label20.Name = "label20";
            // 
            // nudAudioEngineCompensation
            // 
            this.nudAudioEngineCompensation.Location = new System.Drawing.Point(150, 22);
            this.nudAudioEngineCompensation.Size = new System.Drawing.Size(70, 20);
            this.nudAudioEngineCompensation.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this.nudAudioEngineCompensation.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudAudioEngineCompensation.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudAudioEngineCompensation.Name = "nudAudioEngineCompensation";
            this.nudAudioEngineCompensation.ValueChanged += new System.EventHandler(this.nudAudioEngineCompensation_ValueChanged);
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Controls.Add(this.label20);
            this.groupBox7.Controls.Add(this.nudAudioEngineCompensation);
            this.groupBox7.Location = new System.Drawing.Point(10, 395);
            this.groupBox7.Size = new System.Drawing.Size(430, 60);
            this.groupBox7.Name = "groupBox7";
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.groupBox3);
            this.tabPage4.Controls.Add(this.groupBox2);
            this.tabPage4.Controls.Add(this.groupBox7);
            this.tabPage4.UseVisualStyleBackColor = true;
            this.tabPage4.Name = "tabPage4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Location = new System.Drawing.Point(10, 29);
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            // 
            // btnDirectionsPreceed
            // 
            resources.ApplyResources(this.btnDirectionsPreceed, "btnDirectionsPreceed");
            this.btnDirectionsPreceed.Location = new System.Drawing.Point(110, 25);
            this.btnDirectionsPreceed.Size = new System.Drawing.Size(75, 23);
            this.btnDirectionsPreceed.UseVisualStyleBackColor = true;
            this.btnDirectionsPreceed.Name = "btnDirectionsPreceed";
            this.btnDirectionsPreceed.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // btnDirectionsFollow
            // 
            resources.ApplyResources(this.btnDirectionsFollow, "btnDirectionsFollow");
            this.btnDirectionsFollow.Location = new System.Drawing.Point(190, 25);
            this.btnDirectionsFollow.Size = new System.Drawing.Size(75, 23);
            this.btnDirectionsFollow.UseVisualStyleBackColor = true;
            this.btnDirectionsFollow.Name = "btnDirectionsFollow";
            this.btnDirectionsFollow.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Location = new System.Drawing.Point(10, 59);
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            // 
            // btnAttributesPreceed
            // 
            resources.ApplyResources(this.btnAttributesPreceed, "btnAttributesPreceed");
            this.btnAttributesPreceed.Location = new System.Drawing.Point(110, 55);
            this.btnAttributesPreceed.Size = new System.Drawing.Size(75, 23);
            this.btnAttributesPreceed.UseVisualStyleBackColor = true;
            this.btnAttributesPreceed.Name = "btnAttributesPreceed";
            this.btnAttributesPreceed.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // btnAttributesFollow
            // 
            resources.ApplyResources(this.btnAttributesFollow, "btnAttributesFollow");
            this.btnAttributesFollow.Location = new System.Drawing.Point(190, 55);
            this.btnAttributesFollow.Size = new System.Drawing.Size(75, 23);
            this.btnAttributesFollow.UseVisualStyleBackColor = true;
            this.btnAttributesFollow.Name = "btnAttributesFollow";
            this.btnAttributesFollow.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Location = new System.Drawing.Point(10, 89);
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            // 
            // btnWarningsPreceed
            // 
            resources.ApplyResources(this.btnWarningsPreceed, "btnWarningsPreceed");
            this.btnWarningsPreceed.Location = new System.Drawing.Point(110, 85);
            this.btnWarningsPreceed.Size = new System.Drawing.Size(75, 23);
            this.btnWarningsPreceed.UseVisualStyleBackColor = true;
            this.btnWarningsPreceed.Name = "btnWarningsPreceed";
            this.btnWarningsPreceed.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // btnWarningsFollow
            // 
            resources.ApplyResources(this.btnWarningsFollow, "btnWarningsFollow");
            this.btnWarningsFollow.Location = new System.Drawing.Point(190, 85);
            this.btnWarningsFollow.Size = new System.Drawing.Size(75, 23);
            this.btnWarningsFollow.UseVisualStyleBackColor = true;
            this.btnWarningsFollow.Name = "btnWarningsFollow";
            this.btnWarningsFollow.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Location = new System.Drawing.Point(10, 119);
            this.label21.AutoSize = true;
            this.label21.Name = "label21";
            // 
            // btnDifficultiesPreceed
            // 
            resources.ApplyResources(this.btnDifficultiesPreceed, "btnDifficultiesPreceed");
            this.btnDifficultiesPreceed.Location = new System.Drawing.Point(110, 115);
            this.btnDifficultiesPreceed.Size = new System.Drawing.Size(75, 23);
            this.btnDifficultiesPreceed.UseVisualStyleBackColor = true;
            this.btnDifficultiesPreceed.Name = "btnDifficultiesPreceed";
            this.btnDifficultiesPreceed.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // btnDifficultiesFollow
            // 
            resources.ApplyResources(this.btnDifficultiesFollow, "btnDifficultiesFollow");
            this.btnDifficultiesFollow.Location = new System.Drawing.Point(190, 115);
            this.btnDifficultiesFollow.Size = new System.Drawing.Size(75, 23);
            this.btnDifficultiesFollow.UseVisualStyleBackColor = true;
            this.btnDifficultiesFollow.Name = "btnDifficultiesFollow";
            this.btnDifficultiesFollow.Click += new System.EventHandler(this.btnSyntax_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnDirectionsPreceed);
            this.groupBox1.Controls.Add(this.btnDirectionsFollow);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnAttributesPreceed);
            this.groupBox1.Controls.Add(this.btnAttributesFollow);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnWarningsPreceed);
            this.groupBox1.Controls.Add(this.btnWarningsFollow);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.btnDifficultiesPreceed);
            this.groupBox1.Controls.Add(this.btnDifficultiesFollow);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Size = new System.Drawing.Size(290, 150);
            this.groupBox1.Name = "groupBox1";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Location = new System.Drawing.Point(10, 25);
            this.label14.AutoSize = true;
            this.label14.Name = "label14";
            // 
            // cmbCornersClassification
            // 
            this.cmbCornersClassification.Items.AddRange(new object[] {
            resources.GetString("cmbCornersClassification.Items"),
            resources.GetString("cmbCornersClassification.Items1"),
            resources.GetString("cmbCornersClassification.Items2"),
            resources.GetString("cmbCornersClassification.Items3")});
            this.cmbCornersClassification.Location = new System.Drawing.Point(150, 22);
            this.cmbCornersClassification.Size = new System.Drawing.Size(130, 21);
            this.cmbCornersClassification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCornersClassification.Name = "cmbCornersClassification";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Location = new System.Drawing.Point(10, 52);
            this.label19.AutoSize = true;
            this.label19.Name = "label19";
            // 
            // nudHardestValue
            // 
            this.nudHardestValue.Location = new System.Drawing.Point(150, 49);
            this.nudHardestValue.Size = new System.Drawing.Size(70, 20);
            this.nudHardestValue.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudHardestValue.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudHardestValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudHardestValue.Name = "nudHardestValue";
            this.nudHardestValue.ValueChanged += new System.EventHandler(this.nudHardestValue_ValueChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Location = new System.Drawing.Point(10, 79);
            this.label16.AutoSize = true;
            this.label16.Name = "label16";
            // 
            // nudEasiestValue
            // 
            this.nudEasiestValue.Location = new System.Drawing.Point(150, 76);
            this.nudEasiestValue.Size = new System.Drawing.Size(70, 20);
            this.nudEasiestValue.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudEasiestValue.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudEasiestValue.Value = new decimal(new int[] { 6, 0, 0, 0 });
            this.nudEasiestValue.Name = "nudEasiestValue";
            this.nudEasiestValue.ValueChanged += new System.EventHandler(this.nudEasiestValue_ValueChanged);
            // 
            // chkUseHairpins
            // 
            resources.ApplyResources(this.chkUseHairpins, "chkUseHairpins");
            this.chkUseHairpins.Location = new System.Drawing.Point(10, 106);
            this.chkUseHairpins.AutoSize = true;
            this.chkUseHairpins.UseVisualStyleBackColor = true;
            this.chkUseHairpins.Name = "chkUseHairpins";
            // 
            // chkUseSquares
            // 
            resources.ApplyResources(this.chkUseSquares, "chkUseSquares");
            this.chkUseSquares.Location = new System.Drawing.Point(10, 129);
            this.chkUseSquares.AutoSize = true;
            this.chkUseSquares.UseVisualStyleBackColor = true;
            this.chkUseSquares.Name = "chkUseSquares";
            // 
            // chkUseSlights
            // 
            resources.ApplyResources(this.chkUseSlights, "chkUseSlights");
            this.chkUseSlights.Location = new System.Drawing.Point(10, 152);
            this.chkUseSlights.AutoSize = true;
            this.chkUseSlights.UseVisualStyleBackColor = true;
            this.chkUseSlights.Name = "chkUseSlights";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Controls.Add(this.cmbCornersClassification);
            this.groupBox6.Controls.Add(this.label19);
            this.groupBox6.Controls.Add(this.nudHardestValue);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.nudEasiestValue);
            this.groupBox6.Controls.Add(this.chkUseHairpins);
            this.groupBox6.Controls.Add(this.chkUseSquares);
            this.groupBox6.Controls.Add(this.chkUseSlights);
            this.groupBox6.Location = new System.Drawing.Point(10, 170);
            this.groupBox6.Size = new System.Drawing.Size(290, 180);
            this.groupBox6.Name = "groupBox6";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Location = new System.Drawing.Point(10, 25);
            this.label22.AutoSize = true;
            this.label22.Name = "label22";
            // 
            // cmbDistancesRounding
            // 
            this.cmbDistancesRounding.Items.AddRange(new object[] {
            resources.GetString("cmbDistancesRounding.Items"),
            resources.GetString("cmbDistancesRounding.Items1"),
            resources.GetString("cmbDistancesRounding.Items2")});
            this.cmbDistancesRounding.Location = new System.Drawing.Point(170, 22);
            this.cmbDistancesRounding.Size = new System.Drawing.Size(130, 21);
            this.cmbDistancesRounding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDistancesRounding.Name = "cmbDistancesRounding";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Location = new System.Drawing.Point(10, 52);
            this.label25.AutoSize = true;
            this.label25.Name = "label25";
            // 
            // cmbImmediately
            // 
            this.cmbImmediately.Items.AddRange(new object[] {
            resources.GetString("cmbImmediately.Items"),
            resources.GetString("cmbImmediately.Items1"),
            resources.GetString("cmbImmediately.Items2")});
            this.cmbImmediately.Location = new System.Drawing.Point(170, 49);
            this.cmbImmediately.Size = new System.Drawing.Size(130, 21);
            this.cmbImmediately.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImmediately.Name = "cmbImmediately";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Location = new System.Drawing.Point(10, 79);
            this.label23.AutoSize = true;
            this.label23.Name = "label23";
            // 
            // cmbOpensTightens
            // 
            this.cmbOpensTightens.Items.AddRange(new object[] {
            resources.GetString("cmbOpensTightens.Items"),
            resources.GetString("cmbOpensTightens.Items1"),
            resources.GetString("cmbOpensTightens.Items2")});
            this.cmbOpensTightens.Location = new System.Drawing.Point(170, 76);
            this.cmbOpensTightens.Size = new System.Drawing.Size(130, 21);
            this.cmbOpensTightens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOpensTightens.Name = "cmbOpensTightens";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Location = new System.Drawing.Point(10, 106);
            this.label31.AutoSize = true;
            this.label31.Name = "label31";
            // 
            // cmbLinksStyle
            // 
            this.cmbLinksStyle.Items.AddRange(new object[] {
            resources.GetString("cmbLinksStyle.Items"),
            resources.GetString("cmbLinksStyle.Items1"),
            resources.GetString("cmbLinksStyle.Items2")});
            this.cmbLinksStyle.Location = new System.Drawing.Point(170, 103);
            this.cmbLinksStyle.Size = new System.Drawing.Size(130, 21);
            this.cmbLinksStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLinksStyle.Name = "cmbLinksStyle";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Location = new System.Drawing.Point(10, 133);
            this.label26.AutoSize = true;
            this.label26.Name = "label26";
            // 
            // nudMaxImplementedDistance
            // 
            this.nudMaxImplementedDistance.Location = new System.Drawing.Point(170, 130);
            this.nudMaxImplementedDistance.Size = new System.Drawing.Size(70, 20);
            this.nudMaxImplementedDistance.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMaxImplementedDistance.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.nudMaxImplementedDistance.Value = new decimal(new int[] { 250, 0, 0, 0 });
            this.nudMaxImplementedDistance.Name = "nudMaxImplementedDistance";
            this.nudMaxImplementedDistance.ValueChanged += new System.EventHandler(this.nudMaxImplementedDistance_ValueChanged);
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Location = new System.Drawing.Point(10, 160);
            this.label27.AutoSize = true;
            this.label27.Name = "label27";
            // 
            // nudZeroDistance
            // 
            this.nudZeroDistance.Location = new System.Drawing.Point(170, 157);
            this.nudZeroDistance.Size = new System.Drawing.Size(70, 20);
            this.nudZeroDistance.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudZeroDistance.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudZeroDistance.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudZeroDistance.Name = "nudZeroDistance";
            this.nudZeroDistance.ValueChanged += new System.EventHandler(this.nudZeroDistance_ValueChanged);
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Location = new System.Drawing.Point(10, 187);
            this.label28.AutoSize = true;
            this.label28.Name = "label28";
            // 
            // nudShortDistance
            // 
            this.nudShortDistance.Location = new System.Drawing.Point(170, 184);
            this.nudShortDistance.Size = new System.Drawing.Size(70, 20);
            this.nudShortDistance.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudShortDistance.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudShortDistance.Value = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudShortDistance.Name = "nudShortDistance";
            this.nudShortDistance.ValueChanged += new System.EventHandler(this.nudShortDistance_ValueChanged);
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Location = new System.Drawing.Point(10, 214);
            this.label29.AutoSize = true;
            this.label29.Name = "label29";
            // 
            // nudMediumDistance
            // 
            this.nudMediumDistance.Location = new System.Drawing.Point(170, 211);
            this.nudMediumDistance.Size = new System.Drawing.Size(70, 20);
            this.nudMediumDistance.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMediumDistance.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudMediumDistance.Value = new decimal(new int[] { 40, 0, 0, 0 });
            this.nudMediumDistance.Name = "nudMediumDistance";
            this.nudMediumDistance.ValueChanged += new System.EventHandler(this.nudMediumDistance_ValueChanged);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Location = new System.Drawing.Point(10, 241);
            this.label30.AutoSize = true;
            this.label30.Name = "label30";
            // 
            // nudLongDistance
            // 
            this.nudLongDistance.Location = new System.Drawing.Point(170, 238);
            this.nudLongDistance.Size = new System.Drawing.Size(70, 20);
            this.nudLongDistance.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudLongDistance.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudLongDistance.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.nudLongDistance.Name = "nudLongDistance";
            this.nudLongDistance.ValueChanged += new System.EventHandler(this.nudLongDistance_ValueChanged);
            // 
            // groupBox8
            // 
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Controls.Add(this.label22);
            this.groupBox8.Controls.Add(this.cmbDistancesRounding);
            this.groupBox8.Controls.Add(this.label25);
            this.groupBox8.Controls.Add(this.cmbImmediately);
            this.groupBox8.Controls.Add(this.label23);
            this.groupBox8.Controls.Add(this.cmbOpensTightens);
            this.groupBox8.Controls.Add(this.label31);
            this.groupBox8.Controls.Add(this.cmbLinksStyle);
            this.groupBox8.Controls.Add(this.label26);
            this.groupBox8.Controls.Add(this.nudMaxImplementedDistance);
            this.groupBox8.Controls.Add(this.label27);
            this.groupBox8.Controls.Add(this.nudZeroDistance);
            this.groupBox8.Controls.Add(this.label28);
            this.groupBox8.Controls.Add(this.nudShortDistance);
            this.groupBox8.Controls.Add(this.label29);
            this.groupBox8.Controls.Add(this.nudMediumDistance);
            this.groupBox8.Controls.Add(this.label30);
            this.groupBox8.Controls.Add(this.nudLongDistance);
            this.groupBox8.Location = new System.Drawing.Point(320, 10);
            this.groupBox8.Size = new System.Drawing.Size(320, 275);
            this.groupBox8.Name = "groupBox8";
            // 
            // chkRandomize
            // 
            resources.ApplyResources(this.chkRandomize, "chkRandomize");
            this.chkRandomize.Location = new System.Drawing.Point(10, 25);
            this.chkRandomize.AutoSize = true;
            this.chkRandomize.UseVisualStyleBackColor = true;
            this.chkRandomize.Name = "chkRandomize";
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.chkRandomize);
            this.groupBox5.Location = new System.Drawing.Point(320, 295);
            this.groupBox5.Size = new System.Drawing.Size(320, 55);
            this.groupBox5.Name = "groupBox5";
            // 
            // tabPage5
            // 
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Controls.Add(this.groupBox1);
            this.tabPage5.Controls.Add(this.groupBox6);
            this.tabPage5.Controls.Add(this.groupBox8);
            this.tabPage5.Controls.Add(this.groupBox5);
            this.tabPage5.UseVisualStyleBackColor = true;
            this.tabPage5.Name = "tabPage5";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 49);
            this.tabControl1.Size = new System.Drawing.Size(1180, 649);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // NavigatorBuilder
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1180, 720);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "NavigatorBuilder";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NavigatorBuilder_FormClosing);
            this.Load += new System.EventHandler(this.NavigatorBuilder_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.NavigatorBuilder_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.NavigatorBuilder_DragEnter_1);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NavigatorBuilder_KeyUp);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.NavigatorBuilder_PreviewKeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLongDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMediumDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShortDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZeroDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxImplementedDistance)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEasiestValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHardestValue)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAudioEngineCompensation)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSymbolIcon)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotation)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuEffectsChain.ResumeLayout(false);
            this.contextTags.ResumeLayout(false);
            this.contextVoiceItem.ResumeLayout(false);
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
