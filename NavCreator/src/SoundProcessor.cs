/*
 * Keeps the current project's audio effects chain in static state shared with the form's effects
 * ListView. Each list item's Tag carries an EffectPlugin, and the items' order is the chain's
 * order. Init must run first. LoadEffectsChain builds plugins from the project's AudioProcessing
 * section, and SaveEffectsChain writes them back. Both finish through MakeEffectsChain, which
 * rebuilds the chain that Process runs. Plugin events are forwarded to the SettingsChanged event,
 * and a saved change also persists and rebuilds the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using MIVENOR;
using NAudio.Wave;
using System.IO;
using Newtonsoft.Json.Linq;

namespace NavCreator
{
    static class SoundProcessor
    {
        /// <summary>
        /// Set by Init and null before it. Load and save read and write its AudioProcessing
        /// section.
        /// </summary>
        static IniFile _project;
        static ListView _lvGUI;

        public static event EventHandler SettingsChanged;

        /// <summary>
        /// Replaced as a whole by MakeEffectsChain, so Process uses the chain from the latest load
        /// or save.
        /// </summary>
        static EffectsChain _theEffectsChain = new EffectsChain();

        /// <summary>
        /// Inizializzazione.
        /// </summary>
        public static void Init(IniFile project, ListView lvGUI)
        {
            // A fresh chain here means Process does not run the previous project's effects before
            // the next load or save rebuilds it.
            _theEffectsChain = new EffectsChain();
            _project = project;
            _lvGUI = lvGUI;
            // Aggiungi in primo luogo Input come fosse un plugin.
            ListViewItem lvi = new ListViewItem();
            // The IN item has no Tag, so MakeEffectsChain and SaveEffectsChain skip it. It stays
            // first because loaded effects are appended after it.
            lvi.Name = lvi.Text = "IN";
            lvi.ImageKey = "in";
            lvGUI.Items.Add(lvi);
        }

        /// <summary>
        /// Enumerazione dispotivi di ingresso audio.
        /// </summary>
        static public List<WaveInCapabilities> GetAudioSources()
        {
            List<WaveInCapabilities> retval = new List<WaveInCapabilities>();

            // Device indices run from 0 to DeviceCount - 1. With no input devices the list comes
            // back empty.
            for (int n = 0; n < WaveIn.DeviceCount; ++n)
            {
                retval.Add(WaveIn.GetCapabilities(n)); // https://stackoverflow.com/questions/666799/list-audio-devices-on-a-system
            }

            return retval;
        }

        /// <summary>
        /// Crea una catena di elaborazione dal GUI corrente
        /// </summary>
        static void MakeEffectsChain()
        {
            EffectsChain chain = new EffectsChain();
            // Items are taken in list order. Plugin.Enabled is not checked here, so every attached
            // plugin goes into the chain. A Tag that is not an EffectPlugin fails the cast, and
            // the empty catch drops that item.
            foreach (ListViewItem lvi in _lvGUI.Items)
            {
                try
                {
                    EffectPlugin plugin = (EffectPlugin)lvi.Tag;
                    if (plugin != null)
                        chain.Add(plugin);
                }
                catch { }
            }
            // The field is swapped only after the new chain is complete.
            _theEffectsChain = chain;
        }

        /// <summary>
        /// Crea un effetto da TAG
        /// </summary>
        static EffectPlugin CreateEffectPluginInstance(string className)
        {
            try
            {
                // className must be the full type name in this assembly, such as
                // "NavCreator.Overdrive". A missing type or a type that is not an EffectPlugin
                // lands in the catch.
                return (EffectPlugin)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetName().Name, className).Unwrap();
            }
            catch
            {
                MessageBox.Show("Impossibile creare un'istanza di " + className);
                // On failure the caller gets null, and both callers then leave that effect out.
                return null;
            }
        }

        public static void AttachEffectPlugin(ListViewItem effect, string className)
        {
            // A null list means Init has not run, so there is no project to attach to.
            if (_lvGUI != null)
            {
                EffectPlugin plugin = CreateEffectPluginInstance(className);
                if (plugin == null)
                    return;
                // The list item supplies the image and name. The plugin starts enabled, and the
                // item's check box mirrors that.
                plugin.ImageKey = effect.ImageKey;
                plugin.SettingsSaved += Plugin_SettingsSaved;
                plugin.SettingsChanged += Plugin_SettingsChanged;
                plugin.Name = effect.Text;
                plugin.ParentForm = _lvGUI.FindForm();
                plugin.Enabled = true;
                effect.Tag = plugin;
                effect.Checked = plugin.Enabled;
                // Saving at once writes the new effect under its list position and rebuilds the
                // chain to include it.
                SaveEffectsChain();
            }
            else
            {
                MessageBox.Show("Nessun progetto corrente. Occorre crearne uno o aprire un progetto esistente");
            }
        }

        /// <summary>
        /// Quando un plugin riceve la notifica che le impostazioni sono cambiate (NON salvate)
        /// </summary>
        private static void Plugin_SettingsChanged(object sender, EventArgs e)
        {
            // Unsaved changes are only forwarded, with the plugin as sender. The running chain is
            // not rebuilt.
            SettingsChanged?.Invoke(sender, new EventArgs()); // Notifica a chi di dovere...
        }

        /// <summary>
        /// Quando un plugin riceve la notifica che le impostazioni sono cambiate (E salvate)
        /// </summary>
        private static void Plugin_SettingsSaved(object sender, EventArgs e)
        {
            // Saving first means listeners see the persisted, rebuilt chain.
            SaveEffectsChain();
            SettingsChanged?.Invoke(sender, new EventArgs()); // Notifica a chi di dovere...
        }

        /// <summary>
        /// Carica l'elenco degli effetti da iniziare per primo
        /// </summary>
        public static void LoadEffectsChain()
        {
            string section = "AudioProcessing";
            // Keys are the list positions written by SaveEffectsChain. Each value is a JSON object
            // read for Plugin, Name, ImageKey, Settings and Enabled.
            Dictionary<string, string> chain = _project.ReadKeysInSection(section);
            try
            {
                // The whole loop sits in one try. A malformed value stops loading at that entry,
                // keeps the items already added, and skips MakeEffectsChain.
                foreach (KeyValuePair<string, string> kvp in chain) // Ogni effetto ha un suo blocco associato
                {
                    ListViewItem lvi = new ListViewItem();
                    JObject jsettings = Newtonsoft.Json.Linq.JObject.Parse(kvp.Value);
                    EffectPlugin plugin = CreateEffectPluginInstance((string)jsettings["Plugin"]);
                    if (plugin == null)
                        continue;
                    // Missing fields take defaults. For example, {"Plugin":"NavCreator.Overdrive"}
                    // yields Name "?", empty Settings and Enabled true.
                    plugin.Name = (string)(jsettings["Name"] ?? "?");
                    plugin.ImageKey = (string)jsettings["ImageKey"];
                    plugin.JsonSettings = (jsettings["Settings"] ?? "").ToString();
                    plugin.SettingsSaved += Plugin_SettingsSaved;
                    plugin.Enabled = (bool)(jsettings["Enabled"] ?? true);
                    plugin.SettingsChanged += Plugin_SettingsChanged;
                    plugin.ParentForm = _lvGUI.FindForm() ;
                    lvi.Tag = plugin;
                    lvi.Text = plugin.Name;
                    lvi.ImageKey = plugin.ImageKey;
                    lvi.Checked = plugin.Enabled;
                    // Inserting at Count appends, so items follow the order the section's keys are
                    // enumerated.
                    _lvGUI.Items.Insert(_lvGUI.Items.Count, lvi);
                }
                MakeEffectsChain();
            }
            catch (Exception ex) { MessageBox.Show("Errore durante il caricamento : " + ex.Message); }
        }

        /// <summary>
        /// Processa audio con la catena corrente
        /// </summary>
        public static WaveFileWriter Process(Stream streamIn, Stream streamOut)
        {
            // Relies on the chain built by the last load or save. After Init alone, it runs the
            // freshly created chain.
            return _theEffectsChain.Process(streamIn, streamOut);
        }

        /// <summary>
        /// Salva catena di elaborazione come già scritto.
        /// </summary>
        public static void SaveEffectsChain()
        {
            string section = "AudioProcessing";
            // The section is deleted and rewritten whole, so removed or moved effects leave no
            // stale keys.
            _project.DeleteSection(section);
            var coll = _lvGUI.Items;
            for (int n = 0; n < coll.Count; ++n)
            {
                ListViewItem lvi = _lvGUI.Items[n];
                if (lvi.Tag != null)
                {
                    EffectPlugin plugin = (EffectPlugin)lvi.Tag;
                    // The key is the item's position. With IN at 0, the first effect is stored
                    // under "1".
                    _project.Write(coll.IndexOf(lvi).ToString(), plugin.JsonConfig, section);
                }
            }
            MakeEffectsChain(); // Riinizializza la catena di trasformazione con gli effetti ora aggiunti.
        }
    }

    /// <summary>
    /// Utility per escape di stringhe
    /// </summary>
    static public class StringUtils
    {
        static public string ToLiteral(string input)
        {
            // The capacity covers the input plus two quotes, and escapes may grow it. A null input
            // throws at input.Length.
            StringBuilder literal = new StringBuilder(input.Length + 2);
            literal.Append("\"");
            foreach (var c in input)
            {
                switch (c)
                {
                    case '\'': literal.Append(@"\'"); break;
                    case '\"': literal.Append("\\\""); break;
                    case '\\': literal.Append(@"\\"); break;
                    case '\0': literal.Append(@"\0"); break;
                    case '\a': literal.Append(@"\a"); break;
                    case '\b': literal.Append(@"\b"); break;
                    case '\f': literal.Append(@"\f"); break;
                    case '\n': literal.Append(@"\n"); break;
                    case '\r': literal.Append(@"\r"); break;
                    case '\t': literal.Append(@"\t"); break;
                    case '\v': literal.Append(@"\v"); break;
                    default:
                        // ASCII printable character
                        if (c >= 0x20 && c <= 0x7e)
                        {
                            literal.Append(c);
                        }
                        else
                        {
                            // As UTF16 escaped character
                            literal.Append(@"\u");
                            literal.Append(((int)c).ToString("x4"));
                        }
                        break;
                }
            }
            literal.Append("\"");
            return literal.ToString();
        }
    }
}
