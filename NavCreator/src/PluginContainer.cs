/*
 * Hosts one effect plugin's settings control in a small tool window and passes its events outward.
 * On load the plugin comes from Tag: its name becomes the title, its Enabled flag shows inverted
 * on the Bypass button, and its control fills the panel. Edits in that control and bypass toggles
 * are raised as SettingsChanged, and the save button raises SaveRequested.
 */
using NAudio.Wave;
using System;
using System.Windows.Forms;


namespace NavCreator
{
    public partial class PluginContainer : Form
    {
        private EffectPlugin Plugin;

        public PluginContainer()
        {
            InitializeComponent();            
        }

        private void PluginContainer_Load(object sender, EventArgs e)
        {
            // Tag must hold an EffectPlugin before the form loads. Plugin is set before the bypass
            // button because changing Checked fires tsbBypass_CheckedChanged, which reads Plugin.
            Plugin = (EffectPlugin)Tag;
            Text = Plugin.Name;
            tsbBypass.Checked = !Plugin.Enabled;

            UserControl ctrl = Plugin.GetGUI();
            // With no control from GetGUI, the panel stays empty and only Bypass and save work.
            if (ctrl == null)
            {
                return;
            }
            (ctrl as IAudioPluginControl).Changed += Controls_Changed;
            ctrl.Tag = Plugin;
            ctrl.Dock = DockStyle.Fill;
            pnlContainer.Controls.Add(ctrl);
        }

        public event EventHandler SettingsChanged;

        private void Controls_Changed(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }

        public event EventHandler SaveRequested;

        private void tsbBypass_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means bypassed, so Enabled is always its inverse.
            Plugin.Enabled = !tsbBypass.Checked;
            SettingsChanged?.Invoke(sender, e);
        }

        private void tsbBypass_Click(object sender, EventArgs e)
        {
            tsbBypass.Checked = !tsbBypass.Checked;            
        }

        private void toolStrip1_MouseEnter(object sender, EventArgs e)
        {
            Focus();
        }

        private void tsbApply_Click(object sender, EventArgs e)
        {
            SaveRequested?.Invoke(sender, new EventArgs());            
        }
    }
}
