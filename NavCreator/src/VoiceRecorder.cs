/*
 * Records, plays back and edits a short voice clip in a modal WinForms dialog, holding the whole
 * working wav (header and samples) in memory as CurrentStream. The caller sets the public
 * properties before the form loads, because Load reads the Project and Config ini settings and,
 * when VoiceName is set, loads AudioPath + VoiceName + ".wav". A recording is captured into a
 * fresh CurrentStream. Stopping it starts a background pass, chosen by the combo box, that can
 * trim, match RMS or normalize the clip. The buttons start the same passes, and every pass
 * replaces CurrentStream and pushes a snapshot onto the undo list. Save copies CurrentStream to a
 * wav file in AudioPath.
 */
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using MIVENOR;

namespace NavCreator
{
    public class VoiceRecorder : Form
    {
        /// <summary>
        /// Created in Load. It draws CurrentStream and supplies the duration, RMS and peak shown by
        /// SetFileInfo.
        /// </summary>
        private WavView _wavView;
        private AudioMeter audioMeter;
        /// <summary>
        /// Set false when a recording starts and true when a trim pass runs. Save only warns while
        /// it is false.
        /// </summary>
        private bool _trimDone = true;
        /// <summary>
        /// Capture device for the current recording. StopRecording disposes it but leaves the field
        /// set, and FinalizeAudio stops and disposes it again before clearing it.
        /// </summary>
        private WaveIn SourceStream;
        private WaveOut WaveOut;
        /// <summary>
        /// Wraps CurrentStream during capture, so each captured buffer is appended to the in-memory
        /// wav.
        /// </summary>
        private WaveFileWriter WaveWriter;
        /// <summary>
        /// Undo history of whole-clip snapshots. CurrentIndex points at the entry for the state now
        /// shown and is -1 while the list is empty.
        /// </summary>
        private List<MemoryStream> CurrentBuffer;
        private int CurrentIndex;

        private IContainer components;
        private Button btnRecordStartStop;
        private Button btnSave;
        private BackgroundWorker recordingWorker;
        private Button btnPlay;
        private BackgroundWorker backgroundWorker1;
        private Panel pnlWav;
        private ImageList imageList;
        private Panel pnlMeter;
        private Button btnTrim;
        private Label lbWavInfo;
        private TrackBar tbTrimThreshold;
        private Label label1;
        private Panel pnlBottom;
        private Label lbTrimmer;
        private System.Windows.Forms.Timer recordingTimer;
        private Button btnUndo;
        private Button btnRedo;
        private BackgroundWorker backgroundWorker;
        private Label lbWavFormat;
        private Label lbGain;
        private TrackBar tbGain;
        private Label label3;
        private Button btnGain;
        private Label label2;
        private TrackBar tbRMS;
        private Button btnMatchRMS;
        private Label lbRMS;
        private Panel pnlControls;
        private Label label5;
        private ComboBox cmbActionAfterRecording;
        private ProgressBar progressBar;
        private Panel pnlPlayer;
        private Panel pnlProgress;
        private Button btnOpenExternalAudioEditor;

        /// <summary>
        /// Disposes the designer container, which owns the image list and the recording timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the layout from the form's resources. The imageList keys ("rec", "stop", ...) are
        /// the ImageKey values swapped at run time. recordingTimer's 10000 ms interval caps a take
        /// at 10 seconds. tbGain 40..200 maps to a linear gain of 0.4..2.0, tbRMS 1..100 to a
        /// target RMS of 0.0025..0.25, and tbTrimThreshold starts at 1, i.e. -40 dB. The six combo
        /// items match indexes 0..5 of the switch in StopRecording.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoiceRecorder));
            recordingWorker = new System.ComponentModel.BackgroundWorker();
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            pnlWav = new Panel();
            imageList = new ImageList(components);
            pnlMeter = new Panel();
            lbWavInfo = new Label();
            tbTrimThreshold = new TrackBar();
            label1 = new Label();
            pnlBottom = new Panel();
            label5 = new Label();
            cmbActionAfterRecording = new ComboBox();
            btnSave = new Button();
            lbTrimmer = new Label();
            recordingTimer = new System.Windows.Forms.Timer(components);
            backgroundWorker = new System.ComponentModel.BackgroundWorker();
            lbWavFormat = new Label();
            lbGain = new Label();
            tbGain = new TrackBar();
            label3 = new Label();
            label2 = new Label();
            tbRMS = new TrackBar();
            lbRMS = new Label();
            pnlControls = new Panel();
            btnMatchRMS = new Button();
            btnGain = new Button();
            btnTrim = new Button();
            progressBar = new ProgressBar();
            pnlPlayer = new Panel();
            btnRecordStartStop = new Button();
            btnPlay = new Button();
            btnUndo = new Button();
            btnRedo = new Button();
            pnlProgress = new Panel();
            btnOpenExternalAudioEditor = new Button();
            ((System.ComponentModel.ISupportInitialize)tbTrimThreshold).BeginInit();
            pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tbGain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tbRMS).BeginInit();
            pnlControls.SuspendLayout();
            pnlPlayer.SuspendLayout();
            pnlProgress.SuspendLayout();
            SuspendLayout();

            recordingWorker.WorkerSupportsCancellation = true;

            pnlWav.BackColor = SystemColors.ControlDark;
            pnlWav.ForeColor = Color.Lime;
            resources.ApplyResources(pnlWav, "pnlWav");
            pnlWav.Name = "pnlWav";

            imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "rec");
            imageList.Images.SetKeyName(1, "stop");
            imageList.Images.SetKeyName(2, "wav");
            imageList.Images.SetKeyName(3, "play");
            imageList.Images.SetKeyName(4, "save");
            imageList.Images.SetKeyName(5, "undo");
            imageList.Images.SetKeyName(6, "redo");
            imageList.Images.SetKeyName(7, "matchrms");
            imageList.Images.SetKeyName(8, "trim");
            imageList.Images.SetKeyName(9, "gain");

            pnlMeter.BackColor = SystemColors.ControlDark;
            pnlMeter.ForeColor = Color.Lime;
            resources.ApplyResources(pnlMeter, "pnlMeter");
            pnlMeter.Name = "pnlMeter";

            resources.ApplyResources(lbWavInfo, "lbWavInfo");
            lbWavInfo.Name = "lbWavInfo";

            resources.ApplyResources(tbTrimThreshold, "tbTrimThreshold");
            tbTrimThreshold.Cursor = Cursors.Hand;
            tbTrimThreshold.LargeChange = 6;
            tbTrimThreshold.Minimum = 1;
            tbTrimThreshold.Name = "tbTrimThreshold";
            tbTrimThreshold.TickFrequency = 6;
            tbTrimThreshold.Value = 1;
            tbTrimThreshold.ValueChanged += tbTrimThreshold_ValueChanged;

            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            pnlBottom.Controls.Add(label5);
            pnlBottom.Controls.Add(cmbActionAfterRecording);
            pnlBottom.Controls.Add(btnSave);
            resources.ApplyResources(pnlBottom, "pnlBottom");
            pnlBottom.Name = "pnlBottom";

            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";

            cmbActionAfterRecording.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbActionAfterRecording.FormattingEnabled = true;
            cmbActionAfterRecording.Items.AddRange(new object[] {
                resources.GetString("cmbActionAfterRecording.Items"),
                resources.GetString("cmbActionAfterRecording.Items1"),
                resources.GetString("cmbActionAfterRecording.Items2"),
                resources.GetString("cmbActionAfterRecording.Items3"),
                resources.GetString("cmbActionAfterRecording.Items4"),
                resources.GetString("cmbActionAfterRecording.Items5")});
            resources.ApplyResources(cmbActionAfterRecording, "cmbActionAfterRecording");
            cmbActionAfterRecording.Name = "cmbActionAfterRecording";
            cmbActionAfterRecording.SelectedIndexChanged += cmbActionAfterRecording_SelectedIndexChanged;

            resources.ApplyResources(btnSave, "btnSave");
            btnSave.ImageList = imageList;
            btnSave.Name = "btnSave";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;

            resources.ApplyResources(lbTrimmer, "lbTrimmer");
            lbTrimmer.Name = "lbTrimmer";

            recordingTimer.Interval = 10000;
            recordingTimer.Tick += new EventHandler(recordingTimer_Tick);

            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;

            resources.ApplyResources(lbWavFormat, "lbWavFormat");
            lbWavFormat.Name = "lbWavFormat";

            resources.ApplyResources(lbGain, "lbGain");
            lbGain.Name = "lbGain";

            resources.ApplyResources(tbGain, "tbGain");
            tbGain.Cursor = Cursors.Hand;
            tbGain.LargeChange = 6;
            tbGain.Maximum = 200;
            tbGain.Minimum = 40;
            tbGain.Name = "tbGain";
            tbGain.TickFrequency = 20;
            tbGain.Value = 100;
            tbGain.ValueChanged += tbGain_ValueChanged;

            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";

            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";

            resources.ApplyResources(tbRMS, "tbRMS");
            tbRMS.Cursor = Cursors.Hand;
            tbRMS.LargeChange = 6;
            tbRMS.Maximum = 100;
            tbRMS.Minimum = 1;
            tbRMS.Name = "tbRMS";
            tbRMS.TickFrequency = 10;
            tbRMS.Value = 70;
            tbRMS.ValueChanged += tbRMS_ValueChanged;

            resources.ApplyResources(lbRMS, "lbRMS");
            lbRMS.Name = "lbRMS";

            pnlControls.Controls.Add(tbTrimThreshold);
            pnlControls.Controls.Add(btnMatchRMS);
            pnlControls.Controls.Add(lbRMS);
            pnlControls.Controls.Add(label1);
            pnlControls.Controls.Add(btnGain);
            pnlControls.Controls.Add(label3);
            pnlControls.Controls.Add(lbGain);
            pnlControls.Controls.Add(tbGain);
            pnlControls.Controls.Add(btnTrim);
            pnlControls.Controls.Add(lbTrimmer);
            pnlControls.Controls.Add(label2);
            pnlControls.Controls.Add(tbRMS);
            resources.ApplyResources(pnlControls, "pnlControls");
            pnlControls.Name = "pnlControls";

            btnMatchRMS.BackColor = Color.Transparent;
            btnMatchRMS.FlatAppearance.BorderColor = Color.Silver;
            resources.ApplyResources(btnMatchRMS, "btnMatchRMS");
            btnMatchRMS.ImageList = imageList;
            btnMatchRMS.Name = "btnMatchRMS";
            btnMatchRMS.UseVisualStyleBackColor = false;
            btnMatchRMS.Click += btnMatchRMS_Click;

            btnGain.BackColor = Color.Transparent;
            btnGain.FlatAppearance.BorderColor = Color.Silver;
            resources.ApplyResources(btnGain, "btnGain");
            btnGain.ImageList = imageList;
            btnGain.Name = "btnGain";
            btnGain.UseVisualStyleBackColor = false;
            btnGain.Click += btnGain_Click;

            btnTrim.BackColor = Color.Transparent;
            btnTrim.FlatAppearance.BorderColor = Color.Silver;
            resources.ApplyResources(btnTrim, "btnTrim");
            btnTrim.ImageList = imageList;
            btnTrim.Name = "btnTrim";
            btnTrim.UseVisualStyleBackColor = false;
            btnTrim.Click += btnTrim_Click;

            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";

            pnlPlayer.Controls.Add(btnRecordStartStop);
            pnlPlayer.Controls.Add(btnPlay);
            pnlPlayer.Controls.Add(btnUndo);
            pnlPlayer.Controls.Add(btnRedo);
            resources.ApplyResources(pnlPlayer, "pnlPlayer");
            pnlPlayer.Name = "pnlPlayer";

            resources.ApplyResources(btnRecordStartStop, "btnRecordStartStop");
            btnRecordStartStop.ImageList = imageList;
            btnRecordStartStop.Name = "btnRecordStartStop";
            btnRecordStartStop.UseVisualStyleBackColor = true;
            btnRecordStartStop.Click += btnRecordStartStop_Click;

            resources.ApplyResources(btnPlay, "btnPlay");
            btnPlay.ImageList = imageList;
            btnPlay.Name = "btnPlay";
            btnPlay.UseVisualStyleBackColor = true;
            btnPlay.Click += btnPlay_Click;

            resources.ApplyResources(btnUndo, "btnUndo");
            btnUndo.ImageList = imageList;
            btnUndo.Name = "btnUndo";
            btnUndo.UseVisualStyleBackColor = true;
            btnUndo.Click += btnUndo_Click;

            resources.ApplyResources(btnRedo, "btnRedo");
            btnRedo.ImageList = imageList;
            btnRedo.Name = "btnRedo";
            btnRedo.UseVisualStyleBackColor = true;
            btnRedo.Click += btnRedo_Click;

            pnlProgress.Controls.Add(btnOpenExternalAudioEditor);
            pnlProgress.Controls.Add(progressBar);
            resources.ApplyResources(pnlProgress, "pnlProgress");
            pnlProgress.Name = "pnlProgress";

            btnOpenExternalAudioEditor.FlatAppearance.BorderColor = Color.Silver;
            resources.ApplyResources(btnOpenExternalAudioEditor, "btnOpenExternalAudioEditor");
            btnOpenExternalAudioEditor.Image = Properties.Resources.icons8_audio_wave_16__3_;
            btnOpenExternalAudioEditor.Name = "btnOpenExternalAudioEditor";
            btnOpenExternalAudioEditor.UseVisualStyleBackColor = true;
            btnOpenExternalAudioEditor.Click += btnOpenExternalAudioEditor_Click;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlPlayer);
            Controls.Add(pnlProgress);
            Controls.Add(pnlControls);
            Controls.Add(lbWavFormat);
            Controls.Add(pnlBottom);
            Controls.Add(lbWavInfo);
            Controls.Add(pnlMeter);
            Controls.Add(pnlWav);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "VoiceRecorder";
            FormClosing += VoiceRecorder_FormClosing;
            FormClosed += new FormClosedEventHandler(VoiceRecorder_FormClosed);
            Load += VoiceRecorder_Load;
            KeyDown += VoiceRecorder_KeyDown;

            ((System.ComponentModel.ISupportInitialize)tbTrimThreshold).EndInit();
            pnlBottom.ResumeLayout(false);
            pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)tbGain).EndInit();
            ((System.ComponentModel.ISupportInitialize)tbRMS).EndInit();
            pnlControls.ResumeLayout(false);
            pnlControls.PerformLayout();
            pnlPlayer.ResumeLayout(false);
            pnlProgress.ResumeLayout(false);
            ResumeLayout(false);
        }





        /// <summary>
        /// Device index handed to WaveIn. The level meter watches the default endpoint instead.
        /// </summary>
        public int DeviceNumber { get; set; }
        public string VoiceName { get; set; }
        public string TagName { get; set; }
        /// <summary>
        /// Prefix joined directly to file names, so it needs its trailing directory separator.
        /// </summary>
        public string AudioPath { get; set; }
        public IniFile Project { get; set; }
        public IniFile Config { get; set; }
        public bool IsRecording { get; private set; }
        public string FileName { get; private set; }
        /// <summary>
        /// Used by Save only when VoiceName is null, together with NormalFileName.
        /// </summary>
        public int Speed { get; internal set; }
        public string NormalFileName { get; internal set; }

        /// <summary>
        /// The working clip. Undo entries hold the same stream objects that are assigned here.
        /// </summary>
        private MemoryStream CurrentStream { get; set; }

        public VoiceRecorder()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The undo list has to exist before LoadWav, which pushes the loaded clip onto it.
        /// </summary>
        private void VoiceRecorder_Load(object sender, EventArgs e)
        {
            CurrentBuffer = new List<MemoryStream>();
            CurrentIndex = -1;

            if (Project != null)
            {

                // A value from Project wins, and Config is read only when Project has none. Any
                // conversion error or out-of-range value lands in the catch and its default.
                // Assigning a trackbar fires its ValueChanged handler, which writes the value back
                // into Project.
                try { tbTrimThreshold.Value = Convert.ToInt32(Project.Read("TrimThreshold", "Settings") ?? Config.Read("TrimThreshold", "Settings")); } catch (Exception) { tbTrimThreshold.Value = 3; }
                try { tbRMS.Value = Convert.ToInt32(Project.Read("AudioRMS", "Settings") ?? Config.Read("AudioRMS", "Settings")); } catch (Exception) { tbRMS.Value = 75; }
                // No fallback here, so a failed read leaves the combo box unselected, and
                // StopRecording then treats it as the default case.
                try { cmbActionAfterRecording.SelectedIndex = Convert.ToInt32(Project.Read("ActionAfterRecording", "Settings")); } catch (Exception) { }
            }
         
            if (VoiceName != null) //Em caso de uso geral do editor, não é passado o nome do arquivo wav
            {
                FileName = AudioPath + VoiceName + ".wav";
                LoadWav(FileName);
            }

            // Wave View
            _wavView = new WavView();
            _wavView.Dock = DockStyle.Fill;
            // RefreshView is called only after the view exists, because the LoadWav call above
            // runs while _wavView is still null.
            RefreshView();

            //AudioLevel
            audioMeter = new AudioMeter();
            audioMeter.Dock = DockStyle.Fill;
            pnlMeter.Controls.Add(audioMeter);

            this.Text = TagName ?? VoiceName ?? "";

            // Sets the threshold label directly, since ValueChanged does not fire when the stored
            // value equals the current one.
            OnTrimThresholdChange();
        }

        /// <summary>
        /// Points the view at CurrentStream and docks it into pnlWav. The info labels are filled
        /// only for a named voice.
        /// </summary>
        private void RefreshView()
        {

            //Wav view
            if (_wavView != null)
            {
                _wavView.SourceStream = CurrentStream;
                pnlWav.Controls.Add(_wavView);
                if (VoiceName != null)
                    SetFileInfo();
            }

            
        }

        /// <summary>
        /// Copies the whole file into memory so the file is not held open and can be overwritten by
        /// Save or by the external editor. The copy becomes a new undo entry and drops any redo
        /// entries. If opening fails, CurrentStream keeps its old value and only a message box is
        /// shown.
        /// </summary>
        private void LoadWav(string file)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                using (FileStream fs = new FileStream(file, FileMode.Open))
                {
                    CurrentStream = new MemoryStream();
                    fs.CopyTo(CurrentStream);
                    CurrentStream.Position = 0;

                    SaveForUndo(CurrentStream);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The format label comes from the wav header read here. Duration, RMS and peak come from
        /// _wavView. Format errors are swallowed, so the labels keep their previous text.
        /// </summary>
        private void SetFileInfo()
        {
            if (CurrentStream == null) return;

            CurrentStream.Position = 0;
            try
            {
                using (WaveFileReader rdr = new WaveFileReader(CurrentStream))
                {
                    // For example, "44100 Hz - 16 bits - Mono". Any channel count other than 1 is
                    // labelled Stereo.
                    var wavformat = string.Format("{1} Hz - {0} bits - {2}",
                        rdr.WaveFormat.BitsPerSample, rdr.WaveFormat.SampleRate, 
                            rdr.WaveFormat.Channels ==1 ? "Mono" : "Stereo");

                    lbWavInfo.Text = string.Format("Durat.: {0:0.000} s - RMS: {1:0.000} - Peak: {2:0.00} dB",
                         _wavView.Duration, _wavView.RMS, _wavView.PeakIndB);

                    lbWavFormat.Text = wavformat;
                }
            }
            catch { }

        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                if (CurrentStream == null) return;
                
                // One WaveOut, tied to this window's handle, is created once and reused for every
                // playback.
                if (WaveOut == null)  WaveOut = new WaveOut(this.Handle);
     
                // IsRecording is false here, so the meter follows the default render device.
                StartMeter();

                CurrentStream.Position = 0;
                btnPlay.Enabled = false;
                btnRecordStartStop.Enabled = false;

                WaveOut.Init(new WaveFileReader(CurrentStream));
                DisableUndoButtons();
                // The player panel is disabled as well, so nothing can be pressed until
                // PlaybackStopped restores the controls.
                EnableControls(false, false);
                WaveOut.Play();

                // The handler is removed before it is added because the WaveOut is reused, and
                // adding it on every play would stack duplicate handlers.
                WaveOut.PlaybackStopped -= WaveOut_PlaybackStopped;
                WaveOut.PlaybackStopped += WaveOut_PlaybackStopped;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// The device is chosen by IsRecording, so callers have to set that flag before calling:
        /// capture while recording, render for playback.
        /// </summary>
        private void StartMeter()
        {
            //AudioLevel
            audioMeter.Device = new MMDeviceEnumerator().GetDefaultAudioEndpoint(
                IsRecording ? DataFlow.Capture : DataFlow.Render, Role.Multimedia);
         
            audioMeter.Monitor = true;
        }

        private void WaveOut_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            btnPlay.Enabled = true;
            btnRecordStartStop.Enabled = true;
            audioMeter.Monitor = false;
            EnableControls(true, true);
            UpdateUndoButtons();
        }

        /// <summary>
        /// Also reached from the Insert key, and from the timer through StopRecording.
        /// </summary>
        private void btnRecordStartStop_Click(object sender, EventArgs e)
        {
            if (!IsRecording)
            {
                StartRecording();
            }
            else
            {
                StopRecording();
            }
        }

        private void StartRecording()
        {
         
            try
            {
                // Assigning a new CurrentStream leaves the previous clip reachable only through
                // the undo list. The raw take itself is never pushed here.
                _trimDone = false;
                CurrentStream = new MemoryStream();
                SourceStream = new WaveIn();
                SourceStream.DeviceNumber = DeviceNumber;
                // Every take is 44.1 kHz, 16-bit mono.
                SourceStream.WaveFormat = new WaveFormat(44100, 16, 1);
                WaveWriter = new WaveFileWriter(CurrentStream, SourceStream.WaveFormat);
                SourceStream.DataAvailable += new EventHandler<WaveInEventArgs>(sourceStream_DataAvailable);

                // The player panel stays enabled so the same button can stop the recording.
                EnableControls(false, true);

                SourceStream.StartRecording();

                DisableUndoButtons();
                // Set only after capture has started, so a throw from StartRecording leaves the
                // flag false.
                IsRecording = true;
                StartMeter();

                btnSave.Enabled = false;
                btnPlay.Enabled = false;
                btnRecordStartStop.ImageKey = "stop";

                // Stops the take automatically after the timer interval.
                recordingTimer.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// all covers the save, trim/gain/RMS and progress panels. player covers record, play, undo
        /// and redo.
        /// </summary>
        private void EnableControls(bool all, bool player)
        {
            pnlBottom.Enabled = all;
            pnlPlayer.Enabled = player;
            pnlControls.Enabled = all;
            pnlProgress.Enabled = all;
        }

        private void StopRecording()
        {
            audioMeter.Monitor = false;
            recordingTimer.Stop();
            btnRecordStartStop.ImageKey = "rec";

            if (SourceStream != null)
            {
                SourceStream.StopRecording();
                SourceStream.Dispose();
            }

            IsRecording = false;

            btnSave.Enabled = true;
            btnPlay.Enabled = true;

            // The combo index picks the post-recording pass. The worker always applies the steps
            // in a fixed order: trim, match RMS, normalize, gain.
            AutoProcessingArgs args;

            switch (cmbActionAfterRecording.SelectedIndex)
            {
                // Because only the worker's final result is pushed, undo after an automatic pass
                // goes back to the clip from before this recording, not to the raw take.
                case 1: //MatchRMS 
                    args = new AutoProcessingArgs { TargetRMS =Math.Round(RMSPreferredFromCursor(tbRMS.Value), 5), MatchRMS = true };
                    break;
                case 2: //RMS e Trim
                    args = new AutoProcessingArgs
                    {
                        TargetRMS = Math.Round(RMSPreferredFromCursor(tbRMS.Value), 5),
                        MatchRMS = true,
                        TrimThreshold = TrimThresholdFromCursor(tbTrimThreshold.Value),
                        Trim = true,
                        FadeMs = Convert.ToInt32( Config.Read("Microfade","Options") ?? "10" )
                    };
                    break;
                case 3: //Normalize
                    args = new AutoProcessingArgs { Normalize = true };
                    break;
                case 4: //Normalize e Trim
                    // TargetRMS is filled in, but MatchRMS stays false, so the worker ignores it
                    // in this case.
                    args = new AutoProcessingArgs { TargetRMS = Math.Round(RMSPreferredFromCursor(tbRMS.Value), 5), Normalize = true, TrimThreshold = TrimThresholdFromCursor(tbTrimThreshold.Value), Trim = true, FadeMs = Convert.ToInt32(Config.Read("Microfade", "Options") ?? "10") };
                    break;
                case 5: //Trim
                    args = new AutoProcessingArgs { Normalize = false, MatchRMS = false, TrimThreshold = TrimThresholdFromCursor(tbTrimThreshold.Value), Trim = true, FadeMs = Convert.ToInt32(Config.Read("Microfade", "Options") ?? "10") };
                    break;
                // Index 0, and -1 when nothing is selected, only push the raw take onto the undo
                // list.
                case 0: //Default
                default:
                    args = new AutoProcessingArgs { SaveForUndo = true  };
                    break;
            }
            
            StartAsyncProcessing(args);
            
        }

        /// <summary>
        /// Flags can be combined in one pass. SaveForUndo defaults to true, and no caller sets it
        /// false, so every pass pushes its result.
        /// </summary>
        private class AutoProcessingArgs
        {
            public bool Normalize;
            public bool MatchRMS;
            public bool Trim;
            public bool ApplyGain;
            public float Gain;
            public float TrimThreshold;
            public int FadeMs;
            public double TargetRMS;
            public bool SaveForUndo = true;
        }

        /// <summary>
        /// Controls are disabled before the busy check, so a request while a job runs is dropped
        /// and the controls stay off until that job completes.
        /// </summary>
        private void StartAsyncProcessing(AutoProcessingArgs args)
        {
            EnableControls(false, false);

            if (backgroundWorker.IsBusy) return;

            progressBar.Visible = true;
            backgroundWorker.RunWorkerAsync(args);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs after DoWork has replaced CurrentStream, so the view and labels pick up the new
        /// clip here.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _wavView.SourceStream = CurrentStream;
            SetFileInfo();
            progressBar.Value = 0;
            progressBar.Visible = false;
            UpdateUndoButtons();
            EnableControls(true, true);
        }


        /// <summary>
        /// WaveWriter is null once FinalizeAudio has run. Flushing after each buffer keeps
        /// CurrentStream up to date with the data captured so far.
        /// </summary>
        private void sourceStream_DataAvailable(object sender, WaveInEventArgs e)
        {
            if (WaveWriter == null) return;
            WaveWriter.Write(e.Buffer, 0, e.BytesRecorded);
            WaveWriter.Flush();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only a warning: the save goes ahead either way.
            if (!_trimDone)
            {
                MessageBox.Show(this, Strings.NoTrimWarning, Strings.Warning);
            }
            if (Save())
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Name rules: a named voice overwrites AudioPath + VoiceName + ".wav". Otherwise Speed 1
        /// tries NormalFileName plus its speed suffix and, if that file exists, takes the next free
        /// number with the suffix. Any other speed takes the next free number with no suffix.
        /// FileName changes only after a successful write.
        /// </summary>
        private bool Save()
        {
            try
            {
                string wavFileName;
                if (VoiceName != null)
                {
                    wavFileName = AudioPath + VoiceName + ".wav";
                }
                else
                {
                    if (Speed == 1)
                    {
                        wavFileName = AudioPath + NormalFileName + WavUtils.GetSuffix(Speed) + ".wav";
                        if (File.Exists(wavFileName))
                            wavFileName = AudioPath + ((GetMaxFileNumber() + 1).ToString()) + WavUtils.GetSuffix(Speed) + ".wav";
                    }
                    else
                        wavFileName = AudioPath + ((GetMaxFileNumber() + 1).ToString()) + ".wav";
                }



                using (FileStream fs = new FileStream(wavFileName, FileMode.Create, FileAccess.Write))
                {
                    CurrentStream.Position = 0;
                    CurrentStream.CopyTo(fs);
                    FileName = wavFileName;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Only names beginning with digits are considered, and the part before the first dot must
        /// convert to an integer. For example, "7", "12.slow" and "5abc" give 7 and 12, while
        /// "5abc" throws and is skipped, so the result is 12. It returns 0 when there is no match.
        /// </summary>
        private int GetMaxFileNumber()
        {
            var files = Directory.GetFiles(AudioPath, "*.wav");
            int max = 0;

            List<string> fileNames = new List<string>();
            foreach (var file in files)
            {
                fileNames.Add(Path.GetFileNameWithoutExtension(file));
            }

            Regex rx = new Regex(@"^[0-9]+");
            var numberedNames = fileNames.Where(o => rx.IsMatch(o)).ToArray();
            foreach (var name in numberedNames)
            {
                try
                {
                    int number = Convert.ToInt32(name.Split('.')[0]);
                    if (number > max) max = number;
                }
                catch
                {
                }
            }

            return max;
        }

        /// <summary>
        /// Used by undo and redo, which swap the stream without a background pass, so the view is
        /// redrawn here.
        /// </summary>
        private void WavRefresh()
        {
            _wavView.SourceStream = CurrentStream;
            _wavView.Refresh();
            SetFileInfo();
        }

        private void btnNormalize_Click(object sender, EventArgs e)
        {
            Normalize();
        }

        /// <summary>
        /// A normalize-only pass, which also pushes its result for undo.
        /// </summary>
        private void Normalize()
        {
            StartAsyncProcessing(new VoiceRecorder.AutoProcessingArgs { Normalize = true });
        }


        /// <summary>
        /// FormClosing refuses to close while recording or processing, so by this point
        /// FinalizeAudio normally has no take to stop.
        /// </summary>
        private void VoiceRecorder_FormClosed(object sender, FormClosedEventArgs e)
        {
           FinalizeAudio();
        }

        /// <summary>
        /// Releases playback, capture and the working stream. The writer is only dropped, and the
        /// undo entries are left as they are.
        /// </summary>
        private void FinalizeAudio()
        {
            if (IsRecording) StopRecording();

            if (WaveOut != null)
            {
                WaveOut.Stop();
                WaveOut.Dispose();
                WaveOut = null;
            }

            if (SourceStream != null)
            {
                SourceStream.StopRecording();
                SourceStream.Dispose();
                SourceStream = null;
            }

            if (WaveWriter != null)
            {
                WaveWriter = null;
            }

            if (CurrentStream == null) return;
            CurrentStream.Dispose();
            CurrentStream = null;
        }

        /// <summary>
        /// This button falls back to a 15 ms fade when Config has no Microfade value, where
        /// StopRecording falls back to 10 ms.
        /// </summary>
        private void btnTrim_Click(object sender, EventArgs e)
        {
            StartAsyncProcessing(new AutoProcessingArgs
            {
                                Trim = true,
                FadeMs = Convert.ToInt32(Config.Read("Microfade", "Options") ?? "15"),
                                TrimThreshold = TrimThresholdFromCursor(tbTrimThreshold.Value)
                            });
        }

        private void tbTrimThreshold_ValueChanged(object sender, EventArgs e)
        {
            OnTrimThresholdChange();
            Project?.Write("TrimThreshold", tbTrimThreshold.Value.ToString(), "Settings");
        }

        private void OnTrimThresholdChange()
        {
            lbTrimmer.Text = string.Format("{0:0.00} dB", TrimThresholdFromCursor(tbTrimThreshold.Value));
        }

        /// <summary>
        /// Maps the slider percentage to dB as 20*log10(v/100). For example, 1 gives -40 dB, 3
        /// gives about -30.46 dB and 10 gives -20 dB.
        /// </summary>
        private float TrimThresholdFromCursor(int value)
        {
            return (float)(20 * Math.Log10((double)value / 100));
        }

        /// <summary>
        /// Fires once the interval has passed since StartRecording started the timer.
        /// </summary>
        private void recordingTimer_Tick(object sender, EventArgs e)
        {
            StopRecording();
            recordingTimer.Stop();
        }

        /// <summary>
        /// Redo entries past CurrentIndex are dropped before the push. For example, with [A,B,C] at
        /// index 0, pushing D gives [A,D] at index 1.
        /// </summary>
        private void SaveForUndo(MemoryStream ms)
        {
            if (CurrentIndex < CurrentBuffer.Count - 1)
                CurrentBuffer.RemoveRange(CurrentIndex + 1, CurrentBuffer.Count - CurrentIndex - 1);

            CurrentBuffer.Add(ms);

            CurrentIndex = CurrentBuffer.Count - 1;

        }

        /// <summary>
        /// Index 0 is the oldest snapshot, so there is nothing to undo below it.
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e)
        {
            if (CurrentIndex <= 0) return;
            CurrentIndex -= 1;
            CurrentStream = CurrentBuffer[CurrentIndex];
            UpdateUndoButtons();
            WavRefresh();
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            if (CurrentIndex >= CurrentBuffer.Count - 1) return;
            CurrentIndex += 1;
            CurrentStream = CurrentBuffer[CurrentIndex];
            UpdateUndoButtons();
            WavRefresh();

        }

        private void DisableUndoButtons()
        {
            btnUndo.Enabled = false;
            btnRedo.Enabled = false;
        }

        private void UpdateUndoButtons()
        {
            btnUndo.Enabled = CurrentBuffer.Count > 0 && (CurrentIndex > 0);
            btnRedo.Enabled = CurrentBuffer.Count > 0 && (CurrentIndex < CurrentBuffer.Count - 1);
        }

        private void btnGain_Click(object sender, EventArgs e)
        {
            // Slider 150 becomes a gain of 1.5, about +3.52 dB.
            StartAsyncProcessing(new AutoProcessingArgs{ SaveForUndo = true, ApplyGain = true, Gain =(float)(tbGain.Value)/100 });
        }

        private void tbGain_ValueChanged(object sender, EventArgs e)
        {
         
            lbGain.Text = string.Format("{0:0.00} dB", (20 * Math.Log10((double)tbGain.Value / 100)));
        }

        private void tbRMS_ValueChanged(object sender, EventArgs e)
        {
            lbRMS.Text = string.Format("{0:0.000}", RMSPreferredFromCursor(tbRMS.Value));
            Project?.Write("AudioRMS", tbRMS.Value.ToString(), "Settings");
        }

        /// <summary>
        /// The result comes from tbRMS.Value as 0.25*v/100. For example, 70 gives 0.175.
        /// </summary>
        private float RMSPreferredFromCursor(int value)
        {
            return (float)(0.25 * tbRMS.Value / 100);
        }

        private void btnMatchRMS_Click(object sender, EventArgs e)
        {
            // Rounded to 5 places, the same precision the worker uses for the measured RMS.
            StartAsyncProcessing(new AutoProcessingArgs { SaveForUndo = true, TargetRMS = Math.Round(RMSPreferredFromCursor(tbRMS.Value),5), MatchRMS = true });
        }

        private void cmbActionAfterRecording_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only user changes, while the box has focus, prompt and persist. Load's assignment
            // passes through silently.
            if (cmbActionAfterRecording.Focused)
            {
                if (cmbActionAfterRecording.SelectedIndex < cmbActionAfterRecording.Items.Count - 1)
                {
                    if (MessageBox.Show(this, Strings.PostRecordOptionWarning, Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    {
                        // Declining selects the last item. That reassignment re-enters this
                        // handler, which skips the prompt for the last item and writes its index
                        // to Project before this return runs.
                        cmbActionAfterRecording.SelectedIndex = cmbActionAfterRecording.Items.Count - 1;
                        return;
                    }
                }
                Project?.Write("ActionAfterRecording", cmbActionAfterRecording.SelectedIndex.ToString(), "Settings");
            }
        }

        /// <summary>
        /// Runs on the worker thread and replaces the shared CurrentStream field directly. start
        /// counts the trim and normalize passes already done, and its start &gt; 0 value is handed
        /// to each later WavUtils call.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //The gain will be adjusted and at the end will be applied to the audio

            float preferredGain = 1f;

            AutoProcessingArgs args = e.Argument as AutoProcessingArgs;
            
            double targetRMS = args.TargetRMS;
            double maxRMS = 0;
            double start = 0;
            int loop = 0;
            // Measured against 0 rather than the clip, so for a positive target the first step
            // always raises the gain.
            int direction = Math.Sign(targetRMS - maxRMS);
            int lastDir = direction;
            float max = 1000;
            float rmsAdjustDelta = 0.02f;
    

            if (args.Trim)
            {
                _trimDone = true;
                CurrentStream = WavUtils.TrimSilence(CurrentStream, args.TrimThreshold, args.FadeMs, start > 0);
                start += 1;
            }

            if (args.MatchRMS)
            {
                // A gain of 1 measures the clip's current RMS.
                WavUtils.ApplyGain(CurrentStream, 1, out var data, false);
                double currentRms = Math.Round(data.RMS,5);
                // Gain-search loop: it stops within 0.0009 of the target or after 1000 tries. Each
                // trial passes the same CurrentStream with the absolute gain, so trials do not
                // compound. When the RMS crosses the target the direction flips, and later steps
                // are halved: 0.02, then 0.01, and so on.
                while (Math.Abs(currentRms - targetRMS) > 0.0009 && loop < max)
                {
                    preferredGain = preferredGain + direction * rmsAdjustDelta;

                    if (lastDir != direction)
                        rmsAdjustDelta = rmsAdjustDelta / 2;

                    WavUtils.ApplyGain(CurrentStream, preferredGain, out data, false);
                    currentRms = Math.Round(data.RMS, 5);
                    lastDir = direction;
                    direction = Math.Sign(targetRMS - currentRms);

                    loop += 1;
                    // Progress is the share of the 1000-try cap used, so reaching the target early
                    // jumps straight to the 100 reported below.
                    backgroundWorker.ReportProgress(Convert.ToInt32(100*(loop/max)));
                }
                // Only this call's returned stream is kept as the new clip.
                CurrentStream = WavUtils.ApplyGain(CurrentStream, preferredGain, out data, false);
            }

            if (args.Normalize)
            {
                CurrentStream = WavUtils.Normalize(CurrentStream, start > 0);
                start += 1;
            }

            if (args.ApplyGain)
            {
                CurrentStream = WavUtils.ApplyGain(CurrentStream, args.Gain, out var data, start > 0);
            }

            backgroundWorker.ReportProgress(100);

            if (args.SaveForUndo)
                SaveForUndo(CurrentStream);
        }

   

        private void VoiceRecorder_KeyDown(object sender, KeyEventArgs e)
        {
            // Like the record button, Insert does nothing while a clip plays or is processed.
            if (e.KeyCode == Keys.Insert && btnRecordStartStop.Enabled)
            {
                if (!IsRecording)
                    StartRecording();
                else
                    StopRecording();
            }
            else if (e.KeyCode == Keys.Home)
            {
                // Unlike the button, the Home key opens the editor without saving first; a clip
                // never saved has no file to open.
                if (string.IsNullOrEmpty(FileName))
                {
                    MessageBox.Show(this, Strings.AudioNotSaved);
                    return;
                }
                ExternalEdit();
            }
        }

        /// <summary>
        /// Closing is silently refused until recording or processing has finished.
        /// </summary>
        private void VoiceRecorder_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsRecording || backgroundWorker.IsBusy)
                e.Cancel = true;
        }

        private void btnOpenExternalAudioEditor_Click(object sender, EventArgs e)
        {
            // The check is on VoiceName, so an unnamed clip cannot go to the editor from the
            // button. The Home key checks FileName instead.
            if(string.IsNullOrEmpty(VoiceName))
            {
                MessageBox.Show(this, Strings.AudioNotSaved);
                return;
            }
                
            // Saves first so the external editor opens the current audio.
            if (Save())
                ExternalEdit();
        }

        /// <summary>
        /// Once the editor call returns, the file is read back as a new undo entry and redrawn. The
        /// button stays disabled until then.
        /// </summary>
        private void ExternalEdit()
        {
            btnOpenExternalAudioEditor.Enabled = false;
            NavigatorBuilder.EditWithExternalEditor(Config, FileName);

            LoadWav(FileName);
            RefreshView();
            btnOpenExternalAudioEditor.Enabled = true;
        }
    }
}
