// Stand-in for NAudio's WaveOut (NAudio.WinMM, the winmm.dll waveOut* calls): there is no sound card here.
// Playback reads the provider at its real pace, in blocks of 50 ms, on a background thread. When
// NAVCREATOR_AUDIO_OUT names a folder, each Play writes what it played there to a new numbered
// file (play-0001.wav, play-0002.wav, ...), so a run can check what was heard.
using NAudio.CoreAudioApi;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace NAudio.Wave
{
    public class WaveOut : IDisposable
    {
        private static int _fileNumber;
        private readonly Control _window;
        private IWaveProvider _source;
        private Thread _thread;
        private volatile bool _stopping;
        private bool _disposed;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public WaveOut(IntPtr windowHandle)
        {
            // The real class posts its callbacks to the window, so they run on the window's thread.
            _window = Control.FromHandle(windowHandle);
        }

        public void Init(IWaveProvider waveProvider)
        {
            if (_thread != null)
                throw new InvalidOperationException("Can't re-initialize during playback");
            _source = waveProvider;
        }

        public void Play()
        {
            if (_source == null)
                throw new InvalidOperationException("Must call Init first");
            if (_thread != null)
                return;
            _stopping = false;
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// Returns once the provider is no longer read. PlaybackStopped follows on the UI thread.
        /// </summary>
        public void Stop()
        {
            if (_thread == null)
                return;
            _stopping = true;
            _thread.Join();
            _thread = null;
        }

        public void Dispose()
        {
            Stop();
            _disposed = true;
        }

        private void Run()
        {
            Thread thread = Thread.CurrentThread;
            Exception error = null;
            WaveFileWriter writer = null;
            WaveFormat format = _source.WaveFormat;
            try
            {
                string folder = Environment.GetEnvironmentVariable("NAVCREATOR_AUDIO_OUT");
                if (!string.IsNullOrEmpty(folder))
                {
                    string file;
                    do
                        file = Path.Combine(folder, string.Format("play-{0:0000}.wav", Interlocked.Increment(ref _fileNumber)));
                    while (File.Exists(file));
                    writer = new WaveFileWriter(file, format);
                }

                byte[] buffer = new byte[format.AverageBytesPerSecond / 20 / format.BlockAlign * format.BlockAlign];
                float[] samples = new float[buffer.Length];
                long played = 0;
                Stopwatch clock = Stopwatch.StartNew();
                int read;
                while (!_stopping && (read = _source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    writer?.Write(buffer, 0, read);
                    float peak = 0;
                    int count = new RawSourceWaveStream(buffer, 0, read, format).ToSampleProvider().Read(samples, 0, samples.Length);
                    for (int i = 0; i < count; i++)
                        peak = Math.Max(peak, Math.Abs(samples[i]));
                    AudioMeterInformation.RenderPeak = peak;

                    // The block lasts until the clock reaches its end.
                    played += read;
                    long wait = played * 1000 / format.AverageBytesPerSecond - clock.ElapsedMilliseconds;
                    if (wait > 0)
                        Thread.Sleep((int)wait);
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            writer?.Dispose();
            AudioMeterInformation.RenderPeak = 0;

            SendOrPostCallback stopped = _ =>
            {
                if (_thread == thread)
                    _thread = null;
                if (!_disposed)
                    PlaybackStopped?.Invoke(this, new StoppedEventArgs(error));
            };
            if (_window == null)
            {
                stopped(null);
                return;
            }
            try
            {
                _window.BeginInvoke(stopped, (object)null);
            }
            catch (InvalidOperationException)
            {
                // The window is gone, and with it the real class's callback.
            }
        }
    }
}
