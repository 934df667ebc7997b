// Stand-in for laszip.net (the C# port of LASzip): a plain reader and writer of uncompressed LAS
// files, point data formats 0 to 3. Written files are LAS 1.2. Compressed .laz files are refused,
// because this stand-in has no LASzip compression codec.
using System;
using System.IO;
using System.Text;

namespace laszip.net
{
    public class laszip_dll
    {
        public const string LazNotSupportedMessage =
            "Compressed LAZ files are not supported: this build has no LASzip compression codec. Use an uncompressed .las file.";

        public laszip_header header = new laszip_header();
        public laszip_point point = new laszip_point();

        private string m_Error = "";
        private BinaryReader m_Reader;
        private BinaryWriter m_Writer;
        private uint m_PointsRead;
        private uint m_PointsWritten;
        private uint[] m_PointsByReturn;

        public static laszip_dll laszip_create() => new laszip_dll();

        public string laszip_get_error() => m_Error;

        public int laszip_open_reader(string file_name, ref bool is_compressed)
        {
            is_compressed = IsLazPath(file_name);
            if (is_compressed)
            {
                return Fail(LazNotSupportedMessage);
            }

            try
            {
                m_Reader = new BinaryReader(File.OpenRead(file_name));
                header = ReadHeader(m_Reader);
            }
            catch (Exception e)
            {
                laszip_close_reader();
                return Fail($"Cannot read LAS file '{file_name}': {e.Message}");
            }

            if ((header.point_data_format & 0x80) != 0)
            {
                is_compressed = true;
                laszip_close_reader();
                return Fail(LazNotSupportedMessage);
            }

            if (header.point_data_format > 3)
            {
                laszip_close_reader();
                return Fail($"LAS point data format {header.point_data_format} is not supported (formats 0 to 3 only).");
            }

            m_Reader.BaseStream.Seek(header.offset_to_point_data, SeekOrigin.Begin);
            m_PointsRead = 0;
            return 0;
        }

        public int laszip_read_point()
        {
            if (m_Reader == null || m_PointsRead >= header.number_of_point_records)
            {
                return Fail("No more points to read.");
            }

            var record = m_Reader.ReadBytes(header.point_data_record_length);
            if (record.Length < header.point_data_record_length)
            {
                return Fail("The LAS file ends before its last point record.");
            }

            DecodePoint(record, header.point_data_format, point);
            m_PointsRead++;
            return 0;
        }

        public int laszip_close_reader()
        {
            m_Reader?.Dispose();
            m_Reader = null;
            return 0;
        }

        public int laszip_set_header(laszip_header new_header)
        {
            header = new_header.Clone();
            return 0;
        }

        public int laszip_open_writer(string file_name, bool compress)
        {
            if (compress || IsLazPath(file_name))
            {
                return Fail(LazNotSupportedMessage);
            }

            if (header.point_data_format > 3)
            {
                return Fail($"LAS point data format {header.point_data_format} is not supported (formats 0 to 3 only).");
            }

            try
            {
                m_Writer = new BinaryWriter(File.Create(file_name));
                PrepareHeaderForWriting();
                WriteHeader(m_Writer, header);
            }
            catch (Exception e)
            {
                m_Writer?.Dispose();
                m_Writer = null;
                return Fail($"Cannot write LAS file '{file_name}': {e.Message}");
            }

            m_PointsWritten = 0;
            m_PointsByReturn = new uint[5];
            return 0;
        }

        public int laszip_write_point()
        {
            if (m_Writer == null)
            {
                return Fail("No writer is open.");
            }

            m_Writer.Write(EncodePoint(point, header.point_data_format, header.point_data_record_length));
            m_PointsWritten++;
            if (point.return_number >= 1 && point.return_number <= 5)
            {
                m_PointsByReturn[point.return_number - 1]++;
            }
            return 0;
        }

        /// <summary>
        /// Rewrites the header as it stands now, with the point counts of the points written.
        /// </summary>
        public int laszip_close_writer()
        {
            if (m_Writer == null)
            {
                return Fail("No writer is open.");
            }

            header.number_of_point_records = m_PointsWritten;
            header.number_of_points_by_return = m_PointsByReturn;
            m_Writer.Seek(0, SeekOrigin.Begin);
            WriteHeader(m_Writer, header);
            m_Writer.Dispose();
            m_Writer = null;
            return 0;
        }

        private int Fail(string message)
        {
            m_Error = message;
            return 1;
        }

        private static bool IsLazPath(string file_name) =>
            string.Equals(Path.GetExtension(file_name), ".laz", StringComparison.OrdinalIgnoreCase);

        private static readonly ushort[] s_RecordLengths = { 20, 28, 26, 34 };

        private void PrepareHeaderForWriting()
        {
            header.version_major = 1;
            header.version_minor = 2;
            header.header_size = 227;
            header.point_data_record_length = Math.Max(header.point_data_record_length, s_RecordLengths[header.point_data_format]);
            header.number_of_variable_length_records = (uint)header.vlrs.Length;
            uint offset = header.header_size;
            foreach (var vlr in header.vlrs)
            {
                offset += 54 + (uint)vlr.data.Length;
            }
            header.offset_to_point_data = offset;
            if (header.generating_software[0] == 0)
            {
                Encoding.ASCII.GetBytes("laszip.net stand-in").CopyTo(header.generating_software, 0);
            }
        }

        private static laszip_header ReadHeader(BinaryReader r)
        {
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "LASF")
            {
                throw new InvalidDataException("not a LAS file (no LASF signature)");
            }

            var h = new laszip_header
            {
                file_source_ID = r.ReadUInt16(),
                global_encoding = r.ReadUInt16(),
                project_ID_GUID = r.ReadBytes(16),
                version_major = r.ReadByte(),
                version_minor = r.ReadByte(),
                system_identifier = r.ReadBytes(32),
                generating_software = r.ReadBytes(32),
                file_creation_day = r.ReadUInt16(),
                file_creation_year = r.ReadUInt16(),
                header_size = r.ReadUInt16(),
                offset_to_point_data = r.ReadUInt32(),
                number_of_variable_length_records = r.ReadUInt32(),
                point_data_format = r.ReadByte(),
                point_data_record_length = r.ReadUInt16(),
                number_of_point_records = r.ReadUInt32()
            };
            for (var i = 0; i < 5; i++)
            {
                h.number_of_points_by_return[i] = r.ReadUInt32();
            }
            h.x_scale_factor = r.ReadDouble();
            h.y_scale_factor = r.ReadDouble();
            h.z_scale_factor = r.ReadDouble();
            h.x_offset = r.ReadDouble();
            h.y_offset = r.ReadDouble();
            h.z_offset = r.ReadDouble();
            h.max_x = r.ReadDouble();
            h.min_x = r.ReadDouble();
            h.max_y = r.ReadDouble();
            h.min_y = r.ReadDouble();
            h.max_z = r.ReadDouble();
            h.min_z = r.ReadDouble();

            r.BaseStream.Seek(h.header_size, SeekOrigin.Begin);
            h.vlrs = new laszip_vlr[h.number_of_variable_length_records];
            for (var i = 0; i < h.vlrs.Length; i++)
            {
                var vlr = new laszip_vlr
                {
                    reserved = r.ReadUInt16(),
                    user_id = r.ReadBytes(16),
                    record_id = r.ReadUInt16()
                };
                var length = r.ReadUInt16();
                vlr.description = r.ReadBytes(32);
                vlr.data = r.ReadBytes(length);
                h.vlrs[i] = vlr;
            }
            return h;
        }

        private static void WriteHeader(BinaryWriter w, laszip_header h)
        {
            w.Write(Encoding.ASCII.GetBytes("LASF"));
            w.Write(h.file_source_ID);
            w.Write(h.global_encoding);
            w.Write(h.project_ID_GUID, 0, 16);
            w.Write(h.version_major);
            w.Write(h.version_minor);
            w.Write(h.system_identifier, 0, 32);
            w.Write(h.generating_software, 0, 32);
            w.Write(h.file_creation_day);
            w.Write(h.file_creation_year);
            w.Write(h.header_size);
            w.Write(h.offset_to_point_data);
            w.Write(h.number_of_variable_length_records);
            w.Write(h.point_data_format);
            w.Write(h.point_data_record_length);
            w.Write(h.number_of_point_records);
            foreach (var count in h.number_of_points_by_return)
            {
                w.Write(count);
            }
            foreach (var value in new[] { h.x_scale_factor, h.y_scale_factor, h.z_scale_factor, h.x_offset, h.y_offset, h.z_offset,
                                          h.max_x, h.min_x, h.max_y, h.min_y, h.max_z, h.min_z })
            {
                w.Write(value);
            }
            foreach (var vlr in h.vlrs)
            {
                w.Write(vlr.reserved);
                w.Write(vlr.user_id, 0, 16);
                w.Write(vlr.record_id);
                w.Write((ushort)vlr.data.Length);
                w.Write(vlr.description, 0, 32);
                w.Write(vlr.data);
            }
        }

        private static void DecodePoint(byte[] b, byte format, laszip_point p)
        {
            p.X = BitConverter.ToInt32(b, 0);
            p.Y = BitConverter.ToInt32(b, 4);
            p.Z = BitConverter.ToInt32(b, 8);
            p.intensity = BitConverter.ToUInt16(b, 12);
            p.return_number = (byte)(b[14] & 7);
            p.number_of_returns = (byte)((b[14] >> 3) & 7);
            p.scan_direction_flag = (byte)((b[14] >> 6) & 1);
            p.edge_of_flight_line = (byte)((b[14] >> 7) & 1);
            p.classification = (byte)(b[15] & 31);
            p.synthetic_flag = (byte)((b[15] >> 5) & 1);
            p.keypoint_flag = (byte)((b[15] >> 6) & 1);
            p.withheld_flag = (byte)((b[15] >> 7) & 1);
            p.scan_angle_rank = (sbyte)b[16];
            p.user_data = b[17];
            p.point_source_ID = BitConverter.ToUInt16(b, 18);
            var offset = 20;
            p.gps_time = 0;
            if (format == 1 || format == 3)
            {
                p.gps_time = BitConverter.ToDouble(b, offset);
                offset += 8;
            }
            if (format == 2 || format == 3)
            {
                for (var i = 0; i < 3; i++)
                {
                    p.rgb[i] = BitConverter.ToUInt16(b, offset + 2 * i);
                }
            }
        }

        private static byte[] EncodePoint(laszip_point p, byte format, int recordLength)
        {
            var b = new byte[recordLength];
            BitConverter.TryWriteBytes(new Span<byte>(b, 0, 4), p.X);
            BitConverter.TryWriteBytes(new Span<byte>(b, 4, 4), p.Y);
            BitConverter.TryWriteBytes(new Span<byte>(b, 8, 4), p.Z);
            BitConverter.TryWriteBytes(new Span<byte>(b, 12, 2), p.intensity);
            b[14] = (byte)((p.return_number & 7) | ((p.number_of_returns & 7) << 3) | ((p.scan_direction_flag & 1) << 6) | ((p.edge_of_flight_line & 1) << 7));
            b[15] = (byte)((p.classification & 31) | ((p.synthetic_flag & 1) << 5) | ((p.keypoint_flag & 1) << 6) | ((p.withheld_flag & 1) << 7));
            b[16] = (byte)p.scan_angle_rank;
            b[17] = p.user_data;
            BitConverter.TryWriteBytes(new Span<byte>(b, 18, 2), p.point_source_ID);
            var offset = 20;
            if (format == 1 || format == 3)
            {
                BitConverter.TryWriteBytes(new Span<byte>(b, offset, 8), p.gps_time);
                offset += 8;
            }
            if (format == 2 || format == 3)
            {
                for (var i = 0; i < 3; i++)
                {
                    BitConverter.TryWriteBytes(new Span<byte>(b, offset + 2 * i, 2), p.rgb[i]);
                }
            }
            return b;
        }
    }
}
