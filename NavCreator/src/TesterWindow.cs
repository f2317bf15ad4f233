/*
 * Builds a test phrase from word labels dropped into tagList and lets the user hear it clean and
 * processed. BuildPhrase concatenates each label's WAV into an in-memory clean stream, then
 * ProcessAudio runs SoundProcessor on it into a second stream; both streams feed a WavView and the
 * play buttons. Each label's Tag is the ListViewItem dragged from the editor, and its Name is a
 * clip name. Editor events rebuild, retarget or clear the labels, and SoundProcessor settings
 * changes reprocess. Closing only hides the window, so its phrase and subscriptions persist.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NavCreator
{
    public partial class TesterWindow : Form
    {
        private WavView _wvClean;
        private WavView _wvProcessed;
        /// <summary>
        /// Holds the concatenated phrase; _cleanWriter wrote into it, and BuildPhrase replaces both
        /// together.
        /// </summary>
        private MemoryStream _cleanStream;
        /// <summary>
        /// Holds SoundProcessor output; it is paired with _outWriter and replaced with it in
        /// ProcessAudio.
        /// </summary>
        private MemoryStream _processedStream;
        /// <summary>
        /// The label highlighted by Select; Delete removes it and a reorder drop moves it.
        /// </summary>
        private Control _Selected;
        /// <summary>
        /// The reader currently fed to _waveOut, disposed before the next Play opens another.
        /// </summary>
        private WaveFileReader _outReader;
        private WaveFileWriter _outWriter;
        private WaveFileWriter _cleanWriter;
        private NavigatorBuilder _editor;
        private WaveOut _waveOut;

        public TesterWindow(NavigatorBuilder editor) : this()
        {
            _editor = editor;
        }

        public TesterWindow()
        {
            InitializeComponent();
        }

        public void AddTagToPhrase(ListViewItem item, string wavFile)
        {
            // Each call appends one label at the end of the phrase and then rebuilds all the
            // audio.
            Label word = new Label();
            word.AutoSize = true;
            word.Text = item.Text;
            // The label keeps the dropped ListViewItem; BuildPhrase casts it back and looks the
            // word up by its Name. The label's own Name is the clip it was dropped with.
            word.Tag = item;
            word.Name = wavFile;
            tagList.Controls.Add(word);
            word.MouseDown += word_MouseDown;
            BuildPhrase();
        }

        private void TesterWindow_Load(object sender, EventArgs e)
        {
            _wvClean = new WavView();
            _wvClean.Dock = DockStyle.Fill;
            pnlClean.Controls.Add(_wvClean);

            _wvProcessed = new WavView();
            _wvProcessed.Dock = DockStyle.Fill;
            pnlProcessed.Controls.Add(_wvProcessed);

            _waveOut = new WaveOut(this.Handle);
            _waveOut.PlaybackStopped += _waveOut_PlaybackStopped;

            // These handlers stay subscribed while the form is hidden, so settings changes still
            // reprocess the phrase.
            SoundProcessor.SettingsChanged += SoundProcessor_SettingsChanged;

            _editor.FileAudioChanged += _editor_FileAudioChanged;
            _editor.FileTagChanged += _editor_FileTagChanged;
            _editor.ProjectChanged += _editor_ProjectChanged;
        }

        private void _editor_ProjectChanged(object sender, string e)
        {
            Clear();
        }

        private void _editor_FileTagChanged(object sender, FileTagChangedEventArgs e)
        {
            // The label follows its clip to the clip's new tag.
            foreach (Control control in tagList.Controls)
            {
                // Labels for other clips, and events with no new tag, are skipped.
                if (!control.Name.Equals(e.FileName) || e.NewTag == null)
                {
                    continue;
                }
                // The new tag is looked up by key in the same ListView as the old item. If that
                // item is no longer in a list or the key is missing, the label stays unchanged.
                // The audio is not rebuilt here.
                ListViewItem newTag = ((ListViewItem)control.Tag).ListView?.Items[e.NewTag];
                if (newTag != null)
                {
                    control.Tag = newTag;
                    control.Text = newTag.Text;
                }
            }
        }

        private void _editor_FileAudioChanged(object sender, FileChangedEventArgs e)
        {
            foreach (Control label in tagList.Controls)
            {
                // One match is enough, because BuildPhrase rebuilds every word.
                if (label.Name.Equals(e.FileName))
                {
                    BuildPhrase();
                    return;
                }
            }
        }

        private void SoundProcessor_SettingsChanged(object sender, EventArgs e)
        {
            ProcessAudio();
        }

        private void txtPhrase_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Link;
            (sender as TextBox).Focus();
        }

        private void txtPhrase_DragDrop(object sender, DragEventArgs e)
        {
            ListViewItem item = (e.Data.GetData(e.Data.GetFormats()[0]) as ListView.SelectedListViewItemCollection)[0];
        }

        private void BuildPhrase()
        {
            // Collects one path per label in display order. The file is looked up again from the
            // tag's Name each time, not from the label's Name. With fast checked, a word whose
            // section-1 entry names "w_f" uses WorkPath + "w_f.wav" if that file exists, and
            // otherwise the clean file.
            List<string> wavFiles = new List<string>();
            foreach (Control label in tagList.Controls)
            {
                ListViewItem tagItem = (ListViewItem)label.Tag;
                ListViewItem cleanFileItem = _editor.GetFileItem(tagItem.Name, NavigatorBuilder.GetVoicesSection(0));
                ListViewItem fastFileItem = _editor.GetFileItem(tagItem.Name, NavigatorBuilder.GetVoicesSection(1));
                // Every word needs an entry in voices section 0. Only the section 1 entry may be
                // missing, and then the clean file name is used.
                string cleanName = cleanFileItem.SubItems[0].Text;
                string fastName = fastFileItem != null ? fastFileItem.SubItems[0].Text : cleanName;
                // Paths are built by plain concatenation, so WorkPath must end with its separator.
                string cleanFile = _editor.WorkPath + cleanName + ".wav";
                string fastFile = _editor.WorkPath + fastName + ".wav";                
                if(chkFastVersion.Checked && File.Exists(fastFile))
                {
                    wavFiles.Add(fastFile);
                    continue;
                }
                wavFiles.Add(cleanFile);
            }

            // The old writer and stream are released before new ones take their place.
            if(_cleanWriter != null)
            {
                _cleanWriter.Dispose();
            }
            if(_cleanStream != null)
            {
                _cleanStream.Dispose();
            }

            _cleanStream = new MemoryStream();
            // The returned writer is kept rather than disposed. In NAudio, disposing a
            // WaveFileWriter also closes the stream it wrote, which the view and player still
            // read.
            _cleanWriter = WavUtils.Concatenate(wavFiles.ToArray(), _cleanStream);

            _wvClean.SourceStream = _cleanStream;
            ProcessAudio();
        }

        private void ProcessAudio()
        {
            if(_outWriter != null)
            {
                _outWriter.Dispose();
            }
            if(_processedStream != null)
            {
                _processedStream.Dispose();
            }
            
            _processedStream = new MemoryStream();
            _outWriter = SoundProcessor.Process(_cleanStream, _processedStream);
            // A null writer from SoundProcessor.Process clears the whole phrase, labels included.
            if(_outWriter == null)
            {
                Clear();
                return;
            }
            _wvProcessed.SourceStream = _processedStream;

            // The info labels are refreshed only after processing succeeds.
            UpdateWavInfo(_wvClean, lbCleanWavInfo);
            UpdateWavInfo(_wvProcessed, lbProcessedWavInfo);
        }

        private void UpdateWavInfo(WavView wavView, Label lbl)
        {
            // For example, a duration of 1.23456, an RMS of 0.1234 and a peak of -3.456 show as
            // "Durat.: 1.235 s - RMS: 0.12 - Peak: -3.46 dB".
            lbl.Text = string.Format("Durat.: {0:0.000} s - RMS: {1:0.00} - Peak: {2:0.00} dB", wavView.Duration, wavView.RMS, wavView.PeakIndB);
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            Play(_cleanStream);
        }

        private void btnPlayProcessed_Click(object sender, EventArgs e)
        {
            Play(_processedStream);
        }

        private void Play(Stream stream)
        {
            // The stream is null before any phrase is built and after Clear.
            if (stream == null)
            {
                return;
            }

            try
            {
                // Rewinds so that the reader parses the WAV header from the start.
                stream.Position = 0;
                // The player lets go of the old reader before it is disposed.
                _waveOut.Stop();
                if (_outReader != null)
                {
                    _outReader.Dispose();
                }
                _outReader = new WaveFileReader(stream);

                _waveOut.Init(_outReader);
                _waveOut.Play();
            }
            catch
            {
                // Not supported stream...
            } 
        }

        private void _waveOut_PlaybackStopped(object sender, StoppedEventArgs e)
        {            
        }

        private void tagList_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void tagList_DragEnter(object sender, DragEventArgs e)
        {
            // Only the first data format is examined. A ListViewItem from the editor's list is a
            // new word; anything else is treated as a label being reordered.
            var data = e.Data.GetData(e.Data.GetFormats()[0]);
            if(data.GetType() == typeof(ListViewItem))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }
            e.Effect = DragDropEffects.Copy;
        }

        private void tagList_DragDrop(object sender, DragEventArgs e)
        {
            var data = e.Data.GetData(e.Data.GetFormats()[0]);
            // Non-item data means word_MouseDown started the drag, so this moves _Selected instead
            // of adding.
            if(data.GetType() != typeof(ListViewItem))
            {
                if (_Selected == null)
                {
                    return;
                }
                List<Control> list = tagList.Controls.Cast<Control>().ToList();
                for (int i = 0; i < list.Count; i++)
                {
                    // The drop point arrives in screen coordinates and is converted to tagList's
                    // client area to compare with label bounds.
                    var point = tagList.PointToClient(new Point(e.X, e.Y));
                    var bounds = list[i].Bounds;
                    if (bounds.Contains(point.X, point.Y))
                    {
                        // For labels A, B, C, dropping C on A (i = 0) gives [A, B] then [C, A, B].
                        // Dropping A on C (i = 2) gives [B, C] then [B, C, A]. Re-adding the
                        // controls in this order makes the flow panel lay them out in that order.
                        list.Remove(_Selected);
                        list.Insert(i, _Selected);
                        tagList.Controls.Clear();
                        foreach (var l in list)
                        {
                            tagList.Controls.Add(l);
                        }
                        Select(list[i]);
                        BuildPhrase();
                        return;
                    }
                }
                // A drop that lands on no label leaves the order unchanged.
                return;
            }

            ListViewItem word = data as ListViewItem;
            // With fast checked, the word needs a section-1 entry, and otherwise a section-0
            // entry. The entry's Text becomes the label's Name.
            ListViewItem item = _editor.GetFileItem(word.Name, chkFastVersion.Checked ? NavigatorBuilder.GetVoicesSection(1) : NavigatorBuilder.GetVoicesSection(0));
            if (item != null)
            {
                AddTagToPhrase(word, item.Text);
            }
            else
            {
                MessageBox.Show(this, Strings.NoTagAudio);
            }
        }

        private void word_MouseDown(object sender, MouseEventArgs e)
        {
            Control word = (sender as Control);            
            // Any mouse button selects the label, but only the left button starts a drag. The drag
            // carries the label's Name string.
            Select(word);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            DoDragDrop(word.Name, DragDropEffects.Copy);
        }

        private void Select(Control control)
        {
            // Clears the highlight from every other label so that only one label appears selected.
            foreach(Control l in tagList.Controls)
            {
                if(l != control)
                {
                    l.BackColor = Color.Transparent;
                    l.ForeColor = Color.Black;
                }
            }
            control.BackColor = Color.Blue;
            control.ForeColor = Color.White;            
            _Selected = control;
        }

        private void TesterWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Delete before the focused control does.
            if(e.KeyCode != Keys.Delete || _Selected == null)
            {
                return;
            }
            tagList.Controls.Remove(_Selected);
            _Selected = null;
            BuildPhrase();
        }

        private void TesterWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps the form, its phrase and its subscriptions for
            // the next time it is shown.
            e.Cancel = true;
            this.Hide();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        private void Clear()
        {
            // Guards calls made before the designer controls exist.
            if (tagList == null)
            {
                return;
            }
            tagList.Controls.Clear();
            _Selected = null;
            // The streams go too, so play and reprocessing find no phrase.
            _cleanStream = null;
            _processedStream = null;

            _wvProcessed.SourceStream = null;
            _wvClean.SourceStream = null;

            lbCleanWavInfo.Text = string.Empty;
            lbProcessedWavInfo.Text = string.Empty;
        }

        private void chkFastVersion_Click(object sender, EventArgs e)
        {
            // Rebuilds so that each word chooses again between its fast and clean file.
            BuildPhrase();
        }
    }
}
