using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NavCreator
{
    /// <summary>
    /// Draws the waveform of a WAV stream and measures it. The stream is read from a copy of its
    /// bytes when it is set, so the caller's position does not move.
    /// </summary>
    public class WavView : Control
    {
        private MemoryStream _sourceStream;
        private float[] _samples = new float[0];

        public WavView()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public double Duration { get; private set; }

        /// <summary>
        /// Linear, measured like WavUtils.ApplyGain does, so it compares with the match-RMS target.
        /// </summary>
        public double RMS { get; private set; }

        public double PeakIndB { get; private set; }

        /// <summary>
        /// Null, or a stream that isn't a readable WAV, clears the view.
        /// </summary>
        public MemoryStream SourceStream
        {
            get { return _sourceStream; }
            set
            {
                _sourceStream = value;
                List<float> samples = new List<float>();
                Duration = 0;
                try
                {
                    using WaveFileReader reader = new WaveFileReader(new MemoryStream(value.ToArray()));
                    float[] frame;
                    while ((frame = reader.ReadNextSampleFrame()) != null)
                        samples.AddRange(frame);
                    Duration = reader.TotalTime.TotalSeconds;
                }
                catch { }

                _samples = samples.ToArray();
                double sum = 0;
                float peak = 0;
                foreach (float s in _samples)
                {
                    sum += s * s;
                    peak = Math.Max(peak, Math.Abs(s));
                }
                RMS = _samples.Length > 0 ? Math.Sqrt(sum / _samples.Length) : 0;
                PeakIndB = 20 * Math.Log10(peak);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float mid = Height / 2f;
            using Pen pen = new Pen(ForeColor);
            e.Graphics.DrawLine(pen, 0, mid, Width, mid);
            if (_samples.Length == 0)
                return;

            // Each column spans from the lowest to the highest sample of its share of the clip.
            for (int x = 0; x < Width; x++)
            {
                long from = (long)_samples.Length * x / Width;
                long to = Math.Max(from + 1, (long)_samples.Length * (x + 1) / Width);
                float min = 0, max = 0;
                for (long i = from; i < to; i++)
                {
                    min = Math.Min(min, _samples[i]);
                    max = Math.Max(max, _samples[i]);
                }
                e.Graphics.DrawLine(pen, x, mid - max * mid, x, mid - min * mid);
            }
        }
    }
}
