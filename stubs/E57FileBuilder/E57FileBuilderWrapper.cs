// Stand-in for E57FileBuilderWrapper, the C++/CLI wrapper over the native libE57 writer, which is
// not available here. It writes the scans and images it is given into a plain text file (not the
// binary ASTM E57 format), in this layout:
//   E57 stand-in
//   sensor vendor=<v> model=<m> serial=<s>
//   scan guid=<uuid> name=<name> points=<n> pose=<x,y,z,roll,pitch,heading|-> fields=<names>
//   <one line per point: the named fields, space separated>
//   image guid=<uuid> name=<name> scan=<uuid of the scan it is linked to|-> time=<t|-> pose=<...|-> file=<path> bytes=<n>
//   <the image file's bytes, base64>
//   end
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GarviTor.General.Logging;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.E57.CSWrapper
{
    public class E57FileBuilderWrapper : IDisposable
    {
        private readonly Logger m_Logger;
        private string m_Vendor = "", m_Model = "", m_Serial = "";
        private StreamWriter m_Writer;
        private string m_LastScanUuid;

        public E57FileBuilderWrapper(Logger logger)
        {
            m_Logger = logger;
        }

        public void SetGlobalSensorMetaData(string vendor, string model, string serialNumber)
        {
            m_Vendor = vendor ?? "";
            m_Model = model ?? "";
            m_Serial = serialNumber ?? "";
        }

        public bool OpenWriter(string filePath, out string errorMessage)
        {
            try
            {
                m_Writer = new StreamWriter(filePath);
                m_Writer.WriteLine("E57 stand-in");
                m_Writer.WriteLine($"sensor vendor={m_Vendor} model={m_Model} serial={m_Serial}");
            }
            catch (Exception e)
            {
                errorMessage = $"Could not open the E57 file {filePath}: {e.Message}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        public bool Write(E57Scan scan, ref string errorMessage)
        {
            if (!CheckOpen(ref errorMessage))
            {
                return false;
            }
            var data = scan.PointCloudData;
            var fields = new List<(string name, Func<int, string> value)>();
            if (scan.WriteCartesianPoints)
            {
                fields.Add(("x", i => Format(data.XValues[i])));
                fields.Add(("y", i => Format(data.YValues[i])));
                fields.Add(("z", i => Format(data.ZValues[i])));
            }
            if (scan.WriteIntensity)
            {
                fields.Add(("intensity", i => data.Intensity[i].ToString(CultureInfo.InvariantCulture)));
            }
            if (scan.WriteStructuredIndices)
            {
                fields.Add(("row", i => data.RowIndices[i].ToString(CultureInfo.InvariantCulture)));
                fields.Add(("column", i => data.ColumnIndices[i].ToString(CultureInfo.InvariantCulture)));
            }
            if (scan.WriteRGB)
            {
                fields.Add(("red green blue", i => data.RGB[i] == null ? "- - -" : string.Join(" ", data.RGB[i].Take(3))));
            }
            if (scan.WriteGPSTime)
            {
                fields.Add(("time", i => Format(data.GpsTime[i])));
            }

            try
            {
                m_LastScanUuid = Guid.NewGuid().ToString();
                m_Writer.WriteLine($"scan guid={m_LastScanUuid} name={scan.ScanName} points={scan.PointCount} pose={FormatPose(scan.Pose)} fields={string.Join(" ", fields.Select(f => f.name))}");
                for (var k = 0; k < scan.PointCount; k++)
                {
                    var i = scan.PointIndicesToWrite?[k] ?? k;
                    m_Writer.WriteLine(string.Join(" ", fields.Select(f => f.value(i))));
                }
            }
            catch (Exception e)
            {
                errorMessage = $"Could not write the scan {scan.ScanName}: {e.Message}";
                return false;
            }
            m_Logger?.Trace($"E57: wrote scan {scan.ScanName} ({scan.PointCount:n0} points)");
            return true;
        }

        public bool Write(E57Image image, ref string errorMessage)
        {
            if (!CheckOpen(ref errorMessage))
            {
                return false;
            }
            try
            {
                var bytes = File.ReadAllBytes(image.FilePath);
                var linkedScan = image.LinkToLastScan && m_LastScanUuid != null ? m_LastScanUuid : "-";
                var time = image.WriteAcquisitionTime ? Format(image.AcquisitionTime) : "-";
                m_Writer.WriteLine($"image guid={Guid.NewGuid()} name={image.ImageName} scan={linkedScan} time={time} pose={FormatPose(image.Pose)} file={image.FilePath} bytes={bytes.Length}");
                m_Writer.WriteLine(Convert.ToBase64String(bytes));
            }
            catch (Exception e)
            {
                errorMessage = $"Could not write the image {image.FilePath}: {e.Message}";
                return false;
            }
            return true;
        }

        public bool GetLastScanUUID(ref string uuid, ref string errorMessage)
        {
            if (m_LastScanUuid == null)
            {
                errorMessage = "No scan has been written.";
                return false;
            }
            uuid = m_LastScanUuid;
            return true;
        }

        public bool CloseWriter(ref string errorMessage)
        {
            if (!CheckOpen(ref errorMessage))
            {
                return false;
            }
            m_Writer.WriteLine("end");
            m_Writer.Dispose();
            m_Writer = null;
            return true;
        }

        public void Dispose()
        {
            m_Writer?.Dispose();
            m_Writer = null;
        }

        private bool CheckOpen(ref string errorMessage)
        {
            if (m_Writer == null)
            {
                errorMessage = "The E57 writer is not open.";
                return false;
            }
            return true;
        }

        private static string Format(double value) => value.ToString("R", CultureInfo.InvariantCulture);

        private static string FormatPose(PoseData pose) => pose == null
            ? "-"
            : string.Join(",", new[] { pose.X, pose.Y, pose.Z, pose.Roll ?? 0, pose.Pitch ?? 0, pose.Heading ?? 0 }.Select(Format));
    }
}
