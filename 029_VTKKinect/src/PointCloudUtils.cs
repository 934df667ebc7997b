/*
 * Loads point clouds from text files in which each line holds x, y and z coordinates, and wraps
 * them as VTK data. The public ReadListOfPoints overloads read a whole file, either from a full
 * path or from a folder and a name joined with a backslash. They then hand the lines to ReadLines,
 * which parses them into a vtkPoints. ReadPointCloud builds on those overloads by placing the
 * points in a new vtkPolyData. Read and parse errors are shown to the user in a message box rather
 * than thrown, and a failed file read yields null.
 */
using System;
using Kitware.VTK;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;

namespace VTK_Kinect
{
    public class PointCloudUtils
    {
        /// <summary>
        /// Splits each line on single spaces and takes the first three parts as x, y and z in
        /// invariant culture, so a dot is the decimal separator whatever the machine's locale.
        /// Lines with fewer than three parts are skipped silently, and parts after the third are
        /// ignored.
        /// </summary>
        private static vtkPoints ReadLines(string[] lines)
        {
            vtkPoints outputPointCloudData = vtkPoints.New();

            // Points are numbered in read order, so skipped or failed lines leave no gap.
            for (int i = 0; i < lines.GetLength(0); ++i)
            {
                string dataLine = lines[i];

                string[] parts = dataLine.Split(' ');

                // A part that is not a number throws here, including the empty part left by two
                // adjacent spaces, as in "1  2 3". The error is shown with the zero-based line
                // index, and parsing goes on with the next line.
                try
                {
                    if (parts.GetLength(0) > 2)
                        outputPointCloudData.InsertNextPoint(Convert.ToDouble(parts[0], CultureInfo.InvariantCulture), Convert.ToDouble(parts[1], CultureInfo.InvariantCulture), Convert.ToDouble(parts[2], CultureInfo.InvariantCulture));
                }
                catch
                {
                    MessageBox.Show("Error parsing file at line: " + i);
                }
            }

            return outputPointCloudData;
        }

        public static vtkPoints ReadListOfPoints(string fileNameLong)
        {
            vtkPoints outputPointCloudData = vtkPoints.New();
            string[] lines;

            try
            {
                // ReadAllLines loads the whole file into memory before any parsing. Any read
                // failure, such as a missing file, ends the method with null.
                lines = System.IO.File.ReadAllLines(fileNameLong);
            }
            catch
            {
                MessageBox.Show("File read error - e.g. cannot be found:  " + fileNameLong);
                return null;
            }


            return ReadLines(lines);
        }


        public static vtkPoints ReadListOfPoints(string fileName, string path)
        {
            string[] lines;

            try
            {
                // The folder and the name are joined with a backslash separator, so this overload
                // expects a Windows-style folder path.
                lines = System.IO.File.ReadAllLines(path + @"\" + fileName);
            }
            catch
            {
                MessageBox.Show("File read error - e.g. cannot be found:  " + fileName);
                return null;
            }


           return ReadLines(lines);
        }



        /// <summary>
        /// Puts the points read from path and fileNameShort into a new vtkPolyData that holds
        /// points but no cells.
        /// </summary>
        public static vtkPolyData ReadPointCloud(string fileNameShort, string path)
        {
            vtkPoints pts = ReadListOfPoints(fileNameShort, path);
            vtkPolyData polydata = vtkPolyData.New();
            polydata.SetPoints(pts);

            return polydata;
        }

        /// <summary>
        /// Same as the overload above, but takes a full file path.
        /// </summary>
        public static vtkPolyData ReadPointCloud(string fileNameLong)
        {
            vtkPoints pts = ReadListOfPoints(fileNameLong);
            vtkPolyData polydata = vtkPolyData.New();
            polydata.SetPoints(pts);

            return polydata;
        }

        
        /// <summary>
        /// Reads from a Models folder beside the running assembly. Coordinates may be separated by
        /// spaces, tabs or semicolons, and RemoveEmptyEntries makes runs of separators count as
        /// one, so "1;\t2  3" still gives three values.
        /// </summary>
        private static vtkPoints ReadListOfPoints_New(string fileName)
        {
            vtkPoints outputPointCloudData = vtkPoints.New();
            string temppath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string filePath = System.IO.Path.Combine(temppath + "\\" + "Models" + "\\" + fileName);

            FileStream filestream = null;
            StreamReader streamReader;

            // FileShare.ReadWrite lets the file be opened even while another process has it open
            // for writing.
            filestream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            streamReader = new StreamReader(filestream);

            string lineOfFile;

            char[] dataSplitDelim = { ' ', '\t', ';' };

            double[] linePoint = new Double[3];

            int lineCount = 0;
            while (!streamReader.EndOfStream)
            {
                lineOfFile = streamReader.ReadLine();

                // lineCount is one-based, unlike the index that ReadLines reports.
                lineCount++;
                string[] lineValues = lineOfFile.Split(dataSplitDelim, StringSplitOptions.RemoveEmptyEntries);

                if (lineValues == null || lineValues.Length != 3)
                {
                    MessageBox.Show("data seems to be in wrong format at" + " line " + lineCount, "Format Exception", MessageBoxButtons.OK);
                }

                linePoint[0] = Double.Parse(lineValues[0], CultureInfo.InvariantCulture);
                linePoint[1] = Double.Parse(lineValues[1], CultureInfo.InvariantCulture);
                linePoint[2] = Double.Parse(lineValues[2], CultureInfo.InvariantCulture);

                // As in ReadLines, points are numbered consecutively in read order.
                outputPointCloudData.InsertNextPoint(linePoint[0], linePoint[1], linePoint[2]);
            }



            return outputPointCloudData;
        }

        public static void WritePoly(vtkPolyData polydata)
        {
            vtkXMLPolyDataWriter writer = vtkXMLPolyDataWriter.New();
            writer.SetInputConnection(polydata.GetProducerPort());
        }
    }
}
