// Stand-in for laszip.net (the C# port of LASzip): the LAS point record type, with the fields of
// point data formats 0 to 3.
namespace laszip.net
{
    public class laszip_point
    {
        public int X;
        public int Y;
        public int Z;
        public ushort intensity;
        public byte return_number;
        public byte number_of_returns;
        public byte scan_direction_flag;
        public byte edge_of_flight_line;
        public byte classification;
        public byte synthetic_flag;
        public byte keypoint_flag;
        public byte withheld_flag;
        public sbyte scan_angle_rank;
        public byte user_data;
        public ushort point_source_ID;
        public double gps_time;
        public ushort[] rgb = new ushort[4];
    }
}
