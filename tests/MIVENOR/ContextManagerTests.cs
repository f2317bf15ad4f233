/*
 * Two settings classes over a temporary INI file test [ConfigProperty] with [DefaultValue]. A
 * missing value reads as its default, a set value reaches a fresh instance through the file, and
 * InitType.Set makes the first read run the setter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using MIVENOR.Framework;
using MIVENOR.Utils;
using Xunit;

namespace Tests.MIVENOR
{
    public class ContextManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so each test gets
        /// its own GUID-named file, which is then deleted.
        /// </summary>
        readonly string _ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");

        public void Dispose() => File.Delete(_ini);

        class Settings : ContextManager
        {
            /// <summary>
            /// InitProperties runs in the constructor. The first test expects Tentativi's default
            /// already written to the file by then.
            /// </summary>
            public Settings(string iniPath) : base(iniPath) { InitProperties(); }

            [ConfigProperty, DefaultValue(3)]
            public int Tentativi { get => GetProperty<int>(nameof(Tentativi)); set => SetProperty(nameof(Tentativi), value); }

            [ConfigProperty, DefaultValue("Italiano")]
            public string Lingua { get => GetProperty<string>(nameof(Lingua)); set => SetProperty(nameof(Lingua), value); }

            [ConfigProperty, DefaultValue(0.5)]
            public double Volume { get => GetProperty<double>(nameof(Volume)); set => SetProperty(nameof(Volume), value); }
        }

        class DynamicSettings : DynamicContextManager
        {
            public double Applied;

            public DynamicSettings(string iniPath) : base(iniPath) { }

            /// <summary>
            /// The section and key given here put Port under [Net], where IniFile.Read("Port",
            /// "Net") finds it.
            /// </summary>
            [ConfigProperty("Net", "Port"), DefaultValue(8080)]
            public int Port { get => GetIniProperty<int>(); set => SetIniProperty(value); }

            [ConfigProperty(InitType.Set), DefaultValue(0.5)]
            public double Volume { get => GetIniProperty<double>(); set { SetIniProperty(value); Applied = value; } }

            [ConfigProperty, DefaultValue(DayOfWeek.Monday)]
            public DayOfWeek Giorno { get => GetIniProperty<DayOfWeek>(); set => SetIniProperty(value); }

            [ConfigProperty, DefaultValue("Italiano")]
            public string Lingua { get => GetIniProperty<string>(); set => SetIniProperty(value); }
        }

        [Fact]
        public void ContextManagerSeedsDefaultsAndReadsBackSetValue()
        {
            var settings = new Settings(_ini);
            Assert.Equal(3, settings.Tentativi);
            Assert.Equal("3", new IniFile(_ini).Read("Tentativi"));
            settings.Lingua = "English";
            Assert.Equal("English", new Settings(_ini).Lingua);
        }

        [Fact]
        public void ContextManagerSeedsDoubleDefaultInAnyCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // Under it-IT, 0.5 is written "0,5". The default must still read back as 0.5, so its
            // writing and reading cannot depend on two different cultures.
            CultureInfo.CurrentCulture = new CultureInfo("it-IT");
            try { Assert.Equal(0.5, new Settings(_ini).Volume); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void DynamicContextManagerDefaultThenSetValueInItsSection()
        {
            // Every step uses a new instance, so a value set earlier can only reach a later step
            // through the file.
            Assert.Equal(8080, new DynamicSettings(_ini).Port);
            Assert.Equal("Italiano", new DynamicSettings(_ini).Lingua);
            new DynamicSettings(_ini).Port = 9000;
            Assert.Equal("9000", new IniFile(_ini).Read("Port", "Net"));
            Assert.Equal(9000, new DynamicSettings(_ini).Port);
            new DynamicSettings(_ini).Giorno = DayOfWeek.Friday;
            Assert.Equal(DayOfWeek.Friday, new DynamicSettings(_ini).Giorno);
        }

        [Fact]
        public void InitTypeSetRunsTheSetterOnFirstRead()
        {
            var settings = new DynamicSettings(_ini);
            Assert.Equal(0.5, settings.Volume);
            // Applied is assigned only in Volume's setter, so 0.5 here shows that the first read
            // ran the setter with the default.
            Assert.Equal(0.5, settings.Applied);
        }
    }
}
