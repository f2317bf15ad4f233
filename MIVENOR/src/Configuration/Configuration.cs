using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MIVENOR.Configuration
{
    /// <summary>
    /// Sections by name, case-insensitive as in Win32 INI files; a missing section reads as null.
    /// Sections are never removed, so enumeration keeps the order they were added (file order).
    /// </summary>
    public class SectionCollection : Dictionary<string, Dictionary<string, string>>
    {
        public SectionCollection() : base(StringComparer.OrdinalIgnoreCase) { }

        public new Dictionary<string, string> this[string section]
        {
            get { return TryGetValue(section, out var keys) ? keys : null; }
        }
    }

    /// <summary>
    /// An INI file read whole into memory and written back by Save, without the Win32 profile API.
    /// </summary>
    public class Configuration
    {
        private readonly string _path;
        private Encoding _encoding;

        public SectionCollection Keys { get; } = new SectionCollection();

        public Configuration(string path, bool create) : this(path, null, create)
        {
        }

        /// <summary>
        /// A null encoding keeps the file's own (from its BOM, UTF-8 without one); a new file is
        /// UTF-16 like the ones IniFile creates.
        /// </summary>
        public Configuration(string path, Encoding encoding, bool create)
        {
            _path = path;
            _encoding = encoding;
            if (File.Exists(path))
                Load();
            else if (create)
                Save();
        }

        private void Load()
        {
            Dictionary<string, string> section = null;
            using (var reader = new StreamReader(_path, new UTF8Encoding(false), true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    int index = line.IndexOf('=');
                    if (line.StartsWith("[") && line.EndsWith("]"))
                        section = AddKey(line.Substring(1, line.Length - 2).Trim());
                    // Comments, lines without '=' and keys before the first section are skipped
                    else if (section != null && !line.StartsWith(";") && index > 0)
                        section[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
                _encoding = _encoding ?? reader.CurrentEncoding;
            }
        }

        //! Returns the section, adding it empty when missing
        public Dictionary<string, string> AddKey(string section)
        {
            var keys = Keys[section];
            if (keys == null)
                Keys.Add(section, keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
            return keys;
        }

        public void SetValue(string section, string key, string value)
        {
            AddKey(section)[key] = value;
        }

        public string GetValue(string section, string key)
        {
            string value = null;
            Keys[section]?.TryGetValue(key, out value);
            return value;
        }

        public void Save()
        {
            var text = new StringBuilder();
            foreach (var section in Keys)
            {
                text.Append('[').Append(section.Key).Append("]\r\n");
                foreach (var kv in section.Value)
                    text.Append(kv.Key).Append('=').Append(kv.Value).Append("\r\n");
                text.Append("\r\n");
            }
            File.WriteAllText(_path, text.ToString(), _encoding ?? Encoding.Unicode);
        }
    }
}
