using System;
using System.Windows.Forms;

namespace NavCreator
{
    public partial class GainControl : UserControl, IAudioPluginControl
    {
        public event EventHandler Changed;

        GainPlugin Plugin;
        public GainControl()
        {
            InitializeComponent();
        }

        private void GainControl_Load(object sender, EventArgs e)
        {
            // Tag must hold a GainPlugin (or MasterOut) before Load runs, or this cast throws.
            Plugin = (GainPlugin)this.Tag;
            // The slider holds gain in hundredths over 0..600 (gain 0 to 6.0), so a gain of 1.5
            // becomes 150.
            tbGain.Value = Convert.ToInt32(Plugin.Gain * 100f);
            UpdateNumbers();
        }

        private void tbGain_ValueChanged(object sender, EventArgs e)
        {
            Plugin.Gain = tbGain.Value / 100f;
            UpdateNumbers();
        }

        void UpdateNumbers()
        {
            // Linear gain is shown in decibels, as in FilterControl: 2.0 shows as 6.02 dB.
            lbGain.Text = string.Format("{0:0.00 dB}", 20d * Math.Log10(Plugin.Gain));
            Changed?.Invoke(this, new EventArgs());
        }
    }
}
