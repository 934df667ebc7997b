using GarviTor.Spatial.DataStructures;
using System.IO;

namespace GarviTor.E57.CSWrapper {
    /// <summary>
    /// A container to hold image data that should either correspond one-to-one with a scan i.e. "visual reference" or that should live in the E57 file on their own.
    /// </summary>
    public class E57Image {
        /// <summary>
        /// The absolute path of the image file to write to the E57 file.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Whether or not to link this image to the last written scan.
        /// </summary>
        public bool LinkToLastScan { get; private set; }

        /// <summary>
        /// The acquisition time of the image.
        /// </summary>
        public double AcquisitionTime { get; private set; }

        /// <summary>
        /// Whether or not to write the acquisition time.
        /// </summary>
        public bool WriteAcquisitionTime { get; private set; }

        /// <summary>
        /// Assists in naming the image in GarviTor Connect/3D.
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// The 3D pose of the camera itself.
        /// </summary>
        public PoseData Pose { get; set; }

        /// <summary>
        /// Creates a new image to add to E57 file being written.
        /// </summary>
        /// <param name="filePath">The absolute path of the image file to write to the E57 file.</param>
        /// <param name="linkToLastScan">Whether or not to link this image to the last written scan.</param>
        public E57Image(string filePath, bool linkToLastScan) {
            FilePath = filePath;
            // This is fixed at construction, so whether the image links to a scan cannot be
            // changed afterwards.
            LinkToLastScan = linkToLastScan;
            // The name defaults to the file name without its extension, so "C:\scans\a.jpg" gives
            // "a"; a null path gives a null name.
            ImageName = Path.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>
        /// Sets the acquisition time of the image.
        /// </summary>
        /// <param name="time">The acquisition time of the image.</param>
        public void SetAcquisitionTime(double time) {
            // Setting the time is the only way to turn on WriteAcquisitionTime, so a time of 0 set
            // here is still written, while an unset time is left out.
            AcquisitionTime = time;
            WriteAcquisitionTime = true;
        }
    }
}
