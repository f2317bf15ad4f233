/*
 * Binds a GainPlugin's Gain to a slider whose steps 1 to 600 stand for 0.01 to 6.00, writing each
 * change back to the plugin.
 */
using NAudio.Dsp;
using NAudio.Utils;
using NAudio.Wave;
using System;
using System.Windows.Forms;

namespace NavCreator
{
    public partial class OverdriveControl : UserControl, IAudioPluginControl
    {
        public event EventHandler Changed;

        GainPlugin Plugin;
        public OverdriveControl()
        {
            InitializeComponent();
        }

        private void OverdriveControl_Load(object sender, EventArgs e)
        {
            Plugin = (GainPlugin)this.Tag;
            // Gain must lie within 0.01–6.00 or the setter throws. The label fills only if this
            // differs from the slider's initial 1.
            tbGain.Value = Convert.ToInt32(Plugin.Gain * 100f);
        }

        private void tbGain_ValueChanged(object sender, EventArgs e)
        {
            Plugin.Gain = tbGain.Value / 100f;
            UpdateNumbers();
        }

        void UpdateNumbers()
        {
            lbGain.Text = string.Format("{0:0.0}", (float)(tbGain.Value / 100d));
            Changed(this, new EventArgs());
        }
    }
}
