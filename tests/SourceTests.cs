/*
 * Checks the source button: it first shows a question dialog, and only an OK answer goes on to the
 * folder dialog that fills the source box.
 */
using System.Windows.Forms;
using Xunit;

namespace MaildirMigrator.Tests
{
    public class SourceTests
    {
        [Fact]
        public void FolderButtonAsksTheKindOfSourceThenFillsTheSourceBoxFromTheFolderDialog()
        {
            using (var w = new Window())
            {
                var before = Window.Ui(() => w.Get<TextBox>("txtSource").Text);
                w.Answer = DialogResult.Cancel;
                Window.Ui(() => w.Get<Button>("btnBrowseSource").PerformClick());
                // Cancel on the first dialog ends the click there: one dialog is recorded and the
                // source text stays as it was.
                Assert.Single(w.Dialogs);
                Assert.Equal(before, Window.Ui(() => w.Get<TextBox>("txtSource").Text));

                w.Dialogs.Clear();
                w.Answer = DialogResult.OK;
                Window.Ui(() => w.Get<Button>("btnBrowseSource").PerformClick());
                // With OK, both dialogs are answered. The chosen folder goes into txtSource and
                // strSourceDirectory without any '/', and the run stays a single-mailbox one.
                Assert.Equal(2, w.Dialogs.Count);
                var chosen = Window.Ui(() => w.Get<TextBox>("txtSource").Text);
                Assert.Equal(chosen, w.Get<string>("strSourceDirectory"));
                Assert.DoesNotContain("/", chosen);
                Assert.False(w.Get<bool>("blMultipleMailboxes"));
            }
        }
    }
}
