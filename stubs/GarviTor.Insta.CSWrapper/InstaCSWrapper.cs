// STAND-IN for the .NET wrapper of the 360 camera maker's stitching SDK, a native device library
// that is not available here. It does no lens dewarping or blending: each call turns its input
// into the output file the callers expect, from the input's own frames, by running ffmpeg (on the
// PATH). A dual-lens video is re-encoded as it is, a front/rear pair of videos is put side by
// side, and a still is written as a JPEG. The requested width and height are not applied.
using System;
using System.Diagnostics;
using System.IO;

namespace GarviTor.Insta.CSWrapper
{
    public static class InstaCSWrapper
    {
        public static bool StitchVideo(string inputFilePath, string outputFilePath, int width, int height, bool outputH265,
                                       Action<string> progressUpdater, out string errorMessage)
        {
            return RunFfmpeg(new[] { "-i", inputFilePath, "-fps_mode", "passthrough", "-c:v", outputH265 ? "libx265" : "libx264", "-pix_fmt", "yuv420p", "-an", outputFilePath },
                             outputFilePath, progressUpdater, out errorMessage);
        }

        public static bool StitchVideos(string frontFilePath, string rearFilePath, string outputFilePath, int width, int height,
                                        Action<string> progressUpdater, out string errorMessage)
        {
            return RunFfmpeg(new[] { "-i", frontFilePath, "-i", rearFilePath, "-filter_complex", "[0:v][1:v]hstack=inputs=2", "-fps_mode", "passthrough",
                                     "-c:v", "libx264", "-pix_fmt", "yuv420p", "-an", outputFilePath },
                             outputFilePath, progressUpdater, out errorMessage);
        }

        public static bool StitchImages(string inputFilePath, string outputFilePath, int width, int height, out string errorMessage)
        {
            return RunFfmpeg(new[] { "-i", inputFilePath, "-frames:v", "1", "-q:v", "2", outputFilePath }, outputFilePath, null, out errorMessage);
        }

        private static bool RunFfmpeg(string[] arguments, string outputFilePath, Action<string> progressUpdater, out string errorMessage)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputFilePath)));
                var start = new ProcessStartInfo("ffmpeg") { RedirectStandardError = true, RedirectStandardOutput = true, UseShellExecute = false };
                foreach (var a in new[] { "-hide_banner", "-loglevel", "error", "-y" })
                {
                    start.ArgumentList.Add(a);
                }
                foreach (var a in arguments)
                {
                    start.ArgumentList.Add(a);
                }
                progressUpdater?.Invoke("0%");
                using (var process = Process.Start(start))
                {
                    var stdErr = process.StandardError.ReadToEndAsync();
                    process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        errorMessage = $"Stitching failed: {stdErr.Result.Trim()}";
                        return false;
                    }
                }
                progressUpdater?.Invoke("100%");
            }
            catch (Exception ex)
            {
                errorMessage = $"Stitching failed: {ex.Message}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }
    }
}
