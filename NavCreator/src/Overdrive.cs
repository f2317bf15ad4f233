/*
 * Pass-through effect: each sample comes back unchanged, settings serialize as an empty JSON
 * object, and it offers no editor control.
 */
using System.Windows.Forms;

namespace NavCreator
{
    class Overdrive : EffectPlugin
    {
        public override string JsonSettings { get => "{}"; set {; } }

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
