namespace InstaProcessor.Common.FileHandling
{
    public static class InstaConstants
    {
        /// <summary>
        /// Extensions of the camera's video files.
        /// </summary>
        public static readonly string[] VideoFileExtensions = { "insv", "mp4" };

        /// <summary>
        /// Extensions of the camera's high-resolution stills.
        /// </summary>
        public static readonly string[] StillImageFileExtensions = { "insp", "jpg" };

        /// <summary>
        /// Part of the name of the rear (or right) lens video of a lens pair, e.g. "VID_10_0001.insv"
        /// beside the front lens's "VID_00_0001.insv".
        /// </summary>
        public const string RearOrRightVideoFileID = "_10_";
    }
}
