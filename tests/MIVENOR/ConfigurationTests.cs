/*
 * Writes INI text to temporary files and checks how Configuration reads it: sections in file
 * order, lookups that ignore case, null for a missing section or key, and a file that keeps its
 * encoding when reopened and saved without one.
 */
using System.IO;
using System.Linq;
using System.Text;
using MIVENOR.Configuration;
using Xunit;

namespace Tests.MIVENOR
{
    public class ConfigurationTests
    {
        [Fact]
        public void ReadsSectionsInFileOrder()
        {
            var path = Path.GetTempFileName();
            // UTF-16 with BOM, as IniFile writes it
            File.WriteAllText(path, ";NavCreator\r\n[Voices]\r\nA1=clip one\r\n\r\n[Notation]\r\n; comment=no\r\nTip.Hold=a=b\r\n[Style]\r\n", Encoding.Unicode);
            try
            {
                var config = new Configuration(path, false);
                Assert.Equal(new[] { "Voices", "Notation", "Style" }, config.Keys.Keys.ToArray());
                // Lowercase "voices" and "a1" still find the value, so section and key lookups
                // ignore case.
                Assert.Equal("clip one", config.Keys["voices"]["a1"]);
                Assert.Equal(new[] { "Tip.Hold" }, config.Keys["Notation"].Keys.ToArray());
                Assert.Equal("a=b", config.GetValue("Notation", "Tip.Hold"));
                Assert.Empty(config.Keys["Style"]);
                Assert.Null(config.Keys["Syntax"]);
                Assert.Null(config.GetValue("Syntax", "Difficulties"));
                Assert.Null(config.GetValue("Voices", "B2"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("utf-16")]
        [InlineData("utf-8")]
        public void SavesAndReadsBack(string encodingName)
        {
            var encoding = Encoding.GetEncoding(encodingName);
            var path = Path.GetTempFileName();
            // The temporary file is deleted so the next two constructors can show that false
            // leaves it uncreated and true creates it.
            File.Delete(path);
            try
            {
                new Configuration(path, encoding, false);
                Assert.False(File.Exists(path));
                var config = new Configuration(path, encoding, true);
                Assert.True(File.Exists(path));
                config.SetValue("Info", "Notes", "città = è");
                config.SetValue("Set 0", "K", "{Start: 0, Length: 10}");
                config.Save();

                // Saved again without an encoding, the file keeps its own
                var read = new Configuration(path, false);
                read.SetValue("Info", "GUID", "x");
                read.Save();
                var bytes = File.ReadAllBytes(path);
                // GetPreamble gives FF FE for utf-16 and EF BB BF for utf-8, so this passes only
                // if the mark from the first save survives the second save.
                var preamble = encoding.GetPreamble();
                Assert.Equal(preamble, bytes.Take(preamble.Length).ToArray());

                read = new Configuration(path, false);
                Assert.Equal(new[] { "Info", "Set 0" }, read.Keys.Keys.ToArray());
                Assert.Equal("città = è", read.GetValue("Info", "Notes"));
                Assert.Equal("x", read.GetValue("Info", "GUID"));
                Assert.Equal("{Start: 0, Length: 10}", read.GetValue("Set 0", "K"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
