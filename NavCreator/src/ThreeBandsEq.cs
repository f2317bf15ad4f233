/*
 * A pass-through effect whose samples come out unchanged, whose settings serialize as an empty
 * JSON object and ignore assignments, and which has no GUI.
 */
using System.Windows.Forms;
using NAudio.Dsp;
using Newtonsoft.Json;

namespace NavCreator
{
    class ThreeBandsEq : EffectPlugin
    {
        public override string JsonSettings
        {
            get
            {
                return "{}";
            }
            set
            {
            }
        }
        public override UserControl GetGUI()
        {
            return null;
        }
        public override float Transform(float sample)
        {
            return sample;
        }
    }
}
