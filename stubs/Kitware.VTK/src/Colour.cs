// Stand-in for the VTK .NET wrapper (Kitware.VTK): lookup tables and colour series. Tables are
// built from a hue range or from a series' colours and map values to colours as VTK does
// (linear over the range, or by annotated value when indexed).
using System;
using System.Collections.Generic;

namespace Kitware.VTK
{
    public partial class vtkScalarsToColors : vtkObject
    {
        internal double[] m_range = { 0, 1 };
        internal readonly List<string> m_annotatedValues = new List<string>();
        internal bool m_indexed;

        public static new vtkScalarsToColors New()
        {
            return new vtkScalarsToColors();
        }

        public virtual void SetRange(double min, double max)
        {
            m_range = new[] { min, max };
            Modified();
        }

        public virtual double[] GetRange()
        {
            return (double[])m_range.Clone();
        }

        public virtual void Build()
        {
        }

        /// <summary>Grey ramp over the range; the lookup table gives its own colours.</summary>
        public virtual double[] GetColor(double v)
        {
            double t = m_range[1] > m_range[0] ? Math.Max(0, Math.Min(1, (v - m_range[0]) / (m_range[1] - m_range[0]))) : 0;
            return new[] { t, t, t };
        }

        /// <summary>Adds the value to the annotated values if it is not one yet; the annotation text is drawn nowhere here.</summary>
        public void SetAnnotation(string value, string annotation)
        {
            if (!m_annotatedValues.Contains(value))
            {
                m_annotatedValues.Add(value);
            }
            Modified();
        }

        public void ResetAnnotations()
        {
            m_annotatedValues.Clear();
            Modified();
        }

        public void IndexedLookupOn()
        {
            m_indexed = true;
            Modified();
        }

        public void IndexedLookupOff()
        {
            m_indexed = false;
            Modified();
        }
    }

    public partial class vtkLookupTable : vtkScalarsToColors
    {
        private long m_numberOfColors = 256;
        private double[] m_hue = { 0, 0.66667 };
        private double[] m_nanColor = { 0.5, 0, 0, 1 };
        // RGBA rows; empty until built.
        private readonly List<double[]> m_table = new List<double[]>();
        // Set when a setting changes and cleared when the table is built or given values, so Build
        // keeps values put in by SetTableValue, as VTK's build time rule does.
        private bool m_stale = true;

        public static new vtkLookupTable New()
        {
            return new vtkLookupTable();
        }

        public void SetNumberOfColors(long n)
        {
            m_numberOfColors = Math.Max(1, n);
            m_stale = true;
        }

        public void SetNumberOfTableValues(long n)
        {
            SetNumberOfColors(n);
            while (m_table.Count > m_numberOfColors)
            {
                m_table.RemoveAt(m_table.Count - 1);
            }
            while (m_table.Count < m_numberOfColors)
            {
                m_table.Add(new double[] { 0, 0, 0, 1 });
            }
        }

        public void SetTableValue(long i, double r, double g, double b, double a)
        {
            // An index past the end grows the table here, with the rows in between opaque black;
            // VTK's SetTableValue instead reports an error and sets nothing for an index outside
            // the table.
            if (i >= m_table.Count)
            {
                SetNumberOfTableValues(i + 1);
            }
            m_table[(int)i] = new[] { r, g, b, a };
            m_stale = false;
            Modified();
        }

        public void SetHueRange(double a, double b)
        {
            m_hue = new[] { a, b };
            // This only marks the table stale for the next Build, as SetNumberOfColors does;
            // neither calls Modified, so GetMTime keeps its value, whereas VTK's setters bump it.
            m_stale = true;
        }

        public void SetTableRange(double min, double max)
        {
            SetRange(min, max);
        }

        public override void Build()
        {
            if (m_table.Count == 0 || m_stale)
            {
                ForceBuild();
            }
        }

        /// <summary>Fills the table by stepping the hue linearly over the colours, at full saturation, value and alpha.</summary>
        public void ForceBuild()
        {
            m_table.Clear();
            for (long i = 0; i < m_numberOfColors; i++)
            {
                double t = m_numberOfColors > 1 ? (double)i / (m_numberOfColors - 1) : 0;
                double[] rgb = HsvToRgb(Lerp(m_hue, t), 1, 1);
                m_table.Add(new[] { rgb[0], rgb[1], rgb[2], 1 });
            }
            m_stale = false;
            Modified();
        }

        public override double[] GetColor(double v)
        {
            double[] c = Lookup(v);
            return new[] { c[0], c[1], c[2] };
        }

        /// <summary>The table row of a value: by its annotation when indexed, else by its place in the range.</summary>
        internal double[] Lookup(double v)
        {
            Build();
            int n = m_table.Count;
            if (m_indexed)
            {
                int a = m_annotatedValues.IndexOf(v.ToString());
                return a < 0 ? m_nanColor : m_table[a % n];
            }
            if (double.IsNaN(v))
            {
                return m_nanColor;
            }
            int index;
            if (m_range[1] > m_range[0])
            {
                index = (int)Math.Floor((v - m_range[0]) / (m_range[1] - m_range[0]) * n);
            }
            else
            {
                index = v > m_range[0] ? n - 1 : 0;
            }
            return m_table[Math.Max(0, Math.Min(n - 1, index))];
        }

        private static double Lerp(double[] range, double t)
        {
            return range[0] + (range[1] - range[0]) * t;
        }

        internal static double[] HsvToRgb(double h, double s, double v)
        {
            h = (h % 1 + 1) % 1 * 6;
            int sector = (int)Math.Floor(h) % 6;
            double f = h - Math.Floor(h);
            double p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
            switch (sector)
            {
                case 0: return new[] { v, t, p };
                case 1: return new[] { q, v, p };
                case 2: return new[] { p, v, t };
                case 3: return new[] { p, q, v };
                case 4: return new[] { t, p, v };
                default: return new[] { v, p, q };
            }
        }
    }

    public partial class vtkColorSeries : vtkObject
    {
        public enum ColorSchemes
        {
            SPECTRUM = 0,
            WARM,
            COOL,
            BLUES,
            WILD_FLOWER,
            CITRUS,
            BREWER_DIVERGING_PURPLE_ORANGE_11,
            BREWER_DIVERGING_SPECTRAL_11,
            BREWER_DIVERGING_BROWN_BLUE_GREEN_11,
            BREWER_SEQUENTIAL_BLUE_GREEN_9,
            BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN_9,
            BREWER_SEQUENTIAL_BLUE_PURPLE_9,
            BREWER_QUALITATIVE_ACCENT,
            BREWER_QUALITATIVE_DARK2,
            BREWER_QUALITATIVE_SET2,
            BREWER_QUALITATIVE_PASTEL2,
            BREWER_QUALITATIVE_PASTEL1,
            BREWER_QUALITATIVE_SET1,
            BREWER_QUALITATIVE_PAIRED,
            BREWER_QUALITATIVE_SET3,
            CUSTOM
        }

        public enum LUTMode
        {
            ORDINAL = 0,
            CATEGORICAL = 1
        }

        // Colours of each scheme as hex RGB, in the order of ColorSchemes; CUSTOM has none.
        private static readonly string[] s_schemes =
        {
            "000000 E41A1C 377EB8 4DAF4A 984EA3 FF7F00 A65628",
            "791717 B50101 EF4719 F98324 FFB400 FFE506",
            "75B101 588029 50B0B8 345765 006996 00487A",
            "3B70AD 2FA3D6 64A6EE B6D8E5 B0E6FF",
            "1C69AD 6674C0 8670B2 AA85DB D1AFE2 E7D5F4",
            "657C37 373001 F8B855 C8AE0F FED640 FB6E00",
            "7F3B08 B35806 E08214 FDB863 FEE0B6 F7F7F7 D8DAEB B2ABD2 8073AC 542788 2D004B",
            "9E0142 D53E4F F46D43 FDAE61 FEE08B FFFFBF E6F598 ABDDA4 66C2A5 3288BD 5E4FA2",
            "543005 8C510A BF812D DFC27D F6E8C3 F5F5F5 C7EAE5 80CDC1 35978F 01665E 003C30",
            "F7FCFD E5F5F9 CCECE6 99D8C9 66C2A4 41AE76 238B45 006D2C 00441B",
            "FFFFE5 FFF7BC FEE391 FEC44F FE9929 EC7014 CC4C02 993404 662506",
            "F7FCFD E0ECF4 BFD3E6 9EBCDA 8C96C6 8C6BB1 88419D 810F7C 4D004B",
            "7FC97F BEAED4 FDC086 FFFF99 386CB0 F0027F BF5B17 666666",
            "1B9E77 D95F02 7570B3 E7298A 66A61E E6AB02 A6761D 666666",
            "66C2A5 FC8D62 8DA0CB E78AC3 A6D854 FFD92F E5C494 B3B3B3",
            "B3E2CD FDCDAC CBD5E8 F4CAE4 E6F5C9 FFF2AE F1E2CC CCCCCC",
            "FBB4AE B3CDE3 CCEBC5 DECBE4 FED9A6 FFFFCC E5D8BD FDDAEC F2F2F2",
            "E41A1C 377EB8 4DAF4A 984EA3 FF7F00 FFFF33 A65628 F781BF 999999",
            "A6CEE3 1F78B4 B2DF8A 33A02C FB9A99 E31A1C FDBF6F FF7F00 CAB2D6 6A3D9A FFFF99 B15928",
            "8DD3C7 FFFFB3 BEBADA FB8072 80B1D3 FDB462 B3DE69 FCCDE5 D9D9D9 BC80BD CCEBC5 FFED6F",
            ""
        };

        private int m_scheme;

        public static new vtkColorSeries New()
        {
            return new vtkColorSeries();
        }

        public void SetColorScheme(int scheme)
        {
            m_scheme = scheme;
        }

        /// <summary>The table takes the series' colours, one row each, indexed when categorical.</summary>
        public void BuildLookupTable(vtkLookupTable lut, int lutIndexing)
        {
            if (lut == null)
            {
                return;
            }
            List<int[]> colors = Colors();
            if (colors.Count == 0)
            {
                return;
            }
            lut.SetNumberOfTableValues(colors.Count);
            if (lutIndexing == (int)LUTMode.CATEGORICAL)
            {
                lut.IndexedLookupOn();
            }
            else
            {
                lut.IndexedLookupOff();
            }
            for (int i = 0; i < colors.Count; i++)
            {
                lut.SetTableValue(i, colors[i][0] / 255.0, colors[i][1] / 255.0, colors[i][2] / 255.0, 1);
            }
        }

        private List<int[]> Colors()
        {
            List<int[]> colors = new List<int[]>();
            // CUSTOM is the last, empty entry, and it gives an empty list here, as any number
            // outside the enum does, so BuildLookupTable leaves the table as it was. VTK's custom
            // scheme holds colours set on the series, which this stub has no way to take.
            if (m_scheme < 0 || m_scheme >= s_schemes.Length - 1)
            {
                return colors;
            }
            foreach (string hex in s_schemes[m_scheme].Split(' '))
            {
                int v = Convert.ToInt32(hex, 16);
                colors.Add(new[] { v >> 16, (v >> 8) & 255, v & 255 });
            }
            return colors;
        }
    }
}
