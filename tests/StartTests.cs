/*
 * Checks the window's starting state (step one shown, a temp folder made under the system temp
 * path) and its drag-and-drop handler, which accepts exactly one dropped folder.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MaildirMigrator.Tests
{
    public class StartTests
    {
        [Fact]
        public void WindowOpensOnStepOneWithItsTempFolder()
        {
            using (var w = new Window())
            {
                Assert.True(Window.Ui(() => w.Get<Panel>("pnlStep1").Visible));
                Assert.False(Window.Ui(() => w.Get<Panel>("pnlStep2").Visible));
                var temp = w.Get<string>("strTempPath");
                Assert.StartsWith(Path.GetTempPath(), temp);
                // The stored path is trimmed of trailing '\\' before the check, because on Linux
                // that character would be part of the folder name.
                Assert.True(Directory.Exists(temp.TrimEnd('\\')));
            }
        }

        [Fact]
        public void DroppingOneFolderStoresItAndTwoShowTheError()
        {
            // The folders have fixed names. CreateDirectory returns an existing folder unchanged,
            // so repeated runs still work.
            var one = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mm-drop-one")).FullName;
            var two = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mm-drop-two")).FullName;
            using (var w = new Window())
            {
                Drop(w, one);
                Assert.Equal(one, Properties.Settings.Default.last_used_directory);
                Assert.Equal(one.Replace('/', '\\'), Window.Ui(() => w.Get<TextBox>("txtSource").Text));
                Assert.Empty(w.Dialogs);

                // When two paths are dropped, last_used_directory keeps the earlier single drop
                // and the error_only_one_folder text is shown.
                Drop(w, one, two);
                Assert.Equal(one, Properties.Settings.Default.last_used_directory);
                Assert.Contains(w.Dialogs, d => d.Contains(Properties.Resources.error_only_one_folder));
            }
        }

        private static void Drop(Window w, params string[] paths)
        {
            var data = new DataObject(DataFormats.FileDrop, paths);
            // Drop wraps the paths as FileDrop data and calls the private MainWindow_DragDrop
            // handler on the UI thread, with the form as sender and zero key state and position.
            w.Call("MainWindow_DragDrop", w.Form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }
    }
}
