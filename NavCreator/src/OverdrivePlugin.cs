/*
 * Applies soft clipping to single samples. Samples above 2/3 in magnitude clip to ±1, samples
 * between 1/3 and 2/3 follow a quadratic curve, and smaller samples are multiplied by Gain.
 * JsonSettings stores and restores Gain as a one-field JSON object.
 */
using Newtonsoft.Json.Linq;
using System.Globalization;
using System.Windows.Forms;

namespace NavCreator
{
    class OverdrivePlugin : GainPlugin
    {
        public override string JsonSettings
        {
            // Doubled braces print literal braces; the invariant culture keeps a decimal point,
            // giving e.g. {Gain: 0.5}.
            get => string.Format("{{Gain: {0}}}", Gain.ToString(CultureInfo.InvariantCulture));

            set => Gain = (float)JObject.Parse(value)["Gain"];
        }

        public override UserControl GetGUI() => new OverdriveControl();

        public override float Transform(float sample)
        {
            float s1 = 1f / 3;
            float s2 = 2f / 3;
            if (sample > s2)
                return 1;
            else if (sample > s1)
                return (float)((3.0 - (2.0 - 3.0 * sample) * (2.0 - 3.0 * sample)) / 3.0);
            else if (sample < -s2)
                return -1;
            else if (sample < -s1)
                return (float)(-(3.0 - (2.0 + 3.0 * sample) * (2.0 + 3.0 * sample)) / 3.0);
            else
                return Gain * sample;
        }
    }
}
