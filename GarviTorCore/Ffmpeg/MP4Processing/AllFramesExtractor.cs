/*
 * Runs the ffmpeg command-line tool to write every frame of a video as a numbered JPEG into an
 * output folder. The constructor fixes the video, folder, quality and an optional progress
 * callback. ExtractFrames checks that the video exists, builds the argument list and starts one
 * process. It judges success by the exit code and returns ffmpeg's error output as the message on
 * failure.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace GarviTor.Ffmpeg.MP4Processing
{
    /// <summary>
    /// Extracts every frame of a video as a JPEG file, by running ffmpeg (on the PATH).
    /// </summary>
    public class AllFramesExtractor
    {
        /// <summary>
        /// ExtractFrames maps these to the ffmpeg -q:v values 2, 5 and 10.
        /// </summary>
        public enum JpegQuality
        {
            Low,
            Medium,
            High
        }

        /// <summary>
        /// ExtractFrames does not add this extension itself. It must already be part of the
        /// fileNamePattern the caller passes.
        /// </summary>
        public const string FrameFileExtension = ".jpg";

        private readonly string m_VideoFilePath;
        private readonly string m_OutputFolder;
        /// <summary>
        /// This may be null. It is invoked once, just before ffmpeg starts.
        /// </summary>
        private readonly Action<string> m_ProgressUpdater;
        private readonly JpegQuality m_Quality;

        public AllFramesExtractor(string videoFilePath, string outputFolder, Action<string> progressUpdater, JpegQuality quality)
        {
            m_VideoFilePath = videoFilePath;
            m_OutputFolder = outputFolder;
            m_ProgressUpdater = progressUpdater;
            m_Quality = quality;
        }

        /// <summary>
        /// Writes the frames into the output folder, named by the printf-style pattern (e.g.
        /// "p%06d.jpg") and numbered from startNumber.
        /// </summary>
        public bool ExtractFrames(int startNumber, string fileNamePattern, out string errorMessage)
        {
            // The video is checked up front so that a missing file gives a plain message instead
            // of ffmpeg's error text.
            if (!File.Exists(m_VideoFilePath))
            {
                errorMessage = $"Video file not found: {m_VideoFilePath}";
                return false;
            }
            // ffmpeg's JPEG scale runs from 2 (best) to 31.
            var q = m_Quality == JpegQuality.High ? 2 : m_Quality == JpegQuality.Medium ? 5 : 10;
            try
            {
                Directory.CreateDirectory(m_OutputFolder);
                // UseShellExecute must be false for the streams to be redirected. "ffmpeg" is a
                // bare name, so it is found through the PATH.
                var start = new ProcessStartInfo("ffmpeg")
                {
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                };
                // ArgumentList passes each item as its own argument, so paths with spaces need no
                // quoting. With "-fps_mode passthrough", each decoded frame is written without
                // being dropped or duplicated to a fixed rate. "-y" overwrites existing frame
                // files, and "-loglevel error" limits stderr to errors.
                foreach (var a in new[] { "-hide_banner", "-loglevel", "error", "-y", "-i", m_VideoFilePath, "-fps_mode", "passthrough",
                                          "-q:v", q.ToString(CultureInfo.InvariantCulture), "-start_number", startNumber.ToString(CultureInfo.InvariantCulture),
                                          Path.Combine(m_OutputFolder, fileNamePattern) })
                {
                    start.ArgumentList.Add(a);
                }
                m_ProgressUpdater?.Invoke($"Extracting frames from {Path.GetFileName(m_VideoFilePath)}...");
                using (var process = Process.Start(start))
                {
                    // Stderr is read asynchronously while stdout is drained on this thread.
                    // Because both pipes are emptied at once, neither fills up and stalls ffmpeg
                    // before it exits.
                    var stdErr = process.StandardError.ReadToEndAsync();
                    process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    // Only the exit code decides success. The number of frames written is not
                    // checked.
                    if (process.ExitCode != 0)
                    {
                        errorMessage = $"Frame extraction failed: {stdErr.Result.Trim()}";
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Process.Start throws when ffmpeg cannot be found, and that ends up here too.
                errorMessage = $"Frame extraction failed: {ex.Message}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }
    }
}
