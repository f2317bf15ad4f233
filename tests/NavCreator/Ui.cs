using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NavCreator;
using Xunit;

// The windows share Mono's one Windows Forms thread and the HOME folder: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the program's own pieces as Program and the main window join them, reaching private
    /// members by name.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static string Documents => Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Navigator Builder";

        /// <summary>
        /// A new Documents\Navigator Builder (test.runsettings gives the tests their own HOME),
        /// filled with the shipped files as Program fills it.
        /// </summary>
        public static void NewDocuments(string language = "en")
        {
            if (Directory.Exists(Documents))
                Directory.Delete(Documents, true);
            Call(typeof(NavigatorBuilder).Assembly.GetType("NavCreator.Program"), "CreateUserFolder");
            File.WriteAllText(Documents + "/Config.ini", "[NavCreator]\r\nLanguage=" + language + "\r\n");
        }

        public static NavigatorBuilder Show(string project = null)
        {
            var form = new NavigatorBuilder(project);
            form.Show();
            Pump();
            return form;
        }

        /// <summary>
        /// A new project made as the New project dialog hands it to CreateProject.
        /// </summary>
        public static string CreateProject(NavigatorBuilder form, string name = "Rally")
        {
            var folder = Documents + "/My Navigators/" + name;
            Directory.CreateDirectory(folder);
            Call(form, "CreateProject", name, folder, Documents + "/Notations/English.ini");
            Pump();
            return folder + "/" + name + ".nbp";
        }

        public static void Pump(int milliseconds = 200)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < until);
        }

        public static T Get<T>(object target, string name)
        {
            var type = target as Type ?? target.GetType();
            var field = type.GetField(name, Any);
            return (T)(field != null ? field.GetValue(target is Type ? null : target) : type.GetProperty(name, Any).GetValue(target is Type ? null : target));
        }

        public static object Call(object target, string name, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            foreach (var method in type.GetMethods(Any))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                    return method.Invoke(target is Type ? null : target, args);
            }
            throw new MissingMethodException(type.Name, name);
        }

        /// <summary>
        /// Runs the action, answering every modal window it opens (a message box, a dialog) with
        /// the result, but for the modal window kept; the texts of the message boxes are returned.
        /// </summary>
        public static List<string> Answer(DialogResult result, Action action, Form kept = null)
        {
            var texts = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != kept).ToList())
                    {
                        texts.Add(form.GetType().GetField("msgbox_text", Any)?.GetValue(form) as string ?? form.Text);
                        form.DialogResult = result;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        public static void Click(object target, string item) => Call(Get<ToolStripItem>(target, item), "OnClick", EventArgs.Empty);
    }
}
