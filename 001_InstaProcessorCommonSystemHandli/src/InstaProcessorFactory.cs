using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.General.FileHandling;
using GarviTor.PoseFileProcessing;
using GarviTor.Utilities.Collections;

namespace InstaProcessor.Common.SystemHandling
{
	/// <summary>
	/// Chooses a camera system processor from the text files directly inside one folder; subfolders
	/// are not searched.
	/// </summary>
	public static class InstaProcessorFactory
	{
		#region Creation

		/// <summary>
		/// Create the processor that matches the system type found from the text files in the camera data folder.
		/// </summary>
		/// <param name="cameraDataFolderPathIn">The folder where the data is.</param>
		/// <param name="dotGarvitorFileIn">The dot garvitor file. May be null</param>
		/// <param name="imagePoseFileCreatorSettings">Settings for the creation of the poses at image times.</param>
		/// <param name="imagePoseFilteringSettings">Settings for filtering of the image poses.</param>
		/// <param name="filterImages">True to filter the images spatially and compare them temporally to remove.</param>
		/// <param name="additionalTimeOffset">An additional offset in time in seconds.</param>
		/// <param name="imageTimesFileOut">The file that the image times, image pose matrix, and camera settings are written to. May be null.</param>
		/// <param name="imageTimesFileIn">The file to read image times, image pose matrix and camera settings from.</param>
		/// <param name="progressUpdater">progress reporter.</param>
		/// <param name="warningReporter">warning reporter.</param>
		/// <param name="errorMessage">error message reporter.</param>
		internal static InstaSystemProcessor CreateInstaProcessor(string cameraDataFolderPathIn,
			string dotGarvitorFileIn, ImagePoseFileCreatorSettings imagePoseFileCreatorSettings,
			ImagePoseFilteringSettings imagePoseFilteringSettings, bool filterImages, double additionalTimeOffset,
			string imageTimesFileOut, string imageTimesFileIn, Action<string> progressUpdater,
			Action<string> warningReporter, out string errorMessage)
		{
			// Cleared first so a returned processor always comes with an empty message; every null
			// return sets a reason.
			errorMessage = string.Empty;

			// Directory.EnumerateFiles throws if the folder does not exist, so a missing folder
			// surfaces as an exception rather than an error message.
			IEnumerable<string> files = Directory.EnumerateFiles(cameraDataFolderPathIn);
			if (CollectionUtilities.IsNullOrEmpty(files))
			{
				errorMessage = "No files in the camera data folder.";
				return null;
			}

			// The lazy query is re-enumerated by each check below, so the folder is listed again
			// each time rather than read once.
			IEnumerable<string> textFiles = files.Where(x => FileTypeUtilities.HasFileExtension(x, FileTypeUtilities.TextFileExtension));
			if (CollectionUtilities.IsNullOrEmpty(textFiles))
			{
				errorMessage = "No text files found in the camera data folder.";
				return null;
			}

			// Beta is checked before Alpha, so a folder holding files of both systems always gets
			// a Beta processor; swapping these checks changes that outcome.
			if (InstaBetaProcessor.ContainsBetaSystemFile(textFiles))
			{
				return new InstaBetaProcessor(cameraDataFolderPathIn, dotGarvitorFileIn,
					imagePoseFileCreatorSettings, imagePoseFilteringSettings, filterImages, additionalTimeOffset,
					imageTimesFileOut, imageTimesFileIn, progressUpdater, warningReporter);
			}

			if (InstaAlphaProcessor.ContainsAlphaSystemFile(textFiles))
			{
				return new InstaAlphaProcessor(cameraDataFolderPathIn, dotGarvitorFileIn,
					imagePoseFileCreatorSettings, imagePoseFilteringSettings, filterImages, additionalTimeOffset,
					imageTimesFileOut, imageTimesFileIn, progressUpdater, warningReporter);
			}

			// Reached when text files exist but none identify a known system.
			errorMessage = "System type cannot be determined from files in the camera data folder.";
			return null;
		}
		#endregion Creation
	}
}
