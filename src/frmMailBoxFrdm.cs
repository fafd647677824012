/*
 * Manages a serial link to a device on the main form and shows what comes back. connectComPort
 * opens serialPort1 and checks the device through isISFDevice, then ISF_INIT resets the mailbox
 * state. ISF_DataWrite turns typed hex text into a byte-stuffed frame and writes it.
 * newWriteResponce sends each parsed response to the command, stream or register text box
 * according to its kind. While recording is set, the text that is shown is also queued for logBgw
 * to save. The graph handlers rebuild the graph, plot and byte-indicator lists, and the
 * graphDebouncing flag keeps their SelectedIndexChanged events from running into each other.
 */
namespace MeldaRio
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Main class of the Mail Box software, to open source types:
    /// Use CTRL + M,O to expand All Source Types
    /// Use CTRL + M,M to collpase All Source Types
    /// </summary>
    public partial class frmMailBoxFrdm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Initializes global ISF State variables.
        /// </summary>
        private void ISF_INIT()
        {
            // The state passes through INIT_MAIL1 while both packet collections are emptied, then
            // settles at IDLE, so no packet from an earlier session is still waiting to be
            // handled.
            hostMailState = HOST_MAILBOX_COM_STATE.INIT_MAIL1;
            unhandledPackets.Clear();
            ciPackets.Clear();
            hostMailState = HOST_MAILBOX_COM_STATE.IDLE;
        }

        /// <summary>
        /// Connect to a Com port
        /// </summary>
        /// <returns></returns>
        private bool connectComPort()
        {
            // Only the path where the port opens and isISFDevice comes back true sets this to
            // true. Every other path, thrown exceptions included, returns false.
            bool comConnect = false;
            if (!serialPort1.IsOpen)
            {
                // A name typed into the box that is not in the list is tried as the port name. An
                // empty box keeps whatever PortName was set before.
                if (!comPortComboBox.Items.Contains(comPortComboBox.Text) && comPortComboBox.Text != "")
                {
                    serialPort1.PortName = comPortComboBox.Text; // try to select com port from text box
                }

                try
                {
                    serialPort1.Open();
                    //If serial port open was successful, we must check device on that port is an ISF device.
                    Success = serialPort1.IsOpen;
                    // Waits 100 ms after the open succeeds before ISF_FIND probes the port.
                    Thread.Sleep(100);
                    if (Success)
                    {
                        // ISF_FIND gives its result through the isISFDevice field, which the next
                        // check reads, not through a return value.
                        ISF_FIND();

                        if (isISFDevice == true)
                        {
                            comConnect = true;
                            //*******clear old received responses******
                            while (serialPort1.BytesToRead > 0)
                            {
                                // Drains any bytes left from the probe so that the first packet
                                // parsed after connecting is a new response.
                                serialPort1.ReadExisting();
                            }

                            while (serialPort1.BytesToRead > 0)
                            {
                                serialPort1.ReadExisting();
                            }
                            Thread.Sleep(10);

                            // The state reset comes after the drain, so the packet collections
                            // start empty with no stale input behind them.
                            ISF_INIT();
                            noConButtonToggle(true);
                            toggleControls(true);

                            // Update textbox if needed
                            if (!(this.comPortComboBox.Items.Contains(comPortComboBox.Text)))
                            {
                                // Adds a port name the user typed to the drop-down so it can be
                                // picked directly next time.
                                comPortComboBox.Items.Add(comPortComboBox.Text);
                            }

                            // Shows the port name and baud rate the port actually uses, which may
                            // differ from what was typed.
                            comPortComboBox.Text = serialPort1.PortName;
                            baudRateComboBox.Text = serialPort1.BaudRate.ToString();
                        }
                        else
                        {
                            //isISFDevice is false so COM selected is not the Device
                            serialPort1.Close();
                            // The port is closed, and the open button and the connected-only
                            // controls are disabled, because the selected port does not hold a
                            // recognised device.
                            isISFDevice = false;
                            btnOpenComm.Enabled = false;
                            noConButtonToggle(false);
                            toggleControls(false);
                        }
                    }
                }
                catch
                {
                    // Any exception while opening or probing, such as a port that is missing or in
                    // use, ends here. The method then reports false with the port closed.
                    comConnect = false;
                    isISFDevice = false;
                    serialPort1.Close();
                }
            }

            return comConnect;
        }

        /// <summary>
        /// Blocks the calling thread and polls responseReceived, which this method never sets,
        /// until it turns true or the time limit passes.
        /// </summary>
        private void awaitResponse()
        {
            int timeout = 100; // 1 second timeout
            int elapsed = 0; // keeps track of the total time it has waited so far

            // Wait until a response is recieved or the timeout is reached
            while (responseReceived == false)
            {
                // Each pass sleeps 100 ms but adds only 10 to elapsed. elapsed passes the limit of
                // 100 at 110, so the wait ends after 11 passes, about 1.1 seconds.
                Thread.Sleep(100); // we cannot wait forever as a very large block of data would require an excess amount of time to send
                elapsed += 10;

                if (elapsed > timeout)
                {
                    // The failure message shows only when sendConFailureMessage was armed before
                    // the wait. Both a timeout and a response clear the flag after the loop, so it
                    // must be armed again before the next wait can show the message.
                    if (sendConFailureMessage == true)
                    {
                        // Large timeout to make sure the user actually sees this message and takes action
                        MessageBox.Show("No response from device, please resend command \r\nIf this problem persists, please click the \"close\" button, reset the device, and then click the \"Connect\" button.");
                        sendConFailureMessage = false;
                    }

                    break;
                }
            }

            // To make toggling the mode from window burst it will continue to wait for a response but not display this message
            sendConFailureMessage = false;
        }

        /// <summary>
        /// Keeps track of the current tab open
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the tab's control Name, not its visible caption, so any comparison with
            // currentTab must use designer names.
            currentTab = tabControl1.SelectedTab.Name;
        }

        /// <summary>
        /// Toggles the button on weather a Device is connected
        /// </summary>
        private void noConButtonToggle(bool onOff)
        {
            btnOpenComm.Enabled = onOff;
        }

        /// <summary>
        /// Toggles the buttons on when a Device is connected
        /// </summary>
        private void toggleControls(bool onOff)
        {
            btnCloseComm.Enabled = onOff;
            cmdIntTab.Enabled = onOff;
        }

        /// <summary>
        /// Connects to the port chosen in the drop-down, then asks for the device version and notes
        /// the connection in the command window.
        /// </summary>
        private void btnOpenComm_Click(object sender, EventArgs e)
        {
            // Disabled first so a second click cannot start another connect while this one runs.
            // The failure paths that need it enable the button again.
            btnOpenComm.Enabled = false;
            // The packet parser is set to wait for a start byte and the host state to FINDING
            // before any bytes are read, so parsing starts at a frame boundary.
            comState = Packet_Parser_2_0_State.AWAITING_START_BYTE;
            hostMailState = HOST_MAILBOX_COM_STATE.FINDING;
            if (!(serialPort1.IsOpen))
            {
                // An empty port name cannot be opened, so the handler stops here with the button
                // enabled again.
                if (comPortComboBox.Text == "")
                {
                    MessageBox.Show("You must select a COM port from the drop down list to use this functionality");
                    btnOpenComm.Enabled = true;
                    return;
                }

                serialPort1.PortName = comPortComboBox.Text;
                isISFDevice = false;
                // connectComPort has already drained input on success. This second drain clears
                // anything that arrived since then, before the buttons for an open port are
                // enabled.
                if (connectComPort() == true)
                {
                    while (serialPort1.BytesToRead > 0)//clear startup bizz
                    {
                        serialPort1.ReadExisting();
                    }
                    toggleButtonsOnOpen(true);
                }

                // This one check covers both a failed open and an unrecognised device, because
                // connectComPort leaves isISFDevice false on every failure.
                if (!isISFDevice)
                {
                    MessageBox.Show("No compatible Device found at selected COM port!");
                    noConButtonToggle(true);
                    return;
                }

                if (serialPort1.IsOpen == false)
                {
                    MessageBox.Show("COM Port not Open");
                    return;
                }

                // The version is requested only after the port is confirmed open. While
                // isISFResponse is set, newWriteResponce decodes the reply into lblISFVer.
                GetISFversion();

                rtbCmd.AppendText(" ---- Device connected at " + serialPort1.PortName + " -----");
            }
        }

        private void comRefreshButton_Click(object sender, EventArgs e)
        {
            // Rebuilds the list from the port names the system reports now and selects the first
            // one, so a name is ready for connecting.
            comPortComboBox.Items.Clear();
            comPortComboBox.Items.AddRange(SerialPort.GetPortNames());

            if (comPortComboBox.Items.Count > 0)
            {
                comPortComboBox.SelectedIndex = 0;
            }

        }

        private void startISFSearchButton_Click(object sender, EventArgs e)
        {
            // Follows the same sequence as btnOpenComm_Click, but searches the ports instead of
            // using the one selected.
            btnOpenComm.Enabled = false;
            comState = Packet_Parser_2_0_State.AWAITING_START_BYTE;
            hostMailState = HOST_MAILBOX_COM_STATE.FINDING;
            if (!(serialPort1.IsOpen))
            {
                isISFDevice = false;
                // discoverISFDeviceComPort replaces connectComPort here. The checks below read the
                // isISFDevice and IsOpen results it leaves.
                discoverISFDeviceComPort();
                if (!isISFDevice)
                {
                    MessageBox.Show("No compatible Devices found!");
                    noConButtonToggle(true);
                    return;
                }

                if (serialPort1.IsOpen == false)
                {
                    MessageBox.Show("COM Port not Open");
                    return;
                }
                GetISFversion();

                rtbCmd.AppendText(" ---- Device connected at " + serialPort1.PortName + " -----");
            }
        }

        private void btnCloseComm_Click(object sender, EventArgs e)
        {
            // Arms the no-response message for the next awaitResponse call.
            sendConFailureMessage = true;
            try
            {
                //reset boxes
                comPortComboBox.Items.Clear();
                // Both drop-downs are emptied, so the port list must be refreshed before the next
                // connect.
                baudRateComboBox.Items.Clear();
                comPortComboBox.Text = "";
                baudRateComboBox.Text = "";
                lblISFVer.Text = "";
                toggleButtonsOnOpen(false);

                rtbCmd.AppendText("\n -- Device disconnected--");
                rtbCmd.AppendText("\n");
                if (serialPort1.IsOpen)
                {
                    // The port is closed after the UI has been reset, so the buttons already show
                    // the disconnected state.
                    serialPort1.Close();
                }

                if (recording)
                {
                    // Stops the logging worker and clears recording, so no more data is queued
                    // once the device is gone.
                    logBgw.CancelAsync();
                    recording = false;
                }

                // Waits 500 ms before isISFDevice is cleared. Any exception during the whole
                // disconnect is swallowed, so the form stays usable.
                Thread.Sleep(500);
                isISFDevice = false;
            }
            catch (Exception)
            {
                //eat it
            }
        }

        /// <summary>
        /// Collapses runs of whitespace to single spaces, then cuts the text at the first '/',
        /// '\\', ':' or ';' and returns only the part before it. For example, "01   02 ;note"
        /// becomes "01 02 ;note", the break is at index 6, and "01 02" is returned.
        /// </summary>
        private string PrepareWriteData(string rawInput)
        {
            char[] breakChars = { '/', '\\', ':', ';' };
            rawInput = Regex.Replace(rawInput, @"\s+", " ");
            string commentStr = "";
            string commandStr = rawInput.Trim();
            int breakIndex = rawInput.IndexOfAny(breakChars);
            // The cut happens only when the first break character is at index 2 or later. A break
            // at index 0 or 1 leaves the whole trimmed text as the command.
            if (breakIndex > 1)
            {
                commandStr = rawInput.Remove(breakIndex).Trim();
                commentStr = rawInput.Substring(breakIndex).Trim();
                while (commentStr.IndexOfAny(breakChars) == 0) //remove error check chars
                {
                    commentStr = commentStr.Substring(1).Trim();
                }
            }

            return commandStr;
        }
        /// <summary>
        /// Turns the cleaned command text into bytes by reading each comma- or space-separated
        /// token as hexadecimal. For example, "0A,ff 3" gives 0x0A, 0xFF, 0x03.
        /// </summary>
        private byte[] parseWriteData(string writeInput)
        {
            writeInput = PrepareWriteData(writeInput);
            string[] tokens = writeInput.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            List<byte> outputData = new List<byte>();

            foreach (string token in tokens)
            {
                try
                {
                    byte value = Convert.ToByte(token, 16);
                    outputData.Add(value);
                }
                catch (Exception)
                {
                    // A token that is not hex, or that is larger than FF, causes a plain
                    // Exception. ISF_DataWrite catches it and shows only "Invalid input".
                    throw new Exception();
                }
            }
            return outputData.ToArray();
        }

        /// <summary>
        /// Write data and append byte stuffing
        /// </summary>
        private void ISF_DataWrite(object sender, EventArgs e)
        {
            // Blank input returns quietly, without a message and without touching the port.
            if (txtBytes2Write.Text == ""
                || txtBytes2Write == null)
            {
                return;
            }

            try
            {
                List<byte> stuffedPacket = new List<byte>(); // byte stuffed packet

                // Each frame starts and ends with START_BYTE. Inside the frame, START_BYTE and
                // ESCAPE values are replaced by ESCAPE followed by their XOR code, so the
                // delimiter never appears in the data.
                stuffedPacket.Add(START_BYTE); // starter byte for byte  stuffing

                List<byte> packetBufferPreStuff = new List<byte>();
                packetBufferPreStuff.AddRange(parseWriteData(txtBytes2Write.Text));

                // Whitespace-only or comment-only lines produce zero bytes and are rejected here,
                // before anything is sent.
                if (packetBufferPreStuff.Count < 1)
                {
                    MessageBox.Show("Please input at least 1 byte");
                    return;
                }

                //clean packetBuffer from false _terminated bytes
                packetBufferPreStuff.RemoveAll(bu => bu == START_BYTE);

                //byte stuff packetBuffer
                for (int j = 0; j < packetBufferPreStuff.Count; j++)
                {
                    // START_BYTE values were already removed from the input, so inside the loop
                    // only ESCAPE can be stuffed. The START_BYTE cases match none of the remaining
                    // bytes.
                    if (j + 1 < packetBufferPreStuff.Count)
                    {
                        // An ESCAPE followed by ESC_START_XOR or ESC_ESC_XOR counts as already
                        // stuffed. The pair is copied unchanged and j skips its second byte, so
                        // input ESCAPE, ESC_START_XOR, 01 is sent as START_BYTE, ESCAPE,
                        // ESC_START_XOR, 01, START_BYTE.
                        if (packetBufferPreStuff[j] == ESCAPE && (packetBufferPreStuff[j + 1] == ESC_START_XOR || packetBufferPreStuff[j + 1] == ESC_ESC_XOR))
                        {
                            stuffedPacket.Add(packetBufferPreStuff[j]);
                            stuffedPacket.Add(packetBufferPreStuff[j + 1]);
                            j++;
                        }
                        else
                        {
                            switch (packetBufferPreStuff[j])
                            {
                                case START_BYTE:
                                    stuffedPacket.Add(ESCAPE);
                                    stuffedPacket.Add(ESC_START_XOR);
                                    break;
                                case ESCAPE:
                                    stuffedPacket.Add(ESCAPE);
                                    stuffedPacket.Add(ESC_ESC_XOR);
                                    break;
                                default:
                                    stuffedPacket.Add(packetBufferPreStuff[j]);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // The last byte has no successor and so cannot begin a pre-stuffed pair.
                        // It is stuffed on its own, so a trailing lone ESCAPE becomes ESCAPE,
                        // ESC_ESC_XOR.
                        switch (packetBufferPreStuff[j])
                        {
                            case START_BYTE:
                                stuffedPacket.Add(ESCAPE);
                                stuffedPacket.Add(ESC_START_XOR);
                                break;
                            case ESCAPE:
                                stuffedPacket.Add(ESCAPE);
                                stuffedPacket.Add(ESC_ESC_XOR);
                                break;
                            default:
                                stuffedPacket.Add(packetBufferPreStuff[j]);
                                break;
                        }
                    }
                }

                // The closing START_BYTE also guarantees that the display loop below always has a
                // byte after any ESCAPE.
                stuffedPacket.Add(START_BYTE); // ending byte for byte stuffing

                StringBuilder byteBuilder = new StringBuilder();
                StringBuilder builder = new StringBuilder();
                builder.Append("\n" + "Writing To Device-" + "\n");
                if (recording)
                {
                    // The header is logged only while recording, so the saved command log shows
                    // outgoing frames apart from responses.
                    _cmdResponseQueue.Enqueue("-Writing To Device-" + Environment.NewLine);
                }
                for (int i = 0; i < stuffedPacket.Count; i++) // fill up string of data to write to com
                {
                    if (recording)
                    {
                        // The log always gets the full stuffed frame, whatever the display filter
                        // is set to.
                        byteBuilder.Append(stuffedPacket[i].ToString("X2") + "  ");
                    }
                    //Filter the byte stuffing bytes out from the textbox display if checkbox is set.
                    if (showOnlyDataBox.Checked == false)
                    {
                        builder.Append(stuffedPacket[i].ToString("X2") + "  ");
                    }
                    else if (stuffedPacket[i] != START_BYTE)
                    {
                        // In data-only view, the frame delimiters are dropped and each ESCAPE pair
                        // is shown as the original byte it stands for.
                        if (stuffedPacket[i] == ESCAPE)
                        {
                            // i + 1 is always in range, because the frame ends with START_BYTE and
                            // never with ESCAPE.
                            if (stuffedPacket[i + 1] == ESC_ESC_XOR)
                            {
                                builder.Append(ESCAPE.ToString("X2") + "  ");
                            }
                            else if (stuffedPacket[i + 1] == ESC_START_XOR)
                            {
                                builder.Append(START_BYTE.ToString("X2") + "  ");
                            }
                        }
                        else if (stuffedPacket[i - 1] != ESCAPE) // not the second byte of an escape
                        {
                            // i - 1 is always in range, because index 0 is START_BYTE and is
                            // skipped above. This check stops the XOR byte of a pair from being
                            // printed a second time.
                            builder.Append(stuffedPacket[i].ToString("X2") + "  ");
                        }
                    }
                }
                // byteBuilder is filled only while recording, so this enqueues nothing when
                // logging is off.
                if (byteBuilder.Length != 0)
                {
                    _cmdResponseQueue.Enqueue(byteBuilder.ToString() + Environment.NewLine);
                }
                rtbCmd.AppendText(builder.ToString());
                rtbCmd.ScrollToCaret();
                // The frame is written only after it has been displayed and logged. A write
                // failure falls through to the same "Invalid input" message as a parse error.
                serialPort1.Write(stuffedPacket.ToArray(), 0, stuffedPacket.Count);
                // With auto-increment on, the next loaded command line is selected after each
                // send, so repeated clicks step through a command file. The last line is not
                // wrapped.
                if (autoIncreCheck.Checked == true && txtBytes2Write.Items.Count - 1 > txtBytes2Write.SelectedIndex)
                {
                    txtBytes2Write.SelectedIndex += 1;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid input");
            }
        }

        /// <summary>
        /// Parser for Native Packets
        /// </summary>
        private void newWriteResponce(ISF_Packet_2_0 packet)
        {
            // While a version request is pending, the packet is read as the version reply instead
            // of being routed by kind.
            if (isISFResponse)
            {
                List<byte> responceBytes = new List<byte>();
                responceBytes.Add(packet.protocolID);
                responceBytes.AddRange(packet.contents);

                var dataArray = responceBytes.ToArray();
                // Index 10 of the protocol ID plus contents holds the family. If the packet is too
                // short to reach it, the method returns without changing the label or the flag.
                byte[] Families = dataArray.Skip(10).Take(1).ToArray();

                if (Families.Length == 0)
                {
                    return;
                }

                byte[] revisions = dataArray.Skip(11).Take(2).ToArray();

                int family = Families[0];

                int value16 = BitConverter.ToInt16(revisions, 0);
                // Reads bytes 11 and 12 as a 16-bit value in the machine's byte order and keeps
                // its top three bits. For example, bytes 00 40 give 0x4000, and (0x4000 & 0xE000)
                // >> 13 = 2.
                int revision3Bits = (value16 & 0xE000) >> 13;

                lblISFVer.Text = family.ToString() + " . " + revision3Bits.ToString(); // Post Silicon version numbers
                // Clearing the flag makes later packets go through the kind-based routing below.
                isISFResponse = false;
                return;
            }

            // CI responses go to the command window as hex bytes, starting with the protocol ID.
            if (packet.ResponseKind == ResponceType.CI) //Data Write response
            {
                List<byte> responceBytes = new List<byte>();
                responceBytes.Add(packet.protocolID);
                responceBytes.AddRange(packet.contents);
                StringBuilder byteBuilder = new StringBuilder();
                StringBuilder builder = new StringBuilder();
                builder.AppendLine();
                // Any pending errorString is added to this header and then cleared once the
                // response is shown, so it applies to one response only.
                builder.Append("Protocol: " + packet.protocolName + " - Device Response" + errorString);
                builder.AppendLine();
                if (recording)
                {
                    byteBuilder.AppendLine("Protocol: " + packet.protocolName + " - Device Response" + errorString);
                }
                foreach (var val in responceBytes)
                {
                    builder.Append(val.ToString("X2"));
                    builder.Append(" ");
                    builder.Append(" ");
                    if (recording)
                    {
                        byteBuilder.Append(val.ToString("X2") + "  ");
                    }
                }
                byteBuilder.AppendLine();
                rtbCmd.AppendText(builder.ToString());
                rtbCmd.ScrollToCaret();
                if (recording)
                {
                    _cmdResponseQueue.Enqueue(byteBuilder.ToString());
                }
                errorString = "";
            }
            else if (packet.ResponseKind == ResponceType.QR)
            {
                {
                    StringBuilder builder = new StringBuilder();
                    builder.AppendLine("Protocol: " + packet.protocolName + " - Device Response");
                    // For protocol ID 2, the first four content bytes are left out of the display.
                    if (packet.protocolID == 2) // USBCDC Data
                    {
                        builder.Append(BitConverter.ToString(packet.contents.ToArray(), 4).Replace("-", " "));
                    }
                    else
                    {
                        builder.Append(BitConverter.ToString(packet.contents.ToArray()).Replace("-", " "));
                    }

                    builder.AppendLine();
                    rtbStream.AppendText(builder.ToString());

                    // Marks that the stream window changed and starts the scroll timer if it is
                    // idle. The timer stops itself after a tick with no new writes.
                    streamWritePerformed = true;

                    if (!streamScrollTimer.Enabled)
                    {
                        streamScrollTimer.Start();
                    }

                    if (recording)
                    {
                        // Streaming text is queued separately from command responses, so it ends
                        // up in its own log file.
                        _streamResponseQueue.Enqueue(builder.ToString());
                    }
                }
            }
            else if (packet.ResponseKind == ResponceType.RLI)
            {
                {
                    StringBuilder builder = new StringBuilder();

                    #region build contents of response

                    var minAddress = RLI_Store.values.Min(val => val.address);// find first address written
                    var maxAddress = RLI_Store.values.Max(val => val.address);// find last address written

                    // The first four content bytes are removed before display, so every case below
                    // prints only the bytes that follow them.
                    packet.contents.RemoveRange(0, 4);

                    // The action stored in RLI_Store selects the message. Any action without a
                    // case, such as NONE, adds no text.
                    switch (RLI_Store.action)
                    {
                        case RLI_ACTION.READ:
                            builder.AppendLine("---Register Read Successful---");
                            builder.AppendLine(RLI_Store.values.Count + " Registers read");
                            foreach (var val in packet.contents)
                            {
                                builder.Append(val.ToString("X2") + " ");
                            }

                            builder.AppendLine();
                            break;
                        case RLI_ACTION.WRITE:
                            builder.AppendLine("---Register Write Successful---");
                            builder.AppendLine(RLI_Store.values.Count + " Registers written");
                            foreach (var val in packet.contents)
                            {
                                builder.Append(val.ToString("X2") + " ");
                            }

                            builder.AppendLine();
                            break;
                        case RLI_ACTION.CHANGE_SLAVE:
                            builder.AppendLine("--- Slave Change Successful ---");
                            // A slave change shows the first stored value, as two hex digits, in
                            // the current-part box.
                            currentPartBox.Text = RLI_Store.values[0].value.ToString("X2");
                            break;
                        case RLI_ACTION.ERROR_CHANGE_SLAVE:
                            builder.AppendLine("ERROR - Slave Change Unsuccessful");
                            builder.AppendLine("Insure RLI App Address is correct - Device Response:");
                            foreach (var val in packet.contents)
                            {
                                builder.Append(val.ToString("X2") + " ");
                            }

                            builder.AppendLine();
                            break;
                        case RLI_ACTION.ERROR_READ:
                            builder.AppendLine("ERROR - Register Read Unsuccessful");
                            builder.AppendLine("Insure RLI App Address is correct - Device Response:");
                            foreach (var val in packet.contents)
                            {
                                builder.Append(val.ToString("X2") + " ");
                            }

                            builder.AppendLine();
                            break;
                        case RLI_ACTION.ERROR_WRITE:
                            builder.AppendLine("ERROR - Register Write Unsuccessful");
                            builder.AppendLine("Insure RLI App Address is correct - Device Response:");
                            foreach (var val in packet.contents)
                            {
                                builder.Append(val.ToString("X2") + " ");
                            }

                            builder.AppendLine();
                            break;
                    }


                    #endregion

                    rliTextBox.AppendText(builder.ToString());
                    rliTextBox.ScrollToCaret();
                    // Replacing the holder and setting it to NONE makes sure the next register
                    // response is not reported with this request's action.
                    RLI_Store = new RLI_Holder();
                    RLI_Store.action = RLI_ACTION.NONE;
                    errorString = "";
                }
            }
        }

        /// <summary>
        /// This event handler controls cleanup of the stream window.
        /// When enough data has been written to the stream window, this event will fire.
        /// It will attempt to invoke the scrollStream delegate method, which will clear the window if it has been written to more than 1000 times.
        /// </summary>
        private void streamScrollTimer_Tick(object sender, EventArgs e)
        {
            // On a tick after new stream output, scrolls the stream window, through BeginInvoke
            // when called from another thread. A tick with no new output stops the timer.
            if (streamWritePerformed && InvokeRequired == true) // try to call the delegate method in the parent's thread
            {
                BeginInvoke(scrollStreamDel);
            }
            else if (streamWritePerformed) // If we are already in the right thread, then call it now in this thread
            {
                scrollStream();
            }
            else // if no actions were performed, stop the timer because it's time to clean up in here.
            {
                streamScrollTimer.Stop();
            }

            // The flag is cleared every tick, so the timer keeps running only while packets keep
            // arriving between ticks.
            streamWritePerformed = false;
        }

        /// <summary>
        /// Method to scroll the stream text box or clear it if it has scrolled a sufficient amount
        /// </summary>
        private void scrollStream()
        {
            rtbStream.ScrollToCaret();

            // The counter goes up on each scroll until it reaches 1001. The next scroll, the
            // 1002nd since the last clear, empties the window and starts the count again.
            if (scrollCount > 1000)
            {
                rtbStream.Clear();
                scrollCount = 0;
            }
            else
            {
                scrollCount++;
            }
        }

        private void checkCmdFilePath()
        {
            // Falls back to the SupportingFiles/CommandListFiles folder under the program's
            // start-up path when the remembered folder no longer exists.
            if (!Directory.Exists(commandFilePath))
            {
                commandFilePath = Path.Combine(Application.StartupPath, @"SupportingFiles/CommandListFiles");
            }
        }

        private void btnCLOF_Click(object sender, EventArgs e)
        {
            // Reset removes any settings left from the last use before the starting folder is set
            // again.
            openCmdFileDialog.Reset();
            openCmdFileDialog.RestoreDirectory = true;
            checkCmdFilePath();
            openCmdFileDialog.InitialDirectory = commandFilePath;
            if (openCmdFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Every line of the file becomes a command entry, comment lines included.
                    // PrepareWriteData removes comment text when each entry is sent.
                    cmdLogFromFile = File.ReadAllLines(openCmdFileDialog.FileName);
                    txtBytes2Write.Items.Clear();
                    txtBytes2Write.Items.AddRange(cmdLogFromFile);
                    if (txtBytes2Write.Items.Count > 0)
                    {
                        txtBytes2Write.SelectedIndex = 0;
                        // Auto-increment is turned on, so sends step through the file starting
                        // from its first line.
                        autoIncreCheck.Checked = true;
                    }

                    // The file's folder is remembered as the starting folder for the next open
                    // dialog.
                    commandFilePath = Path.GetDirectoryName(openCmdFileDialog.FileName);
                }
                catch
                {
                    MessageBox.Show("Error parsing command list file.Please retry!");
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Recording stays off while the dialogs are open and is turned on only after both
            // files are chosen.
            recording = false;
            // The date is formatted to a string before it is inserted, so the placeholder just
            // adds that text to the default file name.
            cmdResponsefileName = string.Format("CommandResponse_KIT {0:X8}", DateTime.Now.ToString("M:d:yy HH:mm:ss tt"));
            streamResponsefileName = string.Format("Streaming_KIT {0:X8}", DateTime.Now.ToString("M:d:yy HH:mm:ss tt"));
            // Colons from the time are replaced with underscores because Windows file names cannot
            // contain them.
            saveFileDialogCmd.FileName = cmdResponsefileName.Replace(":", "_");
            saveFileDialogStrm.FileName = streamResponsefileName.Replace(":", "_");
            // Only Cancel aborts. Any other result that is not OK also continues to the next step.
            var dialog1res = saveFileDialogCmd.ShowDialog();
            if (dialog1res == DialogResult.OK)
            {
                //user pressed ok
            }
            else if (dialog1res == DialogResult.Cancel)
            {
                recording = false;
                return;
            }

            var dialog2res = saveFileDialogStrm.ShowDialog();
            if (dialog2res == DialogResult.OK)
            {
                //user pressed ok
            }
            else if (dialog2res == DialogResult.Cancel)
            {
                recording = false;
                return;
            }

            recording = true;
            // The worker is started only if it is not already running, so pressing Save again
            // while it runs just turns recording back on.
            if (!logBgw.IsBusy)
            {
                logBgw.RunWorkerAsync();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            rtbCmd.Clear();
            rtbStream.Clear();
        }

        private void stpButton_Click(object sender, EventArgs e)
        {
            // Asks the logging worker to stop and turns recording off, so nothing more is queued.
            logBgw.CancelAsync();
            recording = false;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void frmMailBoxFrdm_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // The parser is set to NO_CONNECTION and the receive handler is removed first, so no
            // more bytes are parsed while the port is being taken down.
            comState = Packet_Parser_2_0_State.NO_CONNECTION;
            // Don't use delegate function so that trailing bytes are discarded
            serialPort1.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(ISF_DataReceived_2_0_Burst); // don't use trailing method (async bytes)
            if (serialPort1.IsOpen)
            {
                // Buffered input and output are thrown away rather than processed or sent.
                serialPort1.DiscardInBuffer();
            }
            if (serialPort1.IsOpen)
            {
                serialPort1.DiscardOutBuffer();
            }

            // The packet collections are emptied so no leftover packet is handled during shutdown.
            unhandledPackets.Clear();
            ciPackets.Clear();

            if (serialPort1.IsOpen)
            {
                try
                {
                    // Errors from closing the port are ignored, so the rest of the shutdown still
                    // runs.
                    serialPort1.Close();
                }
                catch (Exception) { }
            }

            // Each background worker is only asked to cancel. The form does not wait for any of
            // them to finish.
            if (logBgw.IsBusy)
            {
                logBgw.CancelAsync();
            }

            if (streamBgw.IsBusy)
            {
                streamBgw.CancelAsync();
            }

            if (serialParseBackground.IsBusy)
            {
                serialParseBackground.CancelAsync();
            }

            // Settings are saved last, after the link and the workers have been stopped.
            saveSettingsXML();
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(@"To see the functionality of each control, please hover your mouse over the control to see a tooltip." +
                            "\n\nPlease refer to the ISF 2.0 Software Reference Manual for additional information regarding the ISF Command Interpreter Data Packet Format."
                            ,
                            "Help"
                            , MessageBoxButtons.OK);
        }

        private void frmMailBoxFrdm_MouseMove(object sender, MouseEventArgs e)
        {
            // GetChildAtPoint finds only direct child controls at the pointer position, so
            // tooltips are shown by hand for the Save and Stop buttons.
            Control control = GetChildAtPoint(e.Location);
            if (control != null)
            {
                if (control == this.btnSave)
                {
                    // The shown flags stop the tooltip from being shown again on every mouse move
                    // while the pointer stays over the button.
                    if (saveTooltipShown == false)
                    {
                        string tip = this.HelpTooltip.GetToolTip(this.btnSave);
                        this.HelpTooltip.Show(tip, this.btnSave, (this.btnSave.Width / 2), (this.btnSave.Height / 2));
                        saveTooltipShown = true;
                    }
                }
                if (control == this.btnStop)
                {
                    if (stopTooltipShown == false)
                    {
                        string tip = this.HelpTooltip.GetToolTip(this.btnStop);
                        this.HelpTooltip.Show(tip, this.btnStop, (this.btnStop.Width / 2), (this.btnStop.Height / 2));
                        stopTooltipShown = true;
                    }
                }
            }
            else
            {
                // When the pointer is over no child, one tooltip is hidden per move. Save is
                // hidden first, and Stop on a later move if both were shown.
                if (saveTooltipShown)
                {
                    HelpTooltip.Hide(this.btnSave);
                    saveTooltipShown = false;
                }
                else if (stopTooltipShown)
                {
                    HelpTooltip.Hide(this.btnStop);
                    stopTooltipShown = false;
                }
            }

        }

        private void updateGraphLayoutPanel()
        {
            // Rebuilds the panel with one row per graph. Every row gets the same 50 percent
            // weight, so the rows share the height equally.
            graphLayoutPanel.Controls.Clear();
            graphLayoutPanel.RowCount = graphController.graphs.Count;
            graphLayoutPanel.RowStyles.Clear();
            foreach (var graph in graphController.graphs)
            {
                graphLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
                graph.containedGraph.Dock = DockStyle.Fill;
                graphLayoutPanel.Controls.Add(graph.containedGraph);
            }
        }

        private void updateGraphLists()
        {
            // The guard stops this rebuild from being entered again, and stops the selection
            // handlers from acting on half-filled lists.
            if (graphDebouncing)
            {
                return;
            }
            graphDebouncing = true;
            // Saves both selections before the lists are cleared, so they can be restored
            // afterwards.
            int tempPlotInd = graphPlotsBox.SelectedIndex;
            prevSelected = graphsBox.SelectedIndex;
            graphsBox.Items.Clear();
            graphsBox.Items.AddRange(graphController.graphs.ToArray());

            List<int> allBytesUsed = new List<int>();

            foreach (var graph in graphController.graphs)  // fill list with indexes used
            {
                foreach (var plot in graph.plots)
                {
                    allBytesUsed.AddRange(plot.bytesUsed);
                }
            }
            // Collects every byte index used by any plot. For example, indexes {0, 2, 3} give a
            // minimum of 0 and a maximum of 3.
            int minIndex = allBytesUsed.Distinct().Min();
            int maxIndex = allBytesUsed.Distinct().Max();
            byteIndicatorLayout.Controls.Clear();
            byteIndicatorLayout.ColumnCount = minIndex + maxIndex;
            byteIndicatorLayout.ColumnStyles.Clear();
            // Creates one indicator label per byte index from 1 to the maximum, named
            // "byte{i}indicator" so it can be found later by key. With a maximum of 3 that makes
            // labels byte1 to byte3.
            for (int i = 1; i <= maxIndex; i++)
            {
                Label temp = new Label();
                temp.Name = "byte" + i + "indicator";
                temp.Dock = DockStyle.Fill;
                temp.Text = "";
                temp.TextAlign = ContentAlignment.MiddleCenter;
                temp.Padding = new Padding(0);
                temp.Margin = new Padding(0);
                byteIndicatorLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                byteIndicatorLayout.Controls.Add(temp);
            }

            foreach (var graph in graphController.graphs)
            {
                foreach (var plot in graph.plots)
                {
                    foreach (int byteInd in plot.bytesUsed)
                    {
                        // Index 0 stands for the sample number, so it has no indicator label.
                        if (byteInd != 0)// 0 is reserved for "sample number"
                        {
                            // Each label takes the colour and name of the plot that uses it. If
                            // two plots share a byte, the one processed later wins.
                            byteIndicatorLayout.Controls[byteIndicatorLayout.Controls.IndexOfKey("byte" + byteInd + "indicator")].BackColor = plot.lineColor;
                            byteIndicatorLayout.Controls[byteIndicatorLayout.Controls.IndexOfKey("byte" + byteInd + "indicator")].Text = plot.name;
                        }
                    }
                }
            }

            for (int i = 1; i <= maxIndex; i++)
            {
                // A label left blank gets "Unused". In the {0, 2, 3} example, byte1 shows
                // "Unused".
                if (byteIndicatorLayout.Controls[byteIndicatorLayout.Controls.IndexOfKey("byte" + i + "indicator")].Text == "")
                {
                    byteIndicatorLayout.Controls[byteIndicatorLayout.Controls.IndexOfKey("byte" + i + "indicator")].Text = "Unused";
                }
            }
            // The guard is cleared before the selection is restored, so the graph handler runs and
            // refills the plot list before the plot selection is set.
            graphDebouncing = false;
            if (graphsBox.Items.Count > prevSelected && prevSelected != -1)
            {
                graphsBox.SelectedIndex = prevSelected;
            }
            else if (graphsBox.Items.Count > 0)
            {
                graphsBox.SelectedIndex = 0;
            }

            if (graphPlotsBox.Items.Count > tempPlotInd && tempPlotInd != -1)
            {
                graphPlotsBox.SelectedIndex = tempPlotInd;
            }
            else if (graphPlotsBox.Items.Count > 0)
            {
                graphPlotsBox.SelectedIndex = 0;
            }
        }

        private void lineColorBox_Click(object sender, EventArgs e)
        {
            // The line colour changes only when the dialog returns OK, and the dialog starts at
            // the current colour.
            ColorDialog diag = new ColorDialog();
            diag.AllowFullOpen = false;
            diag.AnyColor = true;
            diag.ShowHelp = true;
            diag.SolidColorOnly = true;
            diag.Color = lineColorBox.BackColor;
            DialogResult res = diag.ShowDialog();
            if (res == DialogResult.OK)
            {
                lineColorBox.BackColor = diag.Color;
            }
        }

        /// <summary>
        /// Loads the settings of the selected graph, and the plot list, into the editing controls.
        /// </summary>
        private void graphsBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (graphDebouncing)
            {
                return;
            }
            // Held while the controls are filled, so the other handlers ignore the changes made
            // here.
            graphDebouncing = true;
            GraphContainer curGraph = (GraphContainer)graphsBox.SelectedItem;
            graphPlotsBox.Items.Clear();
            graphPlotsBox.Items.AddRange(curGraph.plots.ToArray());
            // AutoScaleLoose maps to drop-down index 1 and Fixed to index 0. Any other axis mode
            // leaves the drop-down as it was.
            switch (curGraph.yAxis.Mode)
            {
                case NationalInstruments.UI.AxisMode.AutoScaleLoose: //"Auto Fit"
                    yAutoSizeDrop.SelectedIndex = 1;
                    break;
                case NationalInstruments.UI.AxisMode.Fixed:     //"Manual"
                    yAutoSizeDrop.SelectedIndex = 0;
                    break;
            }
            yMinUpDown.Value = (decimal)curGraph.yAxis.Range.Minimum;
            yMaxUpDown.Value = (decimal)curGraph.yAxis.Range.Maximum;
            graphNameBox.Text = curGraph.name;

            moveToDrop.Items.Clear();
            moveToDrop.Items.AddRange(graphController.graphs.ToArray());
            // The current graph is taken out of the move-to list, so a plot can only be moved to a
            // different graph.
            moveToDrop.Items.Remove(curGraph);
            if (moveToDrop.Items.Count > 0)//if there is another graph to move it to (assume first for ease)
            {
                moveToDrop.SelectedIndex = 0;
            }

            // Cleared before the first plot is selected, so the plot handler runs and fills in the
            // plot fields.
            graphDebouncing = false;

            if (graphPlotsBox.Items.Count > 0)
            {
                graphPlotsBox.SelectedIndex = 0;
            }
        }

        private void graphPlotsBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            if (graphDebouncing)
            {
                return;
            }
            // Held while the plot's fields are filled, so these changes do not set off the other
            // selection handlers.
            graphDebouncing = true;
            PlotContainer temp = (PlotContainer)graphPlotsBox.SelectedItem;

            // The x-axis plot has no colour or editable name, so those panels are disabled and the
            // colour box is shown as transparent.
            if (temp.xAxisHolder)
            {
                plotNameBox.Text = temp.name;
                lineColorBox.BackColor = Color.Transparent;
                colorLayoutPanel.Enabled = false;
                plotNameLayoutPanel.Enabled = false;
                justComboBox.SelectedIndex = (int)temp.just;
                unitComboBox.SelectedIndex = (int)temp.units;
                signBitCheck.Checked = temp.hasSignBit;
                integerBitsUpDown.Value = temp.integerBits;

                // A first byte index of 0 means the x axis is the sample number, not data bytes.
                if (temp.bytesUsed[0] == 0)
                {
                    byteStringBox.Text = "Sample Number";
                }
                else
                {
                    String byteStr = "";
                    // Byte indexes are joined with ", ", so {2, 3} is shown as "2, 3".
                    for (int i = 0; i < temp.bytesUsed.Length; i++)
                    {
                        if (i == 0)
                        {
                            byteStr += temp.bytesUsed[i].ToString();
                        }
                        else
                        {
                            byteStr += ", " + temp.bytesUsed[i].ToString();
                        }
                    }
                    byteStringBox.Text = byteStr;
                }

                // A data-bit count below the control's minimum is raised to that minimum, so it
                // can be shown.
                if (temp.bitsOfData >= dataBitsUpDown.Minimum)
                {
                    dataBitsUpDown.Value = temp.bitsOfData;
                }
                else
                {
                    dataBitsUpDown.Value = dataBitsUpDown.Minimum;
                }

            }
            else
            {
                colorLayoutPanel.Enabled = true;
                plotNameLayoutPanel.Enabled = true;
                plotNameBox.Text = temp.name;
                lineColorBox.BackColor = temp.lineColor;
                justComboBox.SelectedIndex = (int)temp.just;
                unitComboBox.SelectedIndex = (int)temp.units;
                signBitCheck.Checked = temp.hasSignBit;
                integerBitsUpDown.Value = temp.integerBits;
                String byteStr = "";
                for (int i = 0; i < temp.bytesUsed.Length; i++)
                {
                    if (i == 0)
                    {
                        byteStr += temp.bytesUsed[i].ToString();
                    }
                    else
                    {
                        byteStr += ", " + temp.bytesUsed[i].ToString();
                    }
                }
                byteStringBox.Text = byteStr;

                if (temp.bitsOfData >= dataBitsUpDown.Minimum)
                {
                    dataBitsUpDown.Value = temp.bitsOfData;
                }
                else
                {
                    dataBitsUpDown.Value = dataBitsUpDown.Minimum;
                }
            }

            graphDebouncing = false;
        }
    }
}
