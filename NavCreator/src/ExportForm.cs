/*
 * Runs the dialog that exports a project as a codriver package, doing the work on a background
 * worker so the form stays responsive. The OK handler first saves the export path and navigator
 * name into the project, because the worker reads both back from there rather than from the
 * controls. The worker joins every mapped work clip into one mono 44.1 kHz 16-bit stream and
 * records each clip's offset and length per tag. It then writes the notation, project info and
 * matched scoring system into INI files, renames the temporary files, and zips the folder into a
 * .cdrv archive.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using Newtonsoft;
using Newtonsoft.Json;

using NAudio;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

using MIVENOR;
using MIVENOR.Configuration;

namespace NavCreator
{
	public class ExportForm : Form
	{
		/// <summary>
		/// Tag list loaded once at construction; ExportNotation adds missing tip entries to its
		/// Notation dictionary in place, and ExportSystems reads its System values.
		/// </summary>
		private Configuration _tagList;
		private IniFile _config;
		private IniFile _project;
		/// <summary>
		/// Scoring-system definitions, one section per system with Scale, Easiest, Hardest, Use*
		/// flags and the Difficulty and Angle formulas.
		/// </summary>
		private IniFile _systems;
		private IContainer components;
		private Label label2;
		private Button btnOK;
		private CheckBox chkExportProcessed;
		private ProgressBar progressBar;
		private TextBox txtPath;
		private BackgroundWorker exportWorker;
		private Button btnChoosePath;
		private FolderBrowserDialog folderBrowserDialog;
		private TextBox txtNavigatorName;
		private Label label1;
		private CheckBox chkNoAudioExport;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportForm));
			this.label2 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.chkExportProcessed = new System.Windows.Forms.CheckBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.exportWorker = new System.ComponentModel.BackgroundWorker();
			this.btnChoosePath = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.txtNavigatorName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkNoAudioExport = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// chkExportProcessed
			// 
			resources.ApplyResources(this.chkExportProcessed, "chkExportProcessed");
			this.chkExportProcessed.Name = "chkExportProcessed";
			this.chkExportProcessed.UseVisualStyleBackColor = true;
			this.chkExportProcessed.CheckedChanged += new System.EventHandler(this.chkProcessAudio_CheckedChanged);
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// txtPath
			// 
			resources.ApplyResources(this.txtPath, "txtPath");
			this.txtPath.Name = "txtPath";
			this.txtPath.ReadOnly = true;
			// 
			// exportWorker
			// 
			this.exportWorker.WorkerReportsProgress = true;
			this.exportWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.exportWorker_DoWork);
			this.exportWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.exportWorker_ProgressChanged);
			this.exportWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.exportWorker_RunWorkerCompleted);
			// 
			// btnChoosePath
			// 
			resources.ApplyResources(this.btnChoosePath, "btnChoosePath");
			this.btnChoosePath.Name = "btnChoosePath";
			this.btnChoosePath.UseVisualStyleBackColor = true;
			this.btnChoosePath.Click += new System.EventHandler(this.btnChoosePath_Click);
			// 
			// folderBrowserDialog
			// 
			resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
			// 
			// txtNavigatorName
			// 
			resources.ApplyResources(this.txtNavigatorName, "txtNavigatorName");
			this.txtNavigatorName.Name = "txtNavigatorName";
			this.txtNavigatorName.TextChanged += new System.EventHandler(this.txtNavigatorName_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// chkNoAudioExport
			// 
			resources.ApplyResources(this.chkNoAudioExport, "chkNoAudioExport");
			this.chkNoAudioExport.Name = "chkNoAudioExport";
			this.chkNoAudioExport.UseVisualStyleBackColor = true;
			this.chkNoAudioExport.CheckedChanged += new System.EventHandler(this.chkNoAudioExport_CheckedChanged);
			// 
			// ExportForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkNoAudioExport);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtNavigatorName);
			this.Controls.Add(this.btnChoosePath);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.chkExportProcessed);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportForm";
			this.Load += new System.EventHandler(this.ExportForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ExportForm(IniFile config, IniFile systems, IniFile project, string tagListPath)
		{
			InitializeComponent();

			_config = config;
			_systems = systems;
			_tagList = new Configuration(tagListPath, false);
			_project = project;
		}

		private void btnChoosePath_Click(object sender, EventArgs e)
		{
			folderBrowserDialog.Description = Strings.SelectExportFolder;

			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
				return;

			txtPath.Text = folderBrowserDialog.SelectedPath;
			// The chosen folder is stored in the application config, while ExportForm_Load and the
			// worker read ExportPath from the project.
			_config.Write("ExportPath", txtPath.Text, "Project");
		}

		private void ExportForm_Load(object sender, EventArgs e)
		{
			try
			{
				string projectName = _project.Read("Name", "Project");

				txtPath.Text = _project.Read("ExportPath", "Project");
				txtNavigatorName.Text = projectName;
				// Setting txtNavigatorName.Text above also fires txtNavigatorName_TextChanged,
				// which applies the same non-empty rule.
				btnOK.Enabled = (projectName.Length > 0);
				// A stored value other than True or False, ignoring case, makes Convert.ToBoolean
				// throw a FormatException; the catch shows it, and the fields set earlier keep
				// their values.
				chkExportProcessed.Checked = Convert.ToBoolean(_project.Read("ExportProcessed", "Project"));
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// RunWorkerAsync throws if the worker is already running, so a second click during
				// an export does nothing.
				if (exportWorker.IsBusy)
					return;

				string path = txtPath.Text;

				_project.Write("ExportPath", path, "Project");
				_project.Write("Name", txtNavigatorName.Text, "Project");

				// This checks the wav that DoWork writes, in the subfolder named after the typed
				// name with its spaces made "-".
				var wavOutFile = $"{path}\\{txtNavigatorName.Text.Replace(@" ", "-")}\\codriver.wav";
				// The overwrite prompt is skipped when audio export is off, because then no wav is
				// written.
				if (!chkNoAudioExport.Checked && File.Exists(wavOutFile))
				{
					if (DialogResult.Yes == MessageBox.Show(this, string.Format(Strings.FileExists, wavOutFile),
					                                        Strings.Warning, MessageBoxButtons.YesNo,
					                                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
						File.Delete(wavOutFile);
					else
						return;
				}
				// The worker reads the export path and the name back from the project, so they are
				// saved to the project before the worker starts.
				exportWorker.RunWorkerAsync();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void exportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			progressBar.Value = 0;
			// Exceptions thrown inside DoWork arrive in e.Error; a failed wav save does not throw
			// but leaves an Exception in e.Result, so both are checked.
			var exception = e.Error ?? e.Result as Exception;
			if (exception == null)
				MessageBox.Show(this, Strings.NavigatorExported);
			else
				MessageBox.Show(this, Strings.Error + "\n" + exception.Message + "\n" + exception.StackTrace);
		}

		private void exportWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			HashSet<string> tagsWithAudio = new HashSet<string>();

			string exportPath = _project.Read("ExportPath", "Project");
			string navigatorName;
			try
			{
				// If the project has no Name, Read's result cannot be used for Replace, and the
				// fallback name is used.
				navigatorName = _project.Read("Name", "Project").Replace(@" ", "-");
			}
			catch
			{
				navigatorName = "My codriver";
			}
			string strDir = $"{exportPath}\\{navigatorName}";

			if (!Directory.Exists(strDir))
				Directory.CreateDirectory(strDir);

			// Output is first written under "~" names and copied to the final names at the end, so
			// an existing package is only overwritten once every file has been built.
			string wavOut = strDir + "\\~codriver.wav";
			string cdrvOut = strDir + "\\~codriver.ini";
			string systemsOut = strDir + "\\~systems.ini";
			string projectDirectory = Path.GetDirectoryName(_project.Path);

			// Only .wav files directly inside the project's "work" folder are used, in the order
			// GetFiles returns them; that order sets each clip's start offset.
			string[] wavFiles = Directory.GetFiles(projectDirectory + @"\work", "*.wav");

			double totalLength = 0.0;

			e.Result = null;

			// Existing temporary files are removed first so values from a previous export do
			// not carry over into the new files.
			File.Delete(wavOut);
			File.Delete(cdrvOut);
			File.Delete(systemsOut);

			// Both output INI files are written as UTF-16 (Encoding.Unicode).
			Configuration configOut = new Configuration(cdrvOut, System.Text.Encoding.Unicode, false);
			Configuration systemsOutCfg = new Configuration(systemsOut, System.Text.Encoding.Unicode, false);

			Stream outputStream;
			try
			{
				outputStream = new MemoryStream();
			}
			catch (Exception ex)
			{
				e.Result = ex.Message;
				return;
			}

			using (outputStream)
			{
				WaveFileWriter waveFileWriter = null;
				MemoryStream outMemStream = null;
				// The joined audio is built in memory so NormalizeAndSaveWav can rewind it and
				// read it back before anything reaches disk.
				using (var writer = new WaveFileWriter(outputStream, new WaveFormat(44100, 16, 1)))
				{
					for (int i = 0; i<wavFiles.Length; i++)
					{
						var file = wavFiles[i];

						// A clip is matched to a tag through the MD5 of its file name. The three
						// voice sections are tried in turn: a key found in Voices gives set 0,
						// VoicesFast set 1, VoicesFaster set 2. A clip found in none of them is
						// left out of the audio and the INI.
						var voiceId = Hashing.MD5Hash(Path.GetFileNameWithoutExtension(file));
						var set = 0;
						var tagKey = _project.Read(voiceId, "Voices");

						if (string.IsNullOrEmpty(tagKey))
						{
							tagKey = _project.Read(voiceId, "VoicesFast");
							set = 1;
						}

						if (string.IsNullOrEmpty(tagKey))
						{
							tagKey = _project.Read(voiceId, "VoicesFaster");
							set = 2;
						}

						if (!string.IsNullOrEmpty(tagKey))
						{
							WaveFileReader sourceReader;
							if (chkExportProcessed.Checked)
							{
								// For processed export, SoundProcessor.Process writes into
								// outMemStream, which is rewound so the reader starts at the wav
								// header; the returned writer is kept so it can be disposed after
								// this clip.
								using (var inputFileStream = File.Open(file, FileMode.Open))
								{
									outMemStream = new MemoryStream();
									waveFileWriter = SoundProcessor.Process(inputFileStream, outMemStream);
									outMemStream.Position = 0;
									sourceReader = new WaveFileReader(outMemStream);
								}
							}
							else
								sourceReader = new WaveFileReader(file);

							using(var reader = sourceReader)
							{
								int nRead = 0;
								float[] currSample;
								while ((currSample = reader.ReadNextSampleFrame()) != null)
								{
									writer.WriteSamples(currSample, 0, currSample.Length);
									nRead += currSample.Length;
								}   

								// Start is the total sample count of all clips written before this
								// one. For clips of 1000 and then 500 samples, the entries are
								// {Start: 0, Length: 1000} and {Start: 1000, Length: 500}.
								string tagStartValue = $"{{Start: {totalLength}, Length: {reader.SampleCount}}}";
								totalLength += reader.SampleCount;
								configOut.SetValue("Set " + set, tagKey, tagStartValue);
								tagsWithAudio.Add(tagKey);
								reader.Close();
							}
						}

						waveFileWriter?.Dispose();
						outMemStream?.Dispose();

						// Three extra steps are counted for the notation, project info and systems
						// exports. With 7 clips, i = 6 reports 100 × 6 / 10 = 60; the last steps
						// are not reported, and completion resets the bar to 0.
						int progressBarMaxSteps = wavFiles.Length + 3 /* Exporting notation, projectInfo and system */;
						exportWorker.ReportProgress(Convert.ToInt32(100.0f*(((double)i)/progressBarMaxSteps)));
					}

					// The flush writes the wav header sizes into the memory stream before
					// NormalizeAndSaveWav rewinds and parses it.
					writer.Flush();
					if(!chkNoAudioExport.Checked)
						NormalizeAndSaveWav(outputStream, wavOut, e);
					writer.Close();
				}
			}

			// These run after the audio loop because ExportNotation writes only tags that received
			// audio in tagsWithAudio.
			ExportNotation(configOut, tagsWithAudio);
			ExportProjectInfo(configOut);
			ExportSystems(systemsOutCfg);

			configOut.SetValue("InGame", "Speed", "3");
			configOut.SetValue("InGame", "Volume", "1");

			configOut.Save();
			systemsOutCfg.Save();

			var cdrvFile = $"{strDir}\\codriver.ini";
			var wavFile = $"{strDir}\\codriver.wav";
			var systemsChecksumFile = $"{strDir}\\Systems.ini";

			// The final systems file is named Systems.ini; the wav copy is guarded because no
			// temporary wav exists when audio export is off.
			File.Copy(systemsOut, systemsChecksumFile, true);
			if (File.Exists(wavOut))
				File.Copy(wavOut, wavFile, true);
			File.Copy(cdrvOut, cdrvFile, true);

			File.Delete(wavOut);
			File.Delete(systemsOut);
			File.Delete(cdrvOut);
			// Compress zips and deletes the folder only when audio export is on; otherwise the
			// loose files stay in strDir.
			Compress(strDir);
		}

		private void FinalizeExport()
		{
		}

		/// <summary>
		/// Rewinds the shared in-memory wav, normalizes it into wavOut, and reports failure through
		/// e.Result instead of throwing, so DoWork goes on to write the INI files.
		/// </summary>
		private void NormalizeAndSaveWav(Stream inStream, string wavOut, DoWorkEventArgs e)
		{
			try
			{
				using (var outputFileStream = File.Open(wavOut, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
				{
					inStream.Position = 0;
					using (var reader = new WaveFileReader(inStream))
					{
						WavUtils.Normalize(reader, outputFileStream);
					}
				}
			}
			catch (Exception ex)
			{
				e.Result = new Exception(Strings.CannotOpenFile + "\n" + ex.Message);
			}
		}

		private void ExportNotation(Configuration configOut, HashSet<string> tagsWithAudio)
		{
			// Tags are written to TagList only if a clip was exported for them.
			// JsonConvert.ToString adds quotes and escapes, so group Corners and name left 3
			// become {Group: "Corners", Name: "left 3"}.
			foreach (string group in _tagList.Keys.Keys)
				if (!Notation.IsReservedGroup(group))
				{
					Dictionary<string, string> tags = _tagList.Keys[group];
					foreach (string tagKey in tags.Keys)
						if (tagsWithAudio.Contains(tagKey))
						{
							string val = string.Format("{{Group: {0}, Name: {1}}}", JsonConvert.ToString(group),
							                           JsonConvert.ToString(tags[tagKey]));
							configOut.SetValue("TagList", tagKey, val);
						}
				}

			var notation = _tagList.Keys["Notation"];
			if (notation != null)
			{
				// Missing tip entries are derived from Hold and Dissolve. With neither key
				// present, Tip.Keep is "hold", Tip.Leave is "dissolve", Tip.Hold is "hold!" and
				// Tip.Dissolve is "dissolve!". An existing Tip.Hold is copied unchanged to a
				// missing Tip.Keep.
				string val_hold = notation.ContainsKey("Tip.Hold") ? notation["Tip.Hold"] : "hold";
				string val_dissolve = notation.ContainsKey("Tip.Dissolve") ? notation["Tip.Dissolve"] : "dissolve";

				if (!notation.ContainsKey("Tip.Keep"))
					notation.Add("Tip.Keep", val_hold);
				if (!notation.ContainsKey("Tip.Leave"))
					notation.Add("Tip.Leave", val_dissolve);
				if (!notation.ContainsKey("Tip.Hold"))
					notation["Tip.Hold"] = val_hold + "!";
				if (!notation.ContainsKey("Tip.Dissolve"))
					notation["Tip.Dissolve"] = val_dissolve + "!";

				foreach (var symbol in notation)
					configOut.SetValue("Notation", symbol.Key, symbol.Value);
			}

			var syntax = _tagList.Keys["Syntax"];
			if (syntax != null)
				foreach (var item in syntax)
					configOut.SetValue("Syntax", item.Key, item.Value);

			var system = _tagList.Keys["System"];
			if (system != null)
				foreach (var item in system)
					configOut.SetValue("System", item.Key, item.Value);

			var style = _tagList.Keys["Style"];
			if (style == null)
				return;
			
			foreach (var item in style)
				configOut.SetValue("Style", item.Key, item.Value);
		}

		/// <summary>
		/// Copies the project's Info values and the GUID into the codriver INI, with the running
		/// assembly version written as BuilderVersion.
		/// </summary>
		private void ExportProjectInfo(Configuration configOut)
		{
			var guid = _project.Read("GUID", "Project");

			var langInfo = _project.Read("Language", "Info");
			var dialectInfo = _project.Read("Dialect", "Info");

			var authorName = _project.Read("AuthorName", "Info");
			var authorNation = _project.Read("AuthorNation", "Info");
			var authorEmail = _project.Read("AuthorEmail", "Info");
			var authorSite = _project.Read("AuthorWebsite", "Info");
			var verMin = _project.Read("VersionMinor", "Info");
			var verMaj = _project.Read("VersionMajor", "Info");
			var notes = _project.Read("Notes", "Info");
			var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			var audioCompensation = _project.Read("AudioEngineCompensation", "Info");

			if (configOut != null)
			{
				configOut.SetValue("Info", "GUID", guid);
				configOut.SetValue("Info", "BuilderVersion", version);

				configOut.SetValue("Info", "Language", langInfo);
				configOut.SetValue("Info", "Dialect", dialectInfo);

				configOut.SetValue("Info", "AuthorName", authorName);
				configOut.SetValue("Info", "AuthorNation", authorNation);
				configOut.SetValue("Info", "AuthorEmail", authorEmail);
				configOut.SetValue("Info", "AuthorWebsite", authorSite);
				configOut.SetValue("Info", "VersionMajor", verMaj);
				configOut.SetValue("Info", "VersionMinor", verMin);
				configOut.SetValue("Info", "Notes", notes);

				configOut.SetValue("AudioEngine", "ExtProcessingCompensation", audioCompensation);
			}
		}

		private void ExportSystems(Configuration systemsOut)
		{
			string diff, angle;
			var projectName = _project.Read("Name", "Project");
			// Defaults apply when the tag list has no System value: easiest 6, hardest 1, every
			// Use* flag False, classification 0.
			string easiest = _tagList.GetValue("System", "EasiestValue") ?? "6";
			string hardest = _tagList.GetValue("System", "HardestValue") ?? "1";
			string useHairpins = _tagList.GetValue("System", "UseHairpins") ?? "False";
			string useSquares = _tagList.GetValue("System", "UseSquares") ?? "False";
			string useSlights = _tagList.GetValue("System", "UseSlights") ?? "False";
			string scale = _tagList.GetValue("System", "CornersClassification") ?? "0";
			// The stored classification is flipped: 3 becomes 0, and any other value, the default
			// 0 included, becomes 3.
			scale = (scale=="3")?"0":"3";
			// Matching goes from strict to loose: all settings, then scale and range, then scale
			// alone. The first system that matches supplies both formulas.
			bool success = GetDifficultyToAngleFormulasByAllSettings(scale, easiest, hardest, useHairpins, useSquares, useSlights, out diff, out angle);
			if (!success)
				success = GetDifficultyToAngleFormulasByScaleAndRange(scale, easiest, hardest, out diff, out angle);
			if (!success)
				success = GetDifficultyToAngleFormulasByScale(scale, out diff, out angle);
			// When no system matches, diff and angle stay null and are still written; the message
			// is only shown to the user, on the window's thread.
			if (!success)
				Invoke(new MethodInvoker(() => MessageBox.Show(this, Strings.NoSystemFound)));

			// The hairpin angles and UsePlusMinus are fixed values; the rest come from the tag
			// list, and the formulas from the matched system.
			if (systemsOut != null)
			{
				systemsOut.SetValue(projectName, "Difficulty", diff);
				systemsOut.SetValue(projectName, "Angle", angle);
				systemsOut.SetValue(projectName, "Scale", scale);
				systemsOut.SetValue(projectName, "Easiest", easiest);
				systemsOut.SetValue(projectName, "Hardest", hardest);
				systemsOut.SetValue(projectName, "UsePlusMinus", "False");
				systemsOut.SetValue(projectName, "UseSlights", useSlights);
				systemsOut.SetValue(projectName, "UseSquares", useSquares);
				systemsOut.SetValue(projectName, "UseHairpins", useHairpins);
				systemsOut.SetValue(projectName, "TightHairpinAngle", "25");
				systemsOut.SetValue(projectName, "ClosedHairpinAngle", "45");
				systemsOut.SetValue(projectName, "HairpinAngle", "68");
				systemsOut.SetValue(projectName, "OpenHairpinAngle", "88");
			}
		}
		
		
		#region Helper Functions for a lot of indenting ;)
		
		/// <summary>
		/// Gets the formulas by matching all settings to a configuration
		/// </summary>
		/// <returns>True on success.</returns>
		private bool GetDifficultyToAngleFormulasByAllSettings(string scale, string easiest, string hardest, string useHairpins, string useSquares,
			         string useSlights, out string difficulty2AngleFormula, out string angle2DifficultyFormula)
		{
			// Sections are scanned in order and the first full match wins. Comparison is exact
			// string equality, so "6" and "06" do not match.
			foreach (string systemName in _systems.ReadSections())
			{
				string scaleCurrent = _systems.Read("Scale", systemName);
				string easiestCurrent = _systems.Read("Easiest", systemName);
				string hardestCurrent = _systems.Read("Hardest", systemName);
				string useSlightsCurrent = _systems.Read("UseSlights", systemName);
				string useHairpinsCurrent = _systems.Read("UseHairpins", systemName);
				string useSquaresCurrent = _systems.Read("UseSquares", systemName);
				if (scaleCurrent == scale && easiest == easiestCurrent && hardest == hardestCurrent && useHairpins == useHairpinsCurrent && useSquares == useSquaresCurrent && useSlights == useSlightsCurrent)
				{
					difficulty2AngleFormula = _systems.Read("Difficulty", systemName);
					angle2DifficultyFormula = _systems.Read("Angle", systemName);
					return true;
				}
			}
			difficulty2AngleFormula = null;
			angle2DifficultyFormula = null;
			return false;
		}
		
		/// <summary>
		/// Gets the formulas by matching scale, easiest and hardest.
		/// </summary>
		/// <returns>True on success.</returns>
		private bool GetDifficultyToAngleFormulasByScaleAndRange(string scale, string easiest, string hardest, 
							 out string difficulty2AngleFormula, out string angle2DifficultyFormula)
		{
			// Same scan as above, but only Scale, Easiest and Hardest are compared.
			foreach (string systemName in _systems.ReadSections())
			{
				string scaleCurrent = _systems.Read("Scale", systemName);
				string easiestCurrent = _systems.Read("Easiest", systemName);
				string hardestCurrent = _systems.Read("Hardest", systemName);
				if (scaleCurrent == scale && easiest == easiestCurrent && hardest == hardestCurrent)
				{
					difficulty2AngleFormula = _systems.Read("Difficulty", systemName);
					angle2DifficultyFormula = _systems.Read("Angle", systemName);
					return true;
				}
			}
			difficulty2AngleFormula = null;
			angle2DifficultyFormula = null;
			return false;
		}

		/// <summary>
		/// Gets the formulas by matching scale only.
		/// </summary>
		/// <returns>True on success.</returns>
		private bool GetDifficultyToAngleFormulasByScale(string scale,
		                                                 out string difficulty2AngleFormula, out string angle2DifficultyFormula)
		{
			// Loosest fallback: the first section with the same Scale, whatever its range or
			// flags.
			foreach (string systemName in _systems.ReadSections())
			{
				string currentScale = _systems.Read("Scale", systemName);
				if (currentScale == scale)
				{
					difficulty2AngleFormula = _systems.Read("Difficulty", systemName);
					angle2DifficultyFormula = _systems.Read("Angle", systemName);
					return true;
				}
			}
			difficulty2AngleFormula = null;
			angle2DifficultyFormula = null;
			return false;
		}
		
		#endregion

		private void Compress(string directory)
		{
			var path = _project.Read("ExportPath", "Project");
			var guid = _project.Read("GUID", "Project");
			var navigatorName = _project.Read("Name", "Project").Replace(@" ", "-");
			// The archive is named after the project GUID, or the dashed navigator name when no
			// GUID is stored.
			var id = !string.IsNullOrEmpty(guid) ? guid : navigatorName;

			if (chkNoAudioExport.Checked)
				return;
			
			var zipOutFile = $"{path}\\{id}.cdrv";
			if (File.Exists(zipOutFile))
				File.Delete(zipOutFile);

			// The archive includes the folder itself as its top-level entry, and the source folder
			// is deleted once the archive is written.
			ZipFile.CreateFromDirectory(directory, zipOutFile, CompressionLevel.Fastest, true);
			Directory.Delete(directory, true);
		}
		
		private void exportWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// BackgroundWorker raises this on the form's thread, so the progress bar can be set
			// directly.
			progressBar.Value = e.ProgressPercentage;
		}

		private void chkProcessAudio_CheckedChanged(object sender, EventArgs e)
		{
			// The option is saved to the project at once; loading the form also fires this when it
			// changes the checkbox state.
			_project.Write("ExportProcessed", chkExportProcessed.Checked.ToString(), "Project");
		}

		private void txtNavigatorName_TextChanged(object sender, EventArgs e)
		{
			btnOK.Enabled = txtNavigatorName.Text.Length > 0;
		}

		private void chkNoAudioExport_CheckedChanged(object sender, EventArgs e)
		{
			// Processing only affects audio, so it is disabled while audio export is off.
			chkExportProcessed.Enabled = !chkNoAudioExport.Checked;
		}
	}
}
