using System.Collections.Generic;

namespace GarviTor.Vision.Calibration
{
    /// <summary>A named polygon in image pixel coordinates (X along a row, Y down the columns).</summary>
    public class VertexSet
    {
        public string Name { get; set; }

        public List<Vertex> Vertices { get; set; } = new List<Vertex>();

        public class Vertex
        {
            public double X { get; set; }
            public double Y { get; set; }
        }
    }
}
