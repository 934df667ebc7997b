/*
 * Reduces an ordered list of image timestamps to the subset worth stitching. Trajectory points
 * matched to each image give a distance, linear speed and angular speed for every step between
 * consecutive images. A run of slow steps is treated as a static window and reduced to one best
 * image. While moving, an image is kept about every DistanceBetweenImagesUpperThreshold of travel.
 * Optional image types force non-static images in, and optional StaticPeriods narrow windows to
 * known time ranges. Settings, StaticPeriods and TrajectoryIndexOffset are read when
 * ChooseBestImagesToStitch runs, so they must be set before calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarviTor.Connect.Viewer;
using GarviTor.Revo.DataProcessing;


namespace GarviTor.PoseFileProcessing
{
    /// <summary>
    /// Filters the information provided to create .gsvision files (trajectory files and image stitching files).
    /// </summary>
    public class ImagePoseFiltering
    {
        /// <summary>
        /// Image timestamps indexed by image number; the returned list holds these same indices.
        /// </summary>
        double[] m_OrderedImageTimings;

        /// <summary>
        /// Optional type per image, indexed like the timings; null or empty turns off every
        /// type-based rule.
        /// </summary>
        ConnectImagePoseFile.ImageType[] m_OrderedImageTypes;

        RevoTrajectoryRPHPoint[] m_ZebTrajectoryPoints;


        /// <summary>
        /// Known static time ranges, consulted in list order. A period is used up only when a slow
        /// window has an image inside it.
        /// </summary>
        public IList<StaticPeriod> StaticPeriods { get; set; }

        /// <summary>
        /// Leaves the image types null, so only speeds, distances and StaticPeriods drive the
        /// selection.
        /// </summary>
        public ImagePoseFiltering(double[] orderedImageTimings, RevoTrajectoryRPHPoint[] zebTrajectoryPoints) : this(orderedImageTimings, null, zebTrajectoryPoints) { }
        /// <summary>
        /// Starts with the default thresholds; Update copies values in rather than keeping the
        /// passed object.
        /// </summary>
        ImagePoseFilteringSettings m_FilteringSettings = new ImagePoseFilteringSettings();


        /// <summary>
        /// Passed unchanged to TrajectoryMaths.GetMatchedRevoData when trajectory points are
        /// matched to images.
        /// </summary>
        public int TrajectoryIndexOffset { get; set; }

        public ImagePoseFiltering(double[] orderedImageTimings, ConnectImagePoseFile.ImageType[] orderedImageTypes, RevoTrajectoryRPHPoint[] zebTrajectoryPoints)
        {
            m_OrderedImageTimings = orderedImageTimings;
            m_OrderedImageTypes = orderedImageTypes;
            m_ZebTrajectoryPoints = zebTrajectoryPoints;
        }

        public void UpdateFilteringSettings(ImagePoseFilteringSettings filteringSettings)
        {
            m_FilteringSettings.Update(filteringSettings);
        }

        /// <summary>
        /// Selects the set of images that is most appropriate for stitching.
        /// </summary>
        public bool ChooseBestImagesToStitch(out List<int> imageIndicesToKeep, out Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages, out string errorMessage)
        {
            bool imageTypesAreUsed = m_OrderedImageTypes != null && m_OrderedImageTypes.Length > 0;

            indexedTrajectoryPointsAtImages = null;
            if (m_OrderedImageTimings == null || m_OrderedImageTimings.Length == 0)
            {
                imageIndicesToKeep = null;
                errorMessage = "No image info available to write to .gs-vision file.";
                return false;
            }

            // A distance threshold of exactly zero turns filtering off. Every image index is kept,
            // and indexedTrajectoryPointsAtImages stays null.
            if (m_FilteringSettings.DistanceBetweenImagesUpperThreshold == 0)
            {
                imageIndicesToKeep = Enumerable.Range(0, m_OrderedImageTimings.Length).ToList();
                errorMessage = string.Empty;
                return true;
            }

            if (!TrajectoryMaths.GetMatchedRevoData(m_OrderedImageTimings, 0, m_ZebTrajectoryPoints, TrajectoryIndexOffset, out indexedTrajectoryPointsAtImages, out errorMessage))
            {
                imageIndicesToKeep = null;
                return false;
            }
            if (indexedTrajectoryPointsAtImages == null || indexedTrajectoryPointsAtImages.Count == 0)
            {
                imageIndicesToKeep = null;
                errorMessage = "Could not get trajectory points at images.";
                return false;
            }

            //Effectively want to find segments of the trajectory that have slow linear and angular speeds (so they can be labelled Static).
            //Then within these segments, want to choose the image with the lowest angular speed to represent the static segment (or static with user motion).
            //Then we also add the first (or first optginoally marked for use for user motion) image to supercede (ie where trajectory speeds get quick at the start of recording - dropoffs of the back pack...).

            int[] imageIndicesToUse = indexedTrajectoryPointsAtImages.Select(x => x.Key).ToArray();
            // These lists are one shorter than imageIndicesToUse. Entry k describes the step from
            // position k to k+1, so step index x refers to the image at position x+1 throughout
            // the loop.
            List<double> imageDistancesTravelled, imageLinearSpeeds, imageRadiansTurned, imageAngularSpeeds;

            CalculateImageSpeedsAndDistances(m_OrderedImageTimings, imageIndicesToUse, indexedTrajectoryPointsAtImages.Select(x => x.Value).ToList(), out imageDistancesTravelled, out imageLinearSpeeds, out imageRadiansTurned, out imageAngularSpeeds);

            // Position 0, the first matched image, is always kept. Entries are positions in
            // imageIndicesToUse and are mapped to image indices only at the end.
            var optimalImages = new List<int>() { 0 };
            int nextStaticPeriodIndex = 0;
            double distToLastOptimalFrame = 0;
            for (int index = 0; index < imageDistancesTravelled.Count; index++)
            {
                // A step is slow only if both speeds are strictly below their thresholds. NaN or
                // infinite speeds from zero time gaps never count as slow.
                if (imageLinearSpeeds[index] < m_FilteringSettings.ImageLinearSpeedLowerThreshold && imageAngularSpeeds[index] < m_FilteringSettings.ImageAngularSpeedLowerThreshold)
                {
                    // Collects the whole run of consecutive slow steps, then steps back one so the
                    // for loop's increment lands on the first step that is not slow.
                    var currentWindow = new List<int>() { index++ };
                    while (index < imageDistancesTravelled.Count && imageLinearSpeeds[index] < m_FilteringSettings.ImageLinearSpeedLowerThreshold && imageAngularSpeeds[index] < m_FilteringSettings.ImageAngularSpeedLowerThreshold)
                    {
                        currentWindow.Add(index++);
                    }
                    index--;

                    bool userMotionFlagged = false;

                    if (imageTypesAreUsed)
                    {
                        // Every window image whose type is not static is kept outright.
                        var userMotionFlaggedImageIndices = currentWindow.Where(x => m_OrderedImageTypes[imageIndicesToUse[x + 1]] != ConnectImagePoseFile.ImageType.ImageTypeStaitc).ToList();
                        if (userMotionFlaggedImageIndices.Count > 0)
                        {
                            userMotionFlagged = true;
                            optimalImages.AddRange(userMotionFlaggedImageIndices.Select(x => x + 1));
                        }

                        //disregrad 'userMotionFlagged' frames from remainder of consideration
                        currentWindow = currentWindow.Where(x => m_OrderedImageTypes[imageIndicesToUse[x + 1]] != ConnectImagePoseFile.ImageType.ImageTypeUserMotion).ToList();
                        // If only user-motion images were in the window, it adds nothing more, and
                        // the travel distance restarts here.
                        if (currentWindow.Count < 1)
                        {
                            distToLastOptimalFrame = 0;
                            continue;
                        }
                    }

                    // If a period is pending and the window has images inside it, the window is
                    // narrowed to those images and the next period becomes pending. Otherwise the
                    // whole window is used and the period stays pending.
                    if (StaticPeriods != null && StaticPeriods.Count > 0 && nextStaticPeriodIndex < StaticPeriods.Count)
                    {
                        var currentWindowInStaticPeriod = currentWindow.Where(x => StaticPeriods[nextStaticPeriodIndex].StartTime <= m_OrderedImageTimings[imageIndicesToUse[x + 1]] && m_OrderedImageTimings[imageIndicesToUse[x + 1]] <= StaticPeriods[nextStaticPeriodIndex].EndTime).ToList();
                        if (currentWindowInStaticPeriod != null && currentWindowInStaticPeriod.Count > 0)
                        {
                            currentWindow = currentWindowInStaticPeriod;
                            nextStaticPeriodIndex++;
                        }
                    }

                    currentWindow = currentWindow.Distinct().ToList();
                    List<int> windowIndicesOrderedByLinearVelocity = currentWindow.OrderBy(x => imageLinearSpeeds[x]).ToList();
                    List<int> windowIndicesOrderedByAngularVelocity = currentWindow.OrderBy(x => imageAngularSpeeds[x]).ToList();
                    // Rank-sum choice: each image scores its place in the linear-speed order plus
                    // its place in the angular-speed order. Example: window [4,5,6] with linear
                    // order [5,4,6] and angular order [6,5,4] scores 3, 1 and 2, so step 5 wins.
                    List<int> indicesOfIndiciesOrderedByVelocity = new int[currentWindow.Count].ToList();
                    for (int x = 0; x < currentWindow.Count; x++)
                    {
                        indicesOfIndiciesOrderedByVelocity[currentWindow.IndexOf(windowIndicesOrderedByLinearVelocity[x])] += x;
                        indicesOfIndiciesOrderedByVelocity[currentWindow.IndexOf(windowIndicesOrderedByAngularVelocity[x])] += x;
                    }
                    int lowestSum = indicesOfIndiciesOrderedByVelocity.Min();
                    var lowestSumIndices = new List<int>();
                    for (int x = 0; x < indicesOfIndiciesOrderedByVelocity.Count; x++)
                    {
                        if (indicesOfIndiciesOrderedByVelocity[x] == lowestSum)
                        {
                            lowestSumIndices.Add(currentWindow[x]); //ie the actual reference to the image index on which filtering is also running
                        }
                    }
                    // Ties on the lowest score go to the lowest angular speed. If angular speeds
                    // are also equal, the earliest image in the window wins.
                    int addedImage = lowestSumIndices[0];
                    double addedImageAngVel = imageAngularSpeeds[addedImage];
                    for (int x = 1; x < lowestSumIndices.Count; x++)
                    {
                        if (imageAngularSpeeds[lowestSumIndices[x]] < addedImageAngVel)
                        {
                            addedImage = lowestSumIndices[x];
                            addedImageAngVel = imageAngularSpeeds[lowestSumIndices[x]];
                        }
                    }
                    //to be robust to non-colour scanned dataset where the first static lies at the start of acquisition, want to make sure all these images (that might not be user flagged), flagged as static are kept
                    if (!userMotionFlagged || m_OrderedImageTypes[imageIndicesToUse[addedImage + 1]] == ConnectImagePoseFile.ImageType.ImageTypeStaitc)
                    {
                        optimalImages.Add(addedImage + 1);
                    }
                    distToLastOptimalFrame = 0;
                }
                else if (imageTypesAreUsed && m_OrderedImageTypes[imageIndicesToUse[index + 1]] != ConnectImagePoseFile.ImageType.ImageTypeStaitc)
                {
                    optimalImages.Add(index + 1);
                    distToLastOptimalFrame = 0;
                }
                else
                {
                    // Moving step: travel accumulates until it passes the threshold. Then
                    // whichever image is nearer the threshold is kept.
                    distToLastOptimalFrame += imageDistancesTravelled[index];

                    if (distToLastOptimalFrame > m_FilteringSettings.DistanceBetweenImagesUpperThreshold)
                    {
                        // Compares how far the earlier image (position index) falls short with how
                        // far the later one (index+1) overshoots. With threshold 2: 1.8 before
                        // plus a 0.5 step gives 0.2 short against 0.3 over, so position index is
                        // kept and the count restarts at 0.5. 1.5 plus 1.0 gives 0.5 against 0.5,
                        // so index+1 is kept and the count restarts at 0.
                        double currentFrameDistanceFromThreshold = m_FilteringSettings.DistanceBetweenImagesUpperThreshold - (distToLastOptimalFrame - imageDistancesTravelled[index]);
                        double nextFrameDistanceFromThreshold = distToLastOptimalFrame - m_FilteringSettings.DistanceBetweenImagesUpperThreshold;

                        if (currentFrameDistanceFromThreshold < nextFrameDistanceFromThreshold)
                        {
                            // The earlier image is added only if it is later in time than the last
                            // kept image; otherwise the accumulated distance is left unchanged.
                            if (m_OrderedImageTimings[imageIndicesToUse[optimalImages.Last()]] < m_OrderedImageTimings[imageIndicesToUse[index]])
                            {
                                optimalImages.Add(index);
                                distToLastOptimalFrame = imageDistancesTravelled[index];
                            }
                            // A single step longer than the threshold also keeps the later image
                            // and resets the count to 0.
                            if (imageDistancesTravelled[index] > m_FilteringSettings.DistanceBetweenImagesUpperThreshold)
                            {
                                optimalImages.Add(index + 1);
                                distToLastOptimalFrame = 0;
                            }
                        }
                        else
                        {
                            optimalImages.Add(index + 1);
                            distToLastOptimalFrame = 0;
                        }
                    }
                }
            }

            // Duplicates are removed and positions sorted before they are mapped back to the
            // caller's image indices.
            imageIndicesToKeep = optimalImages.Distinct().OrderBy(x => x).Select(x => imageIndicesToUse[x]).ToList();

            return true;
        }

        /// <summary>
        /// Fills four parallel lists with one entry per consecutive pair of matched points. Timings
        /// are looked up through imageIndicesToUse, so the points must be in the same order as
        /// those indices.
        /// </summary>
        void CalculateImageSpeedsAndDistances(double[] imageTimings, int[] imageIndicesToUse, List<RevoTrajectoryRPHPoint> trajectoryPointsAtImages, out List<double> imageDistancesTravelled, out List<double> imageLinearSpeeds, out List<double> imageRadiansTurned, out List<double> imageAngularSpeeds)
        {
            imageDistancesTravelled = new List<double>();
            imageLinearSpeeds = new List<double>();
            imageRadiansTurned = new List<double>();
            imageAngularSpeeds = new List<double>();

            for (int i = 1; i < trajectoryPointsAtImages.Count; i++)
            {
                // A zero gap gives infinite or NaN speeds under double division rather than an
                // exception.
                double imageTimeDifference = imageTimings[imageIndicesToUse[i]] - imageTimings[imageIndicesToUse[i - 1]];

                RevoTrajectoryRPHPoint currentTrajPoint = trajectoryPointsAtImages[i];
                RevoTrajectoryRPHPoint prevTrajPoint = trajectoryPointsAtImages[i - 1];

                imageDistancesTravelled.Add(Math.Sqrt(Math.Pow(currentTrajPoint.X - prevTrajPoint.X, 2) + Math.Pow(currentTrajPoint.Y - prevTrajPoint.Y, 2) + Math.Pow(currentTrajPoint.Z - prevTrajPoint.Z, 2)));
                imageLinearSpeeds.Add(imageDistancesTravelled[i - 1] / imageTimeDifference);

                var currentRot = new System.Numerics.Quaternion((float)currentTrajPoint.QX, (float)currentTrajPoint.QY, (float)currentTrajPoint.QZ, (float)currentTrajPoint.QW);
                // Negating the vector part conjugates the previous rotation, which is its inverse
                // for a unit quaternion. Multiplying it by the current rotation gives the relative
                // turn, whose angle is 2·atan2(|vector part|, scalar part). An unchanged
                // orientation gives a vector part of 0 and an angle of 0.
                var prevRot = new System.Numerics.Quaternion(-1.0f * (float)prevTrajPoint.QX, -1.0f * (float)prevTrajPoint.QY, -1.0f * (float)prevTrajPoint.QZ, (float)prevTrajPoint.QW);

                var w = prevRot * currentRot;
                imageRadiansTurned.Add(Math.Abs(2.0 * Math.Atan2(Math.Sqrt(Math.Pow(w.X, 2) + Math.Pow(w.Y, 2) + Math.Pow(w.Z, 2)), w.W)));
                imageAngularSpeeds.Add(imageRadiansTurned[i - 1] / imageTimeDifference);
            }
        }
    }
}
