using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Xunit;

namespace MeldaRio.Tests
{
    /// <summary>Live graph, graph editing, spec files and the decoding of packets into plot values.</summary>
    public class GraphTests
    {
        /// <summary>
        /// Reads the ScatterPlot's private "points" list and returns each point's X or Y field,
        /// picked by the axis name.
        /// </summary>
        static double[] Points(ScatterPlot plot, string axis)
        {
            return ((IEnumerable)Ui.Field(plot, "points")).Cast<object>().Select(p => (double)Ui.Field(p, axis)).ToArray();
        }

        /// <summary>
        /// Returns the controller's own list, so the test sees additions and removals the moment
        /// the form makes them.
        /// </summary>
        static List<GraphContainer> Graphs(Form form)
        {
            return Ui.Get<GraphController>(form, "graphController").graphs;
        }

        /// <summary>
        /// Types the bytes into the command combo box and clicks Write, as a user would.
        /// </summary>
        static void Send(Form form, string command)
        {
            Ui.Get<ComboBox>(form, "txtBytes2Write").Text = command;
            Ui.Click(form, "btnMBWrite");
        }

        [Fact]
        public void StreamedPacketsArePlottedOnTheirPlotsUntilCleared()
        {
            var form = Ui.Start();
            try
            {
                Ui.Connect(form);
                // Checking the toggle on the command interpreter tab must also check the graph
                // tab's toggle and relabel it, so the two stay in step.
                Ui.Get<CheckBox>(form, "graphingToggleCI").Checked = true;
                Assert.True(Ui.Get<CheckBox>(form, "graphingToggleGraph").Checked);
                Assert.Equal("Graphing", Ui.Get<CheckBox>(form, "graphingToggleGraph").Text);
                // This command starts the board's stream; the same command ending in 00 stops it.
                Send(form, "01 02 02 00 01 03");
                ScatterGraph graph = Graphs(form)[0].containedGraph;
                // Waits for more than five points on plot 3, the Z plot of the default graph.
                Ui.WaitFor(() => Points(graph.Plots[3], "Y").Length > 5, "points on the Z plot");
                Send(form, "01 02 02 00 01 00");
                // Lets packets already on the way arrive before the values are checked.
                Ui.Pump(300);

                // the board streams X and Y within +-4000 and Z within 8192 +-1000, as signed 16-bit counts
                Assert.All(Points(graph.Plots[1], "Y"), y => Assert.InRange(y, -4000, 4000));
                // The Z bounds are 8192 - 1000 and 8192 + 1000.
                Assert.All(Points(graph.Plots[3], "Y"), z => Assert.InRange(z, 7192, 9192));
                double[] samples = Points(graph.Plots[2], "X");
                // The X values of a plot must be consecutive integers from the first one, so no
                // packet was skipped or counted twice.
                Assert.Equal(Enumerable.Range((int)samples[0], samples.Length).Select(i => (double)i), samples);

                Ui.Click(form, "addGraphButton");
                // While the graph holds data, adding a graph is refused; clearing first lets the
                // next add through.
                Assert.Contains("Please clear the currrent data from the graph and stop streaming to change graph settings", Ui.Shown);
                Ui.Click(form, "clearGraphsButton");
                Assert.Empty(Points(Graphs(form)[0].containedGraph.Plots[3], "Y"));
                Ui.Click(form, "addGraphButton");
                Assert.Equal(2, Graphs(form).Count);

                // graphing goes on after the edits, on the new graph too
                Ui.Get<ComboBox>(form, "graphPlotsBox").SelectedIndex = 3;
                Ui.Click(form, "moveGraphButton");
                PlotContainer moved = Graphs(form)[1].plots.Last();
                Send(form, "01 02 02 00 01 03");
                Ui.WaitFor(() => Points(Graphs(form)[1].containedGraph.Plots[moved.index], "Y").Length > 5, "points on the moved plot");
                Send(form, "01 02 02 00 01 00");
            }
            finally
            {
                Ui.Close(form);
            }
        }

        /// <summary>
        /// Starting from the default graph, a fifth plot is added at index 4, renamed, moved to a
        /// second graph, and removed.
        /// </summary>
        [Fact]
        public void PlotsAndGraphsAreEditedMovedAndRemoved()
        {
            var form = Ui.Start();
            try
            {
                var plots = Ui.Get<ComboBox>(form, "graphPlotsBox");
                Ui.Click(form, "addPlotButton");
                plots.SelectedIndex = 4;
                Ui.Get<TextBox>(form, "plotNameBox").Text = "Tilt";
                // Byte numbers go in as a comma separated list and are stored as int[] { 1, 2 }.
                Ui.Get<TextBox>(form, "byteStringBox").Text = "1,2";
                Ui.Click(form, "plotApplyButton");
                PlotContainer tilt = Graphs(form)[0].plots[4];
                Assert.Equal("Tilt", tilt.name);
                Assert.Equal(new[] { 1, 2 }, tilt.bytesUsed);
                // The byte strip labels byte 1 with the plot that now uses it; it read X before.
                Assert.Equal("Tilt", Ui.Get<TableLayoutPanel>(form, "byteIndicatorLayout").Controls[0].Text);

                Ui.Click(form, "addGraphButton");
                var graphs = Ui.Get<ComboBox>(form, "graphsBox");
                graphs.SelectedIndex = 0;
                plots.SelectedIndex = 4;
                // Moves the selected plot from graph 0 to graph 1, so the same PlotContainer
                // object leaves one list and joins the other.
                Ui.Click(form, "moveGraphButton");
                Assert.DoesNotContain(tilt, Graphs(form)[0].plots);
                Assert.Contains(tilt, Graphs(form)[1].plots);

                graphs.SelectedIndex = 1;
                // Item 0 of the drop-down shows as "Disabled" and gives a Fixed axis with the
                // typed range.
                Ui.Get<ComboBox>(form, "yAutoSizeDrop").SelectedIndex = 0;
                Ui.Get<NumericUpDown>(form, "yMinUpDown").Value = -20000;
                Ui.Get<NumericUpDown>(form, "yMaxUpDown").Value = 20000;
                Ui.Get<TextBox>(form, "graphNameBox").Text = "Tilt Graph";
                Ui.Click(form, "graphApplySettings");
                YAxis yAxis = Graphs(form)[1].yAxis;
                Assert.Equal(AxisMode.Fixed, yAxis.Mode);
                Assert.Equal(-20000, yAxis.Range.Minimum);
                Assert.Equal(20000, yAxis.Range.Maximum);
                Assert.Equal("Tilt Graph", Graphs(form)[1].containedGraph.Name);
                // Selecting another graph and then this one again reloads the fields from the
                // stored graph. This proves the settings were kept, not just left in the boxes.
                graphs.SelectedIndex = 0;
                graphs.SelectedIndex = 1;
                Assert.Equal("Disabled", Ui.Get<ComboBox>(form, "yAutoSizeDrop").Text);
                Assert.Equal(-20000, Ui.Get<NumericUpDown>(form, "yMinUpDown").Value);

                plots.SelectedIndex = plots.Items.IndexOf(tilt);
                Ui.Click(form, "removePlotButton");
                Assert.DoesNotContain(tilt, Graphs(form)[1].plots);
                Ui.Click(form, "removeGraphButton");
                Assert.Single(Graphs(form));
                // Removing the graph also removes its control from the layout panel.
                Assert.Single(Ui.Get<TableLayoutPanel>(form, "graphLayoutPanel").Controls);

                // after a removal, a new graph or plot takes a name still free
                Ui.Click(form, "addGraphButton");
                Ui.Click(form, "addGraphButton");
                graphs.SelectedIndex = 1;
                Ui.Click(form, "removeGraphButton");
                Ui.Click(form, "addGraphButton");
                // With three graphs, removing the middle one and adding another must give these
                // names, so the new graph does not repeat a name still in use.
                Assert.Equal(new[] { "Accelerometer", "New Graph 2", "New Graph 3" }, Graphs(form).Select(g => g.name));
                graphs.SelectedIndex = 1;
                Ui.Click(form, "addPlotButton");
                plots.SelectedIndex = 1;
                Ui.Click(form, "removePlotButton");
                Ui.Click(form, "addPlotButton");
                // The same rule holds for plots, checked within the second graph.
                Assert.Equal(new[] { "X Axis", "New Plot 2", "New Plot 3" }, Graphs(form)[1].plots.Select(p => p.name));
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void EditsThatBreakTheSpecAreRefused()
        {
            var form = Ui.Start();
            try
            {
                // On the default form, the only graph and its X axis plot (index 0) cannot be
                // removed.
                Ui.Click(form, "removeGraphButton");
                Assert.Contains("You may not remove the last graph from the list", Ui.Shown);
                Ui.Click(form, "removePlotButton");
                Assert.Contains("You cannot delete the X-Axis information", Ui.Shown);
                Ui.Click(form, "addGraphButton");
                Ui.Get<ComboBox>(form, "graphsBox").SelectedIndex = 0;
                Ui.Get<ComboBox>(form, "graphPlotsBox").SelectedIndex = 0;
                // Moving the X axis plot to the new graph must still leave exactly one X axis
                // holder in each graph.
                Ui.Click(form, "moveGraphButton");
                Assert.All(Graphs(form), g => Assert.Single(g.plots, p => p.xAxisHolder));

                Ui.Get<ComboBox>(form, "graphPlotsBox").SelectedIndex = 1;
                // "Y" is already the name of plot 2, so applying it to plot 1 is refused.
                Ui.Get<TextBox>(form, "plotNameBox").Text = "Y";
                Ui.Click(form, "plotApplyButton");
                Assert.Contains("This name is in use by another graph, please choose a different name", Ui.Shown);

                Ui.Get<TextBox>(form, "plotNameBox").Text = "X";
                Ui.Get<ComboBox>(form, "unitComboBox").SelectedIndex = 2;
                Ui.Get<NumericUpDown>(form, "dataBitsUpDown").Value = 4;
                Ui.Get<NumericUpDown>(form, "integerBitsUpDown").Value = 8;
                Ui.Click(form, "plotApplyButton");
                Assert.Contains("Please enter a number of integer bits less than the total number of data bits for this plot", Ui.Shown);

                Ui.Get<NumericUpDown>(form, "dataBitsUpDown").Value = 8;
                Ui.Click(form, "plotApplyButton");
                Assert.Contains("If the value you wish to parse has no float component please use the \"Counts\" unit type", Ui.Shown);

                // A semicolon is not accepted as a separator. The stored bytes stay { 1, 2 }, so a
                // failed apply leaves the plot unchanged.
                Ui.Get<TextBox>(form, "byteStringBox").Text = "1;2";
                Ui.Click(form, "plotApplyButton");
                Assert.Contains("Parsing of byte string failed, please enter a comma seperated list of integers", Ui.Shown);
                Assert.Equal(new[] { 1, 2 }, Graphs(form)[0].plots[1].bytesUsed);

                Ui.Get<ComboBox>(form, "graphsBox").SelectedIndex = 1;
                Ui.Get<TextBox>(form, "graphNameBox").Text = "Accelerometer";
                // Cleared first so the equality check proves the duplicate graph name brings up
                // exactly one message.
                Ui.Shown.Clear();
                Ui.Click(form, "graphApplySettings");
                Assert.Equal(new[] { "This name is in use by another graph, please choose a different name" }, Ui.Shown);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        [Fact]
        public void ASavedSpecLoadsBackTheSameGraphs()
        {
            string folder = Path.Combine(Path.GetTempPath(), "meldario-specs");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "spec.xml");
            // Deletes any earlier spec file, so the content check below reads only what this save
            // wrote.
            File.Delete(file);
            var form = Ui.Start();
            try
            {
                Ui.Answer(file);
                Ui.Click(form, "saveToolStripMenuItem1");
                // The saved default spec gives the Z plot bytes 5 and 6 in this text form.
                Assert.Contains("<Bytes>5, 6</Bytes>", File.ReadAllText(file));

                Ui.Click(form, "addGraphButton");
                Ui.Answer(file);
                // Loading the spec replaces the graph added just before, leaving only the saved
                // one.
                Ui.Click(form, "loadSavedSpecToolStripMenuItem");
                GraphContainer graph = Assert.Single(Graphs(form));
                Assert.Equal("Accelerometer", graph.name);
                Assert.Equal(new[] { "X Axis", "X", "Y", "Z" }, graph.plots.Select(p => p.name));
                Assert.Equal(new[] { 3, 4 }, graph.plots[2].bytesUsed);
                Assert.True(graph.plots[3].hasSignBit);
                // The controller keeps the folder of the loaded file, not the file path.
                Assert.Equal(folder, Ui.Get<GraphController>(form, "graphController").specificationPath);
            }
            finally
            {
                Ui.Close(form);
            }
        }

        /// <summary>
        /// Byte numbers in PlotContainer count from 1. Each result is keyed "graph name,plot index"
        /// and holds the plot's value followed by the X axis value.
        /// </summary>
        [Fact]
        public void PacketsAreDecodedPerPlot()
        {
            var controller = new GraphController();
            var graph = new GraphContainer("G") { plots = new List<PlotContainer>() };
            graph.plots.Add(new PlotContainer("X Axis", true, new[] { 1, 2 }, 16, BitJustification.LEFT, Units.COUNTS, 0, false, System.Drawing.Color.Red));
            graph.plots.Add(new PlotContainer("Counts16", false, new[] { 1, 2 }, 16, BitJustification.LEFT, Units.COUNTS, 0, true, System.Drawing.Color.Red));
            graph.plots.Add(new PlotContainer("Fixed", false, new[] { 3, 4 }, 16, BitJustification.LEFT, Units.ENGFIXED, 4, true, System.Drawing.Color.Red));
            graph.plots.Add(new PlotContainer("Counts8", false, new[] { 2 }, 8, BitJustification.LEFT, Units.COUNTS, 0, false, System.Drawing.Color.Red));
            controller.graphs.Add(graph);
            controller.rebuildGraphs();

            // For G the X axis reads bytes 1-2 (0x00 0x05) as 5. Fixed reads bytes 3-4 as 0x1800 =
            // 6144, and the expected 3.0 equals 6144 / 2^11. Counts8 reads byte 2 alone as 5.
            Dictionary<string, double[]> values = controller.getPlotValues(new List<byte> { 0x00, 0x05, 0x18, 0x00 });
            Assert.Equal(new[] { 5.0, 5.0 }, values["G,1"]);
            Assert.Equal(new[] { 3.0, 5.0 }, values["G,2"]);
            Assert.Equal(new[] { 5.0, 5.0 }, values["G,3"]);

            // right-justified: 10 bits in two bytes, sign-extended, on the X axis and on plots
            var right = new GraphContainer("R") { plots = new List<PlotContainer>() };
            right.plots.Add(new PlotContainer("X Axis", true, new[] { 1, 2 }, 10, BitJustification.RIGHT, Units.COUNTS, 0, true, System.Drawing.Color.Red));
            right.plots.Add(new PlotContainer("Negative", false, new[] { 1, 2 }, 10, BitJustification.RIGHT, Units.COUNTS, 0, true, System.Drawing.Color.Red));
            right.plots.Add(new PlotContainer("Positive", false, new[] { 3, 4 }, 10, BitJustification.RIGHT, Units.COUNTS, 0, true, System.Drawing.Color.Red));
            controller.graphs.Add(right);
            controller.rebuildGraphs();
            // Bytes 1-2 give 0xFF80, whose low 10 bits are 0x380 = 896. Bit 9 is set, so 896 -
            // 1024 = -128 on both the X axis and Negative. Bytes 3-4 give 0x123 = 291 with bit 9
            // clear, which stays positive.
            values = controller.getPlotValues(new List<byte> { 0xFF, 0x80, 0x01, 0x23 });
            Assert.Equal(new[] { -128.0, -128.0 }, values["R,1"]);
            Assert.Equal(new[] { 291.0, -128.0 }, values["R,2"]);
        }
    }
}
