/*
 * Tests that the program's entry point opens the main dialog with its logo and button captions,
 * and that Exit disposes the dialog. Parallel runs are off because the tests share
 * Application.OpenForms and process-wide state.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Auto_Numbering.Tests
{
    public class DialogTests
    {
        [Fact]
        public void MainOpensTheDialogWithItsLogo()
        {
            // Main runs on its own STA thread, which Windows Forms needs, and blocks in its
            // message loop until the form closes.
            var main = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null));
            main.SetApartmentState(ApartmentState.STA);
            main.Start();

            Form1 form = null;
            // Polls up to 100 times at 100 ms, about ten seconds.
            for (int i = 0; i < 100 && form == null; i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible);
            }

            Assert.NotNull(form);
            Assert.NotNull(((PictureBox)form.Controls["pictureBox1"]).Image);
            // Control names differ from their captions.
            Assert.Equal(new[] { "Install", "Uninstall", "Exit" },
                new[] { "Start", "uninstall", "Close" }.Select(name => form.Controls[name].Text));
            // The form belongs to Main's thread, so Close is marshalled there; closing it lets
            // Main return.
            form.Invoke(new Action(((Form)form).Close));
            Assert.True(main.Join(10000));
        }

        [Fact]
        public void ExitClosesTheDialog()
        {
            var form = new Form1();
            form.Show();

            ((Button)form.Controls["Close"]).PerformClick();

            Assert.True(form.IsDisposed);
        }
    }
}
