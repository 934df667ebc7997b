using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Electre_Terra
{
    /// <summary>
    /// Extension to know an IP timing
    /// </summary>
    public class ExtensionIpTiming
    {
        /// <summary>
        /// Return the name for the ip timing
        /// </summary>
        /// <param name="ipTiming"></param>
        /// <returns></returns>
        public static string ToString(CLI.EIpTiming ipTiming)
        {
            // Any value outside the seven listed timings throws ArgumentException, so a new
            // CLI.EIpTiming member needs its own case here.
            switch (ipTiming)
            {
                case CLI.EIpTiming.Arithmetic:
                    return Properties.Resources.Arithmetic;
                case CLI.EIpTiming.SemiLogarithmic:
                    return Properties.Resources.SemiLogarithmic;
                case CLI.EIpTiming.Logarithmic:
                    return Properties.Resources.Logarithmic;
                case CLI.EIpTiming.ColeCole:
                    return Properties.Resources.ColeCole;
                case CLI.EIpTiming.Programmable:
                    return Properties.Resources.Programmable;
                case CLI.EIpTiming.IpRho:
                    return Properties.Resources.IpRho;
                case CLI.EIpTiming.VRho:
                    return Properties.Resources.VRho;
                default:
                    throw new System.ArgumentException();
            }
        }
    }

    /// <summary>
    /// Extension for severityLogger command
    /// </summary>
    public static class ExtensionSeverityLogger
    {
        /// <summary>
        /// Return name for severityLogger
        /// </summary>
        /// <param name="severityLogger"></param>
        /// <returns></returns>
        public static string ToString(this CLI.SeverityLogger severityLogger)
        {
            // Being an extension method named ToString, this is only reached through a static
            // call; an instance call on the enum binds to Enum.ToString and returns the raw member
            // name.
            switch (severityLogger)
            {
                case CLI.SeverityLogger.Success:
                    return Properties.Resources.Success;
                case CLI.SeverityLogger.Info:
                    return Properties.Resources.Information;
                case CLI.SeverityLogger.Warning:
                    return Properties.Resources.Warning;
                case CLI.SeverityLogger.Debug:
                    return Properties.Resources.Debug;
                case CLI.SeverityLogger.Error:
                    return Properties.Resources.Error;
                case CLI.SeverityLogger.Event:
                    return Properties.Resources.Event;
                case CLI.SeverityLogger.Timer:
                    return Properties.Resources.Timer;
                case CLI.SeverityLogger.File:
                    return Properties.Resources.File;
                default:
                    // Every case returns a localised resource, so a severity added to
                    // CLI.SeverityLogger falls through to this throw until a case is added.
                    throw new System.ArgumentOutOfRangeException(nameof(severityLogger), "CLI.SeverityLogger enum value not reconized.");
            }
        }

        /// <summary>
        /// Return color for severityLogger
        /// </summary>
        /// <param name="severityLogger"></param>
        /// <returns></returns>
        public static string GetColor(this CLI.SeverityLogger severityLogger)
        {
            // Returns a hex colour string so callers can parse or bind it; INFORMATION and FILE
            // share black, so colour alone cannot tell them apart.
            switch (severityLogger)
            {
                case CLI.SeverityLogger.Success:
                    return "#008000";
                case CLI.SeverityLogger.Info:
                    return "#000000";
                case CLI.SeverityLogger.Warning:
                    return "#ff8000";
                case CLI.SeverityLogger.Debug:
                    return "#1f9ae0";
                case CLI.SeverityLogger.Error:
                    return "#ff0000";
                case CLI.SeverityLogger.Event:
                    return "#b00093";
                case CLI.SeverityLogger.Timer:
                    return "#00fbff";
                case CLI.SeverityLogger.File:
                    return "#000000";
                default:
                    // This throw must stay in step with ToString, so a new severity is added to
                    // both switches.
                    throw new System.ArgumentOutOfRangeException(nameof(severityLogger), "CLI.SeverityLogger enum value not reconized.");
            }
        }
    }


    /// <summary>
    /// Provides static methods to read system images. 
    /// </summary>
    public static class FileManager
    {
        /// <summary>
        /// Returns an ImageSource for the specified file.
        /// </summary>
        /// <param name="filename">The name of the file to retrieve the icon for.</param>
        /// <returns></returns>
        public static System.Windows.Media.ImageSource GetImageSource(string filename)
        {
            // Default of 16 by 16 pixels, matching the small shell icon requested in the overload.
            return GetImageSource(filename, new System.Drawing.Size(16, 16));
        }

        /// <summary>
        /// Returns an ImageSource for the specified file.
        /// </summary>
        /// <param name="filename">The name of the file to retrieve the icon for.</param>
        /// <param name="size"> Size of the icon</param>
        /// <returns></returns>
        public static System.Windows.Media.ImageSource GetImageSource(string filename, System.Drawing.Size size)
        {
            // Only the extension is passed on, so every file with the same extension gets the same
            // icon, whether or not the file exists.
            string extension = Path.GetExtension(filename);
            Enums.ItemType type = Enums.ItemType.File;
            Enums.IconSize iconSize = Enums.IconSize.Small;
            Enums.ItemState itemState = Enums.ItemState.Undefined;

            // The Icon wraps a native handle; the using block releases it after the bitmap is
            // built from that handle.
            using (System.Drawing.Icon icon = ShellManager.GetIcon(extension, type, iconSize, itemState))
            {
                // Int32Rect.Empty takes the whole icon, which is then scaled to the requested
                // size.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight(size.Width, size.Height));
            }
        }
    }

    /// <summary>
    /// Provides static methods to read system images. 
    /// </summary>
    public static class FolderManager
    {
        /// <summary>
        /// Returns an ImageSource for the specified file.
        /// </summary>
        /// <param name="directory">The directory to retrieve the icon for.</param>
        /// <param name="folderType"></param>
        /// <returns></returns>
        public static System.Windows.Media.ImageSource GetImageSource(string directory, Enums.ItemState folderType)
        {
            // Default of 16 by 16 pixels, even though the overload asks the shell for the large
            // icon; the large icon is scaled down.
            return GetImageSource(directory, new System.Drawing.Size(16, 16), folderType);
        }

        /// <summary>
        /// Returns an ImageSource for the specified file.
        /// </summary>
        /// <param name="directory">The directory to retrieve the icon for.</param>
        /// <param name="size">Size of the icon</param>
        /// <param name="folderType"></param>
        /// <returns></returns>
        public static System.Windows.Media.ImageSource GetImageSource(string directory, System.Drawing.Size size, Enums.ItemState folderType)
        {
            // Folders ask for the large icon, unlike files, so the scaled result stays sharp when
            // a bigger size is passed.
            Enums.IconSize iconSize = Enums.IconSize.Large;

            // The whole directory path is passed, not just an extension, so folder icons follow
            // the given folder state.
            using (System.Drawing.Icon icon = ShellManager.GetIcon(directory, Enums.ItemType.Folder, iconSize, folderType))
            {
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight(size.Width, size.Height));
            }
        }
    }

    /// <summary>
    /// Store all data of VTKGraph
    /// </summary>
    public sealed class GraphData
    {
        /// <summary>
        /// instance
        /// </summary>
        public static GraphData Instance { get { return lazy.Value; } }

        /// <summary>
        /// constructor
        /// </summary>
        private GraphData() { }

        /// <summary>
        /// Lazy creation is thread safe by default, so workers and the UI share one instance; the
        /// lists inside are not locked.
        /// </summary>
        private static readonly System.Lazy<GraphData> lazy = new(() => new GraphData());

        /// <summary>
        /// Parametter for all resistivity data in graph
        /// </summary>
        public List<VtkHelper.Point3DValue> m_reportPoints = new();

        /// <summary>
        /// Data for all pseudo section point
        /// </summary>
        public List<VtkHelper.Point3DState> m_gapfillerPoints = new();

        /// <summary>
        /// Color for pseudo section point
        /// </summary>
        public List<VtkHelper.Point3D> m_gapfillerColors = [];


        /// <summary>
        /// Data for electrode in graph
        /// </summary>
        public List<VtkHelper.Point3DState> m_electrodePoints = [];
        /// <summary>
        /// Color of electrode in graph
        /// </summary>
        public System.Nullable<System.Windows.Media.Color> m_electrodeColor = System.Windows.Media.Color.FromRgb(75, 89, 112);
        /// <summary>
        /// Color for electrode in graph
        /// </summary>
        public List<VtkHelper.Point3D> m_electrodeColors = new();

        /// <summary>
        /// Color for pseudo section (gap filler) points
        /// </summary>
        public System.Windows.Media.Color m_gapfillerColor = System.Windows.Media.Color.FromRgb(0, 0, 0);

        /// <summary>
        /// Parametter for all resistivity data in graph
        /// </summary>
        public List<VtkHelper.Point3DValue> m_reportPointsRollAlong = new List<VtkHelper.Point3DValue>();

        /// <summary>
        /// Data for all pseudo section point
        /// </summary>
        public List<VtkHelper.Point3DState> m_gapfillerPointsRollAlong = new List<VtkHelper.Point3DState>();

        /// <summary>
        /// Color for pseudo section point
        /// </summary>
        public List<VtkHelper.Point3D> m_gapfillerColorsRollAlong = new List<VtkHelper.Point3D>();


        /// <summary>
        /// Data for electrode in graph
        /// </summary>
        public List<VtkHelper.Point3DState> m_electrodePointsRollAlong = new List<VtkHelper.Point3DState>();
        /// <summary>
        /// Color of electrode in graph
        /// </summary>
        public System.Nullable<System.Windows.Media.Color> m_electrodeColorRollAlong = System.Windows.Media.Color.FromRgb(75, 89, 112);
        /// <summary>
        /// Color for electrode in graph
        /// </summary>
        public List<VtkHelper.Point3D> m_electrodeColorsRollAlong = new List<VtkHelper.Point3D>();

        /// <summary>
        /// Size for points
        /// </summary>
        public int SizePoint { get; set; } = DefaultSizePoint;

        /// <summary>
        /// default size for points
        /// </summary>
        public static int DefaultSizePoint { get; } = 5;

        /// <summary>
        /// If point not filled (during refresh)
        /// </summary>
        public bool NotFilled
        {
            // True when any main-sequence list is empty, which means a refresh is still under way;
            // the roll-along lists are never checked here.
            get
            {
                // check if all points are filled return false;
                return m_reportPoints.Count == 0 || m_gapfillerColors.Count == 0 || m_gapfillerPoints.Count == 0
                    || m_electrodeColors.Count == 0 || m_electrodePoints.Count == 0;
            }
        }

        /// <summary>
        /// Fill report point
        /// </summary>
        /// <param name="reportPoints"></param>
        /// <param name="quadripoles"></param>
        /// <param name="typeOfMeasurement"></param>
        /// <param name="backgroundWorker"></param>
        private void FillListReportPoint(List<VtkHelper.Point3DValue> reportPoints, System.Collections.Generic.List<CLI.QuadripoleCLI> quadripoles, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            // The list is cleared first, so a cancelled run leaves only the points added before
            // the cancel.
            reportPoints.Clear();

            // fill all gap reading quadripole
            foreach (CLI.QuadripoleCLI gap in quadripoles)
            {
                // The null check lets callers pass no worker and still get a full fill.
                if (backgroundWorker != null)
                    if (backgroundWorker?.CancellationPending == true)
                    {
                        // Returning early leaves a partial list, and FillPoints still goes on to
                        // the next fill.
                        return;
                    }
                // add report point in list if not a gap
                if (gap.Level < 0)
                {
                    // Negative levels mark gaps; they are drawn by FillListGapfiller and never
                    // appear as report points.
                    continue;
                }

                // Defaults of zero stay if GetReportPoint leaves a ref argument unset.
                double x = 0, y = 0, z = 0, val = 0;
                gap.GetReportPoint(typeOfMeasurement, ref x, ref y, ref z, ref val);
                // An error on one quadripole is logged and the loop goes on with the next one.
                try
                {
                    // we search if point already exist
                    if (reportPoints.Any(p => p != null && p.X == x && p.Y == y && p.Z == z && p.Value == val))
                    {
                        // leave that point alone !
                        continue;
                    }

                    // if a point with same position is found with a different value, keep the higher value
                    if (reportPoints.Any(p => p != null && p.X == x && p.Y == y && p.Z == z && !(p.Value == val)))
                    {
                        // in this case we change the val to the higher.
                        int index = reportPoints.FindIndex(
                                delegate (VtkHelper.Point3DValue p) {
                                    // Same position with a different value: only one point is kept
                                    // per position, and it takes the larger value. For example,
                                    // 12.5 then 40.1 at one spot keeps 40.1.
                                    return p != null && p.X == x && p.Y == y && p.Z == z && !(p.Value == val);
                                });

                        // A smaller value changes nothing; the point keeps its first, larger
                        // value.
                        if (val > reportPoints[index].Value)
                        {
                            // The state is left as it was, so only the value is raised.
                            reportPoints[index].Value = val;
                        }

                        // The new value is merged into the existing point and never added as a
                        // second entry.
                        continue;
                    }

                    // if no comparaison was found, we just add point.
                    reportPoints.Add(new VtkHelper.Point3DValue(x, y, z, VtkHelper.StatePoint.NotUsed, val));
                }
                catch (System.Exception e)
                {
                    LoggerWpf.LoggerUI.Instance.Add(ESystemLog.GraphData, "Error fill report points : " + e.Message, CLI.SeverityLogger.Error);
                }

            }
        }

        /// <summary>
        /// Fills the list of report points.
        /// </summary>
        /// <param name="quadripoles">The quadripoles used for the report points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillListReportPoint(List<CLI.QuadripoleCLI> quadripoles, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            FillListReportPoint(m_reportPoints, quadripoles, typeOfMeasurement, backgroundWorker);
        }

        /// <summary>
        /// Fills the list of report points.
        /// </summary>
        /// <param name="quadripoles">The quadripoles used for the report points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillListReportPointRollAlong(List<CLI.QuadripoleCLI> quadripoles, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            FillListReportPoint(m_reportPointsRollAlong, quadripoles, typeOfMeasurement, backgroundWorker);
        }

        /// <summary>
        /// Fills the list of gapfiller points.
        /// </summary>
        /// <param name="gapfillerPoints">The list of gapfiller points.</param>
        /// <param name="gapfillerColors">The list of gapfiller colors.</param>
        /// <param name="quadripoles">The quadripoles used for the gapfiller points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        private void FillListGapfiller(List<VtkHelper.Point3DState> gapfillerPoints, List<VtkHelper.Point3D> gapfillerColors, List<CLI.QuadripoleCLI> quadripoles, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            // Points and colours are cleared together so that index i in each list stays the same
            // gap.
            gapfillerPoints.Clear();
            gapfillerColors.Clear();

            // fill all gap
            foreach (CLI.QuadripoleCLI gap in quadripoles)
            {
                // A cancel returns with both lists the same length, since each pass adds to both
                // lists.
                if (backgroundWorker != null)
                    if (backgroundWorker?.CancellationPending == true)
                    {
                        return;
                    }

                // Only negative levels are gaps; the rest are drawn as report points.
                if (gap.Level >= 0)
                {
                    continue;
                }

                // Dipole-dipole plots on the plane with Y at 0, using MidPointZ; other types use
                // Depth and MidPointY. Both are negated so depth goes down the Z axis.
                if (typeOfMeasurement == CLI.ETypeOfMeasurementCLI.DIPOLE_DIPOLE)
                {
                    gapfillerPoints.Add(new VtkHelper.Point3DState(gap.MidPointX, 0, -gap.MidPointZ));
                }
                else
                {
                    gapfillerPoints.Add(new VtkHelper.Point3DState(gap.MidPointX, gap.MidPointY, -gap.Depth));
                }
                // The colour is read from m_gapfillerColor while filling, so changing it later
                // only takes effect on the next fill.
                gapfillerColors.Add(new VtkHelper.Point3D(m_gapfillerColor.R, m_gapfillerColor.G, m_gapfillerColor.B));
            }
        }

        /// <summary>
        /// Fills the list of gapfiller points.
        /// </summary>
        /// <param name="quadripoles">The quadripoles used for the gapfiller points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillListGapfiller(System.Collections.Generic.List<CLI.QuadripoleCLI> quadripoles, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            FillListGapfiller(m_gapfillerPoints, m_gapfillerColors, quadripoles, typeOfMeasurement, backgroundWorker);
        }

        /// <summary>
        /// Fills the list of gapfiller points.
        /// </summary>
        /// <param name="quadripoles">The quadripoles used for the gapfiller points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillListGapfillerRollAlong(List<CLI.QuadripoleCLI> quadripoles, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            FillListGapfiller(m_gapfillerPointsRollAlong, m_gapfillerColorsRollAlong, quadripoles, typeOfMeasurement, backgroundWorker);
        }

        /// <summary>
        /// Fills the list of electrode points.
        /// </summary>
        /// <param name="electrodePoints">The list of electrode points.</param>
        /// <param name="electrodeColors">The list of electrode colors.</param>
        /// <param name="electrodeColor">The color of the electrode points.</param>
        /// <param name="electrodes">The electrodes used for the electrode points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        private void FillListElectrode(List<VtkHelper.Point3DState> electrodePoints, List<VtkHelper.Point3D> electrodeColors, System.Nullable<System.Windows.Media.Color> electrodeColor, System.Collections.Generic.List<CLI.ElectrodeCLI> electrodes, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            // Points and colours are paired by index, so both lists are cleared together.
            electrodePoints.Clear();
            electrodeColors.Clear();

            // fill electrode points
            foreach (CLI.ElectrodeCLI elect in electrodes)
            {
                if (backgroundWorker != null)
                    if (backgroundWorker?.CancellationPending == true)
                    {
                        return;
                    }

                // Only dipole-dipole negates Z for electrodes; other types keep elect.Z as given.
                if (typeOfMeasurement == CLI.ETypeOfMeasurementCLI.DIPOLE_DIPOLE)
                {
                    electrodePoints.Add(new VtkHelper.Point3DState(elect.X, elect.Y, -elect.Z));
                }
                else
                {
                    electrodePoints.Add(new VtkHelper.Point3DState(elect.X, elect.Y, elect.Z));
                }

                // A null electrode colour falls back to blue for this fill only; the field itself
                // stays null because the parameter is a copy.
                if (!electrodeColor.HasValue)
                {
                    electrodeColor = System.Windows.Media.Color.FromRgb(0, 0, 255);
                }

                // Every electrode gets the same colour, which keeps one colour entry per point.
                electrodeColors.Add(new VtkHelper.Point3D(electrodeColor.Value.R, electrodeColor.Value.G, electrodeColor.Value.B));
            }
        }

        /// <summary>
        /// Fills the list of electrode points.
        /// </summary>
        /// <param name="electrodes">The electrodes used for the electrode points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillListElectrode(System.Collections.Generic.List<CLI.ElectrodeCLI> electrodes, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            FillListElectrode(m_electrodePoints, m_electrodeColors, m_electrodeColor, electrodes, typeOfMeasurement, backgroundWorker);
        }

        /// <summary>
        /// Fills the list of electrode points.
        /// </summary>
        /// <param name="electrodes">The electrodes used for the electrode points.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillListElectrodeRollAlong(System.Collections.Generic.List<CLI.ElectrodeCLI> electrodes, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            FillListElectrode(m_electrodePointsRollAlong, m_electrodeColorsRollAlong, m_electrodeColorRollAlong, electrodes, typeOfMeasurement, backgroundWorker);
        }

        /// <summary>
        /// Fills all the points for the 3D graph based on the provided quadripoles, electrodes, and measurement type.
        /// </summary>
        /// <param name="quadripoles">The quadripoles representing the measurement setup.</param>
        /// <param name="electrodes">The electrodes used in the measurement.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillPoints(System.Collections.Generic.List<CLI.QuadripoleCLI> quadripoles, System.Collections.Generic.List<CLI.ElectrodeCLI> electrodes, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            // stopWatch
            LoggerWpf.LogTimer timer = new();

            // fill report points
            FillListReportPoint(quadripoles, typeOfMeasurement, backgroundWorker);

            // fill gapfiller points
            FillListGapfiller(quadripoles, typeOfMeasurement, backgroundWorker);

            // fill electrode points
            FillListElectrode(electrodes, typeOfMeasurement, backgroundWorker);

            // Logs the elapsed time even when a fill was cancelled and returned early.
            MyExtensionMethods.Stop(timer, ESystemLog.GraphData, "FillPoints");
        }

        /// <summary>
        /// Fills all the points for the 3D graph based on the provided quadripoles, electrodes, and measurement type.
        /// </summary>
        /// <param name="quadripoles">The quadripoles representing the measurement setup.</param>
        /// <param name="electrodes">The electrodes used in the measurement.</param>
        /// <param name="typeOfMeasurement">The type of measurement.</param>
        /// <param name="backgroundWorker">The background worker for asynchronous operations.</param>
        public void FillPointsRollAlong(System.Collections.Generic.List<CLI.QuadripoleCLI> quadripoles, System.Collections.Generic.List<CLI.ElectrodeCLI> electrodes, CLI.ETypeOfMeasurementCLI typeOfMeasurement, System.ComponentModel.BackgroundWorker backgroundWorker)
        {
            // stopWatch
            LoggerWpf.LogTimer timer = new();

            // fill report points
            FillListReportPointRollAlong(quadripoles, typeOfMeasurement, backgroundWorker);

            // fill gapfiller points
            FillListGapfillerRollAlong(quadripoles, typeOfMeasurement, backgroundWorker);

            // fill electrode points
            FillListElectrodeRollAlong(electrodes, typeOfMeasurement, backgroundWorker);

            // Same timing log as FillPoints, with its own label so the two can be told apart.
            MyExtensionMethods.Stop(timer, ESystemLog.GraphData, "FillPointsRollAlong");
        }

        /// <summary>
        /// Clear points
        /// </summary>
        public void ClearPoints()
        {
            // Clears both the main sequence and the roll-along lists; the colour fields and point
            // size are kept.
            ClearPointsMainSequence();
            ClearPointsRollAlong();
        }

        /// <summary>
        /// Clear points in main project sequence
        /// </summary>
        public void ClearPointsMainSequence()
        {
            //clear all points
            m_reportPoints.Clear();
            // Colours are cleared with their points so the index pairing holds on the next fill.
            m_gapfillerColors.Clear();
            m_gapfillerPoints.Clear();

            // Electrode colours are cleared with their points so each colour stays matched to its
            // point.
            m_electrodeColors.Clear();
            m_electrodePoints.Clear();
        }

        /// <summary>
        /// Clear points in roll along
        /// </summary>
        public void ClearPointsRollAlong()
        {
            //clear all points
            m_reportPointsRollAlong.Clear();
            // Colours are cleared with their points so the index pairing holds on the next fill.
            m_gapfillerColorsRollAlong.Clear();
            m_gapfillerPointsRollAlong.Clear();

            // Electrode colours are cleared with their points so each colour stays matched to its
            // point.
            m_electrodeColorsRollAlong.Clear();
            m_electrodePointsRollAlong.Clear();
        }

        /// <summary>
        /// Set state for all points as param
        /// </summary>
        public void SetStateAllPoints(VtkHelper.StatePoint state)
        {
            // Sets one state on every point in both the main sequence and roll-along, whatever
            // state each point held.
            foreach (VtkHelper.Point3DValue p in m_reportPoints)
                p.State = state;
            foreach (VtkHelper.Point3DState p in m_electrodePoints)
                p.State = state;
            foreach (VtkHelper.Point3DState p in m_gapfillerPoints)
                p.State = state;

            foreach (VtkHelper.Point3DValue p in m_reportPointsRollAlong)
                p.State = state;
            foreach (VtkHelper.Point3DState p in m_electrodePointsRollAlong)
                p.State = state;
            foreach (VtkHelper.Point3DState p in m_gapfillerPointsRollAlong)
                p.State = state;
        }

        /// <summary>
        /// Updates the state of points.
        /// </summary>
        /// <param name="points">The list of points.</param>
        /// <param name="listActual">The list of actual points.</param>
        public void UpdateState(List<VtkHelper.Point3DValue> points, List<VtkHelper.Point3D> listActual)
        {
            // set not used and used points to validated state
            foreach (var p in points)
                if (p.State == VtkHelper.StatePoint.NotUsed || p.State == VtkHelper.StatePoint.Used)
                    p.State = VtkHelper.StatePoint.Validated;

            // set used state for actual points
            foreach (var a in listActual)
            {
                // find same position point
                foreach (VtkHelper.Point3DValue p in points)
                {
                    // Exact double equality is used, so the actual points need to be built from
                    // the same coordinates as the stored ones. Only the first match is marked.
                    if (p.X == a.X && p.Y == a.Y && p.Z == a.Z)
                    {
                        // Only NotUsed and Used were reset earlier, so a point in any other state
                        // is still overwritten to Used here.
                        p.State = VtkHelper.StatePoint.Used;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the state of points.
        /// </summary>
        /// <param name="points">The list of points.</param>
        /// <param name="listActual">The list of actual points.</param>
        public void UpdateState(List<VtkHelper.Point3DState> points, List<VtkHelper.Point3D> listActual)
        {
            // set not used and used points to validated state
            foreach (var p in points)
                if (p.State == VtkHelper.StatePoint.NotUsed || p.State == VtkHelper.StatePoint.Used)
                    p.State = VtkHelper.StatePoint.Validated;

            // set used state for actual points
            foreach (var a in listActual)
            {
                // find same position point
                foreach (VtkHelper.Point3DState p in points)
                {
                    // Exact double equality is used, and only the first point at a position is
                    // marked Used.
                    if (p.X == a.X && p.Y == a.Y && p.Z == a.Z)
                    {
                        p.State = VtkHelper.StatePoint.Used;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the state of electrodes.
        /// </summary>
        /// <param name="points">The list of points.</param>
        /// <param name="listActualIn">The list of actual input points.</param>
        /// <param name="listActualVp">The list of actual VP points.</param>
        public void UpdateStateElectrodes(List<VtkHelper.Point3DState> points, List<VtkHelper.Point3D> listActualIn, List<VtkHelper.Point3D> listActualVp)
        {
            // reset all states
            foreach (VtkHelper.Point3DState p in points)
                if (p.State == VtkHelper.StatePoint.NotUsed || p.State == VtkHelper.StatePoint.Used || p.State == VtkHelper.StatePoint.VpUsed || p.State == VtkHelper.StatePoint.GlobalCurrentUsed)
                    p.State = VtkHelper.StatePoint.ElectrodeValidated;

            // update state for global current
            foreach (var p in listActualIn)
            {
                foreach (VtkHelper.Point3DState ps in points)
                {
                    if (ps.X == p.X && ps.Y == p.Y && ps.Z == p.Z)
                    {
                        // The current pass runs before VP, so an electrode found in both lists
                        // ends as VpUsed.
                        ps.State = VtkHelper.StatePoint.GlobalCurrentUsed;
                        break;
                    }
                }
            }

            // update state for VP
            foreach (var p in listActualVp)
            {
                foreach (VtkHelper.Point3DState ps in points)
                {
                    // Exact match on all three coordinates; only the first electrode at that
                    // position is changed.
                    if (ps.X == p.X && ps.Y == p.Y && ps.Z == p.Z)
                    {
                        ps.State = VtkHelper.StatePoint.VpUsed;
                        break;
                    }
                }
            }
        }
    }
}
