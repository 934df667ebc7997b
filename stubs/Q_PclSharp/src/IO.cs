// Stand-in for Q_PclSharp.IO (a PCL wrapper, not available): reads the x, y, z of the vertex
// element of an ASCII or binary little-endian PLY file into a PointCloudXYZ.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Q_PclSharp
{
    public static class IO
    {
        private class Property { public string Name, Type, CountType; }
        private class Element { public string Name; public int Count; public List<Property> Properties = new List<Property>(); }

        /// <summary>Replaces the points of the cloud behind cloudPointer with the file's vertices.</summary>
        /// <exception cref="InvalidDataException">The file is not a PLY file, or its data is short or malformed.</exception>
        /// <exception cref="NotSupportedException">The file is binary big-endian.</exception>
        public static void loadPlyFile(string fileName, IntPtr cloudPointer)
        {
            PointCloudXYZ cloud = PointCloudXYZ.FromPointer(cloudPointer);
            byte[] data = File.ReadAllBytes(fileName);
            int pos = 0;
            if (ReadLine(data, ref pos) != "ply")
                throw new InvalidDataException(fileName + " is not a PLY file");

            string format = null;
            var elements = new List<Element>();
            while (true)
            {
                if (pos >= data.Length) throw new InvalidDataException("PLY header of " + fileName + " has no end_header");
                string line = ReadLine(data, ref pos);
                string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0 || w[0] == "comment" || w[0] == "obj_info") continue;
                if (w[0] == "end_header") break;
                if (w[0] == "format" && w.Length >= 2) format = w[1];
                else if (w[0] == "element" && w.Length >= 3) elements.Add(new Element { Name = w[1], Count = int.Parse(w[2], CultureInfo.InvariantCulture) });
                else if (w[0] == "property" && elements.Count > 0 && w.Length >= 3)
                    elements[elements.Count - 1].Properties.Add(w[1] == "list" && w.Length >= 5
                        ? new Property { Name = w[4], CountType = w[2], Type = w[3] }
                        : new Property { Name = w[2], Type = w[1] });
                else throw new InvalidDataException("Bad PLY header line in " + fileName + ": " + line);
            }
            // PCL also reads binary big-endian PLY files; this stub throws NotSupportedException
            // for them.
            if (format != "ascii" && format != "binary_little_endian")
                throw new NotSupportedException("PLY format " + format + " is not read");

            Element vertex = elements.Find(e => e.Name == "vertex");
            int ix = vertex == null ? -1 : vertex.Properties.FindIndex(p => p.Name == "x");
            int iy = vertex == null ? -1 : vertex.Properties.FindIndex(p => p.Name == "y");
            int iz = vertex == null ? -1 : vertex.Properties.FindIndex(p => p.Name == "z");
            if (ix < 0 || iy < 0 || iz < 0)
                throw new InvalidDataException(fileName + " has no vertex element with x, y, z");

            Func<string, double> next = format == "ascii" ? AsciiReader(data, pos) : BinaryReader(data, pos);
            var points = new List<float[]>();
            try
            {
                foreach (Element element in elements)
                {
                    for (int r = 0; r < element.Count; r++)
                    {
                        var point = new float[3];
                        for (int k = 0; k < element.Properties.Count; k++)
                        {
                            Property p = element.Properties[k];
                            if (p.CountType != null)
                            {
                                int n = (int)next(p.CountType);
                                for (int j = 0; j < n; j++) next(p.Type);
                                continue;
                            }
                            double v = next(p.Type);
                            if (element == vertex)
                            {
                                if (k == ix) point[0] = (float)v;
                                else if (k == iy) point[1] = (float)v;
                                else if (k == iz) point[2] = (float)v;
                            }
                        }
                        if (element == vertex) points.Add(point);
                    }
                    if (element == vertex) break;
                }
            }
            catch (Exception e) when (e is EndOfStreamException || e is FormatException)
            {
                throw new InvalidDataException("PLY data of " + fileName + " is short or malformed", e);
            }
            cloud.Clear();
            cloud.Points.AddRange(points);
        }

        private static string ReadLine(byte[] data, ref int pos)
        {
            int start = pos;
            while (pos < data.Length && data[pos] != '\n') pos++;
            string line = Encoding.ASCII.GetString(data, start, pos - start).TrimEnd('\r');
            if (pos < data.Length) pos++;
            return line.Trim();
        }

        private static Func<string, double> AsciiReader(byte[] data, int pos)
        {
            string[] tokens = Encoding.ASCII.GetString(data, pos, data.Length - pos)
                .Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int t = 0;
            return type =>
            {
                if (t >= tokens.Length) throw new EndOfStreamException();
                return double.Parse(tokens[t++], NumberStyles.Float, CultureInfo.InvariantCulture);
            };
        }

        private static Func<string, double> BinaryReader(byte[] data, int pos)
        {
            var reader = new BinaryReader(new MemoryStream(data, pos, data.Length - pos));
            return type =>
            {
                switch (type)
                {
                    case "char": case "int8": return reader.ReadSByte();
                    case "uchar": case "uint8": return reader.ReadByte();
                    case "short": case "int16": return reader.ReadInt16();
                    case "ushort": case "uint16": return reader.ReadUInt16();
                    case "int": case "int32": return reader.ReadInt32();
                    case "uint": case "uint32": return reader.ReadUInt32();
                    case "float": case "float32": return reader.ReadSingle();
                    case "double": case "float64": return reader.ReadDouble();
                    default: throw new InvalidDataException("Unknown PLY property type " + type);
                }
            };
        }
    }
}
