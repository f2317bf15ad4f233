using System;
using System.ComponentModel;
using System.IO;
using MIVENOR.Framework;
using MIVENOR.Utils;
using MIVENOR.Web;

namespace MIVENOR.Example
{
    //! Settings of the example, in section [Example] of Example.ini
    public class ExampleSettings : DynamicContextManager
    {
        public ExampleSettings(string iniPath)
            : base(iniPath, "Example")
        {
        }

        [ConfigProperty, DefaultValue(3)]
        public int Tentativi
        {
            get { return GetIniProperty<int>(); }
            set { SetIniProperty(value); }
        }

        [ConfigProperty("Language", "Current")]
        public string Lingua
        {
            get { return GetIniProperty<string>(); }
            set { SetIniProperty(value); }
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            string folder = Path.Combine(Path.GetTempPath(), "MIVENOR.Example");
            // Deleting the folder first means no Example.ini from an earlier run is left behind,
            // so this run's values are the only ones in the file.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);

            // Utils.IniFile
            var ini = new IniFile(Path.Combine(folder, "Example.ini"));
            ini.Write("Version", "1.0", "Info");
            Console.WriteLine("[Info] Version = " + ini.Read("Version", "Info"));

            // Settings object on the same file
            var settings = new ExampleSettings(ini.Path);
            Console.WriteLine("Tentativi (default) = " + settings.Tentativi);
            settings.Lingua = "Italiano";
            // A second instance reads the value back, checking the setter above against a fresh
            // object.
            Console.WriteLine("Lingua (new instance) = " + new ExampleSettings(ini.Path).Lingua);
            Console.WriteLine("Sections: " + string.Join(", ", ini.GetSections()));

            // Download from a file:// address
            string source = Path.Combine(folder, "source.txt");
            File.WriteAllText(source, "Ciao dal download");
            string target = Path.Combine(folder, "target.txt");
            using (var dm = new DownloadManager())
            {
                bool ok = dm.DownloadFile(new Uri(source).AbsoluteUri, target).Result;
                Console.WriteLine("Download " + (ok ? "completato" : "fallito") + ": " + File.ReadAllText(target));
            }
        }
    }
}
