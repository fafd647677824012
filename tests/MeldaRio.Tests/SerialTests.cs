using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MeldaRio.Tests
{
    /// <summary>Port, command interpreter, stream and RLI jobs against the stand-in ISF board.</summary>
    public class SerialTests
    {
        /// <summary>
        /// Returns the current text of the named rich text box, the form's log for commands, the
        /// stream and RLI.
        /// </summary>
        static string Text(Form form, string box)
        {
            return Ui.Get<RichTextBox>(form, box).Text;
        }

        [Fact]
        public void OpenShowsTheVersionAndCloseDisconnects()
        {
            var form = Ui.Start();
            try
            {
                Ui.Click(form, "comRefreshButton");
                Assert.Contains(Board.Port, Ui.Get<ComboBox>(form, "comPortComboBox").Items.Cast<string>());
                Ui.Connect(form);
                Assert.Equal("2 . 1", Ui.Get<Label>(form, "lblISFVer").Text);
                Assert.Contains("---- Device connected at " + Board.Port + " -----", Text(form, "rtbCmd"));
                Assert.True(Ui.Get<Button>(form, "btnMBWrite").Enabled);

                Ui.Click(form, "btnCloseComm");
                Assert.Contains("-- Device disconnected--", Text(form, "rtbCmd"));
                // Closing the port disables the command interpreter tab and swaps which of Open
                // and Close is enabled.
                Assert.False(Ui.Get<TabPage>(form, "cmdIntTab").Enabled);
                Assert.True(Ui.Get<Button>(form, "btnOpenComm").Enabled);
                Assert.False(Ui.Get<Button>(form, "btnCloseComm").Enabled);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void OpenRefusesAnEmptyPortAndAPortWithoutABoard()
        {
            var form = Ui.Start();
            try
            {
                Ui.Get<ComboBox>(form, "comPortComboBox").Text = "";
                Ui.Click(form, "btnOpenComm");
                Assert.Contains("You must select a COM port from the drop down list to use this functionality", Ui.Shown);

                // A port name with no board on it fails the device check, and the version label
                // stays empty.
                Ui.Get<ComboBox>(form, "comPortComboBox").Text = "/dev/ttyACM77";
                Ui.Click(form, "btnOpenComm");
                Assert.Contains("No compatible Device found at selected COM port!", Ui.Shown);
                Assert.Equal("", Ui.Get<Label>(form, "lblISFVer").Text);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void SearchFindsTheBoard()
        {
            var form = Ui.Start();
            try
            {
                // The search itself picks the port and connects, so success is seen only when the
                // version label is filled.
                Ui.Click(form, "startISFSearchButton");
                Ui.WaitFor(() => Ui.Get<Label>(form, "lblISFVer").Text == "2 . 1", "the board's version");
                Assert.Contains("---- Device connected at ", Text(form, "rtbCmd"));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void APortOnTheCommandLineIsConnectedAtStart()
        {
            using (var board = new Board("/dev/ttyACM8", "/dev/ttyCOM8"))
            using (var program = Process.Start(new ProcessStartInfo("mono", "MeldaRio.exe /dev/ttyCOM8") { UseShellExecute = false }))
            {
                // the find, then the version request that follows a successful connection
                Ui.WaitFor(() => board.Count("<- 01 00 00 00 00") == 2, "the program's version requests", 20000);
                program.Kill();
            }
        }

        [Fact]
        public void ACommandIsSentStuffedAndItsReplyShown()
        {
            var form = Ui.Start();
            try
            {
                Ui.Connect(form);
                var command = Ui.Get<ComboBox>(form, "txtBytes2Write");
                command.Text = "01 01 02 00 01 7D";
                Ui.Click(form, "btnMBWrite");
                // On the wire the frame gets 7E at both ends, and the 7D in the data goes out as
                // 7D 5D.
                Assert.Contains("7E  01  01  02  00  01  7D  5D  7E", Text(form, "rtbCmd"));
                Ui.WaitFor(() => Text(form, "rtbCmd").Contains("Protocol: ISF Command Interpreter - Device Response\n01  01  80  00  01"), "the reply");

                // In data-only mode each sent command is logged as its bytes on one line, without
                // the framing.
                Ui.Get<CheckBox>(form, "showOnlyDataBox").Checked = true;
                command.Text = "01 01 01 00 01";
                Ui.Click(form, "btnMBWrite");
                Assert.Contains("\n01  01  01  00  01  ", Text(form, "rtbCmd"));
                // Reading back address 00 returns the 7D written before, shown as one byte, so
                // escaping is undone on receipt.
                Ui.WaitFor(() => Text(form, "rtbCmd").Contains("01  01  80  01  01  7D"), "the byte written before");
                command.Text = "01 01 02 20 01 7D";
                Ui.Click(form, "btnMBWrite");
                Ui.WaitFor(() => Text(form, "rtbCmd").Contains("-\n01  01  02  20  01  7D  \nProtocol"), "the data bytes alone");

                // This command gets an error reply from the board, and the log marks it.
                command.Text = "01 05 01 00 01";
                Ui.Click(form, "btnMBWrite");
                Ui.WaitFor(() => Text(form, "rtbCmd").Contains("Device Response Error! "), "the error reply");

                // A comma plus a space between bytes is read the same as a space.
                command.Text = "01, 00, 00, 00, 00"; // a comma and a space between bytes
                Ui.Click(form, "btnMBWrite");
                Assert.Contains("\n01  00  00  00  00  ", Text(form, "rtbCmd"));

                // A byte that is not hex is refused with a message, not sent.
                command.Text = "01 XY";
                Ui.Click(form, "btnMBWrite");
                Assert.Contains("Invalid input", Ui.Shown);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void StreamedPacketsFillTheStreamWindowUntilItIsCleared()
        {
            var form = Ui.Start();
            try
            {
                Ui.Connect(form);
                Ui.Get<ComboBox>(form, "txtBytes2Write").Text = "01 02 02 00 01 03";
                Ui.Click(form, "btnMBWrite");
                // More than ten lines in the stream window means packets are arriving.
                Ui.WaitFor(() => Text(form, "rtbStream").Split('\n').Length > 10, "streamed packets");
                Ui.Get<ComboBox>(form, "txtBytes2Write").Text = "01 02 02 00 01 00";
                Ui.Click(form, "btnMBWrite");
                // The window starts with the response header, so nothing else was written ahead of
                // the packets.
                Assert.StartsWith("Protocol: ISF Command Interpreter - Device Response\n", Text(form, "rtbStream"));

                // the scroll timer clears the window once it has scrolled 1000 times
                Ui.SetField(form, "scrollCount", 1001);
                Ui.SetField(form, "streamWritePerformed", true);
                Ui.Get<Timer>(form, "streamScrollTimer").Start();
                Ui.WaitFor(() => Text(form, "rtbStream") == "", "the stream window to clear");
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void RliChangesSlaveWritesAndReadsRegisters()
        {
            var form = Ui.Start();
            try
            {
                Ui.Connect(form);
                Ui.Get<TextBox>(form, "slaveAddrBox").Text = "1D";
                Ui.Click(form, "chooseRLISlaveButton");
                // The slave change is confirmed only when the board's reply updates the current
                // part box.
                Ui.WaitFor(() => Ui.Get<TextBox>(form, "currentPartBox").Text == "1D", "the slave change");

                Ui.Get<NumericUpDown>(form, "writeStartAddUpDown").Value = 0x10;
                Ui.Get<NumericUpDown>(form, "writeNumBytesUpDown").Value = 3;
                // Three bytes are asked for but only two given, so the write is refused before
                // anything is sent.
                Ui.Get<TextBox>(form, "writeRLIBytesBox").Text = "0A,0B";
                Ui.Click(form, "writeRLIButton");
                Assert.Contains("Must enter same number of bytes as \"# of Bytes to Write\" entry", Ui.Shown);
                Ui.Get<TextBox>(form, "writeRLIBytesBox").Text = "0A,0B,0C";
                Ui.Click(form, "writeRLIButton");
                Ui.WaitFor(() => Text(form, "rliTextBox").Contains("---Register Write Successful---\n3 Registers written"), "the write");
                // a value that is escaped on the line is still one register
                Ui.Get<NumericUpDown>(form, "writeStartAddUpDown").Value = 0x13;
                Ui.Get<NumericUpDown>(form, "writeNumBytesUpDown").Value = 1;
                // 7E is the frame byte, so it is escaped on the line. The reply must still count a
                // single register written.
                Ui.Get<TextBox>(form, "writeRLIBytesBox").Text = "7E";
                Ui.Click(form, "writeRLIButton");
                Ui.WaitFor(() => Text(form, "rliTextBox").Contains("1 Registers written"), "the escaped write");

                Ui.Get<NumericUpDown>(form, "readStartAddUpDown").Value = 0x10;
                Ui.Get<NumericUpDown>(form, "readNumBytesUpDown").Value = 4;
                Ui.Click(form, "readRLIButton");
                // Reading four registers from 0x10 returns the three bytes written first and then
                // 7E at 0x13.
                Ui.WaitFor(() => Text(form, "rliTextBox").Contains("4 Registers read\n0A 0B 0C 7E"), "the registers written");

                // Three hex digits do not fit in one byte, so the slave address is refused.
                Ui.Get<TextBox>(form, "slaveAddrBox").Text = "1DD";
                Ui.Click(form, "chooseRLISlaveButton");
                Assert.Contains("Please enter a single byte for the slave address", Ui.Shown);

                // an app address where the board has no RLI app: the board answers with an error
                Ui.Get<TextBox>(form, "newRLIAddressTextBox").Text = "05";
                Ui.Click(form, "chooseRLIAddressButton");
                // The new app address is shown as hex with a 0x prefix.
                Assert.Equal("0x05", Ui.Get<TextBox>(form, "currentRLIAddressTextBox").Text);
                Ui.Click(form, "readRLIButton");
                Ui.WaitFor(() => Text(form, "rliTextBox").Contains("ERROR - Register Read Unsuccessful"), "the error reply");
                // the next good reply is not marked as an error
                Ui.Get<ComboBox>(form, "txtBytes2Write").Text = "01 00 00 00 00";
                Ui.Click(form, "btnMBWrite");
                Ui.WaitFor(() => Text(form, "rtbCmd").Contains("Device Response\n01  00  82"), "the version reply unmarked");
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
