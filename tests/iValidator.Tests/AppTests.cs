/*
 * Starts the main form through clsTestApp and checks its start-up state, the About box shown for a
 * new executable, and what closing cleans up; each test closes every form it starts.
 */
using System.IO;
using System.Windows.Forms;

using iValidator.Core;
using Xunit;

namespace iValidator.Tests
{
    public class AppTests
    {
        [Fact]
        public void MainWindowOpensWithStencilAndHiddenPanes()
        {
            frmApp frm = clsTestApp.Start();
            try
            {
                Assert.Equal("iValidator", frm.Text);
                Assert.NotNull(clsTestApp.Get<Microsoft.Office.Interop.Visio.Document>(frm, "_visStencil").Masters["Entity"]);
                Assert.False(clsTestApp.Get<Panel>(frm, "pnlGraph").Visible);
                Assert.False(clsTestApp.Get<Panel>(frm, "pnlDetail").Visible);
                Assert.True(clsTestApp.Get<ImageList>(frm, "imgApp").Images.ContainsKey("IconInformaticaMappingShortcutError"));
            }
            finally
            {
                frm.Close();
            }
        }

        [Fact]
        public void AboutShowsOnceForANewExecutable()
        {
            frmApp frm = null;
            // A stored stamp of "changed" differs from the running executable's, so the first
            // Start(false) is expected to show frmAbout; WhenShown gives null when no such box
            // appears.
            clsAppSettings.Application_ExecutableTimestamp = "changed";
            Assert.NotNull(clsTestApp.WhenShown<frmAbout>(() => frm = clsTestApp.Start(false)));
            frm.Close();

            // The stamp is stored now, so the next start shows no About box.
            Assert.Null(clsTestApp.WhenShown<frmAbout>(() => frm = clsTestApp.Start(false)));
            frm.Close();
        }

        [Fact]
        public void ClosingDeletesTempFolderAndClosesStencil()
        {
            frmApp frm = clsTestApp.Start();
            // Both values are read before Close, because the asserts afterwards run against a form
            // that is gone.
            string temp = clsApp.AppTempFolder;
            File.WriteAllText(Path.Combine(temp, "cached.vsd"), "x");
            Microsoft.Office.Interop.Visio.Application visApp = clsTestApp.Get<Microsoft.Office.Interop.Visio.Application>(frm, "_visApp");
            string vssFile = clsTestApp.Get<string>(frm, "_vssFile");

            frm.Close();

            Assert.False(Directory.Exists(temp));
            // Looking the stencil up by its file name must throw, which shows the stencil document
            // was closed along with the form.
            Assert.ThrowsAny<System.Exception>(() => visApp.Documents[vssFile]);
        }
    }
}
