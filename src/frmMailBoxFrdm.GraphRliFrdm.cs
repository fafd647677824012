/*
 * Holds the form's event handlers for three jobs: editing graph and plot layouts through
 * graphController, sending register read and write requests over the command interpreter protocol,
 * and choosing a board drive and firmware file to program through freedomHandler. The graph
 * editing handlers share two flags. graphDebouncing stops a handler from running again while it is
 * already running. Layout changes are refused until clearGraphsButton_Click has set graphCleared.
 * The register handlers record what they asked for in RLI_Store before calling ISF_SendPacket. The
 * board and firmware handlers keep selectedDevice and selectedFirmware in step with the list
 * boxes, and programFrdmButton_Click reads both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System.Threading;
using System.IO.Ports;
using System.IO;
using System.Windows.Forms;

namespace MeldaRio
{
    public partial class frmMailBoxFrdm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Being static, this one Mutex is shared by every instance of the form, not owned by each
        /// window.
        /// </summary>
        static Mutex comsMutex = new Mutex();


        /// <summary>
        /// A packet under assembly: the header is a fixed five-byte array, the payload grows in
        /// data, and ResponseKind tags which kind of reply it carries.
        /// </summary>
        public class ISF_Packet
        {
            public byte[] header = new byte[5];
            public List<byte> data = new List<byte>();
            public int currentSize;
            public ResponceType ResponseKind;
        }

        /// <summary>
        /// Keeps the decoded payload in contents apart from the received bytes in raw; protocolName
        /// stays "Unknown Protocol" unless something overwrites it.
        /// </summary>
        public class ISF_Packet_2_0
        {
            public List<byte> contents;
            public List<byte> raw;
            public ResponceType ResponseKind;
            public byte protocolID;
            public string protocolName = "Unknown Protocol";
        }

        /// <summary>
        /// These delegate types give a packet, a scroll request and a plot point a signature that
        /// can be handed to Invoke or BeginInvoke from a non-UI thread.
        /// </summary>
        public delegate void AppendTextboxDelegate(ISF_Packet_2_0 packet);
        public delegate void ScrollStreamTextDelegate();
        private delegate void WriteGraphDelegate(ScatterPlot plot, double x, double y);

        /// <summary>
        /// Members come in pairs or groups, such as CHANGE_RR, WAIT_RR, CHECK_RR, WAIT_RR_CHECK,
        /// each send step followed by the state that waits for its reply.
        /// </summary>
        private enum HOST_APP_COM_STATE
        {
            INIT_WAIT_MAIL,
            APP_RESET,
            WAIT_APP_RESET,
            CI_RESET,
            WAIT_RESET_CI,
            WAIT_RESET,
            CHANGE_RR,
            WAIT_RR,
            CHECK_RR,
            WAIT_RR_CHECK,
            CHANGE_RANGE,
            WAIT_RANGE,
            CHECK_RANGE,
            WAIT_RANGE_CHECK,
            CHANGE_ST,
            WAIT_ST,
            CHECK_ST,
            WAIT_ST_CHECK,
            CHANGE_STATE,
            WAIT_STATE,
            CHECK_STATE,
            WAIT_STATE_CHECK,
            IDLE,
            STREAMING,
            ERROR
        };

        private enum HOST_MAILBOX_COM_STATE
        {
            FINDING,
            INIT_DEVICE,
            INIT_MAIL1,
            WAIT_MAIL_RESPONSE1,
            INIT_MAIL2,
            WAIT_MAIL_RESPONSE2,
            INIT_MAIL3,
            WAIT_MAIL_RESPONSE3,
            INIT_COMPLETE,
            IDLE,
            CI_RESET,
            WAIT_RESET_CI,
            ERROR
        };

        public enum ResponceType
        {
            CI,
            QR,
            RLI
        };
        /// <summary>
        /// Explicit byte IDs; COMMAND_INTERPRETER is cast to byte as the protocol argument of every
        /// ISF_SendPacket call in this file.
        /// </summary>
        public enum KNOWN_PROTOCOLS
        {
            COMMAND_INTERPRETER = 0x01,
            CI_STREAMING = 0x02
        };
        /// <summary>
        /// The register buttons below set CHANGE_SLAVE, READ or WRITE; each of those has a matching
        /// ERROR_ member, and NONE means no request is pending.
        /// </summary>
        public enum RLI_ACTION
        {
            CHANGE_SLAVE,
            READ,
            WRITE,
            ERROR_CHANGE_SLAVE,
            ERROR_READ,
            ERROR_WRITE,
            NONE
        };
        private enum PACKET_PARSER_STATE
        {
            NO_CON,
            START,
            PROTOCOL_ID,
            APP_ID,
            COCO_STATUS,
            RET_SIZE,
            REQ_SIZE,
            DATA,
            END,
            ESCAPE
        };
        public enum Packet_Parser_2_0_State
        {
            NO_CONNECTION,
            AWAITING_START_BYTE,
            AWAITING_PROTOCOL_ID,
            AWAITING_END,
            ESCAPING
        };
        private enum APP_INTERNAL_STATE
        {
            UNSUBSCRIBED,
            SUBSCRIBED,
            ONESHOT,
            STREAMING
        };
        /// <summary>
        /// Each member's value equals the number in its name, so a cast to int yields that rate
        /// directly.
        /// </summary>
        private enum STREAM_RATE
        {
            STREAM_10 = 10,
            STREAM_25 = 25,
            STREAM_45 = 45,
            STREAM_60 = 60,
            STREAM_90 = 90
        };
        private enum DEFINED_PACKETS
        {
            READ_STATE,
            READ_REPORT_RATE,
            READ_XYZ_OUT,
            READ_FULL_SCALE_RANGE,
            WRITE_STATE_UNSUB,
            WRITE_STATE_SUBED,
            WRITE_STATE_ONESHOT,
            WRITE_STATE_STREAM,
            APP_SET_RR_640,
            APP_SET_RR_320,
            APP_SET_RR_160,
            APP_SET_RR_80,
            APP_SET_RR_40,
            APP_SET_RR_20,
            APP_SET_RR_10,
            APP_SET_RR_05,
            APP_SET_RANGE_1600,
            APP_SET_RANGE_800,
            APP_SET_RANGE_400,
            APP_SET_RANGE_200,
            CI_RESET_MAILBOX,
            CI_RESET_APP,
            CI_READ_CONFIG,
            CI_SET_BLOCK_XFER,
            CI_SETUP_MAILBOX,
            CI_BLOCK_XFER,
            CI_READ_VERSION

        };
        private enum CI_RESPONSE
        {
            CI_ERROR_NONE = 0x00,
            CI_VERSION_RESPONSE = 0x02,
            CI_ERROR_PARAM = 0x04,
            CI_INVALID_COUNT = 0x19,
            CI_ERROR_COMMAND = 0x1C,
            CI_ERROR_INVALID_LENGTH = 0x21,
            CI_ERROR_FIFO_BUSY = 0x22,
            CI_ERROR_FIFO_ALLOCATED = 0x23,
            CI_ERROR_FIFO_OVERSIZE = 0x24,
            CI_RESP_QUICKREAD = 0x40,
            CI_ERROR_CB_NOT_REGISTERED = 0x25,
            CI_ERROR_MAX = 0x80
        };
        /// <summary>
        /// Byte codes of interpreter commands; WRITE_CONFIG, READ_REGISTER and WRITE_REGISTER are
        /// the ones cast to byte and sent here.
        /// </summary>
        private enum CI_CMD
        {
            CI_CMD_READ_VERSION = 0x00,
            CI_CMD_READ_CONFIG = 0x01,
            CI_CMD_WRITE_CONFIG = 0x02,
            CI_CMD_READ_APP_DATA = 0x03,
            CI_CMD_UPDATE_QUICKREAD = 0x04,
            CI_CMD_READ_APP_STATUS = 0x05,
            CI_CMD_WRITE_REGISTER = 0x07,
            CI_CMD_READ_REGISTER = 0x08,
            CI_CMD_MAX = 0x80
        };
        /// <summary>
        /// Describes the request most recently sent: which action, plus one RLI_Val per register
        /// involved, so that a reply can be checked against it.
        /// </summary>
        public struct RLI_Holder
        {
            public RLI_ACTION action;
            public List<RLI_Val> values;
        };
        public struct RLI_Val
        {
            public byte address;
            public byte value;
        };
        /// <summary>
        /// Bundles one point with the ScatterPlot it belongs to, so the point and its target can
        /// travel together as one value.
        /// </summary>
        public struct PlotDataHolder
        {
            public double x;
            public double y;
            public ScatterPlot plot;


            public PlotDataHolder(double x, double y, ScatterPlot plot)
            {
                this.x = x;
                this.y = y;
                this.plot = plot;
            }

        }

        /// <summary>
        /// Adds a graph that starts with an X Axis holder plot and one data plot, then rebuilds the
        /// graphs and refreshes the lists and layout.
        /// </summary>
        private void addGraphButton_Click(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;

            if (!graphCleared)
            {
                MessageBox.Show("Please clear the currrent data from the graph and stop streaming to change graph settings");
                graphDebouncing = false;
                return;

            }

            GraphContainer g = new GraphContainer();
            // Names are made unique by counting the existing "New Graph" names and stepping up
            // while the name is taken: with "New Graph 1" and "New Graph 3", the count is 2, "New
            // Graph 3" exists so it becomes 3, and the result is "New Graph 4".
            int graphCount = graphController.graphs.Where(x => x.name.Contains("New Graph")).Count();
            while (graphController.graphs.Any(x => x.name == "New Graph " + (graphCount + 1))) graphCount++;

            g.name = "New Graph " + (graphCount + 1).ToString();
            g.plots = new List<PlotContainer>();

            // The X Axis holder is added first; the remove and move handlers refuse to act on a
            // plot flagged xAxisHolder.
            PlotContainer p = new PlotContainer("X Axis");
            p.xAxisHolder = true;
            g.plots.Add(p);

            PlotContainer plot = new PlotContainer("New Plot 1");
            g.plots.Add(plot);

            graphController.graphs.Add(g);
            graphController.rebuildGraphs();

            graphDebouncing = false;
            updateGraphLists();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// Deletes the graph selected in graphsBox. Every early return resets graphDebouncing, or
        /// all later graph edits would be ignored.
        /// </summary>
        private void removeGraphButton_Click(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;

            if (!graphCleared)
            {
                MessageBox.Show("Please clear the currrent data from the graph and stop streaming to change graph settings");
                graphDebouncing = false;
                return;

            }

            // At least one graph must always remain in the list.
            if (graphController.graphs.Count == 1)
            {
                MessageBox.Show("You may not remove the last graph from the list");
                graphDebouncing = false;
                return;
            }

            graphController.graphs.Remove((GraphContainer)graphsBox.SelectedItem);

            graphDebouncing = false;

            updateGraphLists();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// Adds a plot to the selected graph. The "New Plot n" name is made unique only among that
        /// graph's plots, by the same count-and-step method used for graph names.
        /// </summary>
        private void addPlotButton_Click(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;

            if (!graphCleared)
            {
                MessageBox.Show("Please clear the currrent data from the graph and stop streaming to change graph settings");
                graphDebouncing = false;
                return;

            }

            GraphContainer g = (GraphContainer)graphsBox.SelectedItem;

            int plotCount = g.plots.Where(x => x.name.Contains("New Plot")).Count();
            while (g.plots.Any(x => x.name == "New Plot " + (plotCount + 1))) plotCount++;

            PlotContainer p = new PlotContainer("New Plot " + (plotCount + 1).ToString());
            g.plots.Add(p);

            graphController.rebuildGraphs();

            graphDebouncing = false;

            updateGraphLists();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// Removes the selected plot from the selected graph; the X Axis holder plot cannot be
        /// removed.
        /// </summary>
        private void removePlotButton_Click(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;

            if (!graphCleared)
            {
                MessageBox.Show("Please clear the currrent data from the graph and stop streaming to change graph settings");
                graphDebouncing = false;
                return;

            }

            PlotContainer p = (PlotContainer)graphPlotsBox.SelectedItem;

            if (p.xAxisHolder == true)
            {
                MessageBox.Show("You cannot delete the X-Axis information");
                graphDebouncing = false;
                return;
            }

            GraphContainer g = (GraphContainer)graphsBox.SelectedItem;

            g.plots.Remove(p);

            graphDebouncing = false;

            updateGraphLists();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// Validates the plot settings in a fixed order: name, then bit counts for ENGFIXED, then
        /// the byte list, then equal bit counts. It writes to the selected plot only after every
        /// check passes, so a rejected apply leaves the plot unchanged.
        /// </summary>
        private void plotApplyButton_Click(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;

            if (!graphCleared)
            {
                MessageBox.Show("Please clear the currrent data from the graph and stop streaming to change graph settings");
                graphDebouncing = false;
                return;

            }

            PlotContainer p = (PlotContainer)graphPlotsBox.SelectedItem;

            int[] byteArray = { 0x00 };

            // A new name is rejected if any plot in any graph already has it; keeping the plot's
            // current name skips this check.
            if (p.name != plotNameBox.Text && graphController.graphs.Where(g => g.plots.Where(p1 => p1.name == plotNameBox.Text).Count() != 0).Count() != 0)
            {
                MessageBox.Show("This name is in use by another graph, please choose a different name");
                graphDebouncing = false;
                return;
            }

            // Units are looked up by the combo text in upper case; under ENGFIXED, more integer
            // bits than data bits is refused.
            if (graphController.unitsDict[unitComboBox.Text.ToUpper()] == Units.ENGFIXED && dataBitsUpDown.Value < integerBitsUpDown.Value)
            {
                MessageBox.Show("Please enter a number of integer bits less than the total number of data bits for this plot", "Eng. Fixed Error", MessageBoxButtons.OK);
                graphDebouncing = false;
                return;
            }

            if (!p.xAxisHolder)
            {
                try
                {
                    // The byte list is comma separated; int.Parse accepts surrounding spaces, so
                    // "0, 1, 2" gives {0, 1, 2}, while an empty entry such as "0,,2" throws and is
                    // reported.
                    string[] bString = byteStringBox.Text.Split(',');

                    byteArray = new int[bString.Length];

                    for (int i = 0; i < bString.Length; i++)
                    {
                        byteArray[i] = int.Parse(bString[i]);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Parsing of byte string failed, please enter a comma seperated list of integers");
                    graphDebouncing = false;
                    return;
                }
            }
            else if (byteStringBox.Text != "" && byteStringBox.Text != "Sample Number")
            {

                // For the X Axis holder, an empty box or "Sample Number" keeps byteArray at {0};
                // any other text is parsed like a data plot's list.
                try
                {
                    string[] bString = byteStringBox.Text.Split(',');

                    byteArray = new int[bString.Length];

                    for (int i = 0; i < bString.Length; i++)
                    {
                        byteArray[i] = int.Parse(bString[i]);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Parsing of byte string failed, please enter a comma seperated list of integers");
                    graphDebouncing = false;
                    return;
                }

            }

            // Equal integer and data bit counts are refused for every unit type, not only
            // ENGFIXED.
            if (integerBitsUpDown.Value == dataBitsUpDown.Value)
            {
                MessageBox.Show("If the value you wish to parse has no float component please use the \"Counts\" unit type");
                graphDebouncing = false;
                return;
            }

            // Units and justification are looked up from the upper-cased combo text in the same
            // way as the unit check above.
            p.name = plotNameBox.Text;
            p.bytesUsed = byteArray;
            p.bitsOfData = (int)dataBitsUpDown.Value;
            p.integerBits = (int)integerBitsUpDown.Value;
            p.hasSignBit = signBitCheck.Checked;
            p.lineColor = lineColorBox.BackColor;
            p.just = graphController.justDict[justComboBox.Text.ToUpper()];
            p.units = graphController.unitsDict[unitComboBox.Text.ToUpper()];

            graphDebouncing = false;

            updateGraphLists();
            graphController.rebuildGraphs();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// Moves the selected plot from the selected graph to the graph chosen in moveToDrop; the X
        /// Axis holder stays put.
        /// </summary>
        private void moveGraphButton_Click(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;


            if (!graphCleared)
            {
                MessageBox.Show("Please clear the currrent data from the graph and stop streaming to change graph settings");
                graphDebouncing = false;
                return;

            }

            PlotContainer p = (PlotContainer)graphPlotsBox.SelectedItem;
            GraphContainer g = (GraphContainer)graphsBox.SelectedItem;
            GraphContainer g2 = (GraphContainer)moveToDrop.SelectedItem;

            if (p.xAxisHolder == true)
            {
                MessageBox.Show("You cannot move the X-Axis information");
                graphDebouncing = false;
                return;
            }

            // The plot is removed before it is added, so if the target is the same graph the plot
            // ends up last in its list.
            g.plots.Remove(p);
            g2.plots.Add(p);
            graphController.rebuildGraphs();

            graphDebouncing = false;

            updateGraphLists();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// When auto sizing is Enabled the manual Y range controls are disabled, and they are
        /// enabled when it is Disabled; any other text changes nothing.
        /// </summary>
        private void yAutoSizeDrop_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (yAutoSizeDrop.Text)
            {
                case "Enabled":
                    yAxisLayoutPanel.Enabled = false;
                    break;

                case "Disabled":
                    yAxisLayoutPanel.Enabled = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Renames the selected graph, keeping names unique, and sets its Y axis mode from
        /// yAutoSizeDrop.
        /// </summary>
        private void graphApplySettings_Click(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;
            if (!graphCleared)
            {
                MessageBox.Show("Please clear the currrent data from the graph and stop streaming to change graph settings");
                graphDebouncing = false;
                return;

            }

            GraphContainer g = (GraphContainer)graphsBox.SelectedItem;

            if (g.name != graphNameBox.Text && graphController.graphs.Where(g1 => g1.name == graphNameBox.Text).Count() != 0)
            {
                MessageBox.Show("This name is in use by another graph, please choose a different name");
                graphDebouncing = false;
                return;
            }

            g.name = graphNameBox.Text;

            switch (yAutoSizeDrop.Text)
            {
                case "Enabled":
                    g.yAxis.Mode = AxisMode.AutoScaleLoose;
                    break;

                case "Disabled":
                    g.yAxis.Mode = AxisMode.Fixed;
                    // A fixed Y axis uses yMinUpDown and yMaxUpDown as its lower and upper bounds.
                    g.yAxis.Range = new NationalInstruments.UI.Range((double)yMinUpDown.Value, (double)yMaxUpDown.Value);
                    break;

                default:
                    break;
            }

            graphDebouncing = false;

            updateGraphLists();
            graphController.rebuildGraphs();
            updateGraphLayoutPanel();
        }

        private void saveToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            graphController.saveCurrentXMLSpec();
        }

        /// <summary>
        /// After a spec is loaded, the graph lists and layout panel are refreshed so they show the
        /// loaded graphs.
        /// </summary>
        private void loadSavedSpecToolStripMenuItem_Click(object sender, EventArgs e)
        {
            graphController.loadXMLSpec(false);
            updateGraphLists();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// Assumes the combo's item order matches the Units enum, so the selected index can be
        /// compared with (int)Units.ENGFIXED. ENGFIXED starts with 1 integer bit and other units
        /// with 0, which keeps a fresh entry from tripping the equal-bits check.
        /// </summary>
        private void unitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (unitComboBox.SelectedIndex == (int)Units.ENGFIXED)
            {
                engSettingsGroup.Enabled = true;
                integerBitsUpDown.Value = 1;
            }
            else
            {
                engSettingsGroup.Enabled = false;
                integerBitsUpDown.Value = 0;
            }
        }

        /// <summary>
        /// Setting graphCleared is what unlocks the layout editing handlers above.
        /// </summary>
        private void clearGraphsButton_Click(object sender, EventArgs e)
        {
            graphCleared = true;
            graphController.rebuildGraphs();
            updateGraphLayoutPanel();
        }

        /// <summary>
        /// Keeps the two graphing check boxes checked and labelled alike. Setting Checked on the
        /// other box fires this handler again; graphDebouncing makes that nested call return at
        /// once, so the two boxes do not keep toggling each other.
        /// </summary>
        private void graphingToggle_CheckedChanged(object sender, EventArgs e)
        {
            if (graphDebouncing) return;
            graphDebouncing = true;

            if (sender is CheckBox)
            {
                CheckBox temp = (CheckBox)sender;

                if (temp.Checked)
                {
                    graphingToggleCI.Checked = true;
                    graphingToggleGraph.Checked = true;

                    graphingToggleCI.Text = "Graphing";
                    graphingToggleGraph.Text = "Graphing";

                }
                else
                {
                    graphingToggleCI.Checked = false;
                    graphingToggleGraph.Checked = false;

                    graphingToggleCI.Text = "Not Graphing";
                    graphingToggleGraph.Text = "Not Graphing";
                }
            }

            graphDebouncing = false;
        }

        /// <summary>
        /// The text is parsed as bare hex digits: "1D" gives 0x1D, shown as "0x1D". A "0x" prefix,
        /// spaces or a value over FF fail the parse, and the current address is then left as it
        /// was.
        /// </summary>
        private void chooseRLIAddressButton_Click(object sender, EventArgs e)
        {
            byte v;
            if (Byte.TryParse(newRLIAddressTextBox.Text, System.Globalization.NumberStyles.AllowHexSpecifier, null, out v))
            {
                RLI_APP_ADDR = v;
                currentRLIAddressTextBox.Text = "0x" + v.ToString("X2");
            }
        }
        private void writeHexviewCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.writeStartAddUpDown.Hexadecimal = this.writeHexviewCheck.Checked;
        }
        private void recHexviewCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.readStartAddUpDown.Hexadecimal = this.recHexviewCheck.Checked;
        }
        /// <summary>
        /// Records a CHANGE_SLAVE request for the new slave byte, then sends a WRITE_CONFIG with
        /// data {slave, 0, 0} to the register interface address.
        /// </summary>
        private void chooseRLISlaveButton_Click(object sender, EventArgs e)
        {
            byte v;
            if (Byte.TryParse(slaveAddrBox.Text, System.Globalization.NumberStyles.AllowHexSpecifier, null, out v))
            {
                RLI_Store = new RLI_Holder();
                RLI_Store.action = RLI_ACTION.CHANGE_SLAVE;
                RLI_Store.values = new List<RLI_Val> { 
					new RLI_Val { address = 0x00 , value = v}
				};
                ISF_SendPacket((byte)KNOWN_PROTOCOLS.COMMAND_INTERPRETER, RLI_APP_ADDR, (byte)CI_CMD.CI_CMD_WRITE_CONFIG, 0x00, 0x03, new List<byte> { v, 0x00, 0x00 });
            }
            else
            {
                MessageBox.Show("Please enter a single byte for the slave address");
            }
        }
        /// <summary>
        /// Requests `number` registers from `start`, sending start as the only data byte. RLI_Store
        /// keeps one entry per expected address, each value still zero until a reply fills it.
        /// </summary>
        private void readRLIButton_Click(object sender, EventArgs e)
        {
            byte number = 0x01;
            byte start = 0x00;//start at zero 
            number = (byte)readNumBytesUpDown.Value;
            start = (byte)readStartAddUpDown.Value;
            RLI_Store = new RLI_Holder();
            RLI_Store.values = new List<RLI_Val>();
            RLI_Store.action = RLI_ACTION.READ;
            // The loop runs on int and casts each address to byte, so a range past 0xFF wraps:
            // start 0xFE with 3 bytes gives 0xFE, 0xFF, 0x00.
            for (int i = start; i < start + number; i++)
            {
                RLI_Store.values.Add(new RLI_Val { address = (byte)i });
            }
            ISF_SendPacket((byte)KNOWN_PROTOCOLS.COMMAND_INTERPRETER, RLI_APP_ADDR, (byte)CI_CMD.CI_CMD_READ_REGISTER, 0x01, number, new List<byte> { start });
        }
        /// <summary>
        /// Parses the hex values to write, escapes them for the packet, checks their count against
        /// the requested count, and records the expected writes before sending.
        /// </summary>
        private void writeRLIButton_Click(object sender, EventArgs e)
        {
            byte number = 0x01;
            byte start = 0x00;//start at zero 
            number = (byte)writeNumBytesUpDown.Value;
            start = (byte)writeStartAddUpDown.Value;
            List<byte> registerBytes = new List<byte>();
            List<byte> registerValues = new List<byte>(); // the values before escaping, one per register
            int numberescapes = 0;
            // Each entry must be bare hex digits with no spaces or "0x" prefix, because
            // AllowHexSpecifier alone permits neither; the first bad entry stops the whole write.
            foreach (string s in writeRLIBytesBox.Text.Split(','))
            {
                byte b;
                if (Byte.TryParse(s, System.Globalization.NumberStyles.AllowHexSpecifier, null, out b))
                {
                    registerValues.Add(b);
                    // A value equal to START_BYTE or ESCAPE is sent as ESCAPE followed by its XOR
                    // code, adding one extra byte, and numberescapes counts those extra bytes.
                    if (b == START_BYTE)
                    {
                        registerBytes.Add(ESCAPE);
                        registerBytes.Add(ESC_START_XOR);
                        numberescapes++;
                    }
                    else if (b == ESCAPE)
                    {
                        registerBytes.Add(ESCAPE);
                        registerBytes.Add(ESC_ESC_XOR);
                        numberescapes++;
                    }
                    else
                    {
                        registerBytes.Add(b);
                    }
                }
                else
                {
                    MessageBox.Show("Parse failed, please enter a comma seperated list of bytes as indicated by the tooltip");
                    return;
                }
            }
            // Subtracting the escapes gives the count of values entered: "10,20" for 2 bytes gives
            // 2 - 0 = 2 and passes, and a single value equal to START_BYTE gives 2 - 1 = 1.
            if (registerBytes.Count - numberescapes != number)
            {
                MessageBox.Show("Must enter same number of bytes as \"# of Bytes to Write\" entry");
                return;
            }
            // RLI_Store is built from the unescaped registerValues, so its addresses run from
            // start to start + number - 1.
            RLI_Store = new RLI_Holder();
            RLI_Store.values = new List<RLI_Val>();
            RLI_Store.action = RLI_ACTION.WRITE;
            for (int i = 0; i < number; i++)
            {
                RLI_Store.values.Add(new RLI_Val { address = (byte)(start + i), value = registerValues[i] });
            }
            // The start address becomes the first data byte, and number is incremented so the
            // count passed includes it: writing 2 registers passes 3.
            registerBytes.Insert(0, start);
            number++;
            ISF_SendPacket((byte)KNOWN_PROTOCOLS.COMMAND_INTERPRETER, RLI_APP_ADDR, (byte)CI_CMD.CI_CMD_WRITE_REGISTER, number, 0x00, registerBytes);
        }

        /// <summary>
        /// Replaces the list with the boards freedomHandler currently reports.
        /// </summary>
        private void refreshFrdmListButton_Click(object sender, EventArgs e)
        {
            freedomBoardList = freedomHandler.getBoards();
            foundFrdmListBox.DisplayMember = "Display";
            foundFrdmListBox.Items.Clear();

            foreach (FreedomHandler.Device board in freedomBoardList)
            {
                foundFrdmListBox.Items.Add(board);

            }

            // Selecting index 0 raises foundFrdmListBox_SelectedIndexChanged, which sets
            // selectedDevice and fills the firmware list.
            if (foundFrdmListBox.Items.Count > 0) foundFrdmListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Lets the user pick a drive by hand and stores it in selectedDevice as an Any_FRDM
        /// device.
        /// </summary>
        private void chooseOtherFrdmButton_Click(object sender, EventArgs e)
        {

            FolderBrowserDialog boardPicker = new FolderBrowserDialog();

            boardPicker.Description = "Please choose your Freedom Board";
            boardPicker.RootFolder = Environment.SpecialFolder.MyComputer;
            boardPicker.ShowNewFolderButton = false;

            DialogResult result = boardPicker.ShowDialog();

            if (result != DialogResult.OK) return;

           
            if (Directory.Exists(boardPicker.SelectedPath))
            {
                // Only a drive root is accepted: the selected path must equal one of the logical
                // drive strings such as "E:\", so a subfolder is refused.
                if (!Directory.GetLogicalDrives().Contains(boardPicker.SelectedPath))
                {
                    MessageBox.Show("Please choose your Freedom Board from the My Computer window");
                    return;
                }

                // LASTSTAT.TXT at the drive root is the marker used to recognise a board; without
                // it the user can still go on by answering Yes.
                if(!File.Exists(Path.Combine(boardPicker.SelectedPath, "LASTSTAT.TXT")))
                {
                    DialogResult overrideResult = MessageBox.Show("Unable to confirm that selected drive is a Freedom board, continue?", "Unrecognized Device",
                        MessageBoxButtons.YesNo);
                   if(overrideResult != DialogResult.Yes) return;

                }


                DriveInfo[] allDrives = DriveInfo.GetDrives();

                // The drive is matched by its name containing the selected path; only exactly one
                // match is accepted.
                DriveInfo[] rightDrive = allDrives.Where(x => x.Name.Contains(boardPicker.SelectedPath)).ToArray();

                if (rightDrive.Count() == 1)
                {
                    selectedDevice = new FreedomHandler.Device() { driveLetter = rightDrive[0].Name, type = FreedomHandler.DeviceType.Any_FRDM, Display = rightDrive[0].Name + rightDrive[0].VolumeLabel };

                    otherFrdmSelectedTextBox.Text = selectedDevice.Display;
                }
                else
                {
                    MessageBox.Show("Ambiguity in selection, if you have multiple Freedom boards selected please disconnect all but the desired board");
                }
            }
            else
            {
                MessageBox.Show("Invalid directory selected, please choose again");
            }
        }

        /// <summary>
        /// Drops the manual drive choice and goes back to the board selected in the list, or to an
        /// empty device if the list has no boards.
        /// </summary>
        private void clearOtherFrdmButton_Click(object sender, EventArgs e)
        {
            otherFrdmSelectedTextBox.Clear();
            if (foundFrdmListBox.SelectedItem != null) selectedDevice = (FreedomHandler.Device)foundFrdmListBox.SelectedItem;

            if (foundFrdmListBox.Items.Count > 0) foundFrdmListBox.SelectedIndex = 0;
            else selectedDevice = new FreedomHandler.Device();
        }

        /// <summary>
        /// With no selection, the device is reset and the firmware list shows one placeholder line.
        /// Otherwise the list is filled with firmware whose requiredDevice is this board's type or
        /// Any_FRDM.
        /// </summary>
        private void foundFrdmListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (foundFrdmListBox.SelectedIndex == -1)
            {
                selectedDevice = new FreedomHandler.Device();
                firmwareListBox.Items.Clear();
                firmwareListBox.Items.Add("Please select a board to see firmware");
                return;
            }

            selectedDevice = (FreedomHandler.Device)foundFrdmListBox.SelectedItem;

            firmwareListBox.Items.Clear();

            List<FreedomHandler.FirmwareFileInfo> supportedFirmware = freedomHandler.FirmwareList.Where(x => x.requiredDevice == selectedDevice.type || x.requiredDevice == FreedomHandler.DeviceType.Any_FRDM).ToList();


            foreach (FreedomHandler.FirmwareFileInfo firm in supportedFirmware)
            {
                firmwareListBox.Items.Add(firm);
            }

            // Selecting index 0 raises firmwareListBox_SelectedIndexChanged, which sets
            // selectedFirmware.
            if (firmwareListBox.Items.Count > 0) firmwareListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Falls back to the SupportingFiles/FirmwareFiles folder under the application's start
        /// path when the remembered folder no longer exists.
        /// </summary>
        private void checkFirmwareSelectPath()
        {
            if (!Directory.Exists(firmwareSelectPath))
            {
                firmwareSelectPath = Path.Combine(Application.StartupPath, @"SupportingFiles/FirmwareFiles");
            }

        }

        /// <summary>
        /// Lets the user pick any firmware file and stores it as Any_FRDM firmware, remembering its
        /// folder for the next dialog.
        /// </summary>
        private void chooseOtherFirmButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fOpen = new OpenFileDialog();

            fOpen.InitialDirectory = firmwareSelectPath;
            fOpen.AddExtension = true;
            fOpen.RestoreDirectory = false;
            fOpen.Filter = "Binary files (*.bin)|*.bin|Hex files (*.hex)|*.hex|S19 files (*.s19)|*.s19|All files (*.*)|*.*";
            // FilterIndex counts from 1, so 4 selects "All files (*.*)".
            fOpen.FilterIndex = 4;
            fOpen.CheckFileExists = true;
            fOpen.CheckPathExists = true;
            fOpen.Multiselect = false;

            DialogResult result = fOpen.ShowDialog();

            if (result != DialogResult.OK) return;

            firmwareSelectPath = Path.GetDirectoryName(fOpen.FileName);
            selectedFirmware = new FreedomHandler.FirmwareFileInfo() { requiredDevice = FreedomHandler.DeviceType.Any_FRDM, name = fOpen.SafeFileName, path = fOpen.FileName, display =  fOpen.SafeFileName};

            otherFirmSelectedTextBox.Text = selectedFirmware.display;
        }

        /// <summary>
        /// The direct call restores selectedFirmware from whatever the list shows, even if setting
        /// SelectedIndex below raises no event; an empty list leaves selectedFirmware empty.
        /// </summary>
        private void clearOtherFirmButton_Click(object sender, EventArgs e)
        {
            otherFirmSelectedTextBox.Clear();
            firmwareListBox_SelectedIndexChanged(sender, e); // index 0 may be selected already

            if (firmwareListBox.Items.Count > 0) firmwareListBox.SelectedIndex = 0;
            else selectedFirmware = new FreedomHandler.FirmwareFileInfo();
        }

        /// <summary>
        /// The placeholder line is a string, not a FirmwareFileInfo, so it is caught by its text
        /// before the cast below; that text must match the one added in
        /// foundFrdmListBox_SelectedIndexChanged.
        /// </summary>
        private void firmwareListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (firmwareListBox.SelectedIndex == -1)
            {
                selectedFirmware = new FreedomHandler.FirmwareFileInfo();
                return;
            }

            if (firmwareListBox.Text == "Please select a board to see firmware")
            {
                selectedFirmware = new FreedomHandler.FirmwareFileInfo();
                return;
            }

            selectedFirmware = (FreedomHandler.FirmwareFileInfo)firmwareListBox.SelectedItem;
        }



        /// <summary>
        /// Programs the board only when both a firmware path and a drive letter are set; either
        /// selection may come from the list boxes or from the manual choose buttons.
        /// </summary>
        private void programFrdmButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(selectedFirmware.path))
            {
                MessageBox.Show("You must select a Firmware file before programming");
                return;
            }

            if (string.IsNullOrEmpty(selectedDevice.driveLetter))
            {
                MessageBox.Show("You must select a device before programming");
                return;
            }

            freedomHandler.ProgramBoard(selectedDevice.driveLetter, selectedFirmware);
        }

    }
}
