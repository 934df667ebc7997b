// Stand-in for the Colourisation library's result (not available here): the colour found for
// each point.
using System.Collections.Generic;
using System.Linq;

namespace Colourisation.Carvalho
{
    public class ColouredPointInformation
    {
        private readonly ushort[][] m_RGB;

        public ColouredPointInformation(int pointCount)
        {
            m_RGB = new ushort[pointCount][];
        }

        public int PointCount => m_RGB.Length;

        public void SetRGB(int index, ushort[] rgb) => m_RGB[index] = rgb;

        public IEnumerable<int> RetrieveIndicesOfColouredPoints() => Enumerable.Range(0, m_RGB.Length).Where(i => m_RGB[i] != null);

        /// <summary>The point's red, green and blue; black for a point that was not coloured.</summary>
        public ushort[] RetrieveRGB(int index) => m_RGB[index] ?? new ushort[3];
    }
}
