/*
 * Holds the loudness figures that WavUtils.ApplyGain reports, plus the contracts for per-sample
 * effects, filter settings, and plugin controls that raise Changed.
 */
using System;
using System.Windows.Forms;

namespace NavCreator
{
    public struct AudioPowerData
    {
        public double RMS;
        public double PeakAsdB;
    }

    interface IEffect
    {
        float Transform(float sample);
        bool Enabled { set; get; }
    }

    interface IGenericFilter
    {
        float Q { get; set; }
        float SampleRate { get; set; }
        float CutoffFrequency { get; set; }
    }

    interface IAudioPluginControl
    {
        event EventHandler Changed;
    }
}
