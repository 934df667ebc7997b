namespace PhotoCore.LensCal.CSWrapper
{
    public static class PhotoCoreConstants
    {
        /// <summary>
        /// Extension of a lens calibration file. It holds the same JSON lens calibration as a
        /// camera calibration file (see GarviTor.ImageProcessing.Projecting.LensCalibration).
        /// </summary>
        public const string CalibrationFileExtension = "lenscal";
    }
}
