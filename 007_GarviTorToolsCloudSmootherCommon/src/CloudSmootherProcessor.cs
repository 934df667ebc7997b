/*
 * Smooths a LAS/LAZ point cloud one block at a time instead of all at once: points are sorted by
 * x, the sorted order is cut into blocks of about fifty million points, and the MLS smoothing
 * filter runs on each block in turn. Run chains the stages through temporary binary files. The
 * split writes each block with an overlap of neighbouring points on both sides, and the smoothing
 * pass rewrites each file with filtered coordinates. The merge copies only each block's own points
 * into full-size arrays indexed by original position, and the last stage restores the centring
 * offsets and writes the output file. Each stage reports failure through a false return and an
 * error message, and Run stops at the first one; the nested BlockFile keeps the ranges and record
 * count its later reads depend on, so each file has to be written before it is read.
 */
using GarviTor.General.Extensions;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.PCL.DllWrapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GarviTor.General.Logging;
using GarviTor.Utilities.FileHandling;
using laszip.net;

namespace GarviTor.Tools.CloudSmoother.Common
{
    public class CloudSmootherProcessor
    {
        /// <summary>
        /// Supplies only the input and output paths here; the radii and the block size are read
        /// from static members of the settings type.
        /// </summary>
        private readonly CloudSmootherSettings                      m_CloudSmootherSettings;
        private readonly GarviTor.General.Logging.Logger             m_Logger;

        public CloudSmootherProcessor(CloudSmootherSettings cloudSmootherSettings, Logger logger)
        {
            m_CloudSmootherSettings       = cloudSmootherSettings;

            m_Logger                      = logger;
        }

        /// <summary>
        /// Returns true only when the split, smoothing, merge, folder cleanup and output write all
        /// succeed; on the first failure it returns false with that stage's message and skips the
        /// rest. The centre offsets and original point count from the split are carried unchanged
        /// into the merge and write stages, which need them to size the buffers and undo the
        /// centring.
        /// </summary>
        public bool Run(out string errorMessage)
        {
            //splitting cloud
            if (!SplitCloudIntoBlockFiles
            (
                out int originalPointCount,
                out string temporaryBlockStorageDirectory,
                out List<BlockFile> blockFiles,
                out double centredX,
                out double centredY,
                out double centredZ,
                out errorMessage
            ))
            {
                return false;
            }


            //smoothing points in block files
            if (!SmoothPointsInBlockFiles(ref blockFiles, out errorMessage))
            {
                return false;
            }


            //reading points into buffers
            if (!ReadPointsIntoBuffers
            (
                originalPointCount,
                blockFiles,
                out double[] xValues,
                out double[] yValues,
                out double[] zValues,
                out errorMessage
            ))
            {
                return false;
            }


            //deleting directory containing temporary block files
            try
            {
                Directory.Delete(temporaryBlockStorageDirectory, true);
            }

            catch (Exception ex)
            {
                errorMessage = "Directory deletion error: " + ex.Message;
                return false;
            }


            //writing modified LASZ file
            if (!WriteLASZFile
            (
                xValues,
                yValues,
                zValues,
                centredX,
                centredY,
                centredZ,
                out errorMessage
            ))
            {
                return false;
            }


            return true;
        }


        #region splitting cloud


        /// <summary>
        /// Produces one temporary file per block and returns, through out parameters, the point
        /// count, the temporary folder, the block list and the centre offsets the later stages
        /// need. The x order comes from a first, x-only read of the input and the coordinates from
        /// a second, full read; both must list points in the same order, because sorted positions
        /// from the first are used as indices into the arrays of the second.
        /// </summary>
        private bool SplitCloudIntoBlockFiles
        (
            out int                                 originalPointCount,
            out string                              temporaryBlockStorageDirectory,
            out List<BlockFile>                     blockFiles,
            out double                              centredX,
            out double                              centredY,
            out double                              centredZ,
            out string                              errorMessage
        )
        {
            //init
            DateTime overallStartTime                           = DateTime.Now;
            m_Logger.SkipLine();
            m_Logger.Info("Spliting cloud...");

            originalPointCount                                  = 0;
            // The temporary folder sits beside the input file, so its location follows
            // LaszFileInPath.
            temporaryBlockStorageDirectory                      = Path.Combine(Path.GetDirectoryName(m_CloudSmootherSettings.LaszFileInPath), "Temp-Block-Storage");
            blockFiles                                          = new List<BlockFile>();

            centredX                                            = 0.0;
            centredY                                            = 0.0;
            centredZ                                            = 0.0;

            int blockCount                                      = 0;


            //order indices
            if (!GetXOrderedIndices(out int[] xOrderedIndices, out errorMessage))
            {
                return false;
            }

            // The x-only array used for sorting is unreachable once GetXOrderedIndices returns, so
            // a full collection here frees it before the whole cloud is loaded; the second Collect
            // picks up objects released by finalizers.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();


            //read x, y z
            if (!ReadLASZFile(out double[] xValues, out double[] yValues, out double[] zValues, out errorMessage))
            {
                return false;
            }

            // Kept so the merge stage can allocate output arrays matching the input length,
            // whatever number of records the blocks hold after smoothing.
            originalPointCount                                  = xValues.Length;


            //calculate extents and offset values
            double minX                                         = xValues.Min();
            double maxX                                         = xValues.Max();
            centredX                                            = (maxX + minX) / 2;

            double minY                                         = yValues.Min();
            double maxY                                         = yValues.Max();
            centredY                                            = (maxY + minY) / 2;

            double minZ                                         = zValues.Min();
            double maxZ                                         = zValues.Max();
            centredZ                                            = (maxZ + minZ) / 2;


            //offset values
            for (int i = 0; i < originalPointCount; i++)
            {
                xValues[i]                                      -= centredX;
                yValues[i]                                      -= centredY;
                zValues[i]                                      -= centredZ;
            }


            //removing and create new block storage directory
            if (Directory.Exists(temporaryBlockStorageDirectory))
            {
                try
                {
                    Directory.Delete(temporaryBlockStorageDirectory, true);
                }

                catch (Exception ex)
                {
                    errorMessage = "Directory deletion error: " + ex.Message;
                    return false;
                }
            }

            if (!FolderUtilities.CreateFolder(temporaryBlockStorageDirectory, ref errorMessage))
            {
                return false;
            }


            //get block count
            blockCount = (int)Math.Ceiling((double)xOrderedIndices.Length / CloudSmootherSettings.ApproximatePointGroupSize);


            //write block files
            DateTime startTime                                  = DateTime.Now;
            m_Logger.Info($"Writing data into {blockCount} block{(blockCount > 1 ? "s" : "")}");

            for (int i = 0; i < blockCount; i++)
            {
                DateTime blockStartTime                         = DateTime.Now;
                m_Logger.Info(new string('-', 32));
                m_Logger.Info($"Writing data block {i + 1}/{blockCount}...");


                //get indices
                int unbufferedStartIndexInclusive;
                int bufferedStartIndexInclusive;
                
                // The first block starts at sorted position 0 and needs no backward overlap.
                if (i == 0)
                {
                    unbufferedStartIndexInclusive               = 0;
                    bufferedStartIndexInclusive                 = 0;
                }
                
                else
                {
                    // Splits the sorted positions evenly: with 120,000,000 points and 3 blocks,
                    // block 1 owns positions 40,000,000 up to but not including 80,000,000. The
                    // same formula gives a block's end and the next block's start, so every
                    // position belongs to exactly one block's unbuffered range.
                    unbufferedStartIndexInclusive               = (int)Math.Floor(i * ((double)xOrderedIndices.Length / blockCount));

                    // The overlap reaches back by MaxNearestNeighbourSearchRadius in x, the
                    // largest radius the smoothing stage can pick, so points near the seam have
                    // their neighbours from the previous block present; the cap is the smallest x
                    // in the cloud.
                    double targetMinimumX                       = Math.Max(xValues[xOrderedIndices[unbufferedStartIndexInclusive]] - CloudSmootherSettings.MaxNearestNeighbourSearchRadius, xValues[xOrderedIndices.First()]);
                    bufferedStartIndexInclusive                 = unbufferedStartIndexInclusive;

                    // Steps back through sorted positions until one has x at or below the target,
                    // so the overlap takes in every point within the radius of the block's first
                    // point. Because the target is never below the smallest x, the walk stops at
                    // position 0 at the latest.
                    while (xValues[xOrderedIndices[bufferedStartIndexInclusive]] > targetMinimumX)
                    {
                        bufferedStartIndexInclusive--;
                    }
                }


                int unbufferedEndIndexExclusive;
                int bufferedEndIndexExclusive;

                // The last block ends at the array length, so rounding in the even split never
                // drops trailing points.
                if (i == blockCount - 1)
                {
                    unbufferedEndIndexExclusive                 = xOrderedIndices.Length;
                    bufferedEndIndexExclusive                   = xOrderedIndices.Length;
                }
                
                else
                {
                    unbufferedEndIndexExclusive                 = (int)Math.Floor((i + 1) * ((double)xOrderedIndices.Length / blockCount));

                    // Mirrors the backward overlap: points whose x is below the next block's first
                    // x plus the maximum radius are added after the block's own range, with the
                    // target capped near the largest x.
                    double targetMaximumX                       = Math.Min(xValues[xOrderedIndices[unbufferedEndIndexExclusive]] + CloudSmootherSettings.MaxNearestNeighbourSearchRadius, xValues[xOrderedIndices.Last()] + double.Epsilon);
                    bufferedEndIndexExclusive                   = unbufferedEndIndexExclusive;

                    // Starts at the next block's first position and stops at the first sorted
                    // position whose x reaches the target.
                    while (xValues[xOrderedIndices[bufferedEndIndexExclusive]] < targetMaximumX)
                    {
                        bufferedEndIndexExclusive++;
                    }
                }


                //write points
                string blockFilePath                            = Path.Combine(temporaryBlockStorageDirectory, $"{Path.GetFileNameWithoutExtension(m_CloudSmootherSettings.LaszFileInPath)}_block_{i}.txt");
                blockFiles.Add(new BlockFile(blockFilePath));

                // Stores both ranges on the BlockFile: the buffered range decides which points go
                // into the file, and the unbuffered range lets the merge keep only this block's
                // own points.
                if (!blockFiles.Last().WriteBlockFile
                (
                    xOrderedIndices,
                    xValues,
                    yValues,
                    zValues,
                    bufferedStartIndexInclusive,
                    bufferedEndIndexExclusive,
                    unbufferedStartIndexInclusive,
                    unbufferedEndIndexExclusive,
                    out errorMessage
                ))
                {
                    return false;
                }


                //done with block
                m_Logger.Info($"Finished writing data block {i + 1}/{blockCount}. {blockStartTime.FormatProcessingTime("Elapsed time")}");
            }

            m_Logger.Info(new string('-', 32));
            m_Logger.Info("Finished writing data into blocks. " + startTime.FormatProcessingTime("Elapsed time"));

            // done
            m_Logger.Info("Finished splitting cloud. " + overallStartTime.FormatProcessingTime("Elapsed time"));
            return true;
        }

        /// <summary>
        /// Reads only x so the sort can run before the whole cloud is loaded; the header returned
        /// by the reader is not used.
        /// </summary>
        private bool ReadLASZFileXValues(out double[] xValues, out string errorMessage)
        {
            DateTime startTime                                  = DateTime.Now;

            string lazFileName                                  = Path.GetFileName(m_CloudSmootherSettings.LaszFileInPath);
            m_Logger.Info("Reading x-values from " + lazFileName + "...");


            if (!LASZFileReadWrite.ReadLASZFileXValues(m_CloudSmootherSettings.LaszFileInPath, out xValues, out laszip_header laszHeader, out errorMessage))
            {
                return false;
            }


            m_Logger.Info($"Finished reading x-values from {lazFileName}. {startTime.FormatProcessingTime("Elapsed time")}, {xValues.Length:n0} points");
            return true;
        }

        /// <summary>
        /// Loads all three coordinate arrays in file order; the header is discarded here as well.
        /// </summary>
        private bool ReadLASZFile(out double[] xValues, out double[] yValues, out double[] zValues, out string errorMessage)
        {
            DateTime startTime                                  = DateTime.Now;

            string lazFileName                                  = Path.GetFileName(m_CloudSmootherSettings.LaszFileInPath);
            m_Logger.Info("Reading point cloud from " + lazFileName + "...");


            if (!LASZFileReadWrite.ReadLASZFile(m_CloudSmootherSettings.LaszFileInPath, out xValues, out yValues, out zValues, out laszip_header laszHeader, out errorMessage))
            {
                return false;
            }


            m_Logger.Info($"Finished reading point cloud from {lazFileName}. {startTime.FormatProcessingTime("Elapsed time")}, {xValues.Length:n0} points");
            return true;
        }

        /// <summary>
        /// Returns, for each sorted position, the original index of the point there, so
        /// xOrderedIndices[0] is the index of the point with the smallest x.
        /// </summary>
        private bool GetXOrderedIndices(out int[] xOrderedIndices, out string errorMessage)
        {
            if (!ReadLASZFileXValues(out double[] xValues, out errorMessage))
            {
                xOrderedIndices                                 = null;
                return false;
            }


            DateTime startTime                                  = DateTime.Now;
            m_Logger.Info("Getting ordered indices for processing...");

            List<int> xOrderedIndicesList                       = new List<int>();
            // OrderBy is a stable sort, so points with equal x keep their file order: for x values
            // {5, 2, 5, 1} the result is {3, 1, 0, 2}.
            xOrderedIndicesList.AddRange(Enumerable.Range(0, xValues.Length).OrderBy(i => xValues[i]));
            xOrderedIndices                                     = xOrderedIndicesList.ToArray();
            
            m_Logger.Info("Ordered indices obtained. " + startTime.FormatProcessingTime("Elapsed time"));
            return true;
        }


        #endregion


        #region smoothing points in block files


        /// <summary>
        /// Handles blocks strictly one after another, so only one block's arrays are held at a
        /// time; each file is read, smoothed and written back over itself with the same unbuffered
        /// range and a record count taken from the filter's output.
        /// </summary>
        private bool SmoothPointsInBlockFiles(ref List<BlockFile> blockFiles, out string errorMessage)
        {
            DateTime overallStartTime                           = DateTime.Now;
            errorMessage                                        = string.Empty;
            m_Logger.SkipLine();
            m_Logger.Info("Smoothing data...");
            m_Logger.Info($"Data will be smoothed in {blockFiles.Count} block{(blockFiles.Count > 1 ? "s" : "")}");

            for (int i = 0; i < blockFiles.Count; i++)
            {
                //collect + init
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                DateTime startTime                              = DateTime.Now;
                m_Logger.Info(new string('-', 32));
                m_Logger.Info($"Processing data block {i + 1}/{blockFiles.Count}...");


                //read block file
                DateTime loadTime                               = DateTime.Now;
                m_Logger.Info("Reading points from block file...");
                if (!blockFiles[i].ReadBlockFile
                (
                    out int[] blockIndicesFromXOrdering,
                    out int[] blockIndicesFromOriginalOrdering,
                    out double[] xValues,
                    out double[] yValues,
                    out double[] zValues,
                    out errorMessage
                ))
                {
                    return false;
                }
                m_Logger.Info($"Finished reading points from block file. {loadTime.FormatProcessingTime("Elapsed time")}, {xValues.Length:n0} points");


                //smooth
                DateTime smoothTime                             = DateTime.Now;

                //calculate nearest neighbour search radius
                double minX                                     = xValues.Min();
                double maxX                                     = xValues.Max();
                double deltaX                                   = maxX - minX;
                
                double nearestNeighbourSearchRadius;

                if (deltaX < 2)
                {
                    nearestNeighbourSearchRadius                = CloudSmootherSettings.MinNearestNeighbourSearchRadius;
                }
                
                else if (deltaX < 5)
                {
                    nearestNeighbourSearchRadius                = CloudSmootherSettings.MidNearestNeighbourSearchRadius;
                }
                
                else
                {
                    nearestNeighbourSearchRadius                = CloudSmootherSettings.MaxNearestNeighbourSearchRadius;
                }                

                //apply smoothing
                m_Logger.Info("Smoothing points from block...");
                // The indices array returned here is used below as, for each output point, its
                // position in the block's input arrays.
                SmoothPoints(ref xValues, ref yValues, ref zValues, nearestNeighbourSearchRadius, out int[] indices);
                m_Logger.Info("Finished smoothing points from block. " + smoothTime.FormatProcessingTime("Elapsed time"));


                //updating block indices
                DateTime updateTime                             = DateTime.Now;
                m_Logger.Info("Updating indices from block...");

                // Carries each point's sorted position and original index over to the filter's
                // output order: output record k takes the values that input record indices[k] had,
                // so the merge can still place it.
                blockIndicesFromXOrdering                       = indices.Select(i => blockIndicesFromXOrdering[i]).ToArray(); ;
                blockIndicesFromOriginalOrdering                = indices.Select(i => blockIndicesFromOriginalOrdering[i]).ToArray();

                m_Logger.Info("Finished updating indices from block. " + updateTime.FormatProcessingTime("Elapsed time"));


                //write block file
                DateTime writeTime                              = DateTime.Now;
                m_Logger.Info("Writing smoothed points to block file...");
                // The unbuffered range is passed back unchanged and indices.Length becomes the
                // stored record count, so the next read takes exactly as many records as the
                // filter produced.
                if (!blockFiles[i].WriteBlockFile
                (
                    blockIndicesFromXOrdering,
                    blockIndicesFromOriginalOrdering,
                    xValues,
                    yValues,
                    zValues,
                    blockFiles[i].UnbufferedStartIndexInclusive,
                    blockFiles[i].UnbufferedEndIndexExclusive,
                    indices.Length,
                    out errorMessage
                ))
                {
                    return false;
                }
                m_Logger.Info($"Finished writing smoothed points to block file. {writeTime.FormatProcessingTime("Elapsed time")}, {xValues.Length:n0} points");


                //done with block
                m_Logger.Info($"Finished processing data block {i + 1}/{blockFiles.Count}. {startTime.FormatProcessingTime("Elapsed time")}");
            }


            //done
            m_Logger.Info(new string('-', 32));
            m_Logger.Info("Finished smoothing data. " + overallStartTime.FormatProcessingTime("Elapsed time"));
            return true;
        }

        /// <summary>
        /// The wrapper gets the point count from the array length and fills indices, which starts
        /// as null; all arrays are passed by ref so any arrays the wrapper assigns reach the
        /// caller.
        /// </summary>
        private void SmoothPoints(ref double[] xValues, ref double[] yValues, ref double[] zValues, double nearestNeighbourSearchRadius, out int[] indices)
        {
            int pointCount = xValues.Length;

            indices = null;

            MLSSmoothingFilterWrapper.ApplyMLSSmoothingFilter
            (
                ref xValues,
                ref yValues,
                ref zValues,
                pointCount,
                nearestNeighbourSearchRadius,
                ref indices
            );
        }


        #endregion


        #region reading block files into buffers


        /// <summary>
        /// Rebuilds full-cloud arrays from the smoothed blocks. Each file is read again and a
        /// record is kept only when its sorted position lies in that block's unbuffered range;
        /// since these ranges partition the sorted positions, each surviving point is written once,
        /// at its original index, and overlap copies from neighbouring blocks are ignored.
        /// </summary>
        private bool ReadPointsIntoBuffers
        (
            int                     originalPointCount,
            List<BlockFile>         blockFiles,
            out double[]            xValues,
            out double[]            yValues,
            out double[]            zValues,
            out string              errorMessage
        )
        {
            DateTime startTime                                  = DateTime.Now;
            m_Logger.SkipLine();
            m_Logger.Info("Reading smoothed points from blocks into buffers...");

            // Entries that no block writes keep the default 0.0 in all three arrays, which
            // WriteLASZFile relies on to leave them out.
            xValues                                             = new double[originalPointCount];
            yValues                                             = new double[originalPointCount];
            zValues                                             = new double[originalPointCount];
            errorMessage                                        = string.Empty;

            for (int i = 0; i < blockFiles.Count; i++)
            {
                //read block a second time
                if (!blockFiles[i].ReadBlockFile
                (
                    out int[] blockIndicesFromXOrdering,
                    out int[] blockIndicesFromOriginalOrdering,
                    out double[] blockXOrderedValues,
                    out double[] blockYValues,
                    out double[] blockZValues,
                    out errorMessage
                ))
                {
                    return false;
                }

                // BufferedPointCount here is the count stored by the smoothing pass, not the one
                // from the split.
                for (int j = 0; j < blockFiles[i].BufferedPointCount; j++)
                {
                    // Example: for a block owning positions 40,000,000 to 79,999,999, a record
                    // carrying position 39,999,990 is overlap from the previous block and is
                    // skipped.
                    if (blockIndicesFromXOrdering[j] >= blockFiles[i].UnbufferedStartIndexInclusive && blockIndicesFromXOrdering[j] < blockFiles[i].UnbufferedEndIndexExclusive)
                    {
                        xValues[blockIndicesFromOriginalOrdering[j]]    = blockXOrderedValues[j];
                        yValues[blockIndicesFromOriginalOrdering[j]]    = blockYValues[j];
                        zValues[blockIndicesFromOriginalOrdering[j]]    = blockZValues[j];
                    }
                }
            }


            m_Logger.Info("Finished reading in smoothed points. " + startTime.FormatProcessingTime("Elapsed time"));
            return true;
        }


        #endregion


        #region writing LASZ file


        /// <summary>
        /// Takes the merged, still centred arrays, chooses the points to keep, restores absolute
        /// coordinates and passes the input and output paths, the coordinates and the kept indices
        /// to LASZFileReadWrite.
        /// </summary>
        private bool WriteLASZFile
        (
            double[]                xValues,
            double[]                yValues,
            double[]                zValues,
            double                  centredX,
            double                  centredY,
            double                  centredZ,
            out string              errorMessage
        )
        {
            m_Logger.SkipLine();

            // Has to run before the offsets are added back, while unfilled entries are still
            // exactly zero in every coordinate; an index is kept when any of its three centred
            // values is non-zero.
            int[] nonZeroIndicies                               = Enumerable.Range(0, xValues.Length).Where(i => xValues[i] != 0 || yValues[i] != 0 || zValues[i] != 0).ToArray();
            

            //offset values back into position
            for (int i = 0; i < xValues.Length; i++)
            {
                xValues[i]                                     += centredX;
                yValues[i]                                     += centredY;
                zValues[i]                                     += centredZ;
            }

            return LASZFileReadWrite.ReadThenReplaceXYZAndWriteSortedIndicesToLASZFile(m_Logger, m_CloudSmootherSettings.LaszFileInPath, m_CloudSmootherSettings.LaszFileOutPath, xValues, yValues, zValues, nonZeroIndicies, out errorMessage);
        }


        #endregion


        #region block file class


        /// <summary>
        /// Wraps one temporary block file and remembers what is needed to read it back: the
        /// sorted-position range the block owns and how many records the file holds. Each record is
        /// 32 bytes: the sorted position and original index as 32-bit integers, then x, y and z as
        /// doubles.
        /// </summary>
        private class BlockFile
        {
            #region constructor


            public BlockFile(string filePath)
            {
                FilePath                                        = filePath;
            }


            #region properties


            public string FilePath { get; }

            /// <summary>
            /// The range of sorted positions this block owns, overlap excluded; set by either write
            /// and used by the merge.
            /// </summary>
            public int UnbufferedStartIndexInclusive { get; private set; }
            public int UnbufferedEndIndexExclusive { get; private set; }
            /// <summary>
            /// Number of records in the file as last written; ReadBlockFile reads exactly this
            /// many, so it must follow a write.
            /// </summary>
            public int BufferedPointCount { get; private set; }


            #endregion
            #endregion


            #region methods


            /// <summary>
            /// Writes records whose values are already in block order, as after smoothing: entry i
            /// of each array becomes record i. The caller supplies the record count, which must not
            /// exceed any array's length.
            /// </summary>
            public bool WriteBlockFile(int[] blockIndicesFromXOrdering, int[] blockIndicesFromOriginalOrdering, double[] xBlockXOrderedValues, double[] yBlockXOrderedValues, double[] zBlockXOrderedValues, int unbufferedStartIndexInclusive, int unbufferedEndIndexExclusive, int bufferedPointCount, out string errorMessage)
            {
                //init
                errorMessage                                    = string.Empty;
                UnbufferedStartIndexInclusive                   = unbufferedStartIndexInclusive;
                UnbufferedEndIndexExclusive                     = unbufferedEndIndexExclusive;
                BufferedPointCount                              = bufferedPointCount;


                //open file for writing
                try
                {
                    // FileMode.Create truncates an existing file, so rewriting a block after
                    // smoothing leaves no records from the earlier version.
                    using (FileStream fileStream = File.Open(FilePath, FileMode.Create))
                    {
                        // The encoding affects only strings; ints and doubles are written as
                        // fixed-size little-endian values, and disposing the writer closes the
                        // stream.
                        using (BinaryWriter binaryWriter = new BinaryWriter(fileStream, Encoding.UTF8, false))
                        {
                            //write
                            for (int i = 0; i < BufferedPointCount; i++)
                            {
                                int xIndex                      = blockIndicesFromXOrdering[i];
                                int originalIndex               = blockIndicesFromOriginalOrdering[i];

                                binaryWriter.Write(xIndex);
                                binaryWriter.Write(originalIndex);
                                binaryWriter.Write(xBlockXOrderedValues[i]);
                                binaryWriter.Write(yBlockXOrderedValues[i]);
                                binaryWriter.Write(zBlockXOrderedValues[i]);
                            }
                        }
                    }
                }

                catch (Exception ex)
                {
                    errorMessage                                = "Block file write error: " + ex.Message;
                    return false;
                }


                return true;
            }

            /// <summary>
            /// Writes a block from the full centred cloud during the split: records follow sorted
            /// positions from the buffered start to the buffered end, and each takes its
            /// coordinates from the original index found through xOrderedIndices.
            /// </summary>
            public bool WriteBlockFile(int[] xOrderedIndices, double[] xValues, double[] yValues, double[] zValues, int bufferedStartIndexInclusive, int bufferedEndIndexExclusive, int unbufferedStartIndexInclusive, int unbufferedEndIndexExclusive, out string errorMessage)
            {
                //init
                errorMessage                                    = string.Empty;
                UnbufferedStartIndexInclusive                   = unbufferedStartIndexInclusive;
                UnbufferedEndIndexExclusive                     = unbufferedEndIndexExclusive;
                // Example: a buffered range from 39,999,990 to 80,000,012 gives 40,000,022
                // records.
                BufferedPointCount                              = bufferedEndIndexExclusive - bufferedStartIndexInclusive;
                

                //open file for writing
                try
                {
                    using (FileStream fileStream = File.Open(FilePath, FileMode.Create))
                    {
                        using (BinaryWriter binaryWriter = new BinaryWriter(fileStream, Encoding.UTF8, false))
                        {
                            //write
                            for (int i = 0; i < BufferedPointCount; i++)
                            {
                                // The sorted position is stored with each point so the merge can
                                // test it against the unbuffered range even after the filter
                                // reorders records.
                                int xIndex                      = bufferedStartIndexInclusive + i;
                                int originalIndex               = xOrderedIndices[xIndex];

                                binaryWriter.Write(xIndex);
                                binaryWriter.Write(originalIndex);
                                binaryWriter.Write(xValues[originalIndex]);
                                binaryWriter.Write(yValues[originalIndex]);
                                binaryWriter.Write(zValues[originalIndex]);
                            }
                        }
                    }
                }

                catch (Exception ex)
                {
                    errorMessage                                = "Block file write error: " + ex.Message;
                    return false;
                }


                return true;
            }

            /// <summary>
            /// Reads back BufferedPointCount records in the layout both writes use, allocating the
            /// arrays before opening the file. A missing file or one with fewer records than
            /// expected raises an exception that becomes a false return with a message.
            /// </summary>
            public bool ReadBlockFile(out int[] blockIndicesFromXOrdering, out int[] blockIndicesFromOriginalOrdering, out double[] xBlockXOrderedValues, out double[] yBlockXOrderedValues, out double[] zBlockXOrderedValues, out string errorMessage)
            {
                //init
                blockIndicesFromXOrdering                       = new int[BufferedPointCount];
                blockIndicesFromOriginalOrdering                = new int[BufferedPointCount];

                xBlockXOrderedValues                            = new double[BufferedPointCount];
                yBlockXOrderedValues                            = new double[BufferedPointCount];
                zBlockXOrderedValues                            = new double[BufferedPointCount];

                errorMessage                                    = string.Empty;


                //open file for reading
                try
                {
                    using (FileStream fileStream = File.Open(FilePath, FileMode.Open))
                    {
                        using (BinaryReader binaryReader = new BinaryReader(fileStream, Encoding.UTF8, false))
                        {
                            //read
                            for (int i = 0; i < BufferedPointCount; i++)
                            {
                                blockIndicesFromXOrdering[i]    = binaryReader.ReadInt32();
                                blockIndicesFromOriginalOrdering[i] = binaryReader.ReadInt32();

                                xBlockXOrderedValues[i]         = binaryReader.ReadDouble();
                                yBlockXOrderedValues[i]         = binaryReader.ReadDouble();
                                zBlockXOrderedValues[i]         = binaryReader.ReadDouble();
                            }
                        }
                    }
                }

                catch (Exception ex)
                {
                    errorMessage                                = "Block file read error: " + ex.Message;
                    return false;
                }


                return true;
            }


            #endregion
        }


        #endregion
    }
}
