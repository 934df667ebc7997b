using System;
using System.Collections.Generic;
using GarviTor.Spatial.LASZFiles;
using laszip.net;

namespace GarviTor.Spatial.LASZ
{
    public static partial class LASZFileReadWrite
    {
        /// <summary>
        /// Reads every point into the reader and sorts the point indices by GPS time into the
        /// sections (both ends inside); points in no section go to otherIndices. The sections are
        /// ordered by time and do not overlap.
        /// </summary>
        public static bool ReadLASZFileSplits(string filePath, ILasPointReader pointReader, List<(double begin, double end)> orderedNonOverlappingSections,
            out laszip_header header, out List<int>[] sectionIndices, out List<int> otherIndices, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            var sections = new List<int>[orderedNonOverlappingSections.Count];
            for (var s = 0; s < sections.Length; s++)
            {
                sections[s] = new List<int>();
            }
            var others = new List<int>();
            laszip_header readHeader = null;

            var result = ReadPoints(filePath, h =>
            {
                readHeader = h;
                pointReader.InitialisePointCollection((int)h.number_of_point_records);
                onProgressUpdate?.Invoke($"Reading {h.number_of_point_records:n0} points...");
            }, (i, point, h) =>
            {
                pointReader.Add(point, h);
                var section = FindSection(orderedNonOverlappingSections, point.gps_time);
                (section < 0 ? others : sections[section]).Add(i);
                return true;
            }, out errorMessage);

            header = readHeader;
            sectionIndices = sections;
            otherIndices = others;
            return result;
        }

        /// <summary>The index of the section holding the time, or -1.</summary>
        private static int FindSection(List<(double begin, double end)> sections, double time)
        {
            int low = 0, high = sections.Count - 1;
            while (low <= high)
            {
                var middle = (low + high) / 2;
                if (time < sections[middle].begin)
                {
                    high = middle - 1;
                }
                else if (time > sections[middle].end)
                {
                    low = middle + 1;
                }
                else
                {
                    return middle;
                }
            }
            return -1;
        }
    }
}
