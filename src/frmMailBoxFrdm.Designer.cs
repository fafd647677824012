namespace MeldaRio
{
    partial class frmMailBoxFrdm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.logBgw = new System.ComponentModel.BackgroundWorker();
            this.streamBgw = new System.ComponentModel.BackgroundWorker();
            this.serialParseBackground = new System.ComponentModel.BackgroundWorker();
            this.streamScrollTimer = new System.Windows.Forms.Timer(this.components);
            this.openCmdFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogCmd = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogStrm = new System.Windows.Forms.SaveFileDialog();
            this.HelpTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSavedSpecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.portTab = new System.Windows.Forms.TabPage();
            this.portFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.comPortComboBox = new System.Windows.Forms.ComboBox();
            this.baudRateComboBox = new System.Windows.Forms.ComboBox();
            this.comRefreshButton = new System.Windows.Forms.Button();
            this.btnOpenComm = new System.Windows.Forms.Button();
            this.startISFSearchButton = new System.Windows.Forms.Button();
            this.btnCloseComm = new System.Windows.Forms.Button();
            this.isfVerLabel = new System.Windows.Forms.Label();
            this.lblISFVer = new System.Windows.Forms.Label();
            this.cmdIntTab = new System.Windows.Forms.TabPage();
            this.cmdSplit = new System.Windows.Forms.SplitContainer();
            this.rtbCmd = new System.Windows.Forms.RichTextBox();
            this.rtbStream = new System.Windows.Forms.RichTextBox();
            this.cmdFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.txtBytes2Write = new System.Windows.Forms.ComboBox();
            this.btnMBWrite = new System.Windows.Forms.Button();
            this.btnCLOF = new System.Windows.Forms.Button();
            this.showOnlyDataBox = new System.Windows.Forms.CheckBox();
            this.autoIncreCheck = new System.Windows.Forms.CheckBox();
            this.graphingToggleCI = new System.Windows.Forms.CheckBox();
            this.graphTab = new System.Windows.Forms.TabPage();
            this.graphLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.byteIndicatorLayout = new System.Windows.Forms.TableLayoutPanel();
            this.graphEditPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.graphingToggleGraph = new System.Windows.Forms.CheckBox();
            this.clearGraphsButton = new System.Windows.Forms.Button();
            this.graphsBox = new System.Windows.Forms.ComboBox();
            this.addGraphButton = new System.Windows.Forms.Button();
            this.removeGraphButton = new System.Windows.Forms.Button();
            this.graphNameBox = new System.Windows.Forms.TextBox();
            this.yAutoSizeDrop = new System.Windows.Forms.ComboBox();
            this.yAxisLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.yMinUpDown = new System.Windows.Forms.NumericUpDown();
            this.yMaxUpDown = new System.Windows.Forms.NumericUpDown();
            this.graphApplySettings = new System.Windows.Forms.Button();
            this.graphPlotsBox = new System.Windows.Forms.ComboBox();
            this.addPlotButton = new System.Windows.Forms.Button();
            this.removePlotButton = new System.Windows.Forms.Button();
            this.plotNameLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.plotNameBox = new System.Windows.Forms.TextBox();
            this.colorLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.lineColorBox = new System.Windows.Forms.Label();
            this.byteStringBox = new System.Windows.Forms.TextBox();
            this.dataBitsUpDown = new System.Windows.Forms.NumericUpDown();
            this.justComboBox = new System.Windows.Forms.ComboBox();
            this.unitComboBox = new System.Windows.Forms.ComboBox();
            this.signBitCheck = new System.Windows.Forms.CheckBox();
            this.engSettingsGroup = new System.Windows.Forms.GroupBox();
            this.integerBitsUpDown = new System.Windows.Forms.NumericUpDown();
            this.plotApplyButton = new System.Windows.Forms.Button();
            this.moveToDrop = new System.Windows.Forms.ComboBox();
            this.moveGraphButton = new System.Windows.Forms.Button();
            this.rliTab = new System.Windows.Forms.TabPage();
            this.rliTextBox = new System.Windows.Forms.RichTextBox();
            this.rliFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.newRLIAddressTextBox = new System.Windows.Forms.TextBox();
            this.chooseRLIAddressButton = new System.Windows.Forms.Button();
            this.currentRLIAddressTextBox = new System.Windows.Forms.TextBox();
            this.slaveAddrBox = new System.Windows.Forms.TextBox();
            this.chooseRLISlaveButton = new System.Windows.Forms.Button();
            this.currentPartBox = new System.Windows.Forms.TextBox();
            this.readStartAddUpDown = new System.Windows.Forms.NumericUpDown();
            this.readNumBytesUpDown = new System.Windows.Forms.NumericUpDown();
            this.recHexviewCheck = new System.Windows.Forms.CheckBox();
            this.readRLIButton = new System.Windows.Forms.Button();
            this.writeStartAddUpDown = new System.Windows.Forms.NumericUpDown();
            this.writeNumBytesUpDown = new System.Windows.Forms.NumericUpDown();
            this.writeHexviewCheck = new System.Windows.Forms.CheckBox();
            this.writeRLIBytesBox = new System.Windows.Forms.TextBox();
            this.writeRLIButton = new System.Windows.Forms.Button();
            this.frdmTab = new System.Windows.Forms.TabPage();
            this.frdmFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.foundFrdmListBox = new System.Windows.Forms.ListBox();
            this.refreshFrdmListButton = new System.Windows.Forms.Button();
            this.chooseOtherFrdmButton = new System.Windows.Forms.Button();
            this.clearOtherFrdmButton = new System.Windows.Forms.Button();
            this.otherFrdmSelectedTextBox = new System.Windows.Forms.TextBox();
            this.firmwareListBox = new System.Windows.Forms.ListBox();
            this.chooseOtherFirmButton = new System.Windows.Forms.Button();
            this.clearOtherFirmButton = new System.Windows.Forms.Button();
            this.otherFirmSelectedTextBox = new System.Windows.Forms.TextBox();
            this.programFrdmButton = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.portTab.SuspendLayout();
            this.cmdIntTab.SuspendLayout();
            this.graphTab.SuspendLayout();
            this.rliTab.SuspendLayout();
            this.frdmTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.yMinUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yMaxUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataBitsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.integerBitsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readStartAddUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readNumBytesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.writeStartAddUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.writeNumBytesUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // logBgw
            // 
            this.logBgw.WorkerSupportsCancellation = true;
            this.logBgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            // 
            // streamBgw
            // 
            this.streamBgw.WorkerSupportsCancellation = true;
            this.streamBgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.streamBgw_DoWork);
            // 
            // serialParseBackground
            // 
            this.serialParseBackground.WorkerSupportsCancellation = true;
            this.serialParseBackground.DoWork += new System.ComponentModel.DoWorkEventHandler(this.serialParseBackground_DoWork);
            // 
            // streamScrollTimer
            // 
            this.streamScrollTimer.Interval = 100;
            this.streamScrollTimer.Tick += new System.EventHandler(this.streamScrollTimer_Tick);
            // 
            // openCmdFileDialog
            // 
            this.openCmdFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // saveFileDialogCmd
            // 
            this.saveFileDialogCmd.Filter = "Text files (*.txt)|*.txt";
            this.saveFileDialogCmd.Title = "Save command responses";
            // 
            // saveFileDialogStrm
            // 
            this.saveFileDialogStrm.Filter = "Text files (*.txt)|*.txt";
            this.saveFileDialogStrm.Title = "Save streaming data";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem1,
            this.loadSavedSpecToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveToolStripMenuItem1
            // 
            this.saveToolStripMenuItem1.Name = "saveToolStripMenuItem1";
            this.saveToolStripMenuItem1.Text = "Save Graph Spec";
            this.saveToolStripMenuItem1.Click += new System.EventHandler(this.saveToolStripMenuItem1_Click);
            // 
            // loadSavedSpecToolStripMenuItem
            // 
            this.loadSavedSpecToolStripMenuItem.Name = "loadSavedSpecToolStripMenuItem";
            this.loadSavedSpecToolStripMenuItem.Text = "Load Saved Spec";
            this.loadSavedSpecToolStripMenuItem.Click += new System.EventHandler(this.loadSavedSpecToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.portTab);
            this.tabControl1.Controls.Add(this.cmdIntTab);
            this.tabControl1.Controls.Add(this.graphTab);
            this.tabControl1.Controls.Add(this.rliTab);
            this.tabControl1.Controls.Add(this.frdmTab);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // portTab
            // 
            this.portTab.Controls.Add(this.portFlowPanel);
            this.portTab.Name = "portTab";
            this.portTab.Text = "Port";
            // 
            // portFlowPanel
            // 
            this.portFlowPanel.Controls.Add(this.comPortComboBox);
            this.portFlowPanel.Controls.Add(this.baudRateComboBox);
            this.portFlowPanel.Controls.Add(this.comRefreshButton);
            this.portFlowPanel.Controls.Add(this.btnOpenComm);
            this.portFlowPanel.Controls.Add(this.startISFSearchButton);
            this.portFlowPanel.Controls.Add(this.btnCloseComm);
            this.portFlowPanel.Controls.Add(this.isfVerLabel);
            this.portFlowPanel.Controls.Add(this.lblISFVer);
            this.portFlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.portFlowPanel.Name = "portFlowPanel";
            // 
            // comPortComboBox
            // 
            this.comPortComboBox.Name = "comPortComboBox";
            this.HelpTooltip.SetToolTip(this.comPortComboBox, "Serial port of the FRDM board");
            this.comPortComboBox.Size = new System.Drawing.Size(160, 21);
            // 
            // baudRateComboBox
            // 
            this.baudRateComboBox.Enabled = false;
            this.baudRateComboBox.Name = "baudRateComboBox";
            // 
            // comRefreshButton
            // 
            this.comRefreshButton.Name = "comRefreshButton";
            this.comRefreshButton.Text = "Refresh";
            this.comRefreshButton.Click += new System.EventHandler(this.comRefreshButton_Click);
            // 
            // btnOpenComm
            // 
            this.btnOpenComm.Name = "btnOpenComm";
            this.btnOpenComm.Text = "Open";
            this.btnOpenComm.Click += new System.EventHandler(this.btnOpenComm_Click);
            // 
            // startISFSearchButton
            // 
            this.startISFSearchButton.Name = "startISFSearchButton";
            this.startISFSearchButton.Text = "Search";
            this.startISFSearchButton.Click += new System.EventHandler(this.startISFSearchButton_Click);
            // 
            // btnCloseComm
            // 
            this.btnCloseComm.Enabled = false;
            this.btnCloseComm.Name = "btnCloseComm";
            this.btnCloseComm.Text = "Close";
            this.btnCloseComm.Click += new System.EventHandler(this.btnCloseComm_Click);
            // 
            // isfVerLabel
            // 
            this.isfVerLabel.AutoSize = true;
            this.isfVerLabel.Name = "isfVerLabel";
            this.isfVerLabel.Text = "ISF Version:";
            // 
            // lblISFVer
            // 
            this.lblISFVer.AutoSize = true;
            this.lblISFVer.Name = "lblISFVer";
            // 
            // cmdIntTab
            // 
            this.cmdIntTab.Controls.Add(this.cmdSplit);
            this.cmdIntTab.Controls.Add(this.cmdFlowPanel);
            this.cmdIntTab.Enabled = false;
            this.cmdIntTab.Name = "cmdIntTab";
            this.cmdIntTab.Text = "Command Interpreter";
            // 
            // cmdSplit
            // 
            this.cmdSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdSplit.Name = "cmdSplit";
            this.cmdSplit.Panel1.Controls.Add(this.rtbCmd);
            this.cmdSplit.Panel2.Controls.Add(this.rtbStream);
            // 
            // rtbCmd
            // 
            this.rtbCmd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbCmd.Name = "rtbCmd";
            // 
            // rtbStream
            // 
            this.rtbStream.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbStream.Name = "rtbStream";
            // 
            // cmdFlowPanel
            // 
            this.cmdFlowPanel.AutoSize = true;
            this.cmdFlowPanel.Controls.Add(this.txtBytes2Write);
            this.cmdFlowPanel.Controls.Add(this.btnMBWrite);
            this.cmdFlowPanel.Controls.Add(this.btnCLOF);
            this.cmdFlowPanel.Controls.Add(this.showOnlyDataBox);
            this.cmdFlowPanel.Controls.Add(this.autoIncreCheck);
            this.cmdFlowPanel.Controls.Add(this.graphingToggleCI);
            this.cmdFlowPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdFlowPanel.Name = "cmdFlowPanel";
            // 
            // txtBytes2Write
            // 
            this.txtBytes2Write.Enabled = false;
            this.txtBytes2Write.Name = "txtBytes2Write";
            this.HelpTooltip.SetToolTip(this.txtBytes2Write, "Command packet in hex bytes, for example 01 00 00 00 00 (text after ; is a comment)");
            this.txtBytes2Write.Size = new System.Drawing.Size(300, 21);
            // 
            // btnMBWrite
            // 
            this.btnMBWrite.Enabled = false;
            this.btnMBWrite.Name = "btnMBWrite";
            this.btnMBWrite.Text = "Write";
            this.btnMBWrite.Click += new System.EventHandler(this.ISF_DataWrite);
            // 
            // btnCLOF
            // 
            this.btnCLOF.AutoSize = true;
            this.btnCLOF.Name = "btnCLOF";
            this.btnCLOF.Text = "Load Command List";
            this.btnCLOF.Click += new System.EventHandler(this.btnCLOF_Click);
            // 
            // showOnlyDataBox
            // 
            this.showOnlyDataBox.AutoSize = true;
            this.showOnlyDataBox.Name = "showOnlyDataBox";
            this.showOnlyDataBox.Text = "Show Only Data";
            // 
            // autoIncreCheck
            // 
            this.autoIncreCheck.AutoSize = true;
            this.autoIncreCheck.Name = "autoIncreCheck";
            this.autoIncreCheck.Text = "Auto Increment";
            // 
            // graphingToggleCI
            // 
            this.graphingToggleCI.AutoSize = true;
            this.graphingToggleCI.Name = "graphingToggleCI";
            this.graphingToggleCI.Text = "Not Graphing";
            this.graphingToggleCI.CheckedChanged += new System.EventHandler(this.graphingToggle_CheckedChanged);
            // 
            // graphTab
            // 
            this.graphTab.Controls.Add(this.graphLayoutPanel);
            this.graphTab.Controls.Add(this.byteIndicatorLayout);
            this.graphTab.Controls.Add(this.graphEditPanel);
            this.graphTab.Name = "graphTab";
            this.graphTab.Text = "Graphs";
            // 
            // graphLayoutPanel
            // 
            this.graphLayoutPanel.ColumnCount = 1;
            this.graphLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.graphLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphLayoutPanel.Name = "graphLayoutPanel";
            // 
            // byteIndicatorLayout
            // 
            this.byteIndicatorLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.byteIndicatorLayout.Name = "byteIndicatorLayout";
            this.byteIndicatorLayout.RowCount = 1;
            this.byteIndicatorLayout.Size = new System.Drawing.Size(100, 30);
            // 
            // graphEditPanel
            // 
            this.graphEditPanel.AutoScroll = true;
            this.graphEditPanel.Controls.Add(this.graphingToggleGraph);
            this.graphEditPanel.Controls.Add(this.clearGraphsButton);
            this.graphEditPanel.Controls.Add(this.graphsBox);
            this.graphEditPanel.Controls.Add(this.addGraphButton);
            this.graphEditPanel.Controls.Add(this.removeGraphButton);
            this.graphEditPanel.Controls.Add(this.graphNameBox);
            this.graphEditPanel.Controls.Add(this.yAutoSizeDrop);
            this.graphEditPanel.Controls.Add(this.yAxisLayoutPanel);
            this.graphEditPanel.Controls.Add(this.graphApplySettings);
            this.graphEditPanel.Controls.Add(this.graphPlotsBox);
            this.graphEditPanel.Controls.Add(this.addPlotButton);
            this.graphEditPanel.Controls.Add(this.removePlotButton);
            this.graphEditPanel.Controls.Add(this.plotNameLayoutPanel);
            this.graphEditPanel.Controls.Add(this.colorLayoutPanel);
            this.graphEditPanel.Controls.Add(this.byteStringBox);
            this.graphEditPanel.Controls.Add(this.dataBitsUpDown);
            this.graphEditPanel.Controls.Add(this.justComboBox);
            this.graphEditPanel.Controls.Add(this.unitComboBox);
            this.graphEditPanel.Controls.Add(this.signBitCheck);
            this.graphEditPanel.Controls.Add(this.engSettingsGroup);
            this.graphEditPanel.Controls.Add(this.plotApplyButton);
            this.graphEditPanel.Controls.Add(this.moveToDrop);
            this.graphEditPanel.Controls.Add(this.moveGraphButton);
            this.graphEditPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.graphEditPanel.Name = "graphEditPanel";
            this.graphEditPanel.Size = new System.Drawing.Size(250, 400);
            this.graphEditPanel.SetFlowBreak(this.clearGraphsButton, true);
            this.graphEditPanel.SetFlowBreak(this.graphsBox, true);
            this.graphEditPanel.SetFlowBreak(this.removeGraphButton, true);
            this.graphEditPanel.SetFlowBreak(this.graphApplySettings, true);
            this.graphEditPanel.SetFlowBreak(this.graphPlotsBox, true);
            this.graphEditPanel.SetFlowBreak(this.removePlotButton, true);
            this.graphEditPanel.SetFlowBreak(this.colorLayoutPanel, true);
            this.graphEditPanel.SetFlowBreak(this.engSettingsGroup, true);
            this.graphEditPanel.SetFlowBreak(this.plotApplyButton, true);
            // 
            // graphingToggleGraph
            // 
            this.graphingToggleGraph.AutoSize = true;
            this.graphingToggleGraph.Name = "graphingToggleGraph";
            this.graphingToggleGraph.Text = "Not Graphing";
            this.graphingToggleGraph.CheckedChanged += new System.EventHandler(this.graphingToggle_CheckedChanged);
            // 
            // clearGraphsButton
            // 
            this.clearGraphsButton.AutoSize = true;
            this.clearGraphsButton.Name = "clearGraphsButton";
            this.clearGraphsButton.Text = "Clear Graphs";
            this.clearGraphsButton.Click += new System.EventHandler(this.clearGraphsButton_Click);
            // 
            // graphsBox
            // 
            this.graphsBox.DisplayMember = "name";
            this.graphsBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.graphsBox.Name = "graphsBox";
            this.HelpTooltip.SetToolTip(this.graphsBox, "Graph to edit");
            this.graphsBox.Size = new System.Drawing.Size(220, 21);
            this.graphsBox.SelectedIndexChanged += new System.EventHandler(this.graphsBox_SelectedIndexChanged);
            // 
            // addGraphButton
            // 
            this.addGraphButton.AutoSize = true;
            this.addGraphButton.Name = "addGraphButton";
            this.addGraphButton.Text = "Add Graph";
            this.addGraphButton.Click += new System.EventHandler(this.addGraphButton_Click);
            // 
            // removeGraphButton
            // 
            this.removeGraphButton.AutoSize = true;
            this.removeGraphButton.Name = "removeGraphButton";
            this.removeGraphButton.Text = "Remove Graph";
            this.removeGraphButton.Click += new System.EventHandler(this.removeGraphButton_Click);
            // 
            // graphNameBox
            // 
            this.graphNameBox.Name = "graphNameBox";
            this.HelpTooltip.SetToolTip(this.graphNameBox, "Graph name");
            this.graphNameBox.Size = new System.Drawing.Size(120, 20);
            // 
            // yAutoSizeDrop
            // 
            this.yAutoSizeDrop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.yAutoSizeDrop.Items.AddRange(new object[] {
            "Disabled",
            "Enabled"});
            this.yAutoSizeDrop.Name = "yAutoSizeDrop";
            this.HelpTooltip.SetToolTip(this.yAutoSizeDrop, "Y axis auto scale");
            this.yAutoSizeDrop.Size = new System.Drawing.Size(90, 21);
            this.yAutoSizeDrop.SelectedIndexChanged += new System.EventHandler(this.yAutoSizeDrop_SelectedIndexChanged);
            // 
            // yAxisLayoutPanel
            // 
            this.yAxisLayoutPanel.AutoSize = true;
            this.yAxisLayoutPanel.Controls.Add(this.yMinUpDown);
            this.yAxisLayoutPanel.Controls.Add(this.yMaxUpDown);
            this.yAxisLayoutPanel.Name = "yAxisLayoutPanel";
            // 
            // yMinUpDown
            // 
            this.yMinUpDown.DecimalPlaces = 2;
            this.yMinUpDown.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.yMinUpDown.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.yMinUpDown.Name = "yMinUpDown";
            this.HelpTooltip.SetToolTip(this.yMinUpDown, "Y axis minimum");
            this.yMinUpDown.Size = new System.Drawing.Size(100, 20);
            // 
            // yMaxUpDown
            // 
            this.yMaxUpDown.DecimalPlaces = 2;
            this.yMaxUpDown.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.yMaxUpDown.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.yMaxUpDown.Name = "yMaxUpDown";
            this.HelpTooltip.SetToolTip(this.yMaxUpDown, "Y axis maximum");
            this.yMaxUpDown.Size = new System.Drawing.Size(100, 20);
            // 
            // graphApplySettings
            // 
            this.graphApplySettings.AutoSize = true;
            this.graphApplySettings.Name = "graphApplySettings";
            this.graphApplySettings.Text = "Apply Graph Settings";
            this.graphApplySettings.Click += new System.EventHandler(this.graphApplySettings_Click);
            // 
            // graphPlotsBox
            // 
            this.graphPlotsBox.DisplayMember = "name";
            this.graphPlotsBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.graphPlotsBox.Name = "graphPlotsBox";
            this.HelpTooltip.SetToolTip(this.graphPlotsBox, "Plot to edit");
            this.graphPlotsBox.Size = new System.Drawing.Size(220, 21);
            this.graphPlotsBox.SelectedIndexChanged += new System.EventHandler(this.graphPlotsBox_SelectedIndexChanged);
            // 
            // addPlotButton
            // 
            this.addPlotButton.AutoSize = true;
            this.addPlotButton.Name = "addPlotButton";
            this.addPlotButton.Text = "Add Plot";
            this.addPlotButton.Click += new System.EventHandler(this.addPlotButton_Click);
            // 
            // removePlotButton
            // 
            this.removePlotButton.AutoSize = true;
            this.removePlotButton.Name = "removePlotButton";
            this.removePlotButton.Text = "Remove Plot";
            this.removePlotButton.Click += new System.EventHandler(this.removePlotButton_Click);
            // 
            // plotNameLayoutPanel
            // 
            this.plotNameLayoutPanel.AutoSize = true;
            this.plotNameLayoutPanel.Controls.Add(this.plotNameBox);
            this.plotNameLayoutPanel.Name = "plotNameLayoutPanel";
            // 
            // plotNameBox
            // 
            this.plotNameBox.Name = "plotNameBox";
            this.HelpTooltip.SetToolTip(this.plotNameBox, "Plot name");
            this.plotNameBox.Size = new System.Drawing.Size(120, 20);
            // 
            // colorLayoutPanel
            // 
            this.colorLayoutPanel.AutoSize = true;
            this.colorLayoutPanel.Controls.Add(this.lineColorBox);
            this.colorLayoutPanel.Name = "colorLayoutPanel";
            // 
            // lineColorBox
            // 
            this.lineColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lineColorBox.Name = "lineColorBox";
            this.HelpTooltip.SetToolTip(this.lineColorBox, "Line color (click to choose)");
            this.lineColorBox.Size = new System.Drawing.Size(40, 20);
            this.lineColorBox.Click += new System.EventHandler(this.lineColorBox_Click);
            // 
            // byteStringBox
            // 
            this.byteStringBox.Name = "byteStringBox";
            this.HelpTooltip.SetToolTip(this.byteStringBox, "Packet bytes of the plot, comma separated (1 is the first data byte)");
            this.byteStringBox.Size = new System.Drawing.Size(120, 20);
            // 
            // dataBitsUpDown
            // 
            this.dataBitsUpDown.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.dataBitsUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dataBitsUpDown.Name = "dataBitsUpDown";
            this.HelpTooltip.SetToolTip(this.dataBitsUpDown, "Bits of data");
            this.dataBitsUpDown.Size = new System.Drawing.Size(60, 20);
            this.dataBitsUpDown.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // justComboBox
            // 
            this.justComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.justComboBox.Items.AddRange(new object[] {
            "Left",
            "Right"});
            this.justComboBox.Name = "justComboBox";
            this.HelpTooltip.SetToolTip(this.justComboBox, "Bit justification");
            this.justComboBox.Size = new System.Drawing.Size(70, 21);
            // 
            // unitComboBox
            // 
            this.unitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitComboBox.Items.AddRange(new object[] {
            "Counts",
            "Float",
            "Engineering Fixed"});
            this.unitComboBox.Name = "unitComboBox";
            this.HelpTooltip.SetToolTip(this.unitComboBox, "Units");
            this.unitComboBox.Size = new System.Drawing.Size(120, 21);
            this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.unitComboBox_SelectedIndexChanged);
            // 
            // signBitCheck
            // 
            this.signBitCheck.AutoSize = true;
            this.signBitCheck.Name = "signBitCheck";
            this.signBitCheck.Text = "Sign Bit";
            // 
            // engSettingsGroup
            // 
            this.engSettingsGroup.Controls.Add(this.integerBitsUpDown);
            this.engSettingsGroup.Enabled = false;
            this.engSettingsGroup.Name = "engSettingsGroup";
            this.engSettingsGroup.Size = new System.Drawing.Size(120, 45);
            this.engSettingsGroup.Text = "Integer Bits";
            // 
            // integerBitsUpDown
            // 
            this.integerBitsUpDown.Location = new System.Drawing.Point(6, 18);
            this.integerBitsUpDown.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.integerBitsUpDown.Name = "integerBitsUpDown";
            this.integerBitsUpDown.Size = new System.Drawing.Size(60, 20);
            // 
            // plotApplyButton
            // 
            this.plotApplyButton.AutoSize = true;
            this.plotApplyButton.Name = "plotApplyButton";
            this.plotApplyButton.Text = "Apply Plot Settings";
            this.plotApplyButton.Click += new System.EventHandler(this.plotApplyButton_Click);
            // 
            // moveToDrop
            // 
            this.moveToDrop.DisplayMember = "name";
            this.moveToDrop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.moveToDrop.Name = "moveToDrop";
            this.HelpTooltip.SetToolTip(this.moveToDrop, "Graph to move the plot to");
            this.moveToDrop.Size = new System.Drawing.Size(120, 21);
            // 
            // moveGraphButton
            // 
            this.moveGraphButton.AutoSize = true;
            this.moveGraphButton.Name = "moveGraphButton";
            this.moveGraphButton.Text = "Move Plot";
            this.moveGraphButton.Click += new System.EventHandler(this.moveGraphButton_Click);
            // 
            // rliTab
            // 
            this.rliTab.Controls.Add(this.rliTextBox);
            this.rliTab.Controls.Add(this.rliFlowPanel);
            this.rliTab.Name = "rliTab";
            this.rliTab.Text = "RLI";
            // 
            // rliTextBox
            // 
            this.rliTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rliTextBox.Name = "rliTextBox";
            // 
            // rliFlowPanel
            // 
            this.rliFlowPanel.AutoSize = true;
            this.rliFlowPanel.Controls.Add(this.newRLIAddressTextBox);
            this.rliFlowPanel.Controls.Add(this.chooseRLIAddressButton);
            this.rliFlowPanel.Controls.Add(this.currentRLIAddressTextBox);
            this.rliFlowPanel.Controls.Add(this.slaveAddrBox);
            this.rliFlowPanel.Controls.Add(this.chooseRLISlaveButton);
            this.rliFlowPanel.Controls.Add(this.currentPartBox);
            this.rliFlowPanel.Controls.Add(this.readStartAddUpDown);
            this.rliFlowPanel.Controls.Add(this.readNumBytesUpDown);
            this.rliFlowPanel.Controls.Add(this.recHexviewCheck);
            this.rliFlowPanel.Controls.Add(this.readRLIButton);
            this.rliFlowPanel.Controls.Add(this.writeStartAddUpDown);
            this.rliFlowPanel.Controls.Add(this.writeNumBytesUpDown);
            this.rliFlowPanel.Controls.Add(this.writeHexviewCheck);
            this.rliFlowPanel.Controls.Add(this.writeRLIBytesBox);
            this.rliFlowPanel.Controls.Add(this.writeRLIButton);
            this.rliFlowPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.rliFlowPanel.Name = "rliFlowPanel";
            this.rliFlowPanel.SetFlowBreak(this.currentRLIAddressTextBox, true);
            this.rliFlowPanel.SetFlowBreak(this.currentPartBox, true);
            this.rliFlowPanel.SetFlowBreak(this.readRLIButton, true);
            // 
            // newRLIAddressTextBox
            // 
            this.newRLIAddressTextBox.Name = "newRLIAddressTextBox";
            this.HelpTooltip.SetToolTip(this.newRLIAddressTextBox, "RLI app address (hex)");
            this.newRLIAddressTextBox.Size = new System.Drawing.Size(60, 20);
            // 
            // chooseRLIAddressButton
            // 
            this.chooseRLIAddressButton.AutoSize = true;
            this.chooseRLIAddressButton.Name = "chooseRLIAddressButton";
            this.chooseRLIAddressButton.Text = "Set App Address";
            this.chooseRLIAddressButton.Click += new System.EventHandler(this.chooseRLIAddressButton_Click);
            // 
            // currentRLIAddressTextBox
            // 
            this.currentRLIAddressTextBox.Name = "currentRLIAddressTextBox";
            this.currentRLIAddressTextBox.ReadOnly = true;
            this.currentRLIAddressTextBox.Size = new System.Drawing.Size(60, 20);
            this.currentRLIAddressTextBox.Text = "0x03";
            // 
            // slaveAddrBox
            // 
            this.slaveAddrBox.Name = "slaveAddrBox";
            this.HelpTooltip.SetToolTip(this.slaveAddrBox, "Slave address (hex)");
            this.slaveAddrBox.Size = new System.Drawing.Size(60, 20);
            // 
            // chooseRLISlaveButton
            // 
            this.chooseRLISlaveButton.AutoSize = true;
            this.chooseRLISlaveButton.Name = "chooseRLISlaveButton";
            this.chooseRLISlaveButton.Text = "Change Slave";
            this.chooseRLISlaveButton.Click += new System.EventHandler(this.chooseRLISlaveButton_Click);
            // 
            // currentPartBox
            // 
            this.currentPartBox.Name = "currentPartBox";
            this.currentPartBox.ReadOnly = true;
            this.currentPartBox.Size = new System.Drawing.Size(60, 20);
            // 
            // readStartAddUpDown
            // 
            this.readStartAddUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.readStartAddUpDown.Name = "readStartAddUpDown";
            this.HelpTooltip.SetToolTip(this.readStartAddUpDown, "First register to read");
            this.readStartAddUpDown.Size = new System.Drawing.Size(60, 20);
            // 
            // readNumBytesUpDown
            // 
            this.readNumBytesUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.readNumBytesUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.readNumBytesUpDown.Name = "readNumBytesUpDown";
            this.HelpTooltip.SetToolTip(this.readNumBytesUpDown, "Number of registers to read");
            this.readNumBytesUpDown.Size = new System.Drawing.Size(60, 20);
            this.readNumBytesUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // recHexviewCheck
            // 
            this.recHexviewCheck.AutoSize = true;
            this.recHexviewCheck.Name = "recHexviewCheck";
            this.recHexviewCheck.Text = "Hex";
            this.recHexviewCheck.CheckedChanged += new System.EventHandler(this.recHexviewCheck_CheckedChanged);
            // 
            // readRLIButton
            // 
            this.readRLIButton.AutoSize = true;
            this.readRLIButton.Name = "readRLIButton";
            this.readRLIButton.Text = "Read Registers";
            this.readRLIButton.Click += new System.EventHandler(this.readRLIButton_Click);
            // 
            // writeStartAddUpDown
            // 
            this.writeStartAddUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.writeStartAddUpDown.Name = "writeStartAddUpDown";
            this.HelpTooltip.SetToolTip(this.writeStartAddUpDown, "First register to write");
            this.writeStartAddUpDown.Size = new System.Drawing.Size(60, 20);
            // 
            // writeNumBytesUpDown
            // 
            this.writeNumBytesUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.writeNumBytesUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.writeNumBytesUpDown.Name = "writeNumBytesUpDown";
            this.HelpTooltip.SetToolTip(this.writeNumBytesUpDown, "# of Bytes to Write");
            this.writeNumBytesUpDown.Size = new System.Drawing.Size(60, 20);
            this.writeNumBytesUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // writeHexviewCheck
            // 
            this.writeHexviewCheck.AutoSize = true;
            this.writeHexviewCheck.Name = "writeHexviewCheck";
            this.writeHexviewCheck.Text = "Hex";
            this.writeHexviewCheck.CheckedChanged += new System.EventHandler(this.writeHexviewCheck_CheckedChanged);
            // 
            // writeRLIBytesBox
            // 
            this.writeRLIBytesBox.Name = "writeRLIBytesBox";
            this.writeRLIBytesBox.Size = new System.Drawing.Size(160, 20);
            this.HelpTooltip.SetToolTip(this.writeRLIBytesBox, "Bytes to write, in hex, separated by commas (for example 0A,1B,2C)");
            // 
            // writeRLIButton
            // 
            this.writeRLIButton.AutoSize = true;
            this.writeRLIButton.Name = "writeRLIButton";
            this.writeRLIButton.Text = "Write Registers";
            this.writeRLIButton.Click += new System.EventHandler(this.writeRLIButton_Click);
            // 
            // frdmTab
            // 
            this.frdmTab.Controls.Add(this.frdmFlowPanel);
            this.frdmTab.Name = "frdmTab";
            this.frdmTab.Text = "FRDM Board";
            // 
            // frdmFlowPanel
            // 
            this.frdmFlowPanel.Controls.Add(this.foundFrdmListBox);
            this.frdmFlowPanel.Controls.Add(this.refreshFrdmListButton);
            this.frdmFlowPanel.Controls.Add(this.chooseOtherFrdmButton);
            this.frdmFlowPanel.Controls.Add(this.clearOtherFrdmButton);
            this.frdmFlowPanel.Controls.Add(this.otherFrdmSelectedTextBox);
            this.frdmFlowPanel.Controls.Add(this.firmwareListBox);
            this.frdmFlowPanel.Controls.Add(this.chooseOtherFirmButton);
            this.frdmFlowPanel.Controls.Add(this.clearOtherFirmButton);
            this.frdmFlowPanel.Controls.Add(this.otherFirmSelectedTextBox);
            this.frdmFlowPanel.Controls.Add(this.programFrdmButton);
            this.frdmFlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frdmFlowPanel.Name = "frdmFlowPanel";
            this.frdmFlowPanel.SetFlowBreak(this.foundFrdmListBox, true);
            this.frdmFlowPanel.SetFlowBreak(this.otherFrdmSelectedTextBox, true);
            this.frdmFlowPanel.SetFlowBreak(this.firmwareListBox, true);
            this.frdmFlowPanel.SetFlowBreak(this.otherFirmSelectedTextBox, true);
            // 
            // foundFrdmListBox
            // 
            this.foundFrdmListBox.Name = "foundFrdmListBox";
            this.foundFrdmListBox.Size = new System.Drawing.Size(400, 80);
            this.foundFrdmListBox.SelectedIndexChanged += new System.EventHandler(this.foundFrdmListBox_SelectedIndexChanged);
            // 
            // refreshFrdmListButton
            // 
            this.refreshFrdmListButton.AutoSize = true;
            this.refreshFrdmListButton.Name = "refreshFrdmListButton";
            this.refreshFrdmListButton.Text = "Refresh Boards";
            this.refreshFrdmListButton.Click += new System.EventHandler(this.refreshFrdmListButton_Click);
            // 
            // chooseOtherFrdmButton
            // 
            this.chooseOtherFrdmButton.AutoSize = true;
            this.chooseOtherFrdmButton.Name = "chooseOtherFrdmButton";
            this.chooseOtherFrdmButton.Text = "Choose Other Board";
            this.chooseOtherFrdmButton.Click += new System.EventHandler(this.chooseOtherFrdmButton_Click);
            // 
            // clearOtherFrdmButton
            // 
            this.clearOtherFrdmButton.AutoSize = true;
            this.clearOtherFrdmButton.Name = "clearOtherFrdmButton";
            this.clearOtherFrdmButton.Text = "Clear";
            this.clearOtherFrdmButton.Click += new System.EventHandler(this.clearOtherFrdmButton_Click);
            // 
            // otherFrdmSelectedTextBox
            // 
            this.otherFrdmSelectedTextBox.Name = "otherFrdmSelectedTextBox";
            this.otherFrdmSelectedTextBox.ReadOnly = true;
            this.otherFrdmSelectedTextBox.Size = new System.Drawing.Size(200, 20);
            // 
            // firmwareListBox
            // 
            this.firmwareListBox.Name = "firmwareListBox";
            this.firmwareListBox.Size = new System.Drawing.Size(400, 80);
            this.firmwareListBox.SelectedIndexChanged += new System.EventHandler(this.firmwareListBox_SelectedIndexChanged);
            // 
            // chooseOtherFirmButton
            // 
            this.chooseOtherFirmButton.AutoSize = true;
            this.chooseOtherFirmButton.Name = "chooseOtherFirmButton";
            this.chooseOtherFirmButton.Text = "Choose Other Firmware";
            this.chooseOtherFirmButton.Click += new System.EventHandler(this.chooseOtherFirmButton_Click);
            // 
            // clearOtherFirmButton
            // 
            this.clearOtherFirmButton.AutoSize = true;
            this.clearOtherFirmButton.Name = "clearOtherFirmButton";
            this.clearOtherFirmButton.Text = "Clear";
            this.clearOtherFirmButton.Click += new System.EventHandler(this.clearOtherFirmButton_Click);
            // 
            // otherFirmSelectedTextBox
            // 
            this.otherFirmSelectedTextBox.Name = "otherFirmSelectedTextBox";
            this.otherFirmSelectedTextBox.ReadOnly = true;
            this.otherFirmSelectedTextBox.Size = new System.Drawing.Size(200, 20);
            // 
            // programFrdmButton
            // 
            this.programFrdmButton.AutoSize = true;
            this.programFrdmButton.Name = "programFrdmButton";
            this.programFrdmButton.Text = "Program";
            this.programFrdmButton.Click += new System.EventHandler(this.programFrdmButton_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(4, 535);
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save";
            this.HelpTooltip.SetToolTip(this.btnSave, "Record the command responses and the stream to two files");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(84, 535);
            this.btnStop.Name = "btnStop";
            this.btnStop.Text = "Stop";
            this.HelpTooltip.SetToolTip(this.btnStop, "Stop recording to the files");
            this.btnStop.Click += new System.EventHandler(this.stpButton_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(164, 535);
            this.btnClear.Name = "btnClear";
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // frmMailBoxFrdm
            // 
            this.ClientSize = new System.Drawing.Size(900, 565);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMailBoxFrdm";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 32);
            this.Text = "MeldaRio";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMailBoxFrdm_FormClosing);
            this.Load += new System.EventHandler(this.frmMailBoxFrdm_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMailBoxFrdm_MouseMove);
            this.menuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.portTab.ResumeLayout(false);
            this.cmdIntTab.ResumeLayout(false);
            this.cmdIntTab.PerformLayout();
            this.graphTab.ResumeLayout(false);
            this.rliTab.ResumeLayout(false);
            this.rliTab.PerformLayout();
            this.frdmTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.yMinUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yMaxUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataBitsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.integerBitsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readStartAddUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readNumBytesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.writeStartAddUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.writeNumBytesUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.IO.Ports.SerialPort serialPort1;
        private System.ComponentModel.BackgroundWorker logBgw;
        private System.ComponentModel.BackgroundWorker streamBgw;
        private System.ComponentModel.BackgroundWorker serialParseBackground;
        private System.Windows.Forms.Timer streamScrollTimer;
        private System.Windows.Forms.OpenFileDialog openCmdFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialogCmd;
        private System.Windows.Forms.SaveFileDialog saveFileDialogStrm;
        private System.Windows.Forms.ToolTip HelpTooltip;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem loadSavedSpecToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage portTab;
        private System.Windows.Forms.FlowLayoutPanel portFlowPanel;
        private System.Windows.Forms.ComboBox comPortComboBox;
        private System.Windows.Forms.ComboBox baudRateComboBox;
        private System.Windows.Forms.Button comRefreshButton;
        private System.Windows.Forms.Button btnOpenComm;
        private System.Windows.Forms.Button startISFSearchButton;
        private System.Windows.Forms.Button btnCloseComm;
        private System.Windows.Forms.Label isfVerLabel;
        private System.Windows.Forms.Label lblISFVer;
        private System.Windows.Forms.TabPage cmdIntTab;
        private System.Windows.Forms.SplitContainer cmdSplit;
        private System.Windows.Forms.RichTextBox rtbCmd;
        private System.Windows.Forms.RichTextBox rtbStream;
        private System.Windows.Forms.FlowLayoutPanel cmdFlowPanel;
        private System.Windows.Forms.ComboBox txtBytes2Write;
        private System.Windows.Forms.Button btnMBWrite;
        private System.Windows.Forms.Button btnCLOF;
        private System.Windows.Forms.CheckBox showOnlyDataBox;
        private System.Windows.Forms.CheckBox autoIncreCheck;
        private System.Windows.Forms.CheckBox graphingToggleCI;
        private System.Windows.Forms.TabPage graphTab;
        private System.Windows.Forms.TableLayoutPanel graphLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel byteIndicatorLayout;
        private System.Windows.Forms.FlowLayoutPanel graphEditPanel;
        private System.Windows.Forms.CheckBox graphingToggleGraph;
        private System.Windows.Forms.Button clearGraphsButton;
        private System.Windows.Forms.ComboBox graphsBox;
        private System.Windows.Forms.Button addGraphButton;
        private System.Windows.Forms.Button removeGraphButton;
        private System.Windows.Forms.TextBox graphNameBox;
        private System.Windows.Forms.ComboBox yAutoSizeDrop;
        private System.Windows.Forms.FlowLayoutPanel yAxisLayoutPanel;
        private System.Windows.Forms.NumericUpDown yMinUpDown;
        private System.Windows.Forms.NumericUpDown yMaxUpDown;
        private System.Windows.Forms.Button graphApplySettings;
        private System.Windows.Forms.ComboBox graphPlotsBox;
        private System.Windows.Forms.Button addPlotButton;
        private System.Windows.Forms.Button removePlotButton;
        private System.Windows.Forms.FlowLayoutPanel plotNameLayoutPanel;
        private System.Windows.Forms.TextBox plotNameBox;
        private System.Windows.Forms.FlowLayoutPanel colorLayoutPanel;
        private System.Windows.Forms.Label lineColorBox;
        private System.Windows.Forms.TextBox byteStringBox;
        private System.Windows.Forms.NumericUpDown dataBitsUpDown;
        private System.Windows.Forms.ComboBox justComboBox;
        private System.Windows.Forms.ComboBox unitComboBox;
        private System.Windows.Forms.CheckBox signBitCheck;
        private System.Windows.Forms.GroupBox engSettingsGroup;
        private System.Windows.Forms.NumericUpDown integerBitsUpDown;
        private System.Windows.Forms.Button plotApplyButton;
        private System.Windows.Forms.ComboBox moveToDrop;
        private System.Windows.Forms.Button moveGraphButton;
        private System.Windows.Forms.TabPage rliTab;
        private System.Windows.Forms.RichTextBox rliTextBox;
        private System.Windows.Forms.FlowLayoutPanel rliFlowPanel;
        private System.Windows.Forms.TextBox newRLIAddressTextBox;
        private System.Windows.Forms.Button chooseRLIAddressButton;
        private System.Windows.Forms.TextBox currentRLIAddressTextBox;
        private System.Windows.Forms.TextBox slaveAddrBox;
        private System.Windows.Forms.Button chooseRLISlaveButton;
        private System.Windows.Forms.TextBox currentPartBox;
        private System.Windows.Forms.NumericUpDown readStartAddUpDown;
        private System.Windows.Forms.NumericUpDown readNumBytesUpDown;
        private System.Windows.Forms.CheckBox recHexviewCheck;
        private System.Windows.Forms.Button readRLIButton;
        private System.Windows.Forms.NumericUpDown writeStartAddUpDown;
        private System.Windows.Forms.NumericUpDown writeNumBytesUpDown;
        private System.Windows.Forms.CheckBox writeHexviewCheck;
        private System.Windows.Forms.TextBox writeRLIBytesBox;
        private System.Windows.Forms.Button writeRLIButton;
        private System.Windows.Forms.TabPage frdmTab;
        private System.Windows.Forms.FlowLayoutPanel frdmFlowPanel;
        private System.Windows.Forms.ListBox foundFrdmListBox;
        private System.Windows.Forms.Button refreshFrdmListButton;
        private System.Windows.Forms.Button chooseOtherFrdmButton;
        private System.Windows.Forms.Button clearOtherFrdmButton;
        private System.Windows.Forms.TextBox otherFrdmSelectedTextBox;
        private System.Windows.Forms.ListBox firmwareListBox;
        private System.Windows.Forms.Button chooseOtherFirmButton;
        private System.Windows.Forms.Button clearOtherFirmButton;
        private System.Windows.Forms.TextBox otherFirmSelectedTextBox;
        private System.Windows.Forms.Button programFrdmButton;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnClear;
    }
}
