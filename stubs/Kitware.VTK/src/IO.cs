// Stand-in for the VTK .NET wrapper (Kitware.VTK): readers and writers. The legacy reader reads
// ASCII .vtk POLYDATA (POINTS, VERTICES, LINES, POLYGONS, TRIANGLE_STRIPS); image readers read
// PNG, JPEG, BMP and TIFF through System.Drawing; the STL writer writes the triangles of poly data
// as ASCII STL; the PNG writer saves image data. As in VTK, a reader that cannot read its file
// leaves its output empty rather than throwing. vtkXMLPolyDataWriter is a PLAIN STAND-IN that
// writes nothing (its only caller never calls Write).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
    public partial class vtkDataReader : vtkAlgorithm
    {
        private string m_fileName;

        public void SetFileName(string fileName)
        {
            m_fileName = fileName;
            Modified();
        }

        public string GetFileName()
        {
            return m_fileName;
        }
    }

    public partial class vtkDataSetReader : vtkDataReader
    {
        public static new vtkDataSetReader New()
        {
            return new vtkDataSetReader();
        }

        public vtkDataSet GetOutput()
        {
            return GetOutputDataObject(0) as vtkDataSet;
        }

        public vtkPolyData GetPolyDataOutput()
        {
            return GetOutputDataObject(0) as vtkPolyData;
        }

        internal override void RequestData()
        {
            vtkPolyData output = GetPolyDataOutput();
            output.Initialize();
            string[] lines;
            try
            {
                lines = File.ReadAllLines(GetFileName());
            }
            catch (Exception)
            {
                return;
            }
            // Line 1 names the format, line 2 is the title, line 3 says ASCII or BINARY.
            if (lines.Length < 4 || !lines[0].StartsWith("# vtk DataFile") || lines[2].Trim().ToUpperInvariant() != "ASCII")
            {
                return;
            }
            List<string> tokens = new List<string>();
            for (int i = 3; i < lines.Length; i++)
            {
                tokens.AddRange(lines[i].Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries));
            }
            int t = 0;
            // Only a POLYDATA dataset is read here, whereas VTK's vtkDataSetReader also reads
            // structured points, structured and rectilinear grids and unstructured grids.
            if (tokens.Count < 2 || tokens[t++].ToUpperInvariant() != "DATASET" || tokens[t++].ToUpperInvariant() != "POLYDATA")
            {
                return;
            }
            try
            {
                while (t < tokens.Count)
                {
                    string keyword = tokens[t++].ToUpperInvariant();
                    if (keyword == "POINTS")
                    {
                        long n = long.Parse(tokens[t++], CultureInfo.InvariantCulture);
                        t++; // the number type
                        vtkPoints points = new vtkPoints();
                        for (long i = 0; i < n; i++, t += 3)
                        {
                            points.InsertNextPoint(Number(tokens[t]), Number(tokens[t + 1]), Number(tokens[t + 2]));
                        }
                        output.SetPoints(points);
                    }
                    else if (keyword == "VERTICES" || keyword == "LINES" || keyword == "POLYGONS" || keyword == "TRIANGLE_STRIPS")
                    {
                        long n = long.Parse(tokens[t++], CultureInfo.InvariantCulture);
                        t++; // the total count of numbers that follow
                        vtkCellArray cells = new vtkCellArray();
                        for (long i = 0; i < n; i++)
                        {
                            long npts = long.Parse(tokens[t++], CultureInfo.InvariantCulture);
                            cells.InsertNextCell(npts);
                            for (long k = 0; k < npts; k++)
                            {
                                cells.InsertCellPoint(long.Parse(tokens[t++], CultureInfo.InvariantCulture));
                            }
                        }
                        switch (keyword)
                        {
                            case "VERTICES": output.SetVerts(cells); break;
                            case "LINES": output.SetLines(cells); break;
                            case "POLYGONS": output.SetPolys(cells); break;
                            default: output.SetStrips(cells); break;
                        }
                    }
                    else
                    {
                        // Point and cell attributes are not read; the geometry read so far stays.
                        break;
                    }
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException || e is OverflowException)
            {
                // A truncated or malformed section ends reading, keeping what was read before it.
            }
        }

        private static double Number(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }

    public partial class vtkImageReader2 : vtkImageAlgorithm
    {
        private string m_fileName;

        public static new vtkImageReader2 New()
        {
            return new vtkImageReader2();
        }

        public virtual void SetFileName(string fileName)
        {
            m_fileName = fileName;
            Modified();
        }

        public virtual string GetFileName()
        {
            return m_fileName;
        }

        /// <summary>Pixels go into unsigned char scalars (RGB, or RGBA when the file has alpha), row 0 at the bottom as VTK keeps images.</summary>
        internal override void RequestData()
        {
            vtkImageData output = GetOutput();
            output.Initialize();
            output.SetDimensions(0, 0, 0);
            Bitmap bitmap;
            try
            {
                bitmap = new Bitmap(m_fileName);
            }
            catch (Exception e) when (e is ArgumentException || e is IOException || e is ExternalException)
            {
                return;
            }
            using (bitmap)
            {
                // Every bitmap comes out as 3 or 4 unsigned char components, so a grey file gets
                // three equal channels, whereas VTK's PNG and JPEG readers keep a single component
                // for grey images.
                ImageBitmap.ToImageData(bitmap, output, Image.IsAlphaPixelFormat(bitmap.PixelFormat) ? 4 : 3);
            }
        }
    }

    public partial class vtkImageReader2Factory : vtkObject
    {
        /// <summary>A reader for the file's extension, or null for a format no reader here reads.</summary>
        public static vtkImageReader2 CreateImageReader2(string path)
        {
            switch (Path.GetExtension(path ?? "").ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".bmp":
                case ".tif":
                // The reader here is picked by extension alone, and all these extensions get the
                // same System.Drawing reader, so a missing or mislabelled file still gets one;
                // VTK's factory asks each registered reader's CanReadFile, which checks the file's
                // contents, and returns a format-specific reader such as vtkPNGReader.
                case ".tiff": return new vtkImageReader2();
                default: return null;
            }
        }
    }

    /// <summary>Write updates the input and writes it.</summary>
    public partial class vtkWriter : vtkAlgorithm
    {
        private string m_fileName;

        public void SetFileName(string fileName)
        {
            m_fileName = fileName;
        }

        public string GetFileName()
        {
            return m_fileName;
        }

        public virtual int Write()
        {
            Update();
            return 1;
        }
    }

    public partial class vtkSTLWriter : vtkWriter
    {
        public static new vtkSTLWriter New()
        {
            return new vtkSTLWriter();
        }

        /// <summary>Polygons are split into fans and strips into triangles; each facet gets its computed normal.</summary>
        internal override void RequestData()
        {
            vtkPolyData input = GetInputDataObject(0, 0) as vtkPolyData;
            if (input == null || input.GetPoints() == null)
            {
                // Missing input throws here, whereas VTK's writer reports an error through its
                // error macro and returns without throwing.
                throw new InvalidOperationException("vtkSTLWriter: no poly data with points to write");
            }
            List<long[]> triangles = new List<long[]>();
            foreach (List<long> c in input.GetPolys().Cells())
            {
                for (int i = 1; i + 1 < c.Count; i++)
                {
                    triangles.Add(new[] { c[0], c[i], c[i + 1] });
                }
            }
            foreach (List<long> c in input.GetStrips().Cells())
            {
                for (int i = 0; i + 2 < c.Count; i++)
                {
                    triangles.Add(i % 2 == 0 ? new[] { c[i], c[i + 1], c[i + 2] } : new[] { c[i + 1], c[i], c[i + 2] });
                }
            }
            vtkPoints points = input.GetPoints();
            using (StreamWriter w = new StreamWriter(GetFileName()))
            {
                CultureInfo ci = CultureInfo.InvariantCulture;
                w.WriteLine("solid ascii");
                foreach (long[] tri in triangles)
                {
                    double[][] v = { points.GetPoint(tri[0]), points.GetPoint(tri[1]), points.GetPoint(tri[2]) };
                    double[] n = Normal(v);
                    w.WriteLine(string.Format(ci, " facet normal {0:e} {1:e} {2:e}", n[0], n[1], n[2]));
                    w.WriteLine("  outer loop");
                    foreach (double[] p in v)
                    {
                        w.WriteLine(string.Format(ci, "   vertex {0:e} {1:e} {2:e}", p[0], p[1], p[2]));
                    }
                    w.WriteLine("  endloop");
                    w.WriteLine(" endfacet");
                }
                w.WriteLine("endsolid");
            }
        }

        private static double[] Normal(double[][] v)
        {
            double ax = v[1][0] - v[0][0], ay = v[1][1] - v[0][1], az = v[1][2] - v[0][2];
            double bx = v[2][0] - v[0][0], by = v[2][1] - v[0][1], bz = v[2][2] - v[0][2];
            double nx = ay * bz - az * by, ny = az * bx - ax * bz, nz = ax * by - ay * bx;
            double l = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            return l == 0 ? new double[3] : new[] { nx / l, ny / l, nz / l };
        }
    }

    public partial class vtkImageWriter : vtkWriter
    {
    }

    public partial class vtkPNGWriter : vtkImageWriter
    {
        internal override void RequestData()
        {
            vtkImageData input = GetInputDataObject(0, 0) as vtkImageData;
            using (Bitmap bitmap = input == null ? null : ImageBitmap.FromImageData(input))
            {
                if (bitmap == null)
                {
                    throw new InvalidOperationException("vtkPNGWriter: no image data to write");
                }
                // The image is always saved as 32-bit ARGB, so RGB or grey input gains an alpha
                // channel in the file, whereas VTK's PNG writer writes as many channels as the
                // image has components.
                bitmap.Save(GetFileName(), ImageFormat.Png);
            }
        }
    }

    public partial class vtkXMLWriter : vtkWriter
    {
    }

    public partial class vtkXMLPolyDataWriter : vtkXMLWriter
    {
        public static new vtkXMLPolyDataWriter New()
        {
            return new vtkXMLPolyDataWriter();
        }
    }

    /// <summary>Turns image data into a bitmap and back.</summary>
    internal static class ImageBitmap
    {
        /// <summary>A 32-bit bitmap of the image's first slice, or null when it holds no pixels.</summary>
        internal static Bitmap FromImageData(vtkImageData image)
        {
            int[] dims = image.GetDimensions();
            vtkDataArray s = image.GetPointData().GetScalars();
            int w = dims[0], h = dims[1];
            if (s == null || w <= 0 || h <= 0 || s.GetNumberOfTuples() < (long)w * h)
            {
                return null;
            }
            int nc = s.GetNumberOfComponents();
            Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            byte[] bgra = new byte[data.Stride * h];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int i = ((h - 1 - y) * w + x) * nc;
                    double r = s.m_values[i], g = nc > 2 ? s.m_values[i + 1] : r, b = nc > 2 ? s.m_values[i + 2] : r;
                    double a = nc == 4 ? s.m_values[i + 3] : nc == 2 ? s.m_values[i + 1] : 255;
                    int p = y * data.Stride + x * 4;
                    bgra[p] = (byte)b;
                    bgra[p + 1] = (byte)g;
                    bgra[p + 2] = (byte)r;
                    bgra[p + 3] = (byte)a;
                }
            }
            Marshal.Copy(bgra, 0, data.Scan0, bgra.Length);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>RGB or RGBA unsigned char image data of a bitmap, row 0 at the bottom.</summary>
        internal static void ToImageData(Bitmap bitmap, vtkImageData image, int components)
        {
            int w = bitmap.Width, h = bitmap.Height;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] bgra = new byte[data.Stride * h];
            Marshal.Copy(data.Scan0, bgra, 0, bgra.Length);
            bitmap.UnlockBits(data);
            vtkUnsignedCharArray scalars = new vtkUnsignedCharArray();
            scalars.SetNumberOfComponents(components);
            for (int y = h - 1; y >= 0; y--)
            {
                for (int x = 0; x < w; x++)
                {
                    int p = y * data.Stride + x * 4;
                    scalars.InsertNext(bgra[p + 2], bgra[p + 1], bgra[p], bgra[p + 3]);
                }
            }
            image.Initialize();
            image.SetDimensions(w, h, 1);
            image.GetPointData().SetScalars(scalars);
            image.Modified();
        }
    }
}
