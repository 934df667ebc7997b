/*
 * Holds one lens image resampled onto the panorama grid as float RGB plus a per-pixel weight, and
 * converts it to and from image files through SkiaSharp. Pixel i sits at Colour[3i..3i+2] and
 * Weight[i] in row-major order, so pixel (u, v) has i = v * Width + u. ImageFileIO.Read decodes a
 * file into a tightly packed RGBA byte array, and Write encodes such an array. WriteToFile
 * converts the floats into that array and blacks out every pixel of zero weight.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using SkiaSharp;

namespace GarviTor.ImageProcessing.Projecting
{
    /// <summary>
    /// One lens image projected onto the equirectangular panorama: an RGB colour per pixel and a
    /// weight that is 0 where the lens does not see and grows towards the lens axis.
    /// </summary>
    public class ProjectedImage
    {
        public int Width { get; }
        public int Height { get; }
        public float[] Colour { get; }
        public float[] Weight { get; }

        public ProjectedImage(int width, int height)
        {
            Width = width;
            Height = height;
            // New arrays start at zero, so every pixel begins black and unseen until a projector
            // or stitcher fills it.
            Colour = new float[width * height * 3];
            Weight = new float[width * height];
        }

        /// <summary>Writes the image (JPEG, or PNG for a .png path); unseen pixels are black.</summary>
        public bool WriteToFile(string filePath, out string errorMessage)
        {
            var rgba = new byte[Width * Height * 4];
            for (var i = 0; i < Weight.Length; i++)
            {
                // Weight 0 marks a pixel that no lens saw; its colour is ignored and written as
                // black.
                var seen = Weight[i] > 0;
                for (var c = 0; c < 3; c++)
                    rgba[i * 4 + c] = seen ? (byte)Math.Clamp(Math.Round(Colour[i * 3 + c]), 0, 255) : (byte)0;
                // Alpha is always opaque, which matches the Opaque alpha type used in Write.
                rgba[i * 4 + 3] = 255;
            }
            return ImageFileIO.Write(filePath, Width, Height, rgba, out errorMessage);
        }
    }

    /// <summary>Reads and writes 8-bit RGBA images through SkiaSharp.</summary>
    public static class ImageFileIO
    {
        public static bool Read(string filePath, out int width, out int height, out byte[] rgba, out string errorMessage)
        {
            // The outputs are set first so that each failure path returns zero sizes and a null
            // array.
            width = height = 0;
            rgba = null;
            using (var codec = SKCodec.Create(filePath))
            {
                if (codec == null)
                {
                    errorMessage = $"Could not read the image file {filePath}.";
                    return false;
                }
                // Unpremultiplied RGBA8888 is requested so the bytes are plain R, G, B, A whatever
                // the source format was.
                var info = new SKImageInfo(codec.Info.Width, codec.Info.Height, SKColorType.Rgba8888, SKAlphaType.Unpremul);
                using (var bitmap = SKBitmap.Decode(codec, info))
                {
                    if (bitmap == null)
                    {
                        errorMessage = $"Could not decode the image file {filePath}.";
                        return false;
                    }
                    width = bitmap.Width;
                    height = bitmap.Height;
                    rgba = new byte[width * height * 4];
                    // Rows are copied one at a time because bitmap.RowBytes may be larger than
                    // width * 4, while the output array is packed at exactly width * 4 bytes per
                    // row; a width of 3 gives 12 bytes per row.
                    for (var y = 0; y < height; y++)
                        Marshal.Copy(bitmap.GetPixels() + y * bitmap.RowBytes, rgba, y * width * 4, width * 4);
                }
            }
            errorMessage = "";
            return true;
        }

        public static bool Write(string filePath, int width, int height, byte[] rgba, out string errorMessage)
        {
            // The comparison ignores case, so ".PNG" also gives PNG. Any other extension, or none
            // at all, gives JPEG.
            var format = string.Equals(Path.GetExtension(filePath), ".png", StringComparison.OrdinalIgnoreCase)
                ? SKEncodedImageFormat.Png
                : SKEncodedImageFormat.Jpeg;
            try
            {
                using (var bitmap = new SKBitmap(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Opaque)))
                {
                    for (var y = 0; y < height; y++)
                        Marshal.Copy(rgba, y * width * 4, bitmap.GetPixels() + y * bitmap.RowBytes, width * 4);
                    using (var stream = File.Create(filePath))
                    {
                        if (!bitmap.Encode(stream, format, 95))
                        {
                            errorMessage = $"Could not encode the image file {filePath}.";
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // This catches failures such as a missing folder or denied access from
                // File.Create, along with errors during the pixel copy.
                errorMessage = $"Could not write the image file {filePath}: {e.Message}";
                return false;
            }
            errorMessage = "";
            return true;
        }
    }
}
