/*
 * Binds a FilterPlugin's cutoff, Q and gain to three vertical sliders. Each slider change is
 * written back to the plugin, refreshes the labels and raises Changed.
 */
using NAudio.Dsp;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NavCreator
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public partial class FilterControl : UserControl, IAudioPluginControl
    {
        public event EventHandler Changed;

        FilterPlugin Filter;
        public FilterControl()
        {
            InitializeComponent();            
        }

        private void FilterControl_Load(object sender, EventArgs e)
        {
            // Tag must hold the FilterPlugin before Load, because every handler below dereferences
            // Filter.
            Filter = (FilterPlugin)this.Tag;
            this.Text = Filter.Name;
            float freqScale = Filter.CutoffMax - Filter.CutoffMin;
            try
            {
                // Maps the cutoff linearly onto slider steps: with a range of 0 to 20000, 4000 Hz
                // gives 20. A result outside 1–100 makes the setter throw, and the error is shown
                // in a message box. A new value raises tbFrequency_ValueChanged, which writes the
                // rounded cutoff back to the plugin.
                tbFrequency.Value = Convert.ToInt32(((Filter.CutoffFrequency - Filter.CutoffMin) / freqScale) * tbFrequency.Maximum);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,ex.Message);
            }
            tbQ.Value = Convert.ToInt32(Filter.Q * Convert.ToSingle(tbQ.Maximum));
            tbGain.Value = Convert.ToInt32(Filter.Gain * 100f);
            UpdateNumbers();
        }

        private void UpdateNumbers()
        {
            lbFrequency.Text = string.Format("{0:0} Hz", Filter.CutoffFrequency);
            lbQ.Text = string.Format("{0:0.00}", Filter.Q);
            // Gain is a linear factor shown in decibels: 2.0 displays about 6.02 dB, and a slider
            // at 0 gives negative infinity.
            lbGain.Text = string.Format("{0:0.00 dB}", 20d * Math.Log10(Filter.Gain));
            Changed(this, new EventArgs());
        }

        private void tbFrequency_ValueChanged(object sender, EventArgs e)
        {
            float freqScale = Filter.CutoffMax - Filter.CutoffMin;
            Filter.CutoffFrequency = Filter.CutoffMin + (tbFrequency.Value / Convert.ToSingle(tbFrequency.Maximum)) * freqScale;
            UpdateNumbers();
        }

        private void tbQ_ValueChanged(object sender, EventArgs e)
        {
            Filter.Q = tbQ.Value / 100f;
            UpdateNumbers();
        }

        private void tbGain_ValueChanged(object sender, EventArgs e)
        {
            Filter.Gain = tbGain.Value / 100f;
            UpdateNumbers();
        }
    }
}
