// Stand-in for MS Chart (System.Web.UI.DataVisualization.Charting), which Mono does not have: a plain
// renderer that shows its series' points as a table and SaveImage writes a plain PNG column chart of them.
// Only the members SelteRia's code and markup use.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    /// <summary>
    /// Only Column exists here, while MS Chart's SeriesChartType has many chart types.
    /// </summary>
    public enum SeriesChartType { Column }

    public enum Docking { Top, Right, Bottom, Left }

    [ParseChildren(true), PersistChildren(false)]
    public class Chart : WebControl
    {
        readonly SeriesCollection series = new SeriesCollection();
        readonly Collection<ChartArea> chartAreas = new Collection<ChartArea>();
        readonly LegendCollection legends = new LegendCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return series; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Collection<ChartArea> ChartAreas { get { return chartAreas; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public LegendCollection Legends { get { return legends; } }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

        /// <summary>
        /// Writes the points as an HTML table, where MS Chart renders an image of the chart.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<tr><th>Series</th><th>X</th><th>Y</th></tr>");
            foreach (Series s in series)
                foreach (DataPoint point in s.Points)
                    writer.Write("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>", HttpUtility.HtmlEncode(s.Name),
                        HttpUtility.HtmlEncode(point.AxisLabel), point.YValues[0]);
        }

        /// <summary>A column chart of the points, one colour a series, as PNG.</summary>
        public void SaveImage(string imageFileName)
        {
            // Chart areas, legends, axis titles, grids, strip lines and value labels are not drawn
            // here, unlike MS Chart, which draws them. An unset size gives 600 by 300 pixels.
            int width = Width.IsEmpty ? 600 : (int)Width.Value, height = Height.IsEmpty ? 300 : (int)Height.Value;
            Color[] colours = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod };
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                double max = 0;
                int count = 0;
                foreach (Series s in series)
                {
                    count = Math.Max(count, s.Points.Count);
                    foreach (DataPoint point in s.Points)
                        max = Math.Max(max, point.YValues[0]);
                }
                if (count > 0 && series.Count > 0)
                {
                    float slot = (float)width / count, bar = slot / (series.Count + 1);
                    for (int i = 0; i < series.Count; i++)
                        using (Brush brush = new SolidBrush(colours[i % colours.Length]))
                            for (int j = 0; j < series[i].Points.Count; j++)
                            {
                                float h = max > 0 ? (float)(series[i].Points[j].YValues[0] / max * (height - 20)) : 0;
                                g.FillRectangle(brush, j * slot + (i + 0.5f) * bar, height - h, bar, h);
                            }
                }
                bitmap.Save(imageFileName, ImageFormat.Png);
            }
        }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Axis
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public Collection<StripLine> StripLines { get; } = new Collection<StripLine>();
    }

    public class LabelStyle
    {
        public int Angle { get; set; }
        public double Interval { get; set; }
    }

    public class Grid
    {
        public double Interval { get; set; }
    }

    public class StripLine
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public StringAlignment TextAlignment { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public Docking Docking { get; set; }
    }

    public class LegendCollection : Collection<Legend>
    {
        public Legend Add(string name)
        {
            Legend legend = new Legend { Name = name };
            Add(legend);
            return legend;
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string Legend { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series Add(string name)
        {
            Series s = new Series { Name = name };
            Add(s);
            return s;
        }

        public Series this[string name]
        {
            get
            {
                foreach (Series s in this)
                    if (s.Name == name)
                        return s;
                throw new ArgumentException("no series " + name);
            }
        }
    }

    public class DataPoint
    {
        public string AxisLabel { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>One point a row: X from xField of xValue's rows, Y from yFields of yValue's rows.</summary>
        public void DataBindXY(IEnumerable xValue, string xField, IEnumerable yValue, string yFields)
        {
            Clear();
            IEnumerator y = yValue.GetEnumerator();
            foreach (object x in xValue)
            {
                y.MoveNext();
                object yv = DataBinder.Eval(y.Current, yFields);
                Add(new DataPoint
                {
                    AxisLabel = Convert.ToString(DataBinder.Eval(x, xField)),
                    YValues = new[] { yv == null || yv is DBNull ? 0 : Convert.ToDouble(yv) }
                });
            }
        }
    }
}
