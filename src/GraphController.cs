/*
 * Turns graph specification XML files into ScatterGraph controls and turns each incoming frame of
 * bytes into plot points. loadXMLSpec parses a spec into GraphContainer and PlotContainer objects,
 * replaces graphs and calls rebuildGraphs, which creates the controls and gives each plot the
 * index its ScatterPlot received; buildGraphSpecXML and saveCurrentXMLSpec write the same
 * structure back out. getPlotValues decodes every plot from one frame and keys results by graph
 * name and that index, so it depends on rebuildGraphs having run after the last change to graphs.
 * specificationPath remembers the folder of the last opened or saved spec, and currentGraphX
 * counts frames as the default x value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using NationalInstruments.UI;
using System.Globalization;
using NationalInstruments.UI.WindowsForms;

namespace MeldaRio
{
    class GraphController
    {
        /// <summary>
        /// Replaced as a whole by each successful loadXMLSpec.
        /// </summary>
        public List<GraphContainer> graphs;
        /// <summary>
        /// Frame counter used as the x value for graphs without an "X Axis" plot; getPlotValues
        /// increments it once per call and resetPlotIndex sets it back to zero.
        /// </summary>
        public int currentGraphX;
        public string specificationPath = Path.Combine(Application.StartupPath, @"SupportingFiles/GraphSpecXMLs");
        
        /// <summary>
        /// Keys are the upper-case words accepted in a spec's Justification element and written
        /// back by buildGraphSpecXML.
        /// </summary>
        public Dictionary<string, BitJustification> justDict;
        /// <summary>
        /// "ENGINEERING FIXED" is the spec text for Units.ENGFIXED; each value has exactly one key,
        /// which the reverse lookup in buildGraphSpecXML relies on.
        /// </summary>
        public Dictionary<string, Units> unitsDict;
        public GraphController()
        {
            graphs = new List<GraphContainer>();
            unitsDict = new Dictionary<string, Units>();
            unitsDict.Add("COUNTS", Units.COUNTS);
            unitsDict.Add("FLOAT", Units.FLOAT);
            unitsDict.Add("ENGINEERING FIXED", Units.ENGFIXED);
            justDict = new Dictionary<string, BitJustification>();
            justDict.Add("LEFT", BitJustification.LEFT);
            justDict.Add("RIGHT", BitJustification.RIGHT);
        }
        /// <summary>
        /// Loads a spec either from DefaultGraphSpec.xml under the base directory or from a file
        /// the user picks, then rebuilds all graphs. If the default file is missing or the dialog
        /// is cancelled, the method returns early and the current graphs stay as they were.
        /// Malformed values are not caught here: bool.Parse and int.Parse throw FormatException and
        /// an unknown Units or Justification word throws KeyNotFoundException, by which time graphs
        /// has already been replaced with a new, partly filled list.
        /// </summary>
        public void loadXMLSpec(bool loadDefault)
        {
            XmlDocument xmlSpecDoc = new XmlDocument();
            if (loadDefault)
            {
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"SupportingFiles/GraphSpecXMLs/DefaultGraphSpec.xml")))
                {
                    return;
                }
                xmlSpecDoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"SupportingFiles/GraphSpecXMLs/DefaultGraphSpec.xml"));
            }
            else
            {
                OpenFileDialog xmlSelectForm = new OpenFileDialog();
                xmlSelectForm.AddExtension = true;
                xmlSelectForm.Filter = "xml files (*.xml)|*.xml";
                xmlSelectForm.RestoreDirectory = true;
                xmlSelectForm.CheckFileExists = true;
                xmlSelectForm.CheckPathExists = true;
                xmlSelectForm.Multiselect = false;
                checkSpecPath();
                xmlSelectForm.InitialDirectory = specificationPath;
                DialogResult dialogResult = xmlSelectForm.ShowDialog();
                //occurs when the user presses "ok" instead of cancel
                switch (dialogResult)
                {
                    case DialogResult.OK:
                        xmlSpecDoc.Load(xmlSelectForm.FileName);
                        // Remembered so the next open or save dialog starts in this folder.
                        specificationPath = Path.GetDirectoryName(xmlSelectForm.FileName);
                        break;
                    default:
                        return;
                }
            }
            // The second top-level node is taken as the root, which holds when the file begins
            // with an XML declaration; children other than Graph are ignored.
            XmlNode graphNode = xmlSpecDoc.ChildNodes[1];
            GraphContainer graphContainer;
            graphs = new List<GraphContainer>();
            foreach (XmlNode xmlChild in graphNode)
            {
                switch (xmlChild.Name)
                {
                    case "Graph":
                        graphContainer = new GraphContainer();
                        graphContainer.plots = new List<PlotContainer>();
                        foreach (XmlNode plotChild in xmlChild)
                        {
                            switch (plotChild.Name)
                            {
                                case "Name":
                                    graphContainer.name = plotChild.InnerText.Trim();
                                    break;
                                case "Plot":
                                    // Defaults for any detail element that is absent: a Plot
                                    // without Bytes keeps an empty position list, and one without
                                    // Units decodes as COUNTS.
                                    string plotName = "";
                                    bool plotXAxis = false;
                                    int[] bytesUsed = new int[0];
                                    int plotBits = 0;
                                    Units plotUnits = Units.COUNTS;
                                    int plotIntegerBits = 0;
                                    bool plotSigned = false;
                                    BitJustification plotJust = BitJustification.LEFT;
                                    Color plotColor = new Color();
                                    foreach (XmlNode plotDetailChild in plotChild)
                                    {
                                        switch (plotDetailChild.Name)
                                        {
                                            case "Name":
                                                plotName = plotDetailChild.InnerText.Trim();
                                                break;
                                            case "XAxis":
                                                plotXAxis = bool.Parse(plotDetailChild.InnerText.Trim());
                                                break;
                                            case "Bytes":
                                                // Text such as "1, 2" yields {1, 2}; int.Parse
                                                // accepts the space that buildGraphSpecXML writes
                                                // after each comma. The numbers are 1-based
                                                // positions in the incoming frame.
                                                string[] byteStrings = plotDetailChild.InnerText.Trim().Split(',');
                                                bytesUsed = new int[byteStrings.Length];
                                                for (int i = 0; i < byteStrings.Length; i++ )
                                                {
                                                    bytesUsed[i] = int.Parse(byteStrings[i]);
                                                }
                                                break;
                                            case "Bits":
                                                plotBits = int.Parse(plotDetailChild.InnerText.Trim());
                                                break;
                                            case "Units":
                                                plotUnits = unitsDict[plotDetailChild.InnerText.Trim().ToUpper()];
                                                break;
                                            case "IntegerBits":
                                                plotIntegerBits = int.Parse(plotDetailChild.InnerText.Trim());
                                                break;
                                            case "HasSignBit":
                                                plotSigned = bool.Parse(plotDetailChild.InnerText.Trim());
                                                break;
                                            case "Justification":
                                                plotJust = justDict[plotDetailChild.InnerText.Trim().ToUpper()];
                                                break;
                                            case "Color":
                                                int col = 0;
                                                // Hex is tried first, so "10" means 16, not ten, and
                                                // any all-digit text is read as hex unless it
                                                // overflows; decimal is used only when hex fails, as
                                                // with "-1", and anything else is taken as a color
                                                // name. Color.FromArgb takes alpha from the top
                                                // byte, so six hex digits such as "FF0000" give
                                                // alpha zero.
                                                if (int.TryParse(plotDetailChild.InnerText.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out col))
                                                {
                                                    plotColor = Color.FromArgb(col);
                                                }
                                                else if (int.TryParse(plotDetailChild.InnerText.Trim(), out col))
                                                {
                                                    plotColor = Color.FromArgb(col);
                                                }
                                                else
                                                {
                                                    plotColor = Color.FromName(plotDetailChild.InnerText.Trim());
                                                }
                                                break;
                                        }
                                    }
                                    graphContainer.plots.Add(new PlotContainer(plotName, plotXAxis, bytesUsed, plotBits, plotJust, plotUnits, plotIntegerBits, plotSigned, plotColor));
                                    break;
                            }
                        }
                        graphs.Add(graphContainer);
                        break;
                }
            }
            // Rebuilt here so every new plot has its ScatterPlot and index before getPlotValues
            // uses them.
            rebuildGraphs();
        }
        /// <summary>
        /// Falls back to the default spec folder when the remembered folder no longer exists, so a
        /// removed folder is not offered as the dialog's start.
        /// </summary>
        public void checkSpecPath()
        {
            if(!Directory.Exists(specificationPath))
            {
                specificationPath = Path.Combine(Application.StartupPath, @"SupportingFiles/GraphSpecXMLs");
            }
        }
        /// <summary>
        /// Asks for a target file and writes the output of buildGraphSpecXML there; cancelling
        /// writes nothing and leaves specificationPath unchanged.
        /// </summary>
        public void saveCurrentXMLSpec()
        {
            SaveFileDialog xmlSaveForm = new SaveFileDialog();
            xmlSaveForm.AddExtension = true;
            xmlSaveForm.Filter = "xml files (*.xml)|*.xml";
            xmlSaveForm.RestoreDirectory = true;
            checkSpecPath();         
            xmlSaveForm.InitialDirectory = specificationPath;
            DialogResult dialogResult = xmlSaveForm.ShowDialog();

            XmlDocument xmlSpecDoc;
            //occurs when the user presses "ok" instead of cancel
            switch (dialogResult)
            {
                case DialogResult.OK:
                    xmlSpecDoc = buildGraphSpecXML();
                    xmlSpecDoc.Save(xmlSaveForm.FileName);
                    specificationPath = Path.GetDirectoryName(xmlSaveForm.FileName);
                    break;
                default:
                    return;
            }
        }
        /// <summary>
        /// Serializes graphs into the layout loadXMLSpec reads: a Graphs root with one Graph per
        /// container, each holding a Name and one Plot per PlotContainer with nine detail elements.
        /// Every plot field except index is written, since rebuildGraphs reassigns index on load.
        /// </summary>
        public XmlDocument buildGraphSpecXML()
        {
            XmlDocument xmlSpecDoc = new XmlDocument();
            XmlDeclaration xmlDecl = xmlSpecDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement xmlRoot = xmlSpecDoc.DocumentElement;
            // The document has no root yet, so xmlRoot is null and InsertBefore puts the
            // declaration first; the Graphs root appended at the end then becomes the second
            // top-level node, as loadXMLSpec expects.
            xmlSpecDoc.InsertBefore(xmlDecl, xmlRoot);

            XmlNode rootNode = xmlSpecDoc.CreateElement("Graphs");

            XmlNode graphNode;
            XmlNode graphName;
            XmlNode plotNode;
            XmlNode plotName;
            XmlNode plotXAxisHolder;
            XmlNode bytesUsed;
            XmlNode plotBits;
            XmlNode plotUnits;
            XmlNode plotIntegerBits;
            XmlNode plotHasSignBit;
            XmlNode plotJust;
            XmlNode plotColor;
            string bytesUsedString;


            foreach (GraphContainer graph in graphs)
            {
                graphNode = xmlSpecDoc.CreateElement("Graph");

                graphName = xmlSpecDoc.CreateElement("Name");
                graphName.InnerText = graph.name;

                graphNode.AppendChild(graphName);

                foreach (PlotContainer plot in graph.plots)
                {
                    plotNode = xmlSpecDoc.CreateElement("Plot");

                    plotName = xmlSpecDoc.CreateElement("Name");
                    plotXAxisHolder = xmlSpecDoc.CreateElement("XAxis");
                    bytesUsed = xmlSpecDoc.CreateElement("Bytes");
                    plotBits = xmlSpecDoc.CreateElement("Bits");
                    plotUnits = xmlSpecDoc.CreateElement("Units");
                    plotIntegerBits = xmlSpecDoc.CreateElement("IntegerBits");
                    plotHasSignBit = xmlSpecDoc.CreateElement("HasSignBit");
                    plotJust = xmlSpecDoc.CreateElement("Justification");
                    plotColor = xmlSpecDoc.CreateElement("Color");

                    plotName.InnerText = plot.name;
                    plotXAxisHolder.InnerText = plot.xAxisHolder.ToString();
                    plotBits.InnerText = plot.bitsOfData.ToString();
                    // Reverse lookup of the spec word for the plot's unit, so Units.ENGFIXED is
                    // written as "ENGINEERING FIXED".
                    plotUnits.InnerText = unitsDict.Keys.Where(k => unitsDict[k] == plot.units).ToArray()[0];
                    plotIntegerBits.InnerText = plot.integerBits.ToString();
                    plotHasSignBit.InnerText = plot.hasSignBit.ToString();
                    plotJust.InnerText = justDict.Keys.Where(k => justDict[k] == plot.just).ToArray()[0];
                    // Named colors are written by name; a color made from a number has its ARGB
                    // value in hex as Name, which the hex branch of loadXMLSpec reads back.
                    plotColor.InnerText = plot.lineColor.Name;

                    bytesUsedString = "";
                    // Joins the positions as "1, 2, 3"; an empty array gives an empty element.
                    for (int i = 0; i < plot.bytesUsed.Length; i++)
                    {
                        if (i == 0)
                        {
                            bytesUsedString += plot.bytesUsed[i];
                        }
                        else
                        {
                            bytesUsedString += ", " + plot.bytesUsed[i];
                        }
                    }
                    bytesUsed.InnerText = bytesUsedString;


                    plotNode.AppendChild(plotName);
                    plotNode.AppendChild(plotXAxisHolder);
                    plotNode.AppendChild(bytesUsed);
                    plotNode.AppendChild(plotBits);
                    plotNode.AppendChild(plotUnits);
                    plotNode.AppendChild(plotIntegerBits);
                    plotNode.AppendChild(plotHasSignBit);
                    plotNode.AppendChild(plotJust);
                    plotNode.AppendChild(plotColor);

                    graphNode.AppendChild(plotNode);
                }
                rootNode.AppendChild(graphNode);
            }
            xmlSpecDoc.AppendChild(rootNode);
            return xmlSpecDoc;
        }

        /// <summary>
        /// Creates a fresh ScatterGraph per container with new axes and one ScatterPlot per
        /// PlotContainer, "X Axis" plots included. The y-axis range and mode are copied from the
        /// axis being replaced, so y scaling carries over a rebuild, while the x axis always
        /// auto-scales loosely. Each plot keeps a history of 100 points.
        /// </summary>
        public void rebuildGraphs()
        {
            ScatterPlot graphPlot;
            foreach (GraphContainer graph in graphs)
            {
                graph.containedGraph = new ScatterGraph();
                graph.containedGraph.Name = graph.name;
                YAxis previousYAxis = graph.yAxis;
                graph.xAxis = new XAxis();
                graph.yAxis = new YAxis();
                graph.xAxis.Mode = AxisMode.AutoScaleLoose;
                graph.yAxis.Range = previousYAxis.Range;
                graph.yAxis.Mode = previousYAxis.Mode;
                graph.containedGraph.XAxes.Add(graph.xAxis);
                graph.containedGraph.YAxes.Add(graph.yAxis);
                foreach (PlotContainer plot in graph.plots)
                {
                    graphPlot = new ScatterPlot();
                    graphPlot.LineColor = plot.lineColor;                  
                    graphPlot.HistoryCapacity = 100;
                    graphPlot.XAxis = graph.xAxis;
                    graphPlot.YAxis = graph.yAxis;
                    // Plots.Add returns the new plot's position in the graph's Plots collection;
                    // getPlotValues puts it in its result keys to address this plot.
                    plot.index = graph.containedGraph.Plots.Add(graphPlot);
                }
            }
        }
        /// <summary>
        /// Restarts the frame counter so the next getPlotValues call uses x = 0 for graphs without
        /// an "X Axis" plot.
        /// </summary>
        public void resetPlotIndex()
        {
            currentGraphX = 0;
        }
        /// <summary>
        /// Decodes one frame of bytes into a point for every plot not named "X Axis" in every
        /// graph. The result maps "graphName,index" to {y, x}, where x comes from the graph's "X
        /// Axis" plot or, without one, from currentGraphX. Two graphs with the same name and
        /// overlapping plot indices produce the same key, and Dictionary.Add then throws
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, double[]> getPlotValues(List<byte> data)
        {
            Dictionary<string, double[]>  returnDict = new Dictionary<string, double[]>();
            double xAxisVal = currentGraphX;
            double dataHolder;
            List<byte> plotBytes;
            uint totalData;
            byte[] outputBytes;
            int outputInt;
            uint outputUnsignedInt;
            foreach (GraphContainer graph in graphs)
            {
                xAxisVal = currentGraphX;
                // Plots count as x-axis sources only by the exact name "X Axis"; if several match,
                // the last one decoded sets x.
                foreach (PlotContainer plot in graph.plots.Where(p => p.name == "X Axis").ToList())
                {
                    plotBytes = new List<byte>();
                    // A first position of zero leaves this x-axis plot unused, so x stays the
                    // frame count.
                    if (plot.bytesUsed[0] == 0)
                    {
                        continue;
                    }
                    foreach (int byteUsed in plot.bytesUsed)
                    {
                        // Positions are 1-based; zero, negatives and positions past the end of the
                        // frame are skipped, so a short frame yields fewer bytes.
                        if (byteUsed <= data.Count && byteUsed > 0)
                        {
                            plotBytes.Add(data[byteUsed - 1]);
                        }
                    }
                    dataHolder = 0;
                    totalData = 0;
                    for (int i = 0; i < plotBytes.Count; i++)
                    {
                        // Packs the collected bytes most significant first, left-aligned in 32
                        // bits: bytes 0x0A, 0xBC give 0x0ABC0000.
                        totalData |= (uint)plotBytes[i] << ((3 - i) * 8);
                    }
                    // Right-justified data is shifted left so a value whose bit count is not a
                    // multiple of 8 moves up against bit 31: with 12 bits, 0x0ABC0000 shifts by (8
                    // - 4) % 8 = 4 to 0xABC00000, and a multiple of 8 shifts by 0. When bit 31 is
                    // already set and the units are not ENGFIXED, the shift happens only for bit
                    // counts that are not multiples of 8, and bit 31 is set again afterwards.
                    if (plot.just == BitJustification.RIGHT)
                    {
                        if ((totalData & 0x80000000) == 0x80000000 && plot.units != Units.ENGFIXED)
                        {
                            if (plot.bitsOfData % 8 > 0)
                            {
                                totalData = totalData << (8 - plot.bitsOfData % 8);
                                totalData |= 0x80000000;
                            }
                        }
                        else
                        {
                            totalData = totalData << ((8 - plot.bitsOfData % 8) % 8);
                        }
                    }
                    // GetBytes and the To* calls below use the machine's byte order, so for COUNTS
                    // and ENGFIXED the round trip keeps the same 32-bit pattern as totalData. For
                    // FLOAT on a little-endian machine the bytes are reversed first, so the first
                    // collected byte becomes the lowest byte of the single.
                    outputBytes = BitConverter.GetBytes(totalData);
                    if (BitConverter.IsLittleEndian && plot.units == Units.FLOAT)
                    {
                        outputBytes = outputBytes.Reverse().ToArray();
                    }

                    switch (plot.units)
                    {
                        case Units.COUNTS:
                            // Reading as signed and dividing by 2^(32 - bitsOfData) sign-extends
                            // the value: 0xABC00000 is -1413480448, and dividing by 2^20 gives
                            // -1348, which is 0xABC read as a 12-bit two's-complement number.
                            dataHolder = BitConverter.ToInt32(outputBytes, 0);
                            dataHolder /= Math.Pow(2, 32 - plot.bitsOfData);

                            break;
                        case Units.FLOAT:
                            dataHolder = BitConverter.ToSingle(outputBytes, 0);
                            // The float is divided by 2^(bitsOfData % 32), so 0 or 32 bits leave
                            // it unchanged.
                            dataHolder /= (int)Math.Pow(2, plot.bitsOfData % 32);
                            break;
                        case Units.ENGFIXED:
                            if (plot.hasSignBit)
                            {
                                // Signed fixed point: the arithmetic shift sign-extends bitsOfData
                                // bits, and one sign bit plus integerBits leave bitsOfData -
                                // integerBits - 1 fraction bits. With 16 bits and 7 integer bits,
                                // 0x01800000 shifts to 384, and 384 / 2^8 = 1.5.
                                outputInt = BitConverter.ToInt32(outputBytes, 0);
                                outputInt >>= 32 - plot.bitsOfData;
                                dataHolder = outputInt / Math.Pow(2, (plot.bitsOfData - (plot.integerBits + 1)));
                            }
                            else
                            {
                                // Unsigned fixed point: the logical shift keeps the value
                                // non-negative, and all bitsOfData - integerBits remaining bits
                                // are fraction bits.
                                outputUnsignedInt = BitConverter.ToUInt32(outputBytes, 0);
                                outputUnsignedInt >>= 32 - plot.bitsOfData;
                                dataHolder = outputUnsignedInt / Math.Pow(2, (plot.bitsOfData - plot.integerBits));
                            }
                            break;
                    }
                    xAxisVal = dataHolder;
                }

                // Same decoding as the x-axis loop above, applied to every other plot; a plot with
                // no usable positions decodes from an all-zero word and gets y = 0.
                foreach (PlotContainer plot in graph.plots.Where(p => p.name != "X Axis").ToList())
                {

                    plotBytes = new List<byte>();
                    // Index 0 of each pair receives y and index 1 receives x.
                    returnDict.Add(graph.name + "," + plot.index, new double[2]);
                    returnDict[graph.name + "," + plot.index][1] = xAxisVal;
                    foreach (int byteUsed in plot.bytesUsed)
                    {
                        if (byteUsed <= data.Count && byteUsed > 0)
                        {
                            plotBytes.Add(data[byteUsed - 1]);
                        }
                    }
                    totalData = 0;
                    dataHolder = 0;
                    for (int i = 0; i < plotBytes.Count; i++)
                    {
                        totalData |= (uint)plotBytes[i] << ((3 - i) * 8);
                    }
                    if (plot.just == BitJustification.RIGHT)
                    {
                        if ((totalData & 0x80000000) == 0x80000000 && plot.units != Units.ENGFIXED)
                        {
                            if (plot.bitsOfData % 8 > 0)
                            {
                                totalData = totalData << (8 - plot.bitsOfData % 8);
                                totalData |= 0x80000000;
                            }
                        }
                        else
                        {
                            totalData = totalData << ((8 - plot.bitsOfData % 8) % 8);
                        }

                    }
                    outputBytes = BitConverter.GetBytes(totalData);
                    if (BitConverter.IsLittleEndian && plot.units == Units.FLOAT)
                    {
                        outputBytes = outputBytes.Reverse().ToArray();
                    }
                    switch (plot.units)
                    {
                        case Units.COUNTS:
                            dataHolder = BitConverter.ToInt32(outputBytes, 0);
                            dataHolder /= Math.Pow(2, 32 - plot.bitsOfData);
                            break;
                        case Units.FLOAT:
                            dataHolder = BitConverter.ToSingle(outputBytes, 0);
                            dataHolder /= (int)Math.Pow(2, plot.bitsOfData % 32);
                            break;
                        case Units.ENGFIXED:
                            if (plot.hasSignBit)
                            {
                                outputInt = BitConverter.ToInt32(outputBytes, 0);
                                outputInt >>= 32 - plot.bitsOfData;
                                dataHolder = outputInt / Math.Pow(2, (plot.bitsOfData - (plot.integerBits + 1)));
                            }
                            else
                            {
                                outputUnsignedInt = BitConverter.ToUInt32(outputBytes, 0);
                                outputUnsignedInt >>= 32 - plot.bitsOfData;
                                dataHolder = outputUnsignedInt / Math.Pow(2, (plot.bitsOfData - plot.integerBits));
                            }
                            break;
                    }
                    returnDict[graph.name + "," + plot.index][0] = dataHolder;
                }
            }
            // Advances once per frame, also for graphs whose x comes from an "X Axis" plot.
            currentGraphX++;
            return returnDict;
        }
    }
   
}
