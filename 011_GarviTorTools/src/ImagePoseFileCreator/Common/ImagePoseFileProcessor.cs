/*
 * Thins a set of timestamped stitched images against a scanner trajectory and then writes camera
 * pose files for the images that remain. ChooseBestImagesToStitch matches image times to
 * trajectory points. It then keeps one image per still run of intervals, plus images spaced
 * roughly by a distance threshold. CreateFiles reads the trajectory and the system calibration and
 * moves each matched trajectory pose to the camera by lever arms and angle offsets. It then writes
 * a gs-vision file, plus Orbit and TerraPhoto files when their output paths are set; the private
 * fields carry state between these steps, so they run in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.Connect.Viewer;
using GarviTor.Maths.Quaternions;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.LeverArms;
using GarviTor.Utilities.DataProcessing;
using GarviTor.Utilities.FileHandling;
using GarviTor.General;
using GarviTor.General.JsonUtilities;
using GarviTor.General.Logging;
using GarviTor.OrbitUtilities;
using GarviTor.Vision;
using GarviTor.Vision.Calibration;
using GarviTor.Spatial;
using GarviTor.DataFiles.DataFileUtilities;
using Logger = GarviTor.General.Logging.Logger;
using GarviTor.TerraUtilities;
using GarviTor.Tools.VisionStitcher.Common;
using Stitcher.Common;

namespace GarviTor.Tools.ImagePoseFileCreator.Common
{
	public class ImagePoseFileProcessor
	{
		/// <summary>
		/// Horizon and Orbis are read with the Horizon trajectory reader and get a Horizon
		/// trajectory pose in the gs-vision file; every other value uses the plain reader and no
		/// trajectory pose.
		/// </summary>
		public enum ScannerType
		{ 
			Horizon,
			Revo,
			RevoRT,
			Orbis,
		}

		readonly ImagePoseFileCreatorSettings m_ImagePoseFileCreatorSettings;
		readonly Logger m_Logger;
		/// <summary>
		/// Filled by CreateFiles when it reads the trajectory.
		/// </summary>
		RevoTrajectoryRPHPoint[] m_ZebTrajectoryPoints;
		ImagePathAndTime[] m_OrderedImageFileNamesAndTimes;
		/// <summary>
		/// File paths in the same order as m_ImageTimes and m_CameraPosesAtImages; the writers pair
		/// them by index.
		/// </summary>
		string[] m_ImageFilePathsOnTrajectory;
		string m_CameraDevice = "";
		string m_CameraDeviceVersion = "";
		/// <summary>
		/// Lever arms in X, Y, Z and angle offsets in Roll, Pitch, Heading; null angles count as
		/// zero.
		/// </summary>
		PoseData m_CameraCalibrationInfo;
		PoseData[] m_CameraPosesAtImages;
		double[] m_ImageTimes;

		public ImagePoseFileProcessor(ImagePoseFileCreatorSettings imagePoseFileCreatorSettings, Logger logger)
		{
			m_ImagePoseFileCreatorSettings = imagePoseFileCreatorSettings;
			m_Logger = logger;
		}
		

		/// <summary>
		/// Returns false with a message on any failure. On success, imagePairs is replaced, while
		/// the out dictionary keeps every matched trajectory point.
		/// </summary>
		public bool ChooseBestImagesToStitch(ref Dictionary<double, VisionBatchStitcher.ImagePair> imagePairs, out Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages, out string errorMessage)
		{
			IList<StaticPeriod> staticPeriods = null;
			indexedTrajectoryPointsAtImages = new Dictionary<int, RevoTrajectoryRPHPoint>();
			
			if (imagePairs == null || imagePairs.Count == 0)
			{
				errorMessage = "No image info available to write to .gs-vision file.";
				return false;
			}
			if (!ValidateInputs(out errorMessage))
				return false;
		

			// _____________ Get matching trajectory points at images _____________

			RevoTrajectoryRPHPoint[] zebTrajectoryPoints = [];
			if (m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Horizon || m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Orbis)
			{
				if (!RevoTrajectoryRPHPoint.CreateFromFileForHorizon(m_ImagePoseFileCreatorSettings.ZebTrajectoryFileIn, out zebTrajectoryPoints, out errorMessage)) return false;
			}
			else if (!RevoTrajectoryRPHPoint.CreateFromFile(m_ImagePoseFileCreatorSettings.ZebTrajectoryFileIn, out zebTrajectoryPoints, out errorMessage)) return false;

			// Image keys are passed as the times to match, together with the configured index
			// offset.
			if (!TrajectoryMaths.GetMatchedRevoDataAtTimes(imagePairs.Select(x => x.Key).ToArray(), 0, zebTrajectoryPoints, m_ImagePoseFileCreatorSettings.TrajectoryIndexOffset, out indexedTrajectoryPointsAtImages, out errorMessage)) return false;
			
			if (indexedTrajectoryPointsAtImages == null ||indexedTrajectoryPointsAtImages.Count == 0)
			{
				errorMessage = "Could not get trajectory points at images.";
				return false;
			}
			// A ref parameter cannot be captured in a lambda, so the dictionary is copied to a
			// local first.
			var tempImagePairs = imagePairs;
			// Keeps only images that got a trajectory point, keyed by that point's TimeStamp. The
			// lookup throws unless the timestamp equals an original image key exactly.
			imagePairs = indexedTrajectoryPointsAtImages.Select(x => (x.Value.TimeStamp, tempImagePairs[x.Value.TimeStamp])).ToDictionary();

			// A zero upper distance threshold turns thinning off and keeps every matched image.
			if (m_ImagePoseFileCreatorSettings.DistanceBetweenImagesUpperThreshold == 0) return true;

			var distancesBetweenImages = new List<double>();
			var imageLinearSpeeds = new List<double>();

			var rotationsBetweenImages = new List<double>();
			var imageAngularSpeeds = new List<double>();

			var allImagePairKeys = imagePairs.Select(x => x.Key).ToList();


			var allTrajectoryPoints = indexedTrajectoryPointsAtImages.Select(x => x.Value).ToList();

			// Entry i-1 of each list describes the interval from image i-1 to image i, so the
			// lists hold one entry fewer than there are images.
			for (var i = 1; i < indexedTrajectoryPointsAtImages.Count; i++)
			{
				var timeDifference = allImagePairKeys[i] - allImagePairKeys[i - 1];

				var trajectoryPoint1 = allTrajectoryPoints[i];
				var trajectoryPoint2 = allTrajectoryPoints[i - 1];

				distancesBetweenImages.Add(Math.Sqrt(Math.Pow(trajectoryPoint1.X - trajectoryPoint2.X, 2) + Math.Pow(trajectoryPoint1.Y - trajectoryPoint2.Y, 2) + Math.Pow(trajectoryPoint1.Z - trajectoryPoint2.Z, 2)));
				imageLinearSpeeds.Add(distancesBetweenImages[i - 1]/timeDifference);

				var q1 = new System.Numerics.Quaternion((float)trajectoryPoint1.QX, (float)trajectoryPoint1.QY, (float)trajectoryPoint1.QZ, (float)trajectoryPoint1.QW);
				// Negating the vector part gives the conjugate of the previous orientation, so
				// delta is the rotation from the previous image to the current one.
				var q2 = new System.Numerics.Quaternion((float)(-1 * trajectoryPoint2.QX), (float)(-1 * trajectoryPoint2.QY), (float)(-1 * trajectoryPoint2.QZ), (float)trajectoryPoint2.QW);

				var delta = q2 * q1;
				// Rotation angle is 2·atan2(|xyz|, w); a 90° turn about Z gives delta (0, 0,
				// 0.707, 0.707) and an angle of π/2.
				rotationsBetweenImages.Add(Math.Abs(2 * Math.Atan2(Math.Sqrt(Math.Pow(delta.X, 2) + Math.Pow(delta.Y, 2) + Math.Pow(delta.Z, 2)), delta.W)));
				imageAngularSpeeds.Add(rotationsBetweenImages[i - 1] / timeDifference);
			}
			
			// The first image is always kept.
			var newImagePairsKeys = new List<double>() { allImagePairKeys[0] };

			IList<GeoXYZDataPoint> userEventPoints = null;
			// Static periods come from user events in the trajectory and diagnostics files; a
			// failure here aborts the whole selection.
			if (!DataFiles.DataFileUtilities.UserEventUtilities.DeriveStaticsFromUserEvents(m_Logger, m_ImagePoseFileCreatorSettings.ZebTrajectoryFileIn, m_ImagePoseFileCreatorSettings.DiagnosticsFileIn, ref staticPeriods, ref userEventPoints, ref errorMessage))
				return false;

			var nextStaticPeriodIndex = 0;
			double distanceSinceLastImage = 0;
			for (var i = 0; i < distancesBetweenImages.Count; i++)
			{

				// An interval counts as still only when both its linear and its angular speed are
				// below their lower thresholds.
				if (imageLinearSpeeds[i] < m_ImagePoseFileCreatorSettings.ImageLinearSpeedLowerThreshold && imageAngularSpeeds[i] < m_ImagePoseFileCreatorSettings.ImageAngularSpeedLowerThreshold)
				{
					// Collects the whole run of consecutive still intervals. The decrement after
					// the loop leaves i on the run's last interval, so the for loop resumes just
					// after the run.
					var nearbyStaticImages = new List<int>() { i++ };
					while (i < distancesBetweenImages.Count && (imageLinearSpeeds[i] < m_ImagePoseFileCreatorSettings.ImageLinearSpeedLowerThreshold && imageAngularSpeeds[i] < m_ImagePoseFileCreatorSettings.ImageAngularSpeedLowerThreshold))
					{
						nearbyStaticImages.Add(i++);
					}
					i--;

					// Static periods are consumed in order. If the run has intervals whose end
					// image falls in the next unused period, the run shrinks to those and that
					// period is used up; otherwise the whole run is kept.
					if (staticPeriods != null && staticPeriods.Count > 0 && nextStaticPeriodIndex < staticPeriods.Count)
					{
						var imagesInCurrentPeriod = nearbyStaticImages
							.Where(x => (staticPeriods[nextStaticPeriodIndex].StartTime <= allImagePairKeys[x + 1]) && (allImagePairKeys[x + 1] <= staticPeriods[nextStaticPeriodIndex].EndTime))
							.ToList();
						if (imagesInCurrentPeriod != null && imagesInCurrentPeriod.Count > 0)
						{
							nearbyStaticImages = imagesInCurrentPeriod;
							nextStaticPeriodIndex++;
						}
					}

					var orderedImageLinearSpeeds =
						nearbyStaticImages.OrderBy(x => imageLinearSpeeds[x]).ToList();
					var orderedImageAngularSpeeds =
						nearbyStaticImages.OrderBy(x => imageAngularSpeeds[x]).ToList();

					// Indexed by interval minus the run's first interval; each slot sums the
					// interval's rank by linear speed and by angular speed.
					var aggregateOrdering = new List<int>(new int[nearbyStaticImages.Count]);
					
					for (var j = 0; j < nearbyStaticImages.Count; j++)
					{
						// Example: for intervals 4, 5, 6 with linear speeds 0.02, 0.01, 0.03 and
						// angular speeds 0.1, 0.3, 0.2, the rank sums are 1, 2, 3, so interval 4
						// wins.
						aggregateOrdering[orderedImageLinearSpeeds[j] - nearbyStaticImages[0]] += j;
						aggregateOrdering[orderedImageAngularSpeeds[j] - nearbyStaticImages[0]] += j;
					}

					var bestIndices = aggregateOrdering.Min();
					var indicesOfBestIndices = new List<int>();
					for (var j = 0; j < aggregateOrdering.Count; j++)
					{
						if (aggregateOrdering[j] == bestIndices)
							indicesOfBestIndices.Add(j + nearbyStaticImages[0]);
					}

					// Ties on rank sum go to the lowest angular speed; on an exact tie the
					// earliest interval stays.
					var optimalImageIndex = indicesOfBestIndices[0];
					var optimalAngularSpeed = imageAngularSpeeds[optimalImageIndex];
					for (var j = 1; j < indicesOfBestIndices.Count; j++)
					{
						if (imageAngularSpeeds[indicesOfBestIndices[j]] < optimalAngularSpeed)
						{
							optimalImageIndex = indicesOfBestIndices[j];
							optimalAngularSpeed = imageAngularSpeeds[indicesOfBestIndices[j]];
						}
					}

					// The chosen interval's end image is kept, and distance counting restarts from
					// it.
					newImagePairsKeys.Add(allImagePairKeys[optimalImageIndex + 1]);
					distanceSinceLastImage = 0;
				}
				else
				{
					// Moving interval: distance builds up until it passes the upper threshold.
					distanceSinceLastImage += distancesBetweenImages[i];

					if (distanceSinceLastImage > m_ImagePoseFileCreatorSettings.DistanceBetweenImagesUpperThreshold)
					{

						// Compares how far the distance before this interval falls short of the
						// threshold with how far the distance after it overshoots. Example with
						// threshold 5: 4.5 before and 2 now gives 0.5 against 1.5, so the
						// interval's start image is chosen; 2 before and 3.5 now gives 3 against
						// 0.5, so the end image is chosen.
						if (m_ImagePoseFileCreatorSettings.DistanceBetweenImagesUpperThreshold - (distanceSinceLastImage - distancesBetweenImages[i]) < (distanceSinceLastImage - m_ImagePoseFileCreatorSettings.DistanceBetweenImagesUpperThreshold))
						{
							// The start image is added only if it is later than the last kept
							// image, so no key is added twice; counting then restarts with this
							// interval's length.
							if (newImagePairsKeys.Last() < allImagePairKeys[i])
							{
								newImagePairsKeys.Add(allImagePairKeys[i]);
								distanceSinceLastImage = distancesBetweenImages[i];
							}

							// An interval longer than the threshold by itself also adds its end
							// image; with 4.5 before and 6 now, both images are kept.
							if (distancesBetweenImages[i] > m_ImagePoseFileCreatorSettings.DistanceBetweenImagesUpperThreshold)
							{
								newImagePairsKeys.Add(allImagePairKeys[i + 1]);
								distanceSinceLastImage = 0;
							}
						}
						else
						{
							newImagePairsKeys.Add(allImagePairKeys[i + 1]);
							distanceSinceLastImage = 0;
						}
					}
				}
			}
			
			var tempDictionary = imagePairs;
			// Rebuilds imagePairs in selection order from the kept keys; the copy to a local is
			// for the same lambda reason as above.
			imagePairs = newImagePairsKeys.Select(x => (x, tempDictionary[x])).ToDictionary();

			return true;
		}

		/// <summary>
		/// Expects the outputs of ChooseBestImagesToStitch. imagePairs sets the image file list,
		/// and each trajectory point's key is used as an index into that list.
		/// </summary>
		public bool CreateFiles(Dictionary<double, VisionBatchStitcher.ImagePair> imagePairs, Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages, out string errorMessage)
		{
			if (imagePairs == null || imagePairs.Count == 0)
			{
				errorMessage = "No image data available to write to .gs-vision file.";
				return false;
			}
			// Must be set before ExtractImageFilePathsOnTrajectory, which reads it.
			m_OrderedImageFileNamesAndTimes =  imagePairs.Select(x => (new ImagePathAndTime(x.Key, x.Value.StitchedFilePath, ConnectImagePoseFile.ImageType.UserImage))).ToArray();
			
			if (!ValidateInputs(out errorMessage))
				return false;

			// Creates folders only for output paths that are set.
			if (!CreateRequiredFolders(out errorMessage))
				return false;



			// _____________ Get trajectory points at images along path _____________

			m_Logger.Info("Starting image pose file processing...");

			if (m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Horizon || m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Orbis)
			{
				if (!RevoTrajectoryRPHPoint.CreateFromFileForHorizon(m_ImagePoseFileCreatorSettings.ZebTrajectoryFileIn, out m_ZebTrajectoryPoints, out errorMessage)) return false;
			}
			else if (!RevoTrajectoryRPHPoint.CreateFromFile(m_ImagePoseFileCreatorSettings.ZebTrajectoryFileIn, out m_ZebTrajectoryPoints, out errorMessage)) return false;



			// _____________ Camera calibration _____________

			if (!GetCameraCalibrationInformation(out errorMessage))
				return false;

			// Runs after the calibration has loaded, just before the pose loop, which fills times
			// and poses in the same order.
			ExtractImageFilePathsOnTrajectory(indexedTrajectoryPointsAtImages);


			// _____________ Apply camera calibration to trajectory points _____________ 

			var trajectoryPointsAtImages = indexedTrajectoryPointsAtImages.Select(x => x.Value).ToArray();

			m_CameraPosesAtImages = new PoseData[trajectoryPointsAtImages.Length];
			m_ImageTimes = new double[trajectoryPointsAtImages.Length];

			var cameraLeverArms = new GeoXYZDataPoint(m_CameraCalibrationInfo.X, m_CameraCalibrationInfo.Y, m_CameraCalibrationInfo.Z);
			for (var i = 0; i < trajectoryPointsAtImages.Length; i++)
			{
				var trajectoryPoint = trajectoryPointsAtImages[i];
				var correctedZebPositionRotation = new System.Numerics.Quaternion();
				// Turns the trajectory attitude into a rotation so the body-frame lever arms can
				// be rotated into the trajectory frame.
				QuaternionConversions.QuaternionFromRPH(trajectoryPoint.Roll, trajectoryPoint.Pitch, trajectoryPoint.Heading, out correctedZebPositionRotation);

				var correctedLeverArmsCameraPosition = new GeoXYZDataPoint();
				// Camera position is the trajectory position plus the rotated lever arm; a failure
				// stops the whole run.
				if (!QuaternionLeverArms.RotateAndApplyLeverArms(new GeoXYZDataPoint(trajectoryPoint.X, trajectoryPoint.Y, trajectoryPoint.Z),
							cameraLeverArms, correctedZebPositionRotation, out correctedLeverArmsCameraPosition, out errorMessage))
					return false;

				// Calibration angle offsets are added to the trajectory angles component by
				// component, and each result is passed through Angles.CoerceAngleTo180.
				var correctedCameraRoll = Angles.CoerceAngleTo180(trajectoryPoint.Roll + (m_CameraCalibrationInfo.Roll ?? 0));
				var correctedCameraPitch = Angles.CoerceAngleTo180(trajectoryPoint.Pitch + (m_CameraCalibrationInfo.Pitch ?? 0));
				var correctedCameraHeading = Angles.CoerceAngleTo180(trajectoryPoint.Heading + (m_CameraCalibrationInfo.Heading ?? 0));
				
				m_CameraPosesAtImages[i] = new PoseData(
					correctedLeverArmsCameraPosition.X,
					correctedLeverArmsCameraPosition.Y,
					correctedLeverArmsCameraPosition.Z,
					correctedCameraRoll,
					correctedCameraPitch,
					correctedCameraHeading
					);

				m_ImageTimes[i] = trajectoryPoint.TimeStamp;
			}

			

			// _____________ Depending on settings, write gs-vision _____________

			if (!WriteOutputFiles(out errorMessage))
				return false;

			m_Logger.Info("Image pose file processing complete.");
			
			return true;
		}
		
		/// <summary>
		/// Both the trajectory and the system calibration file must be readable; both public
		/// methods call this first.
		/// </summary>
		private bool ValidateInputs(out string errorMessage)
		{
			if (!FileUtilities.ValidateFileForReading(m_ImagePoseFileCreatorSettings.ZebTrajectoryFileIn, "ZEB trajectory", out errorMessage))
				return false;
			if (!FileUtilities.ValidateFileForReading(m_ImagePoseFileCreatorSettings.SystemCalibrationFileIn, "camera calibration", out errorMessage))
				return false;

			return true;
		}

		private bool CreateRequiredFolders(out string errorMessage)
		{
			if (!CreateFolderIfFileSpecified(m_ImagePoseFileCreatorSettings.GSVisionFileOut, "gs-vision", out errorMessage))
				return false;
			if (!CreateFolderIfFileSpecified(m_ImagePoseFileCreatorSettings.OrbitFileOut, "Orbit", out errorMessage))
				return false;
			if (!CreateFolderIfFileSpecified(m_ImagePoseFileCreatorSettings.TerraFileOut, "TerraPhoto", out errorMessage))
				return false;

			errorMessage = "";
			return true;
		}

		/// <summary>
		/// An empty or null path is not an error; no folder is made for it.
		/// </summary>
		private bool CreateFolderIfFileSpecified(string filePath, string fileId, out string errorMessage)
		{
			errorMessage = "";
			if (!string.IsNullOrEmpty(filePath) && !FolderUtilities.CreateFolderForFile(filePath, fileId, ref errorMessage)) return false;

			return true;
		}

		private bool GetCameraCalibrationInformation(out string errorMessage)
		{
			var cameraCalibration = JsonFileIO<CameraCalibrationFile>.ReadFromFile(
					m_ImagePoseFileCreatorSettings.SystemCalibrationFileIn, "system calibration", out errorMessage);
			if (cameraCalibration == null)
				return false;

			// Only the first calibration read on an instance is kept, but the camera device
			// strings are overwritten on every call.
			if (m_CameraCalibrationInfo == null)
				m_CameraCalibrationInfo = cameraCalibration.SystemCalibration;

			// Save the camera's device info 
			m_CameraDevice = cameraCalibration.MetaData.Hardware.CameraType;
			m_CameraDeviceVersion = cameraCalibration.MetaData.Hardware.CameraVersion;
			
			return true;
		}

		/// <summary>
		/// Fills m_ImageFilePathsOnTrajectory so its order matches the trajectory points used for
		/// m_ImageTimes and m_CameraPosesAtImages.
		/// </summary>
		private void ExtractImageFilePathsOnTrajectory(Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages)
		{
			m_ImageFilePathsOnTrajectory = new string[indexedTrajectoryPointsAtImages.Count];
			// If some of the trajectory points don't correspond to an image, then one needs to get the file name/path from the index
			if (indexedTrajectoryPointsAtImages.Count < m_OrderedImageFileNamesAndTimes.Length)
			{
				var imageFilePathIndex = 0;
				// Fewer points than images: each point's key selects its image from the ordered
				// list.
				foreach (var point in indexedTrajectoryPointsAtImages)
				{
					m_ImageFilePathsOnTrajectory[imageFilePathIndex++] = m_OrderedImageFileNamesAndTimes[point.Key].FilePath;
				}
			}
			else
			{
				// Otherwise every image path is used in its list order.
				m_ImageFilePathsOnTrajectory = m_OrderedImageFileNamesAndTimes.Select(x => x.FilePath).ToArray();
			}
		}
		
		/// <summary>
		/// The gs-vision file is always written first; its failure skips the others. Orbit and
		/// TerraPhoto files are written only when their paths are set, and they get bare file names
		/// instead of full paths.
		/// </summary>
		private bool WriteOutputFiles(out string errorMessage)
		{
			if (!WriteGsVisionFile(out errorMessage))
				return false;

			if (!string.IsNullOrEmpty(m_ImagePoseFileCreatorSettings.OrbitFileOut))
			{
				if (!OrbitImagePoseFile.WriteFileWithAngleConversion(m_ImagePoseFileCreatorSettings.OrbitFileOut, 
					m_ImageFilePathsOnTrajectory.Select(x => Path.GetFileName(x)).ToArray(), 
					m_ImageTimes, m_CameraPosesAtImages, out errorMessage))
					return false;
			}

			if (!string.IsNullOrEmpty(m_ImagePoseFileCreatorSettings.TerraFileOut))
			{ 
				if (!TerraImagePoseFile.WriteFileWithAngleConversion(m_ImagePoseFileCreatorSettings.TerraFileOut, 
					m_ImageFilePathsOnTrajectory.Select(x => Path.GetFileName(x)).ToArray(), 
					m_ImageTimes, m_CameraPosesAtImages, out errorMessage))
					return false;
			}

			return true;
		}

		private bool WriteGsVisionFile(out string errorMessage)
		{
			PoseData trajectoryPose = null;
			if (m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Horizon || m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Orbis)
			{
				// The fifth argument is pitch, matching the roll, pitch, heading order used for
				// camera poses, so Horizon and Orbis data carry a fixed pitch rotation.
				trajectoryPose = new PoseData(0, 0, 0, 0, RevoTrajectoryRPHPoint.HorizonRotationAroundYDegrees, 0);
			}

			// The view pose holds only the lever arms with no rotation, while the camera pose
			// holds only the calibration angles at the origin. The per-image poses already include
			// both.
			var viewPose = new PoseData(m_CameraCalibrationInfo.X, m_CameraCalibrationInfo.Y, m_CameraCalibrationInfo.Z, System.Numerics.Quaternion.Identity, false);
			var cameraPose = new PoseData(0, 0, 0, m_CameraCalibrationInfo.Roll ?? 0, m_CameraCalibrationInfo.Pitch ?? 0, m_CameraCalibrationInfo.Heading ?? 0, false);

			return ConnectImagePoseFile.WriteV3VisionFile(m_ImagePoseFileCreatorSettings.GSVisionFileOut, m_ImagePoseFileCreatorSettings.DatasetName, m_CameraDevice, m_CameraDeviceVersion,
				m_ImagePoseFileCreatorSettings.ZebTrajectoryFileIn, trajectoryPose, viewPose, cameraPose, m_ImageTimes, m_ImageFilePathsOnTrajectory, m_CameraPosesAtImages, 
				out errorMessage);
		}
	}
}
