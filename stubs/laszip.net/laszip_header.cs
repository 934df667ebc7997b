// Stand-in for laszip.net (the C# port of LASzip): the LAS public header block (version 1.2
// layout) and its variable length records.
namespace laszip.net
{
    public class laszip_header
    {
        public ushort file_source_ID;
        public ushort global_encoding;
        public byte[] project_ID_GUID = new byte[16];
        public byte version_major = 1;
        public byte version_minor = 2;
        public byte[] system_identifier = new byte[32];
        public byte[] generating_software = new byte[32];
        public ushort file_creation_day;
        public ushort file_creation_year;
        public ushort header_size = 227;
        public uint offset_to_point_data = 227;
        public uint number_of_variable_length_records;
        public byte point_data_format;
        public ushort point_data_record_length = 20;
        public uint number_of_point_records;
        public uint[] number_of_points_by_return = new uint[5];
        public double x_scale_factor = 0.001;
        public double y_scale_factor = 0.001;
        public double z_scale_factor = 0.001;
        public double x_offset;
        public double y_offset;
        public double z_offset;
        public double max_x;
        public double min_x;
        public double max_y;
        public double min_y;
        public double max_z;
        public double min_z;
        public laszip_vlr[] vlrs = new laszip_vlr[0];

        /// <summary>A copy whose arrays are not shared with this header.</summary>
        public laszip_header Clone()
        {
            var copy = (laszip_header)MemberwiseClone();
            copy.project_ID_GUID = (byte[])project_ID_GUID.Clone();
            copy.system_identifier = (byte[])system_identifier.Clone();
            copy.generating_software = (byte[])generating_software.Clone();
            copy.number_of_points_by_return = (uint[])number_of_points_by_return.Clone();
            copy.vlrs = (laszip_vlr[])vlrs.Clone();
            return copy;
        }
    }

    public class laszip_vlr
    {
        public ushort reserved;
        public byte[] user_id = new byte[16];
        public ushort record_id;
        public byte[] description = new byte[32];
        public byte[] data = new byte[0];
    }
}
