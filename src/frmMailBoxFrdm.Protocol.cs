/*
 * Handles serial communication with an ISF device for the form. It keeps folder paths in an XML
 * settings file, writes fixed and built command frames to serialPort1, and decodes incoming bytes.
 * A poll timer and the port's DataReceived event both start serialParseBackground, which unescapes
 * frames into ISF_Packet_2_0 objects and adds them to unhandledPackets. That collection's change
 * handler routes each packet by protocol, address and flag bits: to ciPackets, to the UI through
 * BeginInvoke, to error handling or to graphPacketsQueue. streamBgw turns graphPacketsQueue into
 * plot points and bgw_DoWork appends queued response text to two log files. frmMailBoxFrdm_Load
 * must run before any traffic, because it creates the collections, queues, delegates and command
 * table that the handlers use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using NationalInstruments.UI;
using System.IO;
using NationalInstruments.UI.WindowsForms;
using System.Xml;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.Collections.Specialized;

namespace MeldaRio
{
    public partial class frmMailBoxFrdm : Form
    {

        OpenFileDialog openFileDialog1 = new OpenFileDialog();
        /// <summary>
        /// Name of the selected tab. An error response goes through handleErrorPacket as a CI
        /// packet only while this equals "cmdIntTab".
        /// </summary>
        String currentTab = "portTab";
        /// <summary>
        /// Default folders under the program's start directory. loadSettingsXML replaces a folder
        /// only with a saved path that still exists.
        /// </summary>
        String commandFilePath = Path.Combine(Application.StartupPath, "SupportingFiles/CommandListFiles");
        String firmwareSelectPath = Path.Combine(Application.StartupPath, "SupportingFiles/FirmwareFiles");
        /// <summary>
        /// Resolved from the application base directory; loadSettingsXML creates the file when it
        /// is missing.
        /// </summary>
        String settingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SupportingFiles/Settings.xml");

        readonly byte[] RESPONSE_VERSION_REQUEST = { 0x00, 0x58, 0xF1, 0x2C, 0x00, 0x80, 0xF1, 0x91, 0x27, 0x00, 0x50, 0x00, 0x00, 0x00, 0x00, 0x7E };

        readonly byte[] RESPONSE_RATE_640 = { 0x88, 0x13, 0x00, 0x00 };
        readonly byte[] RESPONSE_RATE_320 = { 0x10, 0x27, 0x00, 0x00 };
        readonly byte[] RESPONSE_RATE_160 = { 0x20, 0x4E, 0x00, 0x00 };
        readonly byte[] RESPONSE_RATE_80 = { 0x40, 0x9C, 0x00, 0x00 };
        readonly byte[] RESPONSE_RATE_40 = { 0x80, 0x38, 0x01, 0x00 };
        readonly byte[] RESPONSE_RATE_20 = { 0x00, 0x71, 0x02, 0x00 };
        readonly byte[] RESPONSE_RATE_10 = { 0x00, 0xE2, 0x04, 0x00 };
        readonly byte[] RESPONSE_RATE_5 = { 0x00, 0xC4, 0x09, 0x00 };

        /// <summary>
        /// Each command array below is a complete frame with START_BYTE at both ends.
        /// ISF_SendPacket(DEFINED_PACKETS, bool) and ISF_FIND write it unchanged, picking it from
        /// definedCommands.
        /// </summary>
        readonly byte[] READ_STATE = { 0x7E, 0x04, 0x02, 0x01, 0x00, 0x01, 0x7E };
        readonly byte[] READ_REPORT_RATE = { 0x7E, 0x04, 0x02, 0x01, 0x08, 0x04, 0x7E };
        readonly byte[] READ_XYZ_OUT = { 0x7E, 0x04, 0x02, 0x01, 0x14, 0x06, 0x7E };
        readonly byte[] READ_FULL_SCALE_RANGE = { 0x7E, 0x04, 0x02, 0x01, 0x0D, 0x01, 0x7E };

        readonly byte[] WRITE_STATE_UNSUB = { 0x7E, 0x05, 0x02, 0x02, 0x00, 0x01, 0x00, 0x7E };
        readonly byte[] WRITE_STATE_SUBED = { 0x7E, 0x05, 0x02, 0x02, 0x00, 0x01, 0x01, 0x7E };
        readonly byte[] WRITE_STATE_ONESHOT = { 0x7E, 0x05, 0x02, 0x02, 0x00, 0x01, 0x02, 0x7E };
        readonly byte[] WRITE_STATE_STREAM = { 0x7E, 0x05, 0x02, 0x02, 0x00, 0x01, 0x03, 0x7E };

        readonly byte[] APP_SET_RR_640 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x00, 0xC4, 0x09, 0x00, 0x7E };
        readonly byte[] APP_SET_RR_320 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x00, 0xE2, 0x04, 0x00, 0x7E };
        readonly byte[] APP_SET_RR_160 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x00, 0x71, 0x02, 0x00, 0x7E };
        readonly byte[] APP_SET_RR_80 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x80, 0x38, 0x01, 0x00, 0x7E };
        readonly byte[] APP_SET_RR_40 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x40, 0x9C, 0x00, 0x00, 0x7E };
        readonly byte[] APP_SET_RR_20 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x20, 0x4E, 0x00, 0x00, 0x7E };
        readonly byte[] APP_SET_RR_10 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x10, 0x27, 0x00, 0x00, 0x7E };
        readonly byte[] APP_SET_RR_05 = { 0x7E, 0x08, 0x02, 0x02, 0x08, 0x04, 0x88, 0x13, 0x00, 0x00, 0x7E };

        readonly byte[] APP_SET_RANGE_1600 = { 0x7E, 0x05, 0x02, 0x02, 0x0D, 0x01, 0x00, 0x7E };
        readonly byte[] APP_SET_RANGE_800 = { 0x7E, 0x05, 0x02, 0x02, 0x0D, 0x01, 0x01, 0x7E };
        readonly byte[] APP_SET_RANGE_400 = { 0x7E, 0x05, 0x02, 0x02, 0x0D, 0x01, 0x02, 0x7E };
        readonly byte[] APP_SET_RANGE_200 = { 0x7E, 0x05, 0x02, 0x02, 0x0D, 0x01, 0x03, 0x7E };

        readonly byte[] CI_RESET_MAILBOX = { 0x7E, 0x04, 0x01, 0x06, 0x00, 0x00, 0x7E };
        readonly byte[] CI_RESET_APP = { 0x7E, 0x04, 0x02, 0x06, 0x00, 0x00, 0x7E };
        readonly byte[] CI_READ_CONFIG = { 0x7E, 0x04, 0x01, 0x00, 0x2C, 0x0C, 0x7E };
        readonly byte[] CI_SET_BLOCK_XFER = { 0x7E, 0x05, 0x01, 0x02, 0x38, 0x01, 0x04, 0x7E };
        readonly byte[] CI_SETUP_MAILBOX = { 0x7E, 0x10, 0x01, 0x02, 0x2C, 0x0C, 0x02, 0x14, 0x02, 0x15, 0x02, 0x16,
            0x02, 0x17, 0x02, 0x18, 0x02, 0x19, 0x7E };
        readonly byte[] CI_BLOCK_XFER = { 0x7E, 0x11, 0x01, 0x02, 0x2C, 0x0D, 0x02, 0x14, 0x02, 0x15, 0x02, 0x16, 0x02,
            0x17, 0x02, 0x18, 0x02, 0x19, 0x04, 0x7E };
        readonly byte[] CI_READ_VERSION = { 0x7E, 0x01, 0x00, 0x00, 0x00, 0x00, 0x7E };

        /// <summary>
        /// Set false by streamBgw as soon as it plots a point.
        /// </summary>
        bool graphCleared = true;
        /// <summary>
        /// Compared with the first content byte of command-interpreter packets to pick out RLI
        /// replies and RLI errors.
        /// </summary>
        byte RLI_APP_ADDR = 0x03;

        // packet framing of the ISF protocol 2.0
        const byte START_BYTE = 0x7E;
        const byte ESCAPE = 0x7D;
        /// <summary>
        /// Inside a frame, ESCAPE followed by ESC_START_XOR stands for a START_BYTE data byte, and
        /// ESCAPE followed by ESC_ESC_XOR stands for an ESCAPE data byte.
        /// serialParseBackground_DoWork restores the original byte.
        /// </summary>
        const byte ESC_START_XOR = 0x5E;
        const byte ESC_ESC_XOR = 0x5D;

        // written when SupportingFiles/Settings.xml is missing: the settings that are read and saved, all empty
        const String defaultSettingsXML = "<Settings><Setting Name=\"GraphSpecPath\" /><Setting Name=\"CommandListPath\" /><Setting Name=\"FirmwareListPath\" /></Settings>";

        /// <summary>
        /// Starts at FINDING in frmMailBoxFrdm_Load. While in FINDING, ciPackets_CollectionChanged
        /// only looks for the 20-byte version reply and discards every other packet.
        /// </summary>
        HOST_MAILBOX_COM_STATE hostMailState;
        /// <summary>
        /// Parser state kept between runs of serialParseBackground_DoWork, so a frame split across
        /// two reads resumes where it stopped.
        /// </summary>
        Packet_Parser_2_0_State comState;
        /// <summary>
        /// The parser adds each completed frame here, and the CollectionChanged handler takes the
        /// frames out again as they arrive.
        /// </summary>
        ObservableCollection<ISF_Packet_2_0> unhandledPackets;
        /// <summary>
        /// Command-interpreter replies with address 0x00 or 0x01, added by
        /// unhandledPackets_CollectionChanged.
        /// </summary>
        ObservableCollection<ISF_Packet_2_0> ciPackets;
        /// <summary>
        /// The frame being assembled. It is replaced each time a protocol-ID byte follows a
        /// START_BYTE.
        /// </summary>
        ISF_Packet_2_0 currentPacket;
        bool Success;
        bool isISFDevice;
        bool isISFResponse;
        /// <summary>
        /// Cleared before a command is sent. Set when the FINDING state sees a 20-byte reply;
        /// ISF_FIND polls it.
        /// </summary>
        bool responseReceived;
        bool sendConFailureMessage;
        bool recording;
        bool streamWritePerformed;
        int scrollCount;
        bool saveTooltipShown;
        bool stopTooltipShown;
        bool graphDebouncing;
        /// <summary>
        /// Guards streamBgw_DoWork against a second run overlapping the first.
        /// </summary>
        bool streamDebouncing;
        /// <summary>
        /// Guards serialParseBackground_DoWork against overlapping runs.
        /// </summary>
        bool serialWorking;
        int prevSelected;
        String errorString = "";
        /// <summary>
        /// Records which RLI request is waiting for an answer. handleErrorPacket moves it to the
        /// matching error action.
        /// </summary>
        RLI_Holder RLI_Store = new RLI_Holder() { action = RLI_ACTION.NONE };
        String[] cmdLogFromFile;
        String cmdResponsefileName;
        String streamResponsefileName;
        GraphController graphController;
        FreedomHandler freedomHandler;
        List<FreedomHandler.Device> freedomBoardList;
        FreedomHandler.Device selectedDevice;
        FreedomHandler.FirmwareFileInfo selectedFirmware;
        /// <summary>
        /// Delegates used with BeginInvoke so the worker threads can hand display and plotting work
        /// to the UI thread.
        /// </summary>
        AppendTextboxDelegate writeResponceDelegate;
        ScrollStreamTextDelegate scrollStreamDel;
        WriteGraphDelegate writeGraphDel;
        /// <summary>
        /// Indexed by casting a DEFINED_PACKETS value to int, so the order of the Add calls in
        /// frmMailBoxFrdm_Load decides which frame each value sends.
        /// </summary>
        List<byte[]> definedCommands;
        /// <summary>
        /// Content bytes of streaming packets, with the first four bytes removed, waiting for
        /// streamBgw to turn them into plot points.
        /// </summary>
        ConcurrentQueue<List<byte>> graphPacketsQueue;
        ConcurrentQueue<PlotDataHolder> pointsToPlot;
        /// <summary>
        /// Counts command-interpreter packets whose second content byte lacks the 0x80 flag.
        /// </summary>
        int packetsLost;
        String[] comPortNames;
        /// <summary>
        /// Text waiting for bgw_DoWork to append to the command log. _streamResponseQueue feeds the
        /// stream log the same way.
        /// </summary>
        ConcurrentQueue<string> _cmdResponseQueue;
        ConcurrentQueue<string> _streamResponseQueue;

        /// <summary>
        /// Builds the designer controls, loads the graph specification and lays out the graphs, and
        /// only then reads the saved settings. A saved GraphSpecPath is therefore set on
        /// graphController after that first load and layout.
        /// </summary>
        public frmMailBoxFrdm()
        {
            InitializeComponent();

            graphController = new GraphController();
            graphController.loadXMLSpec(true);
            updateGraphLists();
            updateGraphLayoutPanel();
            loadSettingsXML();

            
        }

        /// <summary>
        /// Loads the settings xml file and grabs the specified settings
        /// </summary>
        private void loadSettingsXML()
        {
            XmlDocument settingsDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as a DTD.
            settingsDoc.XmlResolver = null;
            // A missing file is recreated from defaultSettingsXML, so each lookup below finds its
            // Setting node. Each lookup expects its Setting element to be present in the file.
            if (!File.Exists(settingsPath))
                File.WriteAllText(settingsPath, defaultSettingsXML);
            settingsDoc.Load(settingsPath);
            XmlNode settingsXMLNode = settingsDoc.SelectSingleNode("//Setting[@Name= 'GraphSpecPath']");
            String specPath = settingsXMLNode.InnerText;
            // An empty or deleted path fails Directory.Exists, so the default folder stays in use.
            if (Directory.Exists(specPath))
                graphController.specificationPath = specPath;
            settingsXMLNode = settingsDoc.SelectSingleNode("//Setting[@Name= 'CommandListPath']");
            specPath = settingsXMLNode.InnerText;
            if (Directory.Exists(specPath))
                commandFilePath = specPath;
            settingsXMLNode = settingsDoc.SelectSingleNode("//Setting[@Name= 'FirmwareListPath']");
            specPath = settingsXMLNode.InnerText;
            if (Directory.Exists(specPath))
                firmwareSelectPath = specPath;
        }

        /// <summary>
        /// Saves the settings back to the xml on exit if the paths are still valid (aka if
        /// someone doesn't go delete the file)
        /// </summary>
        private void saveSettingsXML()
        {
            XmlDocument settingsDoc = new XmlDocument();
            settingsDoc.XmlResolver = null;
            if (!File.Exists(settingsPath))
                File.WriteAllText(settingsPath, defaultSettingsXML);
            settingsDoc.Load(settingsPath);
            // Only paths whose folders still exist are written. A setting whose folder has
            // vanished keeps whatever text the file already held.
            if (Directory.Exists(graphController.specificationPath))
            {
                XmlNode settingsXMLNode = settingsDoc.SelectSingleNode("//Setting[@Name= 'GraphSpecPath']");
                settingsXMLNode.InnerText = graphController.specificationPath;
            }
            if (Directory.Exists(commandFilePath))
            {
                XmlNode settingsXMLNode = settingsDoc.SelectSingleNode("//Setting[@Name= 'CommandListPath']");
                settingsXMLNode.InnerText = commandFilePath;
            }
            if (Directory.Exists(firmwareSelectPath))
            {
                XmlNode settingsXMLNode = settingsDoc.SelectSingleNode("//Setting[@Name= 'FirmwareListPath']");
                settingsXMLNode.InnerText = firmwareSelectPath;
            }
            // Overwrites the settings file with the loaded document plus any updated paths.
            settingsDoc.Save(settingsPath);
        }


        /// <summary>
        /// This function builds a packet that attempts to request ISF version info
        /// </summary>
        private String GetISFversion()
        {
            // Builds the same seven bytes as CI_READ_VERSION and writes them at once. No reply is
            // read here; the method only sets isISFResponse and always returns an empty string.
            List<byte> versionReq = new List<byte>();
            versionReq.Add(START_BYTE);
            versionReq.Add(0x01);
            versionReq.Add(0x00);
            versionReq.Add(0x00);
            versionReq.Add(0x00);
            versionReq.Add(0x00);
            versionReq.Add(START_BYTE);
            serialPort1.Write(versionReq.ToArray(), 0, versionReq.Count);
            isISFResponse = true;
            return "";
        }

        /// <summary>
        /// Sets up the serial port, the firmware and board lists, the predefined commands
        /// and the packet queues
        /// </summary>
        private void frmMailBoxFrdm_Load(object sender, EventArgs e)
        {
            // Start up settings
            serialPort1.BaudRate = 115200;
            // A write that cannot finish within 1000 ms throws TimeoutException instead of
            // blocking.
            serialPort1.WriteTimeout = 1000;
            // Asynchronous Callback.
            serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(ISF_DataReceived_2_0_Burst);
            // Mono never raises DataReceived, so the port is also polled from a pool thread
            System.Timers.Timer serialPollTimer = new System.Timers.Timer(5);
            // Every 5 ms the timer calls the same handler as DataReceived. The lock and IsBusy
            // check in that handler keep the two sources from starting overlapping parses.
            serialPollTimer.Elapsed += new System.Timers.ElapsedEventHandler(ISF_DataReceived_2_0_Burst);
            // Registered in the form's component container alongside the designer components.
            components.Add(serialPollTimer);
            serialPollTimer.Start();

            // Reads the firmware list from the fixed FirmwareFileList.xml under the base
            // directory, not from firmwareSelectPath.
            freedomHandler = new FreedomHandler(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SupportingFiles/FirmwareFiles/FirmwareFileList.xml"));
            // populate the firmware stuffs
            firmwareListBox.DisplayMember = "display";
            // add the items to the list
            foreach (FreedomHandler.FirmwareFileInfo file in freedomHandler.FirmwareList)
                firmwareListBox.Items.Add(file);
            // select the first on if we have some
            if (firmwareListBox.Items.Count > 0)
                firmwareListBox.SelectedIndex = 0;
            // locate devices
            freedomBoardList = freedomHandler.getBoards();
            // update the board list
            foundFrdmListBox.DisplayMember = "Display";
            // Each detected board goes into the list box, which shows its Display member.
            foreach (FreedomHandler.Device board in freedomBoardList)
                foundFrdmListBox.Items.Add(board);
            // select the first one if we have some
            if (foundFrdmListBox.Items.Count > 0)
                foundFrdmListBox.SelectedIndex = 0;

            // needed for invoking on cross thread calls
            writeResponceDelegate = new AppendTextboxDelegate(newWriteResponce);
            scrollStreamDel = new ScrollStreamTextDelegate(scrollStream);
            writeGraphDel = new WriteGraphDelegate(writeToGraph);


            // The order of these Add calls is the index each DEFINED_PACKETS value selects.
            // Reordering them changes which frame ISF_SendPacket and ISF_FIND send.
            definedCommands = new List<byte[]>();
            definedCommands.Add(READ_STATE);
            definedCommands.Add(READ_REPORT_RATE);
            definedCommands.Add(READ_XYZ_OUT);
            definedCommands.Add(READ_FULL_SCALE_RANGE);
            definedCommands.Add(WRITE_STATE_UNSUB);
            definedCommands.Add(WRITE_STATE_SUBED);
            definedCommands.Add(WRITE_STATE_ONESHOT);
            definedCommands.Add(WRITE_STATE_STREAM);
            definedCommands.Add(APP_SET_RR_640);
            definedCommands.Add(APP_SET_RR_320);
            definedCommands.Add(APP_SET_RR_160);
            definedCommands.Add(APP_SET_RR_80);
            definedCommands.Add(APP_SET_RR_40);
            definedCommands.Add(APP_SET_RR_20);
            definedCommands.Add(APP_SET_RR_10);
            definedCommands.Add(APP_SET_RR_05);
            definedCommands.Add(APP_SET_RANGE_1600);
            definedCommands.Add(APP_SET_RANGE_800);
            definedCommands.Add(APP_SET_RANGE_400);
            definedCommands.Add(APP_SET_RANGE_200);
            definedCommands.Add(CI_RESET_APP);
            definedCommands.Add(CI_RESET_MAILBOX);
            definedCommands.Add(CI_READ_CONFIG);
            definedCommands.Add(CI_SET_BLOCK_XFER);
            definedCommands.Add(CI_SETUP_MAILBOX);
            definedCommands.Add(CI_BLOCK_XFER);
            definedCommands.Add(CI_READ_VERSION);

            // packet queues and their handlers
            unhandledPackets = new ObservableCollection<ISF_Packet_2_0>();
            // Both handlers are attached before any port is opened, so the first parsed frame
            // already has a consumer.
            unhandledPackets.CollectionChanged += new NotifyCollectionChangedEventHandler(unhandledPackets_CollectionChanged);
            ciPackets = new ObservableCollection<ISF_Packet_2_0>();
            ciPackets.CollectionChanged += new NotifyCollectionChangedEventHandler(ciPackets_CollectionChanged);
            graphPacketsQueue = new ConcurrentQueue<List<byte>>();
            pointsToPlot = new ConcurrentQueue<PlotDataHolder>();
            _cmdResponseQueue = new ConcurrentQueue<string>();
            _streamResponseQueue = new ConcurrentQueue<string>();

            /// Number if packets lost
            packetsLost = 0;

            /// Holds the current state of the packet being assembled 
            comState = Packet_Parser_2_0_State.AWAITING_START_BYTE;

            // sets the starting state to find the ISF device
            hostMailState = HOST_MAILBOX_COM_STATE.FINDING;

            // Runs last because it may open the port and call ISF_FIND, which needs the command
            // table, the collections and the FINDING state set above.
            checkCommandArgs();
        }

        /// <summary>
        /// populates the COM Port combo box and tests connecting if a valid comport is provided
        /// </summary>
        private void checkCommandArgs()
        {
            // Loads Available COM Ports
            comPortNames = System.IO.Ports.SerialPort.GetPortNames();
            // Updates drop down for port selection
            comPortComboBox.Items.Clear();
            // The drop-down is rebuilt from the port names found now, replacing any earlier
            // entries.
            comPortComboBox.Items.AddRange(comPortNames);

            // Gets arguments for exe, 1st argument is the program directory
            String[] args = Environment.GetCommandLineArgs();

            // Opens Searches for ISF device based on launch parameters
            if (args.Count() > 1 && args[1].Contains("COM"))
            {
                // Only a first argument containing "COM", such as "COM5", is tried. Without one,
                // isISFDevice stays false and the no-device message below appears.
                serialPort1.PortName = args[1];

                // The port isn't already open
                if (!serialPort1.IsOpen)
                {
                    // A non-empty combo-box entry that is not among the detected port names
                    // overrides the argument.
                    if (!comPortComboBox.Items.Contains(comPortComboBox.Text) && comPortComboBox.Text != "")
                        serialPort1.PortName = comPortComboBox.Text;

                    // Try to open a connection to ISF device at the specified port
                    try
                    {
                        serialPort1.Open();
                        if (serialPort1.IsOpen)
                        {
                            // Send out the GET_ISF_VERSION query to make
                            // sure this is an ISF device
                            ISF_FIND();

                            // isISFDevice is set by ciPackets_CollectionChanged when the FINDING
                            // state receives a 20-byte reply during ISF_FIND's wait.
                            if (isISFDevice)
                            {
                                // Discards anything still buffered from the find exchange before
                                // initialising.
                                while (serialPort1.BytesToRead > 0)
                                    serialPort1.ReadExisting();

                                // Verified Working Serial Port, Check to see if its on the list
                                Thread.Sleep(10);
                                ISF_INIT();
                                noConButtonToggle(true);
                                toggleControls(true);
                                toggleButtonsOnOpen(true);

                                // A port given on the command line but missing from the detected
                                // list is added, so it can be selected.
                                if (!comPortComboBox.Items.Contains(serialPort1.PortName))
                                    comPortComboBox.Items.Add(serialPort1.PortName);
                                comPortComboBox.SelectedIndex = comPortComboBox.Items.IndexOf(serialPort1.PortName);
                                baudRateComboBox.Text = serialPort1.BaudRate.ToString();
                            }
                            else
                            {
                                // This wasn't an ISF device
                                serialPort1.Close();
                                isISFDevice = false;

                                // Disable Components
                                btnOpenComm.Enabled = false;
                                noConButtonToggle(false);
                                toggleControls(false);


                            }
                        }

                    }
                    // Shit fucked up
                    catch
                    {
                        // Any exception while opening or probing, for example an unavailable port
                        // name, leaves the port closed and the device marked as not found.
                        isISFDevice = false;
                        serialPort1.Close();
                    }
                }
            }
            // Also reached when no port argument was given, since isISFDevice starts false.
            if (!isISFDevice)
            {
                MessageBox.Show("No compatible Devices found!");
                noConButtonToggle(true);
                return;
            }
            if (!serialPort1.IsOpen)
            {
                MessageBox.Show("COM Port not Open");
                return;
            }
            
            // Sends one more version request. Its reply arrives after FINDING has been left, so
            // the packet handlers display it instead of treating it as the find reply.
            GetISFversion();
            rtbCmd.AppendText(" ---- Device connected at " + serialPort1.PortName + " -----");
        }


        /// <summary>
        /// This function checks to see when a new packet arrives on the commmand interpreter
        /// queue. It reads off the items and handles the end processing
        /// </summary>
        void ciPackets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // RemoveAt below raises this event again with a Remove action. Returning for Remove
            // and Reset keeps those nested calls out of the loop.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
            {
                return;
            }
            // Takes packets from the front until the collection is empty.
            while (ciPackets.Count > 0)
            {
                ISF_Packet_2_0 thisPacket = ciPackets[0];
                
                ciPackets.RemoveAt(0);

                // Parsing is in here :/
                switch (hostMailState)
                {
                    case HOST_MAILBOX_COM_STATE.FINDING:
                        // In FINDING, only a packet with exactly 20 content bytes counts as the
                        // version reply. Any other packet is removed and dropped.
                        if (thisPacket.contents.Count == 20)
                        {
                            //Find mode and found some sweet sweet mailbox
                            hostMailState = HOST_MAILBOX_COM_STATE.INIT_MAIL1;
                            // Also moves the state on from FINDING, so later packets take the
                            // default branch below.
                            responseReceived = true;
                            isISFDevice = true;
                        }
                        break;
                    default:
                        // The event fires on the parser's worker thread, so display is marshalled
                        // to the UI thread.
                        if (this.InvokeRequired)
                            this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket});
                        else
                            newWriteResponce(thisPacket);
                        break;
                }
            }
        }

        /// <summary>
        /// This function checks to see when a new packet arrives on the unhandled
        /// queue. It reads off the items and handles the end of processing
        /// </summary>
        void unhandledPackets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Returns for the same reason as in ciPackets_CollectionChanged: RemoveAt raises
            // Remove events while the loop drains the collection.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
            {
                return;
            }
            while(unhandledPackets.Count > 0)
            {
                ISF_Packet_2_0 thisPacket = unhandledPackets[0];
                unhandledPackets.RemoveAt(0);

                // protocolID is the first byte after the opening START_BYTE, cast to
                // KNOWN_PROTOCOLS.
                switch ((KNOWN_PROTOCOLS)(thisPacket.protocolID))
                {
                    case KNOWN_PROTOCOLS.COMMAND_INTERPRETER:
                        thisPacket.protocolName = "ISF Command Interpreter";
                        // The checks below need the address byte and the flag byte. A shorter
                        // packet ends the handler at once, and any packets still queued wait for
                        // the next Add.
                        if (thisPacket.contents.Count < 2)
                        {
                            return;
                        }

                        // Bit 0x80 of the second content byte must be set; the low seven bits give
                        // the CI_RESPONSE code. For example, 0x80 gives isCommand true and code 0,
                        // while 0x05 counts as lost.
                        bool isCommand = (thisPacket.contents[1] & 0x80) != 0;
                        byte response_bits = (byte)(thisPacket.contents[1] & 0x7F);

                        if (!isCommand)
                        {
                            packetsLost++;
                            break;
                        }

                        switch ((CI_RESPONSE)response_bits)
                        {
                            case CI_RESPONSE.CI_ERROR_NONE:
                            case CI_RESPONSE.CI_VERSION_RESPONSE:
                            case CI_RESPONSE.CI_RESP_QUICKREAD:
                                // All these packets check out, but we need different handling
                                byte thisAddress = thisPacket.contents[0];
                                // The first content byte is the address. 0x00 and 0x01 go to
                                // ciPackets, 0x02 is split by its flag bits, and any other value
                                // is checked against RLI_APP_ADDR.
                                switch (thisAddress)
                                {
                                    case 0x00: //command
                                        thisPacket.ResponseKind = ResponceType.CI;
                                        // Adding here runs ciPackets_CollectionChanged
                                        // synchronously before this loop continues.
                                        ciPackets.Add(thisPacket);
                                        break;
                                    case 0x01: //reply
                                        thisPacket.ResponseKind = ResponceType.CI;
                                        ciPackets.Add(thisPacket);
                                        break;
                                    // The flag byte is masked with 0x74, which keeps bits 0x40,
                                    // 0x20, 0x10 and 0x04. A result of 0x00 is a plain reply shown
                                    // as CI, 0x40 is streaming data, and any other result is
                                    // dropped without display.
                                    case 0x02: // user?
                                        // Check the outside bits first to see if this is a compliant packet
                                        switch (thisPacket.contents[1] & 0x74)
                                        {
                                            // standard CI packets w/o specific outside RW bits
                                            case 0x00:
                                                thisPacket.ResponseKind = ResponceType.CI;
                                                if (this.InvokeRequired)
                                                    this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
                                                else
                                                    newWriteResponce(thisPacket);
                                                break;

                                            // streaming data
                                            case 0x40:
                                                
                                                // Starts the plotting worker on the first streaming
                                                // packet. The IsBusy check stops RunWorkerAsync
                                                // being called, and throwing, while the worker is
                                                // already running.
                                                if (!streamBgw.IsBusy)
                                                    streamBgw.RunWorkerAsync();

                                                thisPacket.ResponseKind = ResponceType.QR;
                                                // Removes the first four content bytes, starting
                                                // with the address and flag byte, so getPlotValues
                                                // receives the rest. The same List object is queued
                                                // and then displayed, so the display also sees the
                                                // trimmed contents.
                                                thisPacket.contents.RemoveRange(0, 4);
                                                graphPacketsQueue.Enqueue(thisPacket.contents);

                                                if (this.InvokeRequired)
                                                    this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
                                                else
                                                    newWriteResponce(thisPacket);

                                                break;
                                        }
                                        break;

                                    // check if the persistent provided address is ours
                                    default:

                                        // see if its our RLI address we saved
                                        if (thisPacket.contents[0] == RLI_APP_ADDR)
                                        {
                                            // check if we are currently waiting on a RLI response
                                            if (RLI_Store.action != RLI_ACTION.NONE)
                                            {
                                                // While an RLI request is pending, every packet from
                                                // this address is shown as an RLI reply, whatever
                                                // its flag bits.
                                                thisPacket.ResponseKind = ResponceType.RLI;
                                                if (this.InvokeRequired)
                                                    this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
                                                else
                                                    newWriteResponce(thisPacket);
                                            }
                                            else
                                            {
                                                // Check the outside bits first to see if this is a compliant packet
                                                switch (thisPacket.contents[1] & 0x74)
                                                {
                                                    // standard CI packets w/o specific outside RW bits
                                                    case 0x00:
                                                        // With no RLI request pending, the RLI address is
                                                        // handled exactly like address 0x02.
                                                        thisPacket.ResponseKind = ResponceType.CI;
                                                        if (this.InvokeRequired)
                                                            this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
                                                        else
                                                            newWriteResponce(thisPacket);
                                                        break;
                                                    // streaming data
                                                    case 0x40:

                                                        if (!streamBgw.IsBusy)
                                                            streamBgw.RunWorkerAsync();

                                                        thisPacket.ResponseKind = ResponceType.QR;
                                                        thisPacket.contents.RemoveRange(0, 4);
                                                        graphPacketsQueue.Enqueue(thisPacket.contents);

                                                        if (this.InvokeRequired)
                                                            this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
                                                        else
                                                            newWriteResponce(thisPacket);

                                                        break;
                                                }
                                            }
                                           
                                        }

                                        // Packets from any other address arrive here without being
                                        // displayed.
                                        break;
                                }
                                break;
                            default:
                                // error responses
                                if (currentTab == "cmdIntTab")
                                {
                                    // On the command-interpreter tab every error response is shown
                                    // as CI. Elsewhere only errors from RLI_APP_ADDR are shown,
                                    // and all others are dropped.
                                    thisPacket.ResponseKind = ResponceType.CI;
                                    handleErrorPacket(thisPacket);
                                }
                                else if (thisPacket.contents[0] == RLI_APP_ADDR)
                                {
                                    thisPacket.ResponseKind = ResponceType.RLI;
                                    handleErrorPacket(thisPacket);
                                }
                                break;
                        }

                        break;
				// The first content byte picks the display: 0x82 is streaming data, 0x80 is a CI
				// reply, and 0x81 or any other value is CI with an error marker in protocolName.
				// These packets are only displayed; none are queued for graphing.
				case KNOWN_PROTOCOLS.CI_STREAMING:
					thisPacket.protocolName = "ISF CI Streaming";

					// This checks incoming packets for a streaming response from the CI.
					switch (thisPacket.contents[0])
					{
						case 0x82:
							thisPacket.ResponseKind = ResponceType.QR;

							if (this.InvokeRequired)
								this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
							else
								newWriteResponce(thisPacket);
							break;
						case 0x80:
							thisPacket.ResponseKind = ResponceType.CI;
							if (this.InvokeRequired)
								this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
							else
								newWriteResponce(thisPacket);
							break;
						case 0x81:
						default:
							thisPacket.protocolName = "ISF CI Streaming - ERROR? - ";
							thisPacket.ResponseKind = ResponceType.CI;
							if (this.InvokeRequired)
								this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
							else
								newWriteResponce(thisPacket);
							break;
					}
					break;
                // Unrecognised protocol IDs are displayed as CI packets.
                default:
                    thisPacket.ResponseKind = ResponceType.CI;
                    if (this.InvokeRequired)
                        this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
                    else
                        newWriteResponce(thisPacket);
                    break;
            }
        }
        }

        /// <summary>
        /// Sets errorString for the display and moves a pending RLI action to its ERROR_
        /// counterpart, so the display can tell which request failed. With no action pending, a
        /// packet marked RLI is shown as CI instead.
        /// </summary>
        private void handleErrorPacket(ISF_Packet_2_0 thisPacket)
        {
            errorString = " Error! ";
            switch (RLI_Store.action)
            {
                case RLI_ACTION.CHANGE_SLAVE:
                    RLI_Store.action = RLI_ACTION.ERROR_CHANGE_SLAVE;
                    break;

                case RLI_ACTION.READ:
                    RLI_Store.action = RLI_ACTION.ERROR_READ;
                    break;

                case RLI_ACTION.WRITE:
                    RLI_Store.action = RLI_ACTION.ERROR_WRITE;
                    break;

                case RLI_ACTION.NONE:
                    if (thisPacket.ResponseKind == ResponceType.RLI)
                        thisPacket.ResponseKind = ResponceType.CI;
                    break;
            }

            if (this.InvokeRequired)
                this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
            else
                newWriteResponce(thisPacket);
        }

        /// <summary>
        /// Overload for the ISF_Packet type. It always marshals through BeginInvoke, which needs
        /// the form's window handle to exist.
        /// </summary>
        private void handleErrorPacket(ISF_Packet thisPacket)
        {
            errorString = " Error! ";
            this.BeginInvoke(writeResponceDelegate, new object[] { thisPacket });
        }

        /// <summary>
        /// Here is where the logging back ground worker does its thing
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both writers open in append mode on the file names chosen in the two save dialogs,
            // so each recording adds to any existing log.
            StreamWriter fsCmd = new StreamWriter(saveFileDialogCmd.FileName, true);
            StreamWriter fsStrm = new StreamWriter(saveFileDialogStrm.FileName, true);
            String cmdResponceString = "";
            while (!logBgw.CancellationPending)
            {

                // Sleeps 100 ms when nothing is queued instead of spinning.
                if(_cmdResponseQueue.IsEmpty && _streamResponseQueue.IsEmpty)
                {
                    Thread.Sleep(100);
                    continue;
                }

                // Each pass writes at most one entry from each queue, so a busy command queue
                // cannot hold back the stream queue.
                if(!_cmdResponseQueue.IsEmpty && _cmdResponseQueue.TryDequeue(out cmdResponceString))
                {
                    fsCmd.Write(cmdResponceString);
                }

                if(!_streamResponseQueue.IsEmpty)
                {
                    String responceString;
                    if (_streamResponseQueue.TryDequeue(out responceString))
                    {
                        fsStrm.Write(responceString);
                    }
                }
            }
            // The writers close only after cancellation is requested. Text still queued at that
            // point is left in the queues.
            fsCmd.Close();
            fsStrm.Close();
        }
        
        private void streamBgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Keeps a second concurrent run from consuming the same queue.
            if(streamDebouncing == true)
                return;

            streamDebouncing = true;
            while (!streamBgw.CancellationPending)
            {
                // Yields instead of sleeping so points are plotted with little delay. The loop
                // ends only when cancellation is requested.
                if(graphPacketsQueue.IsEmpty)
                {
                    Thread.Yield();
                    continue;
                }

                List<byte> thisPacket;
                if( graphPacketsQueue.TryDequeue(out thisPacket))
                { 
                    // With graphing switched off, replacing the queue drops every pending packet
                    // at once instead of dequeuing them one by one.
                    if(!graphingToggleCI.Checked)
                    {
                        graphPacketsQueue = new ConcurrentQueue<List<byte>>();
                        continue;
                    }
                    graphCleared = false;
                    // The name-to-index map is rebuilt for every packet, so each graph is found at
                    // its current position in graphLayoutPanel.
                    Dictionary<string, int> graphIndexDict = buildGraphIndexDict();
                    Dictionary<string, double[]> thisDict = graphController.getPlotValues(thisPacket);
				    foreach(String newGraphKey in thisDict.Keys)
				    {
                        // Each key has the form "graphName,plotIndex"; for example, "accel,2"
                        // selects plot 2 of the graph named accel. Element 1 of the value array is
                        // used as x and element 0 as y.
                        string[] splitKeys = newGraphKey.Split(new char[]{','});
                        int graphKey = graphIndexDict[splitKeys[0]];
                        if (this.InvokeRequired)
                            this.BeginInvoke(writeGraphDel, (graphLayoutPanel.Controls[graphKey] as ScatterGraph).Plots[int.Parse(splitKeys[1])], thisDict[newGraphKey][1], thisDict[newGraphKey][0]);
					    else
                            writeToGraph((graphLayoutPanel.Controls[graphKey] as ScatterGraph).Plots[int.Parse(splitKeys[1])],thisDict[newGraphKey][1], thisDict[newGraphKey][0]);
				    }
                }
            }
            // Pending packets are discarded when the worker stops, so a later run starts with an
            // empty queue.
            graphPacketsQueue = new ConcurrentQueue<List<byte>>();
            streamDebouncing = false;
        }


        /// <summary>
        /// Runs on the UI thread through writeGraphDel and appends one point to the given plot.
        /// </summary>
        private void writeToGraph(ScatterPlot plot, double x, double y)
        {
            plot.PlotXYAppend(x, y);
        }


        /// <summary>
        /// Helper function to build dictionaries that allow a quick search inside the streaming 
        /// background worker
        /// </summary>
        public Dictionary<string, int> buildGraphIndexDict()
        {
            // The foreach casts every control in graphLayoutPanel to ScatterGraph. Graph names
            // must be unique, because Dictionary.Add throws on a repeated key.
            Dictionary<string, int> returnDict = new Dictionary<string, int>();
            foreach(ScatterGraph thisGraph in graphLayoutPanel.Controls)
            {
                returnDict.Add(thisGraph.Name, graphLayoutPanel.Controls.IndexOf(thisGraph));
            }
            return returnDict;
        }
            
        /// <summary>
        /// Called both by DataReceived and every 5 ms by the poll timer. The lock makes the IsBusy
        /// check and the start one step, so two callers cannot both call RunWorkerAsync.
        /// </summary>
        private void ISF_DataReceived_2_0_Burst(Object sender, EventArgs e)
        {
            lock (serialParseBackground)
                if (!serialParseBackground.IsBusy)
                    serialParseBackground.RunWorkerAsync();
        }

        /// <summary>
        /// This asynchronous function assembles a packet in protocol 2.0 format
        /// </summary>
        private void serialParseBackground_DoWork(object sender, DoWorkEventArgs e)
        {
            if (serialWorking)
                return;
            serialWorking = true;
            // Reads one byte at a time until the input buffer is empty, the port closes or
            // cancellation is requested. comState keeps any partial frame for the next run.
            while ((!serialParseBackground.CancellationPending) && (serialPort1.IsOpen && (serialPort1.BytesToRead > 0)))
            {
                byte newByte = (byte)serialPort1.ReadByte();

                switch (comState)
                {
                    // Discards both port buffers and ends this run.
                    case Packet_Parser_2_0_State.NO_CONNECTION:
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        return;
                    // Bytes before a START_BYTE are ignored, which lets the parser resynchronise
                    // after a lost or corrupt frame.
                    case Packet_Parser_2_0_State.AWAITING_START_BYTE:
                        if (newByte == START_BYTE)
                        {
                            comState = Packet_Parser_2_0_State.AWAITING_PROTOCOL_ID;
                        }
                        break;

                    case Packet_Parser_2_0_State.AWAITING_PROTOCOL_ID:

                        switch (newByte)
                        {
                            // if there is a start byte, just throw it away
                            case START_BYTE:
                                // Extra START_BYTEs are skipped until a protocol ID arrives. For
                                // example, 7E 7E 02: the first 7E moves to this state, the second
                                // is skipped, and 02 becomes the ID.
                                comState = Packet_Parser_2_0_State.AWAITING_PROTOCOL_ID;
                                break;
                            default:
                                // pop on a new packet and add in what we have so far
                                currentPacket = new ISF_Packet_2_0();
                                currentPacket.contents = new List<byte>();
                                currentPacket.protocolID = newByte;
                                comState = Packet_Parser_2_0_State.AWAITING_END;
                                break;
                        }
                        break;

                    case Packet_Parser_2_0_State.AWAITING_END:
                        switch (newByte)
                        {
                            case ESCAPE:
                                comState = Packet_Parser_2_0_State.ESCAPING;
                                break;
                            // A START_BYTE closes the frame. Adding it to unhandledPackets runs
                            // unhandledPackets_CollectionChanged synchronously on this worker
                            // thread before the next byte is read.
                            case START_BYTE:
                                unhandledPackets.Add(currentPacket);
                                comState = Packet_Parser_2_0_State.AWAITING_START_BYTE;
                                break;
                            default:
                                currentPacket.contents.Add(newByte);
                                break;
                        }
                        break;

                    case Packet_Parser_2_0_State.ESCAPING:
                        switch (newByte)
                        {
                            // For example, the bytes 7E 02 7D 5E 7E give a packet with protocolID
                            // 0x02 and contents {0x7E}.
                            case ESC_START_XOR:
                                currentPacket.contents.Add(START_BYTE);
                                comState = Packet_Parser_2_0_State.AWAITING_END;
                                break;
                            case ESC_ESC_XOR:
                                currentPacket.contents.Add(ESCAPE);
                                comState = Packet_Parser_2_0_State.AWAITING_END;
                                break;
                            default:
                                // Any other byte after ESCAPE abandons the partial frame and waits
                                // for a new START_BYTE.
                                comState = Packet_Parser_2_0_State.AWAITING_START_BYTE;
                                break;
                        }
                        break;
                }
               
            } 
           serialWorking = false; 
        }

        /// <summary>
        /// function to take application space read/write commands and packets in for sending and
        /// prepares them for shipment
        /// </summary>
        private void ISF_SendPacket(byte protocolID, byte AppID, byte CmdID, byte startOffset, byte numToReadWrite, List<byte> data)
        {
            // Shows a message and sends nothing when no port is open.
            if (!serialPort1.IsOpen)
            {
                MessageBox.Show("You must open a COM port before sending messages to the device");
                return;
            }

            // The frame is START_BYTE, protocolID, AppID, CmdID, startOffset, numToReadWrite, the
            // data bytes and a closing START_BYTE. With three data bytes it is nine bytes long.
            List<byte> packet = new List<byte>();
            packet.Add(START_BYTE);
            packet.Add(protocolID);
            packet.Add(AppID);
            packet.Add(CmdID);
            packet.Add(startOffset);
            packet.Add(numToReadWrite);
            packet.AddRange(data);
            packet.Add(START_BYTE);
            serialPort1.Write(packet.ToArray(), 0, packet.Count);
            
        }

        

        /// <summary>
        /// Clears responseReceived, writes the prepared frame selected by the enum's integer value,
        /// and calls awaitResponse only when wait is true.
        /// </summary>
        private void ISF_SendPacket(DEFINED_PACKETS cmdID, bool wait)
        {
            responseReceived = false;
            serialPort1.Write(definedCommands[(int)cmdID], 0, definedCommands[(int)cmdID].Length);
            if (wait)
                awaitResponse();
        }

        /// <summary>
        /// Truncated the command interpreter general packet. It was only used for the initial find
        /// since the multiple sweeps made multiple packet types visible.
        /// </summary>
        private void ISF_FIND()
        {
            int timeout = 100;
            int timeWaited = 0;
            responseReceived = false;
            ///Generic protocol 2.0 find command
            serialPort1.Write(definedCommands[(int)DEFINED_PACKETS.CI_READ_VERSION], 0, definedCommands[(int)DEFINED_PACKETS.CI_READ_VERSION].Length);
            // Polls responseReceived while the parser handles the reply on its worker thread. Each
            // pass sleeps 100 ms but adds 10 to timeWaited, so the loop gives up after the 11th
            // pass, about 1.1 s.
            while (!responseReceived)
            {
                Thread.Sleep(100);
                timeWaited += 10;
                if (timeWaited > timeout)
                    break;
            }
        }

        private void discoverISFDeviceComPort()
        {
            // Does nothing if a port is already open.
            if (serialPort1.IsOpen)
                return;
            noConButtonToggle(true);
            toggleControls(true);
            comPortNames = SerialPort.GetPortNames();
            comPortComboBox.Items.Clear();
            comPortComboBox.Items.AddRange(comPortNames);


            /// searching loop
            for (int portNum = 0; portNum < comPortNames.Length; portNum++)
            {
                // Tries ports from the last detected name to the first; for example, COM3 is tried
                // before COM1 when GetPortNames returns COM1 then COM3. The first port for which
                // connectComPort returns true is kept.
                serialPort1.PortName = comPortNames[comPortNames.Length - 1 - portNum];
                if (connectComPort())
                {
                    portNum = comPortNames.Length + 1;
                    // Empties the input buffer before the controls are switched to their connected
                    // state.
                    while (serialPort1.BytesToRead > 0)
                    {
                        serialPort1.ReadExisting();
                    }
                    toggleButtonsOnOpen(true);
                    return;
                }
            }

        }

        /// <summary>
        /// Carries out the port standard toggles on opening a port
        /// </summary>
        private void toggleButtonsOnOpen(bool status)
        {
            // With status true, the open and search buttons are disabled and the close, baud-rate,
            // save, clear, stop, command-tab and write controls are enabled; false reverses each
            // one. The port combo box is disabled and greyed to InactiveCaption while a port is
            // open.
            btnOpenComm.Enabled = !status;
            startISFSearchButton.Enabled = !status;
            btnCloseComm.Enabled = status;
            baudRateComboBox.Enabled = status;
            if (status)
            {
                comPortComboBox.Enabled = !status;
                comPortComboBox.BackColor = Color.FromKnownColor(KnownColor.InactiveCaption);
            }
            else
            {
                comPortComboBox.Enabled = !status;
                comPortComboBox.BackColor = Color.FromKnownColor(KnownColor.Window);
            }
            btnSave.Enabled = status;
            btnClear.Enabled = status;
            btnStop.Enabled = status;
            cmdIntTab.Enabled = status;
            btnMBWrite.Enabled = status;
            txtBytes2Write.Enabled = status;
            btnClear.Enabled = status;
        }
    }
}
