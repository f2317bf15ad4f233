/*
 * Draws a live level bar for an audio device. A WinForms timer ticks every 50 ms while enabled,
 * and each tick reads the device's master peak and repaints. OnPaint then fills a rectangle whose
 * width is proportional to that peak. Disabling the timer also zeroes the stored level, so the bar
 * clears instead of freezing at its last height.
 */
using NAudio.CoreAudioApi;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NavCreator
{
    /// <summary>
    /// Shows the peak level of Device as a bar, polled every 50 ms while Monitor is true.
    /// </summary>
    public class AudioMeter : Control
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        private float _level;

        public AudioMeter()
        {
            DoubleBuffered = true;
            _timer.Tick += _timer_Tick;
        }

        public MMDevice Device { get; set; }

        /// <summary>
        /// Turning it off empties the bar.
        /// </summary>
        public bool Monitor
        {
            get { return _timer.Enabled; }
            set
            {
                _timer.Enabled = value;
                if (!value)
                {
                    _level = 0;
                    Invalidate();
                }
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // MasterPeakValue runs from 0 to 1, so a peak of 0.5 on a 200-pixel-wide meter fills
            // 100 pixels. With no device set, the bar stays empty.
            _level = Device != null ? Device.AudioMeterInformation.MasterPeakValue : 0;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using Brush brush = new SolidBrush(ForeColor);
            e.Graphics.FillRectangle(brush, 0, 0, Width * _level, Height);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not in a components container, so it has to be disposed here.
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
