/*
 * Drives the VoiceRecorder dialog end to end. NAVCREATOR_AUDIO_IN names a WAV file that is fed in
 * as the microphone input, and the second test sets Config's AudioEditor to a shell script that
 * rewrites the clip. WhenShown opens the modal recorder from the main window and runs the checks
 * inside it from a timer tick, then rethrows any failure once the dialog has closed. Current waits
 * for the recorder's background worker before decoding the shown clip, using RulesTests' Wav and
 * Samples to convert between float samples and WAV streams.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using NavCreator;
using Xunit;

namespace Tests
{
    public class RecorderTests
    {
        /// <summary>
        /// Runs open, which shows a modal T, and drives the T once it is up; a failure closes the
        /// window and is thrown after open returns.
        /// </summary>
        internal static void WhenShown<T>(Action open, Action<T> drive) where T : Form
        {
            // Kept outside the tick so an assertion that fails inside the modal loop can be
            // rethrown on the test's own stack once open returns.
            Exception failure = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Polls every 100 ms until a T is open.
                    var form = Application.OpenForms.OfType<T>().FirstOrDefault();
                    if (form == null)
                    {
                        // Another modal window (a message box) instead of T fails the test.
                        foreach (var other in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        {
                            // The failure is recorded and the window is cancelled, so open returns
                            // instead of hanging on a box nobody answers.
                            failure = new InvalidOperationException(typeof(T).Name + " not shown: " + other.Text);
                            other.DialogResult = DialogResult.Cancel;
                        }
                        return;
                    }
                    // Stopped before drive because drive pumps messages, and a later tick would
                    // otherwise run drive a second time.
                    timer.Stop();
                    try
                    {
                        drive(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        // Closing the failed T ends open's modal loop; otherwise the test would
                        // hang.
                        form.Close();
                    }
                };
                timer.Start();
                open();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        static void Click(Form form, string button) => Ui.Get<Button>(form, button).PerformClick();

        /// <summary>
        /// The clip the recorder shows, once its worker is done.
        /// </summary>
        static float[] Current(VoiceRecorder recorder)
        {
            // Pumps at least once so that a click's work has started before IsBusy is checked,
            // then keeps pumping until the worker is idle.
            do
                Ui.Pump(100);
            while (Ui.Get<BackgroundWorker>(recorder, "backgroundWorker").IsBusy);
            return RulesTests.Samples(Ui.Get<MemoryStream>(recorder, "CurrentStream"));
        }

        /// <summary>
        /// Root mean square: a constant 0.25 gives 0.25, and a sine at peak A gives about 0.707·A.
        /// </summary>
        static double Rms(float[] samples) => Math.Sqrt(samples.Average(s => s * s));

        [Fact]
        public void RecordedClipIsTrimmedGainedMatchedNormalizedAndSaved()
        {
            Ui.NewDocuments();
            // 0.1 s of silence, then 0.2 s of a 440 Hz tone at half scale; then the microphone
            // gives silence.
            var input = Ui.Documents + "/in.wav";
            // 13230 samples at 44100 Hz are 0.3 s; the first 4410, which are 0.1 s, are zero.
            File.WriteAllBytes(input, RulesTests.Wav(Enumerable.Range(0, 13230).Select(i => i < 4410 ? 0 : (float)(0.5 * Math.Sin(i * 2 * Math.PI * 440 / 44100)))).ToArray());
            Environment.SetEnvironmentVariable("NAVCREATOR_AUDIO_IN", input);
            try
            {
                using var form = Ui.Show();
                // CreateProject returns the .nbp path, and new clips go to the work folder beside
                // it.
                var work = Path.GetDirectoryName(Ui.CreateProject(form)) + "/work/";
                float[] saved = null;
                WhenShown<VoiceRecorder>(() => Ui.Click(form, "tsbButtonNewAudio"), recorder =>
                {
                    Click(recorder, "btnRecordStartStop");
                    // Recording runs for 800 ms, longer than the 0.3 s file, which is why at least
                    // 0.4 s of audio is expected.
                    Ui.Pump(800);
                    Click(recorder, "btnRecordStartStop");
                    var recorded = Current(recorder);
                    Assert.True(recorded.Length >= 0.4 * 44100);
                    // A peak of 0.5 is the tone's half scale, carried through unchanged.
                    Assert.Equal(0.5, recorded.Max(), 2);

                    Click(recorder, "btnTrim");
                    // Trimming leaves about the 0.2 s tone plus its fade, between 8820 and 13230
                    // samples.
                    Assert.InRange(Current(recorder).Length, 0.2 * 44100, 0.3 * 44100);
                    // A slider value of 150 scales the samples by 1.5, so the 0.5 peak becomes
                    // 0.75.
                    Ui.Get<TrackBar>(recorder, "tbGain").Value = 150;
                    Click(recorder, "btnGain");
                    Assert.Equal(0.75, Current(recorder).Max(), 2);
                    // The RMS slider comes from the project's [Settings] AudioRMS=75: 0.1875.
                    Click(recorder, "btnMatchRMS");
                    Assert.InRange(Rms(Current(recorder)), 0.186, 0.189);
                    // Normalize has no button here and is called by name; it raises the peak to 1.
                    Ui.Call(recorder, "Normalize");
                    Assert.Equal(1, Current(recorder).Max(), 2);

                    // Undo goes back to the RMS-matched clip, and Redo brings back the normalized
                    // one, after which there is nothing left to redo.
                    Click(recorder, "btnUndo");
                    Assert.InRange(Rms(Current(recorder)), 0.186, 0.189);
                    Click(recorder, "btnRedo");
                    saved = Current(recorder);
                    Assert.False(Ui.Get<Button>(recorder, "btnRedo").Enabled);
                    // A save that fails is shown and keeps the recorder open.
                    Directory.Delete(work);
                    Assert.Single(Ui.Answer(DialogResult.OK, () => Click(recorder, "btnSave"), recorder));
                    // A DialogResult still at None means the recorder did not close.
                    Assert.Equal(DialogResult.None, recorder.DialogResult);
                    Directory.CreateDirectory(work);
                    Click(recorder, "btnSave");
                });
                // The first clip saved is named 1.wav and is listed as 1; its samples equal the
                // last ones shown.
                Assert.Equal(saved, RulesTests.Samples(new MemoryStream(File.ReadAllBytes(work + "1.wav"))));
                Assert.Equal("1", Ui.Get<ListView>(form, "lvFiles").Items[0].Text);
                Ui.Answer(DialogResult.Yes, form.Close);
            }
            finally
            {
                Environment.SetEnvironmentVariable("NAVCREATOR_AUDIO_IN", null);
            }
        }

        [Fact]
        public void ExternalEditorRewritesTheClipAndTheRecorderReloadsIt()
        {
            Ui.NewDocuments();
            var config = new global::MIVENOR.IniFile(Ui.Documents + "/Config.ini");
            // With no AudioEditor entry in Config.ini, editing only shows the no-editor message.
            Assert.Equal(new[] { Strings.NoAudioEditor }, Ui.Answer(DialogResult.OK, () => NavigatorBuilder.EditWithExternalEditor(config, "1.wav")));

            // The editor gets the program's Windows path: the script turns it into a Unix one.
            var edited = Ui.Documents + "/edited.wav";
            File.WriteAllBytes(edited, RulesTests.Wav(new float[300]).ToArray());
            var editor = Ui.Documents + "/editor.sh";
            // The script copies edited.wav over its first argument after turning backslashes into
            // slashes; printf '%s' passes the path through without treating backslashes as
            // escapes.
            File.WriteAllText(editor, "#!/bin/sh\ncp \"" + edited + @""" ""$(printf '%s' ""$1"" | tr '\\' /)""" + "\n");
            // Marks the script executable; this needs chmod, so the test needs a Unix-like system.
            Process.Start(new ProcessStartInfo("chmod", "+x \"" + editor + "\"") { UseShellExecute = false }).WaitForExit();
            config.Write("AudioEditor", editor, "Options");

            using var form = Ui.Show();
            var work = Path.GetDirectoryName(Ui.CreateProject(form)) + "/work/";
            // 1000 silent samples, then a rescan so the list has a clip to select before the
            // recorder opens on it.
            File.WriteAllBytes(work + "1.wav", RulesTests.Wav(new float[1000]).ToArray());
            Ui.Click(form, "tsmReloadFolder");
            Ui.Get<ListView>(form, "lvFiles").Items[0].Selected = true;
            WhenShown<VoiceRecorder>(() => Ui.Click(form, "recordNewToolStripMenuItem"), recorder =>
            {
                Click(recorder, "btnOpenExternalAudioEditor");
                // The editor's 300-sample file replaces the clip in the recorder, and undo
                // restores the 1000 samples.
                Assert.Equal(300, Current(recorder).Length);
                Click(recorder, "btnUndo");
                Assert.Equal(1000, Current(recorder).Length);
                // Insert starts no recording while the clip plays.
                Click(recorder, "btnPlay");
                Ui.Call(recorder, "VoiceRecorder_KeyDown", recorder, new KeyEventArgs(Keys.Insert));
                var recording = recorder.IsRecording;
                // If Insert did start a recording, a second Insert stops it before the assertions,
                // so a failing test does not leave the recorder recording.
                if (recording)
                    Ui.Call(recorder, "VoiceRecorder_KeyDown", recorder, new KeyEventArgs(Keys.Insert));
                // Playback must not change the clip, which still holds its 1000 samples.
                var length = Current(recorder).Length;
                Assert.False(recording);
                Assert.Equal(1000, length);
                recorder.Close();
            });
            // work/1.wav keeps the editor's 300 samples after the recorder closes.
            Assert.Equal(300, RulesTests.Samples(new MemoryStream(File.ReadAllBytes(work + "1.wav"))).Length);
            Ui.Answer(DialogResult.Yes, form.Close);
        }
    }
}
