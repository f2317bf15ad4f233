/*
 * Shows modal error, information, warning and yes/no boxes, each captioned with the entry
 * assembly's name. Each method first looks for the application's main window. When it finds one,
 * it shows the box through that window's dispatcher so the box runs on the UI thread; otherwise it
 * shows the box on the calling thread with no owner.
 */
using System.Windows;
using System.Windows.Threading;

namespace MIVENOR.Utils
{
    public static class MsgBox
    {
        private static readonly string _appName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;

        public static void Error(string prompt, params string[] msg)
        {
            // The msg array becomes the format arguments, so "{0}: {1}" with two strings fills
            // both slots, and fewer strings than placeholders makes string.Format throw.
            Error(string.Format(prompt, msg));
        }

        public static void Error(string msg)
        {
            var mainWindow = GetWindow();
            if (mainWindow != null)
            {
                Dispatcher dispatcher = mainWindow.Dispatcher;
                // Invoke blocks the caller until the box is closed, and the window is passed as
                // owner so the box stays above it.
                dispatcher.Invoke(() => MessageBox.Show(mainWindow, msg, _appName, MessageBoxButton.OK, MessageBoxImage.Error));
            }
            else
            {
                MessageBox.Show(msg, _appName, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public static void Info(string msg)
        {
            var mainWindow = GetWindow();
            if (mainWindow != null)
            {
                Dispatcher dispatcher = mainWindow.Dispatcher;
                dispatcher.Invoke(() => MessageBox.Show(mainWindow, msg, _appName, MessageBoxButton.OK, MessageBoxImage.Information));
            }
            else
            {
                MessageBox.Show(msg, _appName, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public static void Warning(string msg)
        {
            var mainWindow = GetWindow();
            if (mainWindow != null)
            {
                Dispatcher dispatcher = mainWindow.Dispatcher;
                dispatcher.Invoke(() => MessageBox.Show(mainWindow, msg, _appName, MessageBoxButton.OK, MessageBoxImage.Warning));
            }
            else
            {
                MessageBox.Show(msg, _appName, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public static bool Confirm(string msg)
        {
            var result = MessageBoxResult.No;

            var mainWindow = GetWindow();
            if (mainWindow != null)
            {
                Dispatcher dispatcher = mainWindow.Dispatcher;
                // The lambda writes the choice back to the local, which is read only after Invoke
                // returns; the answer stays No unless Yes is picked.
                dispatcher.Invoke(() => result = MessageBox.Show(msg, _appName, MessageBoxButton.YesNo, MessageBoxImage.Question));
            }
            else
            {
                result = MessageBox.Show(msg, _appName, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            return result == MessageBoxResult.Yes;
        }

        public static Window GetWindow()
        {
            try
            {
                // Application.Current is null outside a WPF application, and MainWindow throws
                // when read off the UI thread; both cases land in the catch and give null.
                return Application.Current.MainWindow;
            }
            catch
            {
                return null;
            }
        }
    }
}
