/*
 * Holds one plot's decoding settings, its line color and the index its ScatterPlot got in
 * rebuildGraphs; getPlotValues reads the settings, and loadXMLSpec builds instances with the full
 * constructor.
 */
using System.Drawing;

namespace MeldaRio
{
    class PlotContainer
    {
        public string name {get; set;}
        public bool xAxisHolder;
        public int[] bytesUsed;
        public int bitsOfData;
        public BitJustification just;
        public Units units;
        public Color lineColor;
        public int integerBits;
        public bool hasSignBit;
        /// <summary>
        /// Set by rebuildGraphs from Plots.Add; zero until then.
        /// </summary>
        public int index;
        /// <summary>
        /// Defaults: left justification, COUNTS, a random color, bitsOfData 0 and a single position
        /// of zero, which getPlotValues treats as no byte to read.
        /// </summary>
        public PlotContainer(string name)
        {
            this.name = name;
            just = BitJustification.LEFT;
            bytesUsed = new int[1];
            lineColor = MeldaRio.HelperMethods.makeRandomColor();
            units = Units.COUNTS;
            integerBits = 0;
            hasSignBit = false;
            
        }
        /// <summary>
        /// Same defaults as the name-only constructor, except that bytesUsed is kept as passed.
        /// </summary>
        public PlotContainer(string name, int[] bytesUsed)
        {
            this.name = name;
            just = BitJustification.LEFT;
            this.bytesUsed = bytesUsed;
            lineColor = MeldaRio.HelperMethods.makeRandomColor();
            units = Units.COUNTS;
            integerBits = 0;
            hasSignBit = false;
        }
        public PlotContainer(string name, bool xAxisHolder, int[] bytesUsed, int bitsOfData, BitJustification just, Units units, int integerBits, bool hasSignBit, Color lineColor)
        {
            this.name = name;
            this.xAxisHolder = xAxisHolder;
            this.just = just;
            this.lineColor = lineColor;
            this.bytesUsed = bytesUsed;
            this.bitsOfData = bitsOfData;
            this.units = units;
            this.integerBits = integerBits;
            this.hasSignBit = hasSignBit;
        }
    }
}
