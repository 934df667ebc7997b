// Stand-in for the Colourisation library's spatial colouriser (not available here): it colours
// points from the panoramic (equirectangular) images whose poses it is given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Colourisation.Carvalho;
using Colourisation.Tools;
using GarviTor.Connect.Viewer;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Spatial.Euclidean;
using OpenCvSharp;

namespace Colourisation.Colouriser
{
    public class ColouriserException : Exception
    {
        public ColouriserException(string message) : base(message)
        {
        }
    }

    public class SpatialColouriser
    {
        private readonly string m_BasePath;
        private readonly List<ConnectImagePoseFile.ImagePose> m_Images;
        private readonly double[] m_X, m_Y, m_Z;
        private readonly Action<string> m_Trace;
        private Polygon2D m_Mask;
        private Matrix<double> m_CameraCalibration = Matrix<double>.Build.DenseIdentity(4);
        private double m_MaxRange = double.MaxValue;

        public SpatialColouriser(string basePath, List<ConnectImagePoseFile.ImagePose> images, double[] xValues, double[] yValues, double[] zValues,
            Action<string> onTrace)
        {
            if (images == null || images.Count == 0)
            {
                throw new ColouriserException("No images to colour from.");
            }
            if (xValues.Length != yValues.Length || xValues.Length != zValues.Length)
            {
                throw new ColouriserException("The point coordinate arrays differ in length.");
            }
            m_BasePath = basePath;
            m_Images = images;
            m_X = xValues;
            m_Y = yValues;
            m_Z = zValues;
            m_Trace = onTrace;
        }

        /// <summary>A polygon in pixels; points seen inside it are not coloured.</summary>
        public void SetMask(IEnumerable<(double x, double y)> vertices) =>
            m_Mask = new Polygon2D(vertices.Select(v => new Point2D(v.x, v.y)));

        /// <summary>The camera calibration, applied within each image's camera frame.</summary>
        public void SetCameraCalibrationMatrix(Matrix<double> calibration) => m_CameraCalibration = calibration;

        /// <summary>Points farther than this from a camera are not coloured from its image.</summary>
        public void SetMaxRange(double maxRange) => m_MaxRange = maxRange;

        /// <summary>
        /// Colours each point from the nearest camera that sees it within the maximum range and
        /// outside the mask.
        /// </summary>
        public bool Colourise(out ColouredPointInformation information, out string errorMessage)
        {
            information = new ColouredPointInformation(m_X.Length);
            var cameras = new List<(Mat image, Matrix<double> worldToCamera, double x, double y, double z)>();
            foreach (var image in m_Images)
            {
                if (!ColouriserUtilities.ReadJpeg(Path.Combine(m_BasePath, image.FileName), m_Trace, out var mat, out errorMessage))
                {
                    return false;
                }
                var pose = image.CreateTransformationMatrix() * m_CameraCalibration;
                cameras.Add((mat, pose.Inverse(), pose[0, 3], pose[1, 3], pose[2, 3]));
            }

            int column = 0, row = 0;
            double range = 0;
            for (var i = 0; i < m_X.Length; i++)
            {
                foreach (var camera in cameras.OrderBy(c => Math.Pow(c.x - m_X[i], 2) + Math.Pow(c.y - m_Y[i], 2) + Math.Pow(c.z - m_Z[i], 2)))
                {
                    var m = camera.worldToCamera;
                    var cx = m[0, 0] * m_X[i] + m[0, 1] * m_Y[i] + m[0, 2] * m_Z[i] + m[0, 3];
                    var cy = m[1, 0] * m_X[i] + m[1, 1] * m_Y[i] + m[1, 2] * m_Z[i] + m[1, 3];
                    var cz = m[2, 0] * m_X[i] + m[2, 1] * m_Y[i] + m[2, 2] * m_Z[i] + m[2, 3];
                    ColouriserUtilities.DeriveImagePoints(cx, cy, cz, camera.image.Cols / (2 * Math.PI), camera.image.Rows / Math.PI,
                        ref column, ref row, ref range);
                    if (range > m_MaxRange || (m_Mask is not null && m_Mask.EnclosesPoint(new Point2D(column, row))))
                    {
                        continue;
                    }
                    var colour = camera.image.At<Vec3b>(row, column);
                    information.SetRGB(i, new ushort[] { colour.Item2, colour.Item1, colour.Item0 });
                    break;
                }
            }

            m_Trace?.Invoke($"Coloured {information.RetrieveIndicesOfColouredPoints().Count():n0} of {m_X.Length:n0} points.");
            errorMessage = string.Empty;
            return true;
        }
    }
}
