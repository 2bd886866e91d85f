// Stand-in for Microcharts (not served here): the charts keep their entries and settings and draw
// nothing; the phone prints a ChartView's Chart.Entries as text.
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Microcharts
{
    /// <summary>One value of a chart, with its axis label, value label and colour.</summary>
    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public float Value { get; }

        public string Label { get; set; }

        public string ValueLabel { get; set; }

        public SKColor Color { get; set; } = SKColors.Black;
    }

    public enum LineMode
    {
        None,
        Spline,
        Straight
    }

    public enum PointMode
    {
        None,
        Circle,
        Square
    }

    /// <summary>The base chart: its entries and the label size.</summary>
    public abstract class Chart
    {
        private IEnumerable<ChartEntry> entries = Enumerable.Empty<ChartEntry>();

        public IEnumerable<ChartEntry> Entries
        {
            get { return entries; }
            set { entries = value ?? Enumerable.Empty<ChartEntry>(); }
        }

        public float LabelTextSize { get; set; } = 16;
    }

    /// <summary>A chart whose entries are marked by points.</summary>
    public class PointChart : Chart
    {
        public float PointSize { get; set; } = 14;

        public PointMode PointMode { get; set; } = PointMode.Circle;
    }

    public class LineChart : PointChart
    {
        public LineMode LineMode { get; set; } = LineMode.Spline;

        public float LineSize { get; set; } = 3;
    }

    public class BarChart : PointChart
    {
    }
}
