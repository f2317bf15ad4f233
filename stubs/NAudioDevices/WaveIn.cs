// Stand-in for NAudio's WaveIn (NAudio.WinMM, the winmm.dll waveIn* calls): there is no sound card here.
// One device, "Stand-in microphone". Recording delivers, at its real pace in buffers of 100 ms, the
// WAV file that NAVCREATOR_AUDIO_IN names, as it is when its format is the one asked for, otherwise
// converted (to 16-bit or float, mono or stereo, any rate); after the end of the file, and when the
// variable is unset, silence.
using NAudio.CoreAudioApi;
using NAudio.Wave.SampleProviders;
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveIn : IDisposable
    {
        private readonly SynchronizationContext _context;
        private Thread _thread;
        private volatile bool _recording;

        public event EventHandler<WaveInEventArgs> DataAvailable;

        public WaveIn()
        {
            _context = SynchronizationContext.Current;
            WaveFormat = new WaveFormat(8000, 16, 1);
        }

        public static int DeviceCount => 1;

        public static WaveInCapabilities GetCapabilities(int devNumber)
        {
            return new WaveInCapabilities("Stand-in microphone", SupportedWaveFormat.WAVE_FORMAT_4M16);
        }

        public int DeviceNumber { get; set; }

        public WaveFormat WaveFormat { get; set; }

        public void StartRecording()
        {
            if (_recording)
                throw new InvalidOperationException("Already recording");
            bool isFloat = WaveFormat.Encoding == WaveFormatEncoding.IeeeFloat;
            if (!isFloat && WaveFormat.BitsPerSample != 16)
                throw new NotSupportedException("Stand-in microphone: 16-bit or float only");

            WaveFileReader reader = null;
            IWaveProvider source = null;
            string file = Environment.GetEnvironmentVariable("NAVCREATOR_AUDIO_IN");
            if (!string.IsNullOrEmpty(file))
            {
                reader = new WaveFileReader(file);
                source = reader;
                if (!reader.WaveFormat.Equals(WaveFormat))
                {
                    ISampleProvider samples = reader.ToSampleProvider();
                    if (samples.WaveFormat.SampleRate != WaveFormat.SampleRate)
                        samples = new WdlResamplingSampleProvider(samples, WaveFormat.SampleRate);
                    if (samples.WaveFormat.Channels != WaveFormat.Channels)
                        samples = WaveFormat.Channels == 1 ? samples.ToMono() : samples.ToStereo();
                    source = isFloat ? samples.ToWaveProvider() : samples.ToWaveProvider16();
                }
            }

            _recording = true;
            _thread = new Thread(() => Run(reader, source, isFloat)) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// Buffers still on their way to the UI thread are dropped, so none arrives after this.
        /// </summary>
        public void StopRecording()
        {
            _recording = false;
            _thread?.Join();
            _thread = null;
        }

        public void Dispose()
        {
            StopRecording();
        }

        private void Run(WaveFileReader reader, IWaveProvider source, bool isFloat)
        {
            int size = WaveFormat.AverageBytesPerSecond / 10 / WaveFormat.BlockAlign * WaveFormat.BlockAlign;
            long delivered = 0;
            Stopwatch clock = Stopwatch.StartNew();
            while (_recording)
            {
                // A buffer is handed over once the time it lasts has passed.
                long wait = (delivered + size) * 1000 / WaveFormat.AverageBytesPerSecond - clock.ElapsedMilliseconds;
                if (wait > 0)
                    Thread.Sleep((int)wait);
                byte[] buffer = new byte[size];
                int read = 0, n;
                while (source != null && read < size && (n = source.Read(buffer, read, size - read)) > 0)
                    read += n;
                delivered += size;

                float peak = 0;
                for (int i = 0; i < read; i += isFloat ? 4 : 2)
                    peak = Math.Max(peak, Math.Abs(isFloat ? BitConverter.ToSingle(buffer, i) : BitConverter.ToInt16(buffer, i) / 32768f));
                AudioMeterInformation.CapturePeak = peak;

                SendOrPostCallback available = _ =>
                {
                    if (_recording)
                        DataAvailable?.Invoke(this, new WaveInEventArgs(buffer, size));
                };
                if (_context != null)
                    _context.Post(available, null);
                else
                    available(null);
            }
            reader?.Dispose();
            AudioMeterInformation.CapturePeak = 0;
        }
    }
}
