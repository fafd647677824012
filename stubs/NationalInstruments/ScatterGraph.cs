// Stand-in for National Instruments Measurement Studio's graph control (NationalInstruments.UI and
// NationalInstruments.UI.WindowsForms), which no package registry serves. It holds only the members
// MeldaRio calls: each plot keeps its last HistoryCapacity points and the graph draws them as lines
// in the plot's LineColor, scaled to the plot's axes (AutoScaleLoose fits the data, Fixed uses Range).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.UI
{
    /// <summary>
    /// Appending a point trims the plot to its capacity and repaints the graph it was added to. On
    /// paint, each plot with at least two points and both axes set is scaled by ranges fitted over
    /// all plots that share those axes. The plot is then drawn as a line in pixel coordinates,
    /// under the control's name in the top-left corner.
    /// </summary>
    public enum AxisMode
    {
        AutoScaleLoose,
        Fixed
    }

    public class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
        public double Minimum { get; private set; }
        public double Maximum { get; private set; }
    }
}

namespace NationalInstruments.UI.WindowsForms
{
    public class Axis
    {
        public AxisMode Mode { get; set; } = AxisMode.AutoScaleLoose;
        public Range Range { get; set; } = new Range(0, 10);

        // the range to draw with: Range when fixed, else the span of the data
        internal Range Fit(IEnumerable<double> values)
        {
            if (Mode == AxisMode.Fixed || !values.Any())
                return Range;
            double min = values.Min(), max = values.Max();
            return min == max ? new Range(min - 1, max + 1) : new Range(min, max);
        }
    }

    public class XAxis : Axis { }

    public class YAxis : Axis { }

    public class ScatterPlot
    {
        internal List<PointD> points = new List<PointD>();
        internal Control graph;
        public Color LineColor { get; set; }
        public int HistoryCapacity { get; set; } = 1000;
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }

        public void PlotXYAppend(double x, double y)
        {
            points.Add(new PointD { X = x, Y = y });
            if (points.Count > HistoryCapacity)
                points.RemoveRange(0, points.Count - HistoryCapacity);
            if (graph != null)
                graph.Invalidate();
        }
    }

    internal struct PointD
    {
        public double X;
        public double Y;
    }

    public class ScatterPlotCollection
    {
        private readonly List<ScatterPlot> plots = new List<ScatterPlot>();
        private readonly Control owner;
        internal ScatterPlotCollection(Control owner) { this.owner = owner; }

        public int Add(ScatterPlot plot)
        {
            plot.graph = owner;
            plots.Add(plot);
            return plots.Count - 1;
        }
        public ScatterPlot this[int index] { get { return plots[index]; } }
        internal IEnumerable<ScatterPlot> All { get { return plots; } }
    }

    public class ScatterGraph : Control
    {
        public List<XAxis> XAxes { get; } = new List<XAxis>();
        public List<YAxis> YAxes { get; } = new List<YAxis>();
        public ScatterPlotCollection Plots { get; }

        public ScatterGraph()
        {
            Plots = new ScatterPlotCollection(this);
            DoubleBuffered = true;
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(Name, Font, Brushes.White, 2, 2);
            foreach (ScatterPlot plot in Plots.All.Where(p => p.points.Count > 1 && p.XAxis != null && p.YAxis != null))
            {
                Range x = plot.XAxis.Fit(Plots.All.Where(p => p.XAxis == plot.XAxis).SelectMany(p => p.points).Select(p => p.X));
                Range y = plot.YAxis.Fit(Plots.All.Where(p => p.YAxis == plot.YAxis).SelectMany(p => p.points).Select(p => p.Y));
                PointF[] line = plot.points.Select(p => new PointF(
                    (float)((p.X - x.Minimum) / (x.Maximum - x.Minimum) * (Width - 1)),
                    (float)((y.Maximum - p.Y) / (y.Maximum - y.Minimum) * (Height - 1)))).ToArray();
                using (Pen pen = new Pen(plot.LineColor))
                    e.Graphics.DrawLines(pen, line);
            }
        }
    }
}
