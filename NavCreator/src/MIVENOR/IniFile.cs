using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace MIVENOR
{
    public class IniFile
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

        /// <summary>
        /// This overload takes a char array because the section list holds embedded '\0'
        /// separators, and a StringBuilder result stops at the first one.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(
         string section, string key, string defaultValue, [In, Out] char[] value, int size, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern int GetPrivateProfileSection(string lpAppName, string lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Gets ini file path
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Gets application path (the executing assembly)
        /// </summary>
        public static string AssemblyPath
        {
            get
            {
                return System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }

        /// <summary>
        /// Gets executing application name (the executing assembly e.x. ClassLibrary1)
        /// </summary>
        public static string AssemblyName
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Name;
            }
        }

        /// <summary>
        /// Finds and open/create if not then read the ini file  
        /// </summary>
        /// <param name="IniPath">Ini file path otherwise <see cref="AssemblyName"/></param>
        public IniFile(string IniPath = null)
        {
            // With no path given, the folder comes from the entry assembly but the file name from
            // the executing assembly, and these can differ when this class sits in a library.
            Path = new FileInfo(IniPath ?? AssemblyPath + "\\" + AssemblyName + ".ini").FullName;

            if (!File.Exists(Path))
            {
                // The file is created as UTF-16 with a byte order mark so the kernel32 profile
                // functions keep reading and writing it as Unicode rather than ANSI.
                File.WriteAllText(Path, ";" + AssemblyName, Encoding.Unicode);
            }
        }

        /// <summary>
        /// Gets all key values in section
        /// </summary>
        /// <param name="section">Section name</param>
        /// <returns>Dictionary</returns>
        public Dictionary<string, string> GetKeyValuesPair(string section)
        {
            var keyValues = GetKeyValues(section);
            Dictionary<string, string> keyValuesPair = new Dictionary<string, string>();

            if (keyValues == null || !keyValues.Any())
            {
                return keyValuesPair;
            }

            foreach (var keyValue in keyValues)
            {
                if (!string.IsNullOrEmpty(keyValue))
                {
                    // Only the text up to the second '=' is kept, so "a=b=c" gives the value "b".
                    var splitted = keyValue.Split('=');
                    // Add throws if the section repeats a key.
                    keyValuesPair.Add(splitted[0], splitted[1]);
                }
            }
            return keyValuesPair;
        }

        /// <summary>
        /// Gets all key values in section
        /// </summary>
        /// <param name="section">Section name</param>
        /// <returns>dictionary</returns>
        public List<string> GetKeyValues(string section)
        {
            string returnString = new string(' ', 65536);
            GetPrivateProfileSection(section, returnString, 65536, Path);
            List<string> result = new List<string>(returnString.Split('\0'));
            // The section data ends in "\0\0" followed by the unused space padding, so
            // "a=1\0b=2\0\0   " splits into "a=1", "b=2", "" and the padding, and the last two are
            // dropped.
            result.RemoveRange(result.Count - 2, 2);
            return result;
        }

        public static string GetValueOrDefault(Dictionary<string, string> section, string key, string defaultValue)
        {
            // Any lookup failure, including a missing key or a null dictionary, returns the
            // default.
            try
            {
                return section[key];
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets all key values in specific section
        /// </summary>
        /// <param name="section">Section Name</param>
        /// <returns>Dictionary <string,string></returns> 
        public Dictionary<string, string> ReadKeysInSection(string section)
        {
            string returnString = new string(' ', 65535);
            GetPrivateProfileSection(section, returnString, 65535, Path);

            return buildDictionary(returnString);
        }

        private Dictionary<string, string> buildDictionary(string s)
        {
            var dic = new Dictionary<string, string>();
            var keyvals = SplitNullTerminatedStrings(s);

            try
            {
                foreach (var kv in keyvals)
                {
                    // This splits at the first '=', so "a=b=c" gives key "a" and value "b=c".
                    var i = kv.IndexOf('=');
                    // A line without '=' is no pair, and a repeated key keeps its first value.
                    if (i < 0)
                        continue;
                    var key = kv.Substring(0, i);
                    var value = kv.Substring(i + 1, kv.Length - key.Length - 1);
                    if (!dic.ContainsKey(key))
                        dic.Add(key, value);
                }
            }
            catch (Exception)
            { }

            return dic;
        }

        private static string[] SplitNullTerminatedStrings(string value)
        {
            var terminated = value.Split('\0');
            // The first of the two dropped entries is the empty string before the final '\0' and
            // the second is the unused buffer padding.
            var count = terminated.Length - 2; //don't take the last 2 entries (last one is empty string)
            var results = new string[count];
            Array.Copy(terminated, results, count);
            return results;
        }

        /// <summary>
        /// Gets a value from ini file else null
        /// </summary>
        /// <param name="Key">The name of the key to retrieve value</param>
        /// <param name="Section">The section name of the key otherwise <see cref="AssemblyName"/></param>
        /// <returns></returns>
        public string Read(string Key, string Section = null)
        {
            var data = new StringBuilder(255);
            // Values longer than 254 characters come back cut off, since the buffer includes the
            // terminating null.
            GetPrivateProfileString(Section ?? AssemblyName, Key, "", data, 255, Path);
            // A missing key and a key with an empty value both give null.
            return data.Length > 0 ? data.ToString() : null;
        }

        /// <summary>
        /// Gets all sections name
        /// </summary>
        /// <returns>Array of section names</returns>
        public string[] ReadSections()
        {
            int bufferSize = 255;
            // The buffer doubles (255, 510, 1020, ...) until the whole list of section names fits.
            for (; ; )
            {
                char[] buffer = new char[bufferSize];

                // Get sections
                int result = GetPrivateProfileString(null, null, "", buffer, bufferSize, Path);

                // nothing read -> failed.
                if (result <= 0)
                    return null;

                // GetPrivateProfileString() did fill the whole buffer  (result == bufferSize - 2)
                if (result >= (bufferSize - 2))
                {
                    // try again with a bigger buffer
                    bufferSize *= 2;
                    continue;
                }

                // RemoveEmptyEntries drops the empty strings left by the terminating nulls.
                return (new string(buffer, 0, result).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        /// <summary>
        /// Gets a value from ini file weither <see cref="int"/>, <see cref="double"/>, <see cref="bool"/> and default <see cref="string"/>
        /// </summary>
        /// <param name="Key">The name of the key to retrieve value</param>
        /// <param name="type">The return type</param>
        /// <param name="Section">The section name of the key otherwise <see cref="AssemblyName"/></param>
        public object Read(string Key, Type type, string Section = null)
        {
            var data = Read(Key, Section);

            if (type.Name.Equals("Int32"))
            {
                // A missing key gives null here, which Convert turns into 0, 0.0 or false; text
                // that does not parse throws FormatException.
                return Convert.ToInt32(data);
            }
            else if (type.Name.Equals("Double"))
            {
                // Parsing uses the current culture, so the decimal separator depends on the
                // machine's settings.
                return Convert.ToDouble(data);
            }
            else if (type.Name.Equals("Boolean"))
            {
                return Convert.ToBoolean(data);
            }
            else
                return data;
        }

        public object Read<T>(string Key, string Section = null)
        {
            var data = Read(Key, Section);

            if (typeof(T) == typeof(int))
            {
                return Convert.ToInt32(data);
            }
            else if (typeof(T) == typeof(double))
            {
                return Convert.ToDouble(data);
            }
            else if (typeof(T) == typeof(bool))
            {
                return Convert.ToBoolean(data);
            }
            else
                return data;
        }

        /// <summary>
        /// Writes a new value or overwrite if existed
        /// </summary>
        /// <param name="Key">The name of the key to write</param>
        /// <param name="Value">The value of the key</param>
        /// <param name="Section">The section name of the key otherwise <see cref="AssemblyName"/></param>
        public void Write(string Key, string Value, string Section = null)
        {
            // WritePrivateProfileString creates the section and key if they do not exist yet.
            WritePrivateProfileString(Section ?? AssemblyName, Key, Value, Path);
        }

        /// <summary>
        /// Deletes a key
        /// </summary>
        /// <param name="Key">Key to delete</param>
        /// <param name="Section">Key section</param>
        public void DeleteKey(string Key, string Section = null)
        {
            // A null value makes WritePrivateProfileString remove the key.
            Write(Key, null, Section ?? AssemblyName);
        }

        /// <summary>
        /// Delets all keys and data in section
        /// </summary>
        /// <param name="Section">Section name</param>
        public void DeleteSection(string Section = null)
        {
            // A null key makes WritePrivateProfileString remove the whole section.
            Write(null, null, Section ?? AssemblyName);
        }

        /// <summary>
        /// Determines Key existance
        /// </summary>
        /// <param name="Key">Key to check existence</param>
        /// <param name="Section">Key section</param>
        /// <returns>boolean</returns>
        public bool KeyExists(string Key, string Section = null)
        {
            // A key that exists with an empty value counts as absent.
            return !string.IsNullOrEmpty(Read(Key, Section));
        }
    }
}
