using System;
using Stitcher.Common;

namespace GarviTor.ImageProcessing.Projecting
{
    /// <summary>
    /// Projects the images of a calibrated forward/rearward fisheye pair onto an equirectangular
    /// panorama. Panorama column 0 looks backwards past the left, the middle column looks forward
    /// and the columns run to the right; row 0 looks straight up. For each panorama pixel the
    /// viewing direction is turned into the lens frame and mapped through the lens model to the
    /// input pixel, which is sampled bilinearly.
    /// </summary>
    public class ImageProjector
    {
        private readonly LensCalibration m_Calibration;
        private readonly int m_OutputWidth;
        private readonly int m_OutputHeight;
        private readonly double m_ForwardGain;
        private readonly double m_RearwardGain;
        private readonly double m_OutputGain;
        private readonly StitchingParameters.CorrectionType m_CorrectionReference;

        public ImageProjector(LensCalibration calibration, int outputWidth, int outputHeight,
            double forwardLensExposure, double rearwardLensExposure, double outputExposure,
            StitchingParameters.CorrectionType correctionReference)
        {
            m_Calibration = calibration;
            m_OutputWidth = outputWidth;
            m_OutputHeight = outputHeight;
            m_ForwardGain = Math.Pow(2, forwardLensExposure);
            m_RearwardGain = Math.Pow(2, rearwardLensExposure);
            m_OutputGain = Math.Pow(2, outputExposure);
            m_CorrectionReference = correctionReference;
        }

        public bool ProjectForwardImage(string filePath, out ProjectedImage projected, out string errorMessage)
        {
            return Project(filePath, m_Calibration.ForwardLens, m_ForwardGain, out projected, out errorMessage);
        }

        public bool ProjectRearwardImage(string filePath, out ProjectedImage projected, out string errorMessage)
        {
            return Project(filePath, m_Calibration.RearwardLens, m_RearwardGain, out projected, out errorMessage);
        }

        /// <summary>
        /// Scales the non-reference lens so that its mean brightness where both lenses see matches
        /// the reference lens, then applies the output exposure to both.
        /// </summary>
        public void CorrectExposure(ProjectedImage forward, ProjectedImage rearward)
        {
            double forwardSum = 0, rearwardSum = 0;
            if (m_CorrectionReference != StitchingParameters.CorrectionType.None)
            {
                for (var i = 0; i < forward.Weight.Length; i++)
                {
                    if (forward.Weight[i] <= 0 || rearward.Weight[i] <= 0)
                        continue;
                    forwardSum += forward.Colour[i * 3] + forward.Colour[i * 3 + 1] + forward.Colour[i * 3 + 2];
                    rearwardSum += rearward.Colour[i * 3] + rearward.Colour[i * 3 + 1] + rearward.Colour[i * 3 + 2];
                }
            }

            var forwardGain = m_OutputGain;
            var rearwardGain = m_OutputGain;
            if (forwardSum > 0 && rearwardSum > 0)
            {
                if (m_CorrectionReference == StitchingParameters.CorrectionType.Forward)
                    rearwardGain *= forwardSum / rearwardSum;
                else
                    forwardGain *= rearwardSum / forwardSum;
            }
            Scale(forward, forwardGain);
            Scale(rearward, rearwardGain);
        }

        private static void Scale(ProjectedImage image, double gain)
        {
            if (gain == 1)
                return;
            for (var i = 0; i < image.Colour.Length; i++)
                image.Colour[i] = (float)(image.Colour[i] * gain);
        }

        private bool Project(string filePath, LensCalibration.LensModel lens, double gain, out ProjectedImage projected,
            out string errorMessage)
        {
            projected = null;
            if (!ImageFileIO.Read(filePath, out var width, out var height, out var rgba, out errorMessage))
                return false;

            // Rotation from the lens frame (x along the optical axis, y left, z up) to the rig
            // frame: heading about z, then pitch about y, then roll about x. Its transpose takes
            // rig directions into the lens frame.
            var m = RotationMatrix(lens.Roll, lens.Pitch, lens.Heading);
            var halfFieldOfView = lens.FieldOfView * Math.PI / 360.0;

            var result = new ProjectedImage(m_OutputWidth, m_OutputHeight);
            var sinAzimuth = new double[m_OutputWidth];
            var cosAzimuth = new double[m_OutputWidth];
            for (var u = 0; u < m_OutputWidth; u++)
            {
                var azimuth = 2 * Math.PI * (u + 0.5) / m_OutputWidth - Math.PI;
                sinAzimuth[u] = Math.Sin(azimuth);
                cosAzimuth[u] = Math.Cos(azimuth);
            }

            for (var v = 0; v < m_OutputHeight; v++)
            {
                var elevation = Math.PI / 2 - Math.PI * (v + 0.5) / m_OutputHeight;
                var cosElevation = Math.Cos(elevation);
                var dz = Math.Sin(elevation);
                for (var u = 0; u < m_OutputWidth; u++)
                {
                    // Rig direction: x forward, y left, z up; azimuth grows to the right.
                    var dx = cosElevation * cosAzimuth[u];
                    var dy = -cosElevation * sinAzimuth[u];
                    var lx = m[0, 0] * dx + m[1, 0] * dy + m[2, 0] * dz;
                    var ly = m[0, 1] * dx + m[1, 1] * dy + m[2, 1] * dz;
                    var lz = m[0, 2] * dx + m[1, 2] * dy + m[2, 2] * dz;

                    var theta = Math.Acos(Math.Clamp(lx, -1.0, 1.0));
                    if (theta > halfFieldOfView)
                        continue;
                    var thetaSquared = theta * theta;
                    var radius = lens.FocalLength * theta * (1 + thetaSquared * (lens.K1 + lens.K2 * thetaSquared));
                    // Image x runs to the lens's right (-y), image y runs down (-z).
                    var right = -ly;
                    var down = -lz;
                    var planar = Math.Sqrt(right * right + down * down);
                    var x = lens.CentreX + (planar > 1e-12 ? radius * right / planar : 0);
                    var y = lens.CentreY + (planar > 1e-12 ? radius * down / planar : 0);
                    if (x < 0 || y < 0 || x > width - 1 || y > height - 1)
                        continue;

                    var index = v * m_OutputWidth + u;
                    Sample(rgba, width, height, x, y, gain, result.Colour, index * 3);
                    result.Weight[index] = (float)(halfFieldOfView - theta);
                }
            }

            projected = result;
            errorMessage = "";
            return true;
        }

        private static void Sample(byte[] rgba, int width, int height, double x, double y, double gain, float[] colour,
            int offset)
        {
            var x0 = (int)x;
            var y0 = (int)y;
            var x1 = Math.Min(x0 + 1, width - 1);
            var y1 = Math.Min(y0 + 1, height - 1);
            var fx = x - x0;
            var fy = y - y0;
            for (var c = 0; c < 3; c++)
            {
                var top = rgba[(y0 * width + x0) * 4 + c] * (1 - fx) + rgba[(y0 * width + x1) * 4 + c] * fx;
                var bottom = rgba[(y1 * width + x0) * 4 + c] * (1 - fx) + rgba[(y1 * width + x1) * 4 + c] * fx;
                colour[offset + c] = (float)((top * (1 - fy) + bottom * fy) * gain);
            }
        }

        private static double[,] RotationMatrix(double rollDegrees, double pitchDegrees, double headingDegrees)
        {
            var r = rollDegrees * Math.PI / 180;
            var p = pitchDegrees * Math.PI / 180;
            var h = headingDegrees * Math.PI / 180;
            double cr = Math.Cos(r), sr = Math.Sin(r), cp = Math.Cos(p), sp = Math.Sin(p), ch = Math.Cos(h), sh = Math.Sin(h);
            // Rz(h) * Ry(p) * Rx(r)
            return new[,]
            {
                { ch * cp, ch * sp * sr - sh * cr, ch * sp * cr + sh * sr },
                { sh * cp, sh * sp * sr + ch * cr, sh * sp * cr - ch * sr },
                { -sp, cp * sr, cp * cr },
            };
        }
    }
}
