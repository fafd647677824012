/*
 * Holds one graph's name, its plot definitions and the ScatterGraph control and axes built for
 * them, plus the bit-justification and unit enums plots use when decoding bytes.
 */
using System.Collections.Generic;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace MeldaRio
{
    class GraphContainer
    {
        public ScatterGraph containedGraph;
        public string name {get; set;}
        public List<PlotContainer> plots;
        public XAxis xAxis;
        public YAxis yAxis;
        public GraphContainer(string name)
        {
            this.name = name;
            xAxis = new XAxis();
            yAxis = new YAxis();
        }
        /// <summary>
        /// Leaves plots null; loadXMLSpec assigns the list right after calling this.
        /// </summary>
        public GraphContainer()
        {
            xAxis = new XAxis();
            yAxis = new YAxis();
        }
    }
    public enum BitJustification
    {
        LEFT,
        RIGHT
    }
    public enum Units
    {
        COUNTS,
        FLOAT,
        ENGFIXED
    }
}
