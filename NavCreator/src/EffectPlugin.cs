/*
 * Base for audio effects that map one float sample to another, keep their settings as JSON text,
 * and open at most one settings window. Show opens a PluginContainer and re-raises its change and
 * save events as SettingsChanged and SettingsSaved. Closing the window clears PluginForm, so Show
 * can open a new one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NavCreator
{
    abstract class  EffectPlugin 
    {
        public abstract string JsonSettings { get; set; }

        public abstract float Transform(float sample);

        public abstract UserControl GetGUI();

        public PluginContainer PluginForm { get; private set; }

        public Form ParentForm { get; set; }

        public string ImageKey { get; set; }
        [DefaultValue(true)]
        public bool Enabled { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Builds an object text with unquoted keys. Settings is inserted exactly as JsonSettings
        /// returns it, with no quoting. A null ImageKey becomes an empty string and Enabled is
        /// lowercased, so an enabled plugin named Lo gives Name:"Lo", Enabled: true.
        /// </summary>
        public string JsonConfig { get { return string.Format("{{Plugin:\"{0}\", Name:\"{1}\", Enabled: {2}, ImageKey:\"{3}\", Settings: {4} }}",
                    GetType().ToString(),
                    Name,
                    Enabled.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture),
                    ImageKey ?? "",
                    JsonSettings); } }

        public event EventHandler SettingsSaved;
        public event EventHandler SettingsChanged;

        public EffectPlugin() { }
        public EffectPlugin(string name) { Name = name;  }

        public void Show()
        {
            if (PluginForm != null) return;

            PluginForm = new PluginContainer();
         

            PluginForm.Tag = this;

            if (PluginForm != null)
            {
                PluginForm.Tag = this;
                PluginForm.Show(ParentForm);
                PluginForm.FormClosed += PluginForm_FormClosed;
                PluginForm.SettingsChanged += PluginForm_ValuesChanged;
                PluginForm.SaveRequested += PluginForm_SaveRequested;
            }
        }

        private void PluginForm_SaveRequested(object sender, EventArgs e)
        {
            SettingsSaved?.Invoke(this, e);
        }

        private void PluginForm_ValuesChanged(object sender, EventArgs e)
        {
            // Passes on the container as sender, while SettingsSaved passes this plugin.
            SettingsChanged?.Invoke(sender, e);
        }

        private void PluginForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            PluginForm = null;
        }

        public bool IsConfiguring { get { return PluginForm!=null && PluginForm.Visible; } }
    }
}
