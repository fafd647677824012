/*
 * Starts the main form from another working directory and checks what the user sees with no port
 * given: the "no device" message, the default Accelerometer graph with its four plots, the byte
 * strip and the disabled command tab. It also checks that adding a graph adds both a list entry
 * and a graph control.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MeldaRio.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartListsTheDefaultSpecAndFindsNoDeviceWithoutAPort()
        {
            // The working directory is shared by the whole process, so it is put back in finally
            // even if Start throws, leaving later tests unaffected.
            string testFolder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetTempPath(); // started elsewhere, it reads its files from its own folder
            frmMailBoxFrdm form;
            try
            {
                form = Ui.Start();
            }
            finally
            {
                Environment.CurrentDirectory = testFolder;
            }
            try
            {
                // No port was given, so the search at start finds nothing and says so.
                Assert.Contains("No compatible Devices found!", Ui.Shown);
                var graphs = Ui.Get<ComboBox>(form, "graphsBox");
                Assert.Equal("Accelerometer", graphs.GetItemText(graphs.SelectedItem));
                var plots = Ui.Get<ComboBox>(form, "graphPlotsBox");
                Assert.Equal(new[] { "X Axis", "X", "Y", "Z" }, plots.Items.Cast<object>().Select(plots.GetItemText));
                var strip = Ui.Get<TableLayoutPanel>(form, "byteIndicatorLayout");
                // The byte strip labels bytes 1 to 6, two bytes for each of X, Y and Z.
                Assert.Equal(new[] { "X", "X", "Y", "Y", "Z", "Z" }, strip.Controls.Cast<Control>().Select(c => c.Text));
                Assert.False(Ui.Get<TabPage>(form, "cmdIntTab").Enabled);

                Ui.Click(form, "addGraphButton");
                Assert.Equal(2, graphs.Items.Count);
                // Adding a graph adds both a list entry and a control in the layout panel.
                Assert.Equal(2, Ui.Get<TableLayoutPanel>(form, "graphLayoutPanel").Controls.Count);
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
