/*
 * Audio effects that each turn one float sample into another, plus MD5 hashing helpers.
 * FilterPlugin adds filter settings and saves or loads them as a JSON string. The low-pass,
 * high-pass and band-pass classes each hold an NAudio BiQuadFilter and build a new one whenever
 * any setting changes. Their Transform runs the sample through that filter and then multiplies it
 * by Gain. GainPlugin only scales and clamps the sample, and Hashing turns a string's MD5 digest
 * into uppercase hex.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using NAudio.Wave;
using System.Security.Cryptography;
using System.Text;
using NAudio.Dsp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NavCreator
{
    [AttributeUsage(AttributeTargets.All)]
    internal class EffectParam : System.Attribute
    {
        /// <summary>
        /// Initializes a new instance of the EffectParam class
        /// </summary>
        public EffectParam() { }
    }

    /// <summary>
    /// Base for the three biquad filters; adds the four filter settings and the JSON form of them.
    /// </summary>
    abstract class FilterPlugin : EffectPlugin, IGenericFilter
    {
        public abstract float Q { get; set; }
        public abstract float SampleRate { get; set; }
        public abstract float CutoffFrequency { get; set; }
        public abstract float Gain { get; set; }
        /// <summary>
        /// CutoffMin and CutoffMax are fixed per filter type; the CutoffFrequency setters do not
        /// hold the value inside this range.
        /// </summary>
        public abstract float CutoffMin { get; }

        public abstract float CutoffMax { get; }

        public override string JsonSettings
        {
            get
            {
                // Keys are written without quotes, which JObject.Parse in the setter accepts.
                // Invariant culture keeps '.' as the decimal mark, so the defaults give {Q: 0.5,
                // SampleRate: 44100, CutoffFrequency: 100, Gain: 1} in any locale.
                return $"{{Q: {Q.ToString(CultureInfo.InvariantCulture)}, SampleRate: {SampleRate.ToString(CultureInfo.InvariantCulture)}, CutoffFrequency: {CutoffFrequency.ToString(CultureInfo.InvariantCulture)}, Gain: {Gain.ToString(CultureInfo.InvariantCulture)}}}" ;
            }
            set
            {
                // Each assignment below goes through a property setter, so the filter is rebuilt
                // four times. Only the last build uses all four new values.
                var effect = JObject.Parse(value);
                Q = (float)effect["Q"];
                SampleRate = (float)effect["SampleRate"];
                CutoffFrequency = (float)effect["CutoffFrequency"];
                Gain = (float)effect["Gain"];
            }
        }        
    }


    class GainPlugin : EffectPlugin
    {
        public float Gain { get; set; }
        public override string JsonSettings
        {
            get
            {
                // Same unquoted-key, invariant-culture format as FilterPlugin, holding only Gain.
                return $"{{Gain: {Gain.ToString(CultureInfo.InvariantCulture)}}}";
            }
            set
            {
                var effect = JObject.Parse(value);
                Gain = (float)effect["Gain"];
            }
        }
        public override UserControl GetGUI()
        {
            return new GainControl();
        }

        public override float Transform(float sample)
        {
            // The result is capped at 1 and -1: with Gain 2, a sample of 0.8 gives 1 rather than 1.6.
            return Math.Max(-1f, Math.Min(1f, sample * Gain));
        }
    }

    static class Hashing
    {
        /// <summary>
        /// ASCII encoding turns each non-ASCII character into '?', so this matches MD5Hash only for
        /// pure ASCII input.
        /// </summary>
        public static string OldMD5Hash(string s)
        {
            using (var md5 = MD5.Create())
            {
                var inputBytes = Encoding.ASCII.GetBytes(s);
                return ToHex(md5.ComputeHash(inputBytes), true);
            }
        }

        public static string MD5Hash(string s)
        {
            using (var md5 = MD5.Create())
            {
                var inputBytes = Encoding.UTF8.GetBytes(s);
                return ToHex(md5.ComputeHash(inputBytes), true);
            }
        }

        /// <summary>
        /// Each byte becomes exactly two hex digits (byte 10 gives "0A" or "0a"), so an MD5 digest
        /// gives 32 characters.
        /// </summary>
        public static string ToHex(byte[] bytes, bool upperCase)
        {
            StringBuilder result = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
                result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
            return result.ToString();
        }
    }

    class LowPassFilter : FilterPlugin
    {
        /// <summary>
        /// Rebuilt by every property setter, including Gain, so the filter always matches the
        /// current settings.
        /// </summary>
        private BiQuadFilter filter;
        private float _Q, _SampleRate, _CutoffFrequency, _Gain;


        public override float Gain
        {
            get { return _Gain; }
            set
            {
                // Gain does not change the filter itself; it is applied after filtering in
                // Transform.
                _Gain = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }
        public override float Q
        {
            get { return _Q; }
            set
            {
                _Q = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }

        public override float CutoffMin => 60;

        public override float CutoffMax => 280;

        public override float SampleRate
        {
            get { return _SampleRate; }
            set
            {
                _SampleRate = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }
        public override float CutoffFrequency
        {
            get { return _CutoffFrequency; }
            set
            {
                _CutoffFrequency = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }

        /// <summary>
        /// Sets the backing fields directly instead of the properties, so the filter is built once,
        /// from all the defaults together.
        /// </summary>
        public LowPassFilter()
        {
            // Default
            _Q = 0.5f;
            _SampleRate = 44100f;
            _CutoffFrequency = 100f;
            _Gain = 1;
            filter = RecomputeFilter();
        }

        private BiQuadFilter RecomputeFilter()
        {
            // NAudio derives the low-pass coefficients from the sample rate, the cutoff frequency
            // and Q.
            return BiQuadFilter.LowPassFilter(_SampleRate, _CutoffFrequency, _Q);
        }

        public override float Transform(float sample)
        {
            if (filter == null) return sample;
            // Gain is applied without clamping, unlike GainPlugin: with Gain 2, a filter output of
            // 0.7 gives 1.4.
            return Gain * filter.Transform(sample);
        }

        public override UserControl GetGUI()
        {
            return new FilterControl();
        }
    }

    /// <summary>
    /// Same pattern as LowPassFilter, but it passes frequencies above the cutoff. The cutoff
    /// defaults to 5000 Hz, inside its 2000 to 10000 range.
    /// </summary>
    class HighPassFilter : FilterPlugin
    {
        private BiQuadFilter filter;
        private float _Q, _SampleRate, _CutoffFrequency, _Gain;

        public override float Gain
        {
            get { return _Gain; }
            set
            {
                _Gain = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }
        public override float Q
        {
            get { return _Q; }
            set
            {
                _Q = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }
        public override float SampleRate
        {
            get { return _SampleRate; }
            set
            {
                _SampleRate = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }

        public override float CutoffMin => 2000;

        public override float CutoffMax => 10000;

        public override float CutoffFrequency
        {
            get { return _CutoffFrequency; }
            set
            {
                _CutoffFrequency = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }

        /// <summary>
        /// Writes the fields directly so the filter is built only once, from the defaults.
        /// </summary>
        public HighPassFilter()
        {
            // Default
            _Q = 0.5f;
            _SampleRate = 44100f;
            _CutoffFrequency = 5000;
            _Gain = 1;
            filter = RecomputeFilter();
        }

        private BiQuadFilter RecomputeFilter()
        {
            // NAudio's high-pass biquad, taking the same three inputs as the low-pass version.
            return BiQuadFilter.HighPassFilter(_SampleRate, _CutoffFrequency, _Q);
        }

        public override float Transform(float sample)
        {
            if (filter == null) return sample;
            // The filtered sample is scaled by Gain with no limit.
            return Gain * filter.Transform(sample);
        }

        public override UserControl GetGUI()
        {
            return new FilterControl();
        }
    }

    /// <summary>
    /// Band-pass variant centred on CutoffFrequency, 500 Hz by default, within a 200 to 2000 range.
    /// It is the only class here that marks its settings with EffectParam.
    /// </summary>
    class BandPassFilter : FilterPlugin
    {
        private BiQuadFilter filter;
        private float _Q, _SampleRate, _CutoffFrequency, _Gain;

        public override float Gain
        {
            get { return _Gain; }
            set
            {
                _Gain = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }

        public override float CutoffMin => 200;

        public override float CutoffMax => 2000;
        /// <summary>
        /// EffectParam marks this property; the attribute has no members, so it only tags the
        /// property.
        /// </summary>
        [EffectParam]
        public override float Q
        {
            get { return _Q; }
            set
            {
                _Q = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }
        [EffectParam]
        public override float SampleRate
        {
            get { return _SampleRate; }
            set
            {
                _SampleRate = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }
        [EffectParam]
        public override float CutoffFrequency
        {
            get { return _CutoffFrequency; }
            set
            {
                _CutoffFrequency = value;
                // Recompute filter
                filter = RecomputeFilter();
            }
        }

        /// <summary>
        /// Fields are set directly, so the single RecomputeFilter call sees all the defaults at
        /// once.
        /// </summary>
        public BandPassFilter()
        {
            // Default
            _Q = 0.5f;
            _SampleRate = 44100f;
            _CutoffFrequency = 500;
            _Gain = 1;
            filter = RecomputeFilter();
        }

        private BiQuadFilter RecomputeFilter()
        {
            // With constant peak gain, the output at the centre frequency stays at the input level
            // whatever Q is. A higher Q narrows the band around CutoffFrequency.
            return BiQuadFilter.BandPassFilterConstantPeakGain(_SampleRate, _CutoffFrequency, _Q);
        }

        public override float Transform(float sample)
        {
            if (filter == null) return sample;
            // As in the other filters, Gain scales the output after filtering, with no clamping.
            return Gain * filter.Transform(sample);
        }

        public override UserControl GetGUI()
        {
            return new FilterControl();
        }
    }
}
