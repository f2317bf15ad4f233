/*
 * Makes sure the user's folder under Documents holds the shipped data before the main window
 * opens. Main calls CreateUserFolder first. That copies the data folder next to the executable
 * into the user folder, walking subfolders recursively and skipping files already present, then
 * creates My Navigators. The first command-line argument, or null when there is none, is passed to
 * NavigatorBuilder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace NavCreator
{
    static class Program
    {
        /// <summary>
        /// Name of the program's folder under Documents.
        /// </summary>
        public const string Name = "Navigator Builder";

        [STAThread]
        static void Main(string[] args)
        {
            CreateUserFolder();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new NavigatorBuilder(args.Length > 0 ? args[0] : null));
        }

        /// <summary>
        /// Documents\Navigator Builder gets every shipped data file it lacks; files already there,
        /// edited or downloaded, are kept.
        /// </summary>
        static void CreateUserFolder()
        {
            var userPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + Name;
            CopyMissingFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\data", userPath);
            Directory.CreateDirectory(userPath + "\\My Navigators");
        }

        static void CopyMissingFiles(string source, string destination)
        {
            // Creating the destination first means an empty source folder still gets its matching
            // folder.
            Directory.CreateDirectory(destination);
            foreach (var file in Directory.GetFiles(source))
            {
                var target = destination + "\\" + Path.GetFileName(file);
                if (!File.Exists(target))
                    File.Copy(file, target);
            }
            foreach (var folder in Directory.GetDirectories(source))
            {
                // Each subfolder keeps its name, so data\A\b.txt goes to Navigator
                // Builder\A\b.txt.
                CopyMissingFiles(folder, destination + "\\" + Path.GetFileName(folder));
            }
        }
    }
}
