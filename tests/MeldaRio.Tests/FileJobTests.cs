/*
 * Drives the MeldaRio form through the Ui helpers in four xunit facts: loading a command list and
 * writing from it, recording commands and stream to files, remembering spec and firmware folders
 * across starts, and help, tooltip, clear and exit behaviour. NewFolder gives each test an empty
 * temp folder, and Setting reads a saved value back from SupportingFiles/Settings.xml. Both tests
 * that change the settings file read its text first and write it back in finally, so later tests
 * see the same settings.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MeldaRio.Tests
{
    /// <summary>Command list files, recording, remembered folders, help, exit, tooltips and clear.</summary>
    public class FileJobTests
    {
        static string NewFolder(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), name);
            // A folder left by an earlier run is deleted recursively, so every test starts empty.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string Setting(string name)
        {
            var settings = new XmlDocument();
            settings.Load("SupportingFiles/Settings.xml");
            // A setting missing from the file makes SelectSingleNode return null, and InnerText
            // then throws NullReferenceException.
            return settings.SelectSingleNode("//Setting[@Name= '" + name + "']").InnerText;
        }

        [Fact]
        public void ACommandListFileFillsTheListAndAWriteStepsToTheNextCommand()
        {
            string file = Path.Combine(NewFolder("meldario-commands"), "list.txt");
            // The first line keeps its trailing "; version" text, and the assertion below expects
            // the combo to show it unchanged.
            File.WriteAllLines(file, new[] { "01 00 00 00 00 ; version", "01 01 01 00 01", "01 02 01 00 01" });
            var form = Ui.Start();
            try
            {
                Ui.Connect(form);
                Ui.Answer(file);
                Ui.Click(form, "btnCLOF");
                var commands = Ui.Get<ComboBox>(form, "txtBytes2Write");
                Assert.Equal(3, commands.Items.Count);
                Assert.Equal("01 00 00 00 00 ; version", commands.Text);
                // Loading a list is expected to switch auto-increment on, which is why a single
                // write moves the selection from index 0 to 1.
                Assert.True(Ui.Get<CheckBox>(form, "autoIncreCheck").Checked);
                Ui.Click(form, "btnMBWrite");
                Assert.Equal(1, commands.SelectedIndex);
                // commandFilePath holds the list's folder, not the file; the exit test shows this
                // value is what gets saved as CommandListPath.
                Assert.Equal(Path.GetDirectoryName(file), Ui.Field(form, "commandFilePath"));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void RecordingWritesCommandsAndStreamToTheChosenFilesUntilStop()
        {
            string folder = NewFolder("meldario-recording");
            string commandFile = Path.Combine(folder, "commands.txt"), streamFile = Path.Combine(folder, "stream.txt");
            var form = Ui.Start();
            try
            {
                Ui.Connect(form);
                // The command file is given first and the stream file second, matching how the
                // assertions below read them.
                Ui.Answer(commandFile, streamFile);
                Ui.Click(form, "btnSave");
                Ui.Get<ComboBox>(form, "txtBytes2Write").Text = "01 02 02 00 01 03";
                Ui.Click(form, "btnMBWrite");
                // The second write follows only once rtbStream has more than six lines, and then
                // gets 300 ms of pumping before Stop.
                Ui.WaitFor(() => Ui.Get<RichTextBox>(form, "rtbStream").Lines.Length > 6, "streamed packets");
                Ui.Get<ComboBox>(form, "txtBytes2Write").Text = "01 02 02 00 01 00";
                Ui.Click(form, "btnMBWrite");
                Ui.Pump(300);
                Ui.Click(form, "btnStop");
                // The files are read only after logBgw is idle, so nothing is still being written
                // to them.
                Ui.WaitFor(() => !Ui.Get<BackgroundWorker>(form, "logBgw").IsBusy, "the recording to stop");

                string commands = File.ReadAllText(commandFile);
                Assert.Contains("-Writing To Device-", commands);
                // The written bytes "01 02 02 00 01 03" are expected to be framed by 7E at both
                // ends, with two spaces between bytes.
                Assert.Contains("7E  01  02  02  00  01  03  7E", commands);
                Assert.Contains("Protocol: ISF Command Interpreter - Device Response", commands);
                Assert.Contains("Protocol: ISF Command Interpreter - Device Response", File.ReadAllText(streamFile));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void TheFolderOfALoadedSpecIsRememberedForTheNextStart()
        {
            string saved = File.ReadAllText("SupportingFiles/Settings.xml");
            string folder = NewFolder("meldario-remembered");
            File.Copy("SupportingFiles/GraphSpecXMLs/DefaultGraphSpec.xml", Path.Combine(folder, "spec.xml"));
            try
            {
                File.Delete("SupportingFiles/Settings.xml"); // a missing settings file is made again
                var form = Ui.Start();
                Ui.Answer(Path.Combine(folder, "spec.xml"));
                Ui.Click(form, "loadSavedSpecToolStripMenuItem");
                Directory.CreateDirectory(Path.Combine(folder, "fw"));
                File.WriteAllText(Path.Combine(folder, "fw", "test.bin"), "firmware");
                Ui.Answer(Path.Combine(folder, "fw", "test.bin"));
                // Closing the form is what the assertions rely on. Both values are paths of
                // folders: spec.xml's folder for GraphSpecPath and fw for FirmwareListPath.
                Ui.Click(form, "chooseOtherFirmButton");
                Ui.Close(form);
                Assert.Equal(folder, Setting("GraphSpecPath"));
                Assert.Equal(Path.Combine(folder, "fw"), Setting("FirmwareListPath"));

                form = Ui.Start();
                // A fresh start must read GraphSpecPath back into the graph controller's
                // specificationPath.
                Assert.Equal(folder, Ui.Get<GraphController>(form, "graphController").specificationPath);
                Ui.Close(form);
            }
            finally
            {
                File.WriteAllText("SupportingFiles/Settings.xml", saved);
            }
        }

        [Fact]
        public void HelpTooltipsClearAndExitDoWhatTheySay()
        {
            string saved = File.ReadAllText("SupportingFiles/Settings.xml");
            string folder = NewFolder("meldario-exit");
            var form = Ui.Start();
            try
            {
                Ui.Click(form, "helpToolStripMenuItem");
                Assert.Contains(Ui.Shown, text => text.StartsWith("To see the functionality of each control"));

                // a disabled button takes no mouse events: the form shows its tooltip
                var save = Ui.Get<Button>(form, "btnSave");
                // The point is 5 px inside the button's top-left corner, in the form's coordinates
                // as long as the button sits directly on the form.
                Ui.Call(form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, save.Left + 5, save.Top + 5, 0));
                Assert.True((bool)Ui.Field(form, "saveTooltipShown"));
                Assert.NotEqual("", Ui.Get<ToolTip>(form, "HelpTooltip").GetToolTip(save));

                Ui.Get<RichTextBox>(form, "rtbCmd").Text = "command";
                Ui.Get<RichTextBox>(form, "rtbStream").Text = "stream";
                // toggleButtonsOnOpen(true) puts the form in its opened state before btnClear is
                // clicked.
                Ui.Call(form, "toggleButtonsOnOpen", true);
                Ui.Click(form, "btnClear");
                // Joining both texts checks that both boxes are empty with one assertion.
                Assert.Equal("", Ui.Get<RichTextBox>(form, "rtbCmd").Text + Ui.Get<RichTextBox>(form, "rtbStream").Text);

                // commandFilePath is set directly, so the assertion shows exit writes whatever
                // that field holds into CommandListPath.
                Ui.SetField(form, "commandFilePath", folder);
                Ui.Click(form, "exitToolStripMenuItem");
                Assert.Equal(folder, Setting("CommandListPath"));
            }
            finally
            {
                Ui.Close(form);
                File.WriteAllText("SupportingFiles/Settings.xml", saved);
            }
        }
    }
}
