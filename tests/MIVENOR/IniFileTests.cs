/*
 * Exercises IniFile in a fresh temporary folder: typed writes and reads, section and key listings,
 * deletes that leave comments and blank lines in place, and the encoding of new files and of
 * existing UTF-8 ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MIVENOR.Utils;
using Xunit;

namespace Tests.MIVENOR
{
    public class IniFileTests : IDisposable
    {
        /// <summary>
        /// A random folder name per test instance; Dispose deletes it with its contents.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public IniFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private IniFile NewIni()
        {
            return new IniFile(Path.Combine(_dir, "test.ini"));
        }

        [Fact]
        public void WrittenValuesReadBackTyped()
        {
            var ini = NewIni();
            ini.Write("Name", "Ciao mondo", "Main");
            ini.Write("Count", (object)42, "Main");
            ini.Write("Gain", 1.5, "Main");
            ini.WriteBoolAs01("On", true, "Main");
            ini.Write("Day", (object)DayOfWeek.Friday, "Main");
            ini.Write("Name", "Sostituito", "Main");

            // "name" and "MAIN" still find the key written as Name in Main, and the second write
            // of Name replaced the first.
            Assert.Equal("Sostituito", ini.Read("name", "MAIN"));
            Assert.Equal(42, ini.Read<int>("Count", "Main"));
            Assert.Equal(1.5, ini.Read("Gain", typeof(double), "Main"));
            Assert.Equal("1", ini.Read("On", "Main"));
            Assert.Equal(DayOfWeek.Friday, ini.Read("Day", typeof(DayOfWeek), "Main"));
            Assert.Null(ini.Read("Missing", "Main"));
            Assert.False(ini.KeyExists("Name", "Other"));
            // A failed conversion gives the raw text back from Read(Type) and throws from Read<T>.
            Assert.Equal("1.5", ini.Read("Gain", typeof(int), "Main"));
            Assert.Throws<FormatException>(() => ini.Read<int>("Gain", "Main"));
        }

        [Fact]
        public void SectionsAndTheirKeysAreListed()
        {
            var ini = NewIni();
            // Enough names to pass the first 255 char buffer, so GetSections must grow it.
            var names = Enumerable.Range(0, 40).Select(i => "Section" + i).ToArray();
            foreach (var name in names)
                ini.Write("Key", name, name);
            ini.Write("Other", "a=b", "Section3");

            Assert.Equal(names, ini.GetSections());
            // The lowercase section name still matches. Each entry is the raw "key=value" line, so
            // Other's value keeps its own '='.
            Assert.Equal(new[] { "Key=Section3", "Other=a=b" }, ini.GetKeyValues("section3"));
            var pairs = ini.GetKeyValuesPair("Section3");
            Assert.Equal("a=b", pairs["Other"]);
            // ReadKeysInSection must equal GetKeyValuesPair for the same section, and a missing
            // section gives an empty result, not null.
            Assert.Equal(pairs, ini.ReadKeysInSection("Section3"));
            Assert.Empty(ini.GetKeyValuesPair("Missing"));
        }

        [Fact]
        public void DeleteKeyAndSectionKeepOtherLines()
        {
            var path = Path.Combine(_dir, "test.ini");
            File.WriteAllText(path, "; nota\r\n[A]\r\nx=1\r\n; commento\r\ny=2\r\n\r\n[B]\r\nz=3\r\n");
            var ini = new IniFile(path);

            // The names here differ in case from the file, so deletes ignore case too.
            ini.DeleteKey("X", "a");
            ini.Write("w", "4", "A");
            ini.DeleteSection("b");

            // Only x=1 and all of [B] are gone. The comments and the blank line stay, and w=4
            // follows y=2, the last key of [A].
            Assert.Equal("; nota\r\n[A]\r\n; commento\r\ny=2\r\nw=4\r\n\r\n", File.ReadAllText(path));
            Assert.Equal(new[] { "A" }, ini.GetSections());
        }

        [Fact]
        public void NewFileIsUtf16AndKeepsNonAsciiText()
        {
            var path = Path.Combine(_dir, "nuovo.ini");
            var ini = new IniFile(path);
            ini.Write("Città", "Perché è così", "Sezione");

            var bytes = File.ReadAllBytes(path);
            // FF FE is the UTF-16 little-endian byte order mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2));
            Assert.EndsWith("\r\n[Sezione]\r\nCittà=Perché è così\r\n", Encoding.Unicode.GetString(bytes));
            Assert.Equal("Perché è così", ini.Read("città", "Sezione"));
        }

        [Fact]
        public void Utf8FileIsReadAndWrittenAsUtf8()
        {
            var path = Path.Combine(_dir, "utf8.ini");
            File.WriteAllText(path, "[Sezione]\r\nNome = \"Perché\"\r\n", Encoding.UTF8);
            var ini = new IniFile(path);

            // The spaces around '=' and the double quotes are not part of the value read.
            Assert.Equal("Perché", ini.Read("Nome", "Sezione"));
            ini.Write("Altro", "è", "Sezione");

            var bytes = File.ReadAllBytes(path);
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
            // After the write, the file still opens with the UTF-8 mark, and the new key is added
            // as UTF-8 text.
            Assert.Equal("[Sezione]\r\nNome = \"Perché\"\r\nAltro=è\r\n", Encoding.UTF8.GetString(bytes, 3, bytes.Length - 3));
        }
    }
}
