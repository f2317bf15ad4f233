using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MIVENOR.Utils
{
    /// <summary>
    /// Wraps the Win32 profile API for one settings file; a null section argument falls back to the
    /// entry assembly's name.
    /// </summary>
    public class IniFile
    {
        public string Path { get; private set; }

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key,
    string defaultValue, [In, Out] char[] value, int size, string filePath);

        // Read Key-Value Pair
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int GetPrivateProfileSection(
            string lpAppName, // Section name
            string lpReturnedString, // Buffer that holds Key-Value
            int nSize, // Buffer size allocated
            string lpFileName); // Initialization file

        //! Section name holds property and values; value can be null
        public Dictionary<string, string> GetKeyValuesPair(string section)
        {
            var dataStrings = GetKeyValues(section);
            var dataKvp = new Dictionary<string, string>();
            if (dataStrings == null || !dataStrings.Any())
                return dataKvp;

            foreach (var dataString in dataStrings)
            {
                if( !String.IsNullOrEmpty(dataString) )
                {
                    var keyValue = dataString.Split(new[] { '=' }, 2);
                    // Split with a limit of 2 keeps any further '=' in the value; a line without
                    // '=' yields one part and a null value, and a repeated key throws on Add.
                    dataKvp.Add(keyValue[0], keyValue.Length > 1 ? keyValue[1] : null);
                }
            }
            return dataKvp;
        }

        //! Section name holds properties and values; value can be null
        public List<string> GetKeyValues(string section)
        {
            // Buffer to store section data does not hold on to memory
            // but rather use heap of the process for temporary stroage
            // maximum buffer size for os for section is 64kb
            string datalist = new string(' ', 65536);

            // GetPrivateProfileSection will
            // return maximum length of null-termintaed string = 65534
            GetPrivateProfileSection(section, datalist, 65536, Path);

            // Split strings on null char, returned in same order as index
            var data = new List<string>(datalist.Split('\0'));

            // Remove empty last two items due to buffer size > null char
            data.RemoveRange(data.Count - 2, 2);

            return data;
        }

        //! Section name holds property and value 
        public Dictionary<string, string> ReadKeysInSection(string section)
        {
            // Buffer of 65535 chars, one less than GetKeyValues uses.
            int bufferSize = 65535;
            string result = new string(' ', bufferSize);
            GetPrivateProfileSection(section, result, bufferSize, this.Path);
            return buildDictionary(result);
        }

        Dictionary<string, string> buildDictionary(string sectionData)
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            // The last two split parts are dropped as the empty tail left after the final
            // terminators.
            string[] items = SplitNullTerminatedStrings(sectionData);
            try
            {
                foreach (string item in items)
                {
                    // A part with no '=' is a key with a null value, as in GetKeyValuesPair; a
                    // repeated key keeps its first value, as Read does.
                    var index = item.IndexOf('=', 0);
                    var key = index < 0 ? item : item.Substring(0, index);
                    var value = index < 0 ? null : item.Substring(index + 1, item.Length - key.Length - 1);
                    if (!results.ContainsKey(key))
                        results.Add(key, value);
                }
            }
            catch (Exception)
            {
            }
            return results;
        }

        static string[] SplitNullTerminatedStrings(string value)
        {
            string[] tmpArray = value.Split('\0');
            // Assumes at least two trailing parts; a string with no null char splits into one part
            // and this count goes negative, so the array allocation throws.
            int sizeOfActualItems = tmpArray.Length - 2;
            string[] items = new string[sizeOfActualItems];
            Array.Copy(tmpArray, items, sizeOfActualItems);
            return items;
        }

        public string Read(string Key, string Section = null)
        {
            var RetVal = new StringBuilder(4096);
            GetPrivateProfileString(Section ?? DefaultName, Key, null, RetVal, 4096, Path);
            // An empty value and a missing key both come back as null.
            if (RetVal != null && (RetVal.Length > 0))
                return RetVal.ToString();
            else
                return null;
        }

        //read sections
        public string[] GetSections()
        {
            int bufferSize = 255;
            while (true)
            {
                char[] chars = new char[bufferSize];
                // Null section and key make the API return all section names, each
                // null-terminated, in one buffer.
                int count = GetPrivateProfileString(null, null, "", chars, bufferSize, this.Path);

                if (count == 0)
                {
                    return null;
                }
                else if (count >= bufferSize - 2)
                {
                    // Buffer is too small
                    bufferSize *= 2;
                }
                else
                {
                    string result = new string(chars, 0, count);
                    return result.Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
        }

        public object Read(string Key, Type type, string Section = null)
        {
            string s = Read(Key, Section);
            try
            {
                // Invariant number format keeps '.' as the decimal point whatever the user's
                // locale. Convert.ChangeType cannot make an enum, so Enum.Parse reads its name.
                return type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                // On a failed conversion the raw string (or null) is returned, so callers must
                // accept either type.
                return s;
            }
        }

        public T Read<T>(string Key, string Section = null)
        {
            string s = Read(Key, Section);
            // Unlike the Type overload this throws when conversion fails.
            return (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), s) : Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture.NumberFormat));
        }

        public void Write(string Key, string Value, string Section = null)
        {
            WritePrivateProfileString(Section ?? DefaultName, Key, Value, this.Path);
        }

        public void Write(string Key, object Value, string Section = null)
        {
            WritePrivateProfileString(Section ?? DefaultName, Key, Value.ToString(), this.Path);
        }

        public void WriteBoolAs01(string Key, bool Value, string Section = null)
        {
            int Bool01 = Value ? 1 : 0;
            WritePrivateProfileString(Section ?? DefaultName, Key, Bool01.ToString(), this.Path);
        }

        public void Write(string Key, double Value, string Section = null)
        {
            // Invariant format so Read with a numeric type parses the same text back.
            WritePrivateProfileString(Section ?? DefaultName, Key, Value.ToString(CultureInfo.InvariantCulture.NumberFormat), this.Path);
        }

        public void Write(string Key, float Value, string Section = null)
        {
            WritePrivateProfileString(Section ?? DefaultName, Key, Value.ToString(CultureInfo.InvariantCulture.NumberFormat), this.Path);
        }

        public void Write(string Key, DateTime Value, string Section = null)
        {
            // Written with the current culture, so reading it back depends on the same culture.
            WritePrivateProfileString(Section ?? DefaultName, Key, Value.ToString(), this.Path);
        }

        // DeleteKey
        public void DeleteKey(string Key, string Section = null)
        {
            // A null value makes WritePrivateProfileString remove the key.
            Write(Key, null, Section ?? DefaultName);
        }

        // DeleteSection
        public void DeleteSection(string Section = null)
        {
            // A null key removes the whole section.
            Write(null, null, Section ?? DefaultName);
        }

        public bool KeyExists(string Key, string Section = null)
        {
            var s = Read(Key, Section);
            if (s == null)
                return false;
            return s.Length > 0;
        }

        /// <summary>
        /// Cria a classe com o arquivo do programa
        /// </summary>

        public IniFile(string IniPath = null, bool createIfNotExists=true)
        {
            // With no path the file is named after the entry assembly and resolved against the
            // current directory.
            Path = new FileInfo(IniPath ?? DefaultName + ".ini").FullName;
            if (File.Exists(Path))
            {
                if (File.GetAttributes(Path).HasFlag(FileAttributes.ReadOnly))
                {
                    // Clears the read-only flag so later writes succeed; this also resets every
                    // other attribute.
                    File.SetAttributes(Path, FileAttributes.Normal);
                }
            }
            else if(createIfNotExists)
            {
                // Written as UTF-16 so the Unicode profile API keeps non-ASCII text; the file
                // starts with a comment line.
                File.WriteAllText(Path, ";"+DefaultName, Encoding.Unicode);
            }
        }

        private static string DefaultName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
    }
}
