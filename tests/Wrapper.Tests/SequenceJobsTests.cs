/*
 * Tests drive the Wrapper library's CLI classes the way ElectreTerra calls them, with files in a
 * temporary folder for each test. Most tests build the 24-electrode line from Line24 and call
 * ComputeArray to make the quadripole sequence. They then export, save or roll that sequence
 * along, and check the counts and the lines read back from the written file. Export, save,
 * roll-along and quadripole counts all read what the latest ComputeArray made, so it must run
 * before them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using CLI;
using ElectreTerraSequencer.Services.Enums.ComSyscalPro;
using Xunit;

namespace Wrapper.Tests;

/// <summary>
/// The jobs ElectreTerra asks of the Wrapper library, through the CLI classes as it uses them.
/// The paths that read the 32-bit quadripole store (Quadripoles, GetQuadripoles) are left out:
/// they only run in the x86 process.
/// </summary>
public class SequenceJobsTests : IDisposable
{
    /// <summary>
    /// CreateTempSubdirectory makes a new uniquely named folder, and xUnit makes a new instance for
    /// each test, so tests never share files.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory("wrapper").FullName;

    /// <summary>
    /// Deletes recursively, so files a test writes go with the folder; xUnit calls this even when
    /// the test fails.
    /// </summary>
    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>A 24-electrode line, 2 m apart, with the level grid the array fills down to the depth ElectreTerra asks.</summary>
    static TerraDeviceCli Line24(EElArray array)
    {
        var device = new TerraDeviceCli();
        // The grid is reset to a line before its size and spacing are set; FillGridLevels is then
        // given the same 24 and 2 as arguments.
        device.Grid.InitDefaultLine();
        device.Grid.SizeX = 24;
        device.Grid.SpacingX = 2;
        device.ElArray = array;
        // The depth passed is GetDepthMax for this array on this line, so the level grid reaches
        // as deep as the array allows on 24 electrodes.
        device.FillGridLevels(array, 24, 2, ETypeOfMeasurementCLI.Line, ETypeOfFullwaveStart.Rx100, LevelGridCLI.GetDepthMax(array, 24, 2, ETypeOfMeasurementCLI.Line), 100);
        return device;
    }

    /// <summary>
    /// A minimal IItemElectrode for the grid-filling callback to create; only IdElectrode is
    /// filled, and OnPropertyChanged does nothing because nothing binds to it.
    /// </summary>
    class Row : IItemElectrode
    {
        public List<int?> IdElectrode { get; set; }
        public double YOrZValue { get; set; }
        public List<bool> Duplicate { get; set; }
        public void OnPropertyChanged(string propertyName) { }
    }

    /// <summary>
    /// Splits on spaces and '='. When the line holds '=', the key before it is dropped, so
    /// "Quadripole=1 4 2 3" and a plain "1 4 2 3" both give [1, 4, 2, 3]. Any field that is not an
    /// integer, including the empty one a double space leaves, throws FormatException.
    /// </summary>
    static List<int[]> Columns(IEnumerable<string> lines) => lines.Select(l => l.Split(' ', '=').Skip(l.Contains('=') ? 1 : 0).Select(int.Parse).ToArray()).ToList();

    /// <summary>
    /// Skips to the "#Quadripole" header and then past it, so every following line must hold only
    /// integers; with no header the list is empty.
    /// </summary>
    static List<int[]> TxtQuadripoles(string file) => Columns(File.ReadLines(file).SkipWhile(l => !l.StartsWith("#Quadripole")).Skip(1));

    [Fact]
    public void LineGridAndLevelGridAreFilled()
    {
        using var device = Line24(EElArray.DIPOLE_DIPOLE);
        List<ElectrodeCLI> electrodes = device.Grid.ListElectrodes;
        Assert.Equal(24, device.Grid.NbElectrodes);
        Assert.Equal(Enumerable.Range(1, 24), electrodes.Select(e => e.Id));
        Assert.Equal(Enumerable.Range(0, 24).Select(i => 2.0 * i), electrodes.Select(e => e.X));
        Assert.Equal(Enumerable.Range(1, 24), device.Grid.Electrodes.Single());
        Dictionary<int, List<int>> levels = device.LevelGrid.Grid;
        // 0-based, as ElectreTerra reads them: dipole-dipole of spacing a and level n spans (n + 2) a electrodes, which must fit on the line
        Assert.All(levels, l => Assert.All(l.Value, n => Assert.True((n + 3) * (l.Key + 1) <= 23)));
        // For spacing index 0 the largest level is 20, since (20 + 3) × 1 = 23, which gives the 21
        // levels 0 through 20.
        Assert.Equal(Enumerable.Range(0, 21), levels[0]);
        Assert.Equal(levels.Sum(l => l.Value.Count), device.NbLevel);
        // GetMaxIndex agrees with the bound above: 23 - 3 = 20, the last level at spacing index 0.
        Assert.Equal(23 - 3, device.LevelGrid.GetMaxIndex(0, 0, EElArray.DIPOLE_DIPOLE, 24, ETypeOfMeasurementCLI.Line, true));
        device.RemoveAllLevels();
        // Level 5 is in the grid afterwards, but level 6 is not.
        device.AddLevels(0, 0, 5);
        Assert.True(device.LevelGrid.ContainLevel(5));
        Assert.False(device.LevelGrid.ContainLevel(6));
        bool maxQuadReached = false;
        device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);
        // Six levels give six terms, each one position fewer than the one before: 21 positions for
        // the first, down to 16 for the sixth, 111 in all.
        Assert.Equal(21 + 20 + 19 + 18 + 17 + 16, device.NbQuadripole);

        var rows = new ObservableCollection<IItemElectrode>();
        // The first callback empties the rows, and the second adds one Row for each row the Auto
        // mode makes, keeping only its electrode ids; y and duplicates are ignored.
        GridCLI.FillGridElectrode(rows.Clear, (ids, y, duplicates) => rows.Add(new Row { IdElectrode = ids }), EModeGrid.Auto, ETypeOfMeasurementCLI.Line, 24, 1, 0, 0, new CancelProgressCallbackCli());
        // Rows built by the Auto fill leave the grid marked as generated automatically.
        device.Grid.fillElectrodes(rows);
        Assert.True(device.Grid.ElectrodeGeneratedAutomatically);
        // Id 25 lies beyond the 24 electrodes the Auto fill made, so the next fillElectrodes
        // clears the automatic flag.
        rows[0].IdElectrode[0] = 25;
        device.Grid.fillElectrodes(rows);
        Assert.False(device.Grid.ElectrodeGeneratedAutomatically);
    }

    /// <summary>
    /// Each row gives an array, its expected quadripole count (0 means the count is not checked),
    /// and a test on one quadripole read as [A, B, M, N]. Wenner's 84 is 21 + 18 + 15 + 12 + 9 + 6
    /// + 3, since spacing a fits 24 - 3a times for a = 1 to 7. Pole-pole's 276 is 24 × 23 / 2, one
    /// quadripole for each pair with A &lt; M. In pole-pole, B and N are written as 0.
    /// </summary>
    public static TheoryData<EElArray, int, Func<int[], bool>> Arrays => new()
    {
        // A M N B equally spaced
        { EElArray.WENNER, 84, q => q[2] - q[0] == q[3] - q[2] && q[3] - q[2] == q[1] - q[3] },
        // A, M = A + n a, N = M + a, B = N + n a
        { EElArray.WENNER_SCHLUMBERGER, 0, q => q[2] - q[0] == q[1] - q[3] && q[3] - q[2] > 0 && (q[2] - q[0]) % (q[3] - q[2]) == 0 },
        // A B then M N, both dipoles of the same length a, n a apart
        { EElArray.DIPOLE_DIPOLE, 0, q => q[1] - q[0] == q[3] - q[2] && q[1] - q[0] > 0 && (q[2] - q[1]) % (q[1] - q[0]) == 0 && q[2] > q[1] },
        // Wenner-Schlumberger and dipole-dipole, each as far along the line as it fits
        { EElArray.MIXED_ARRAY, 552, q => q.Distinct().Count() == 4 },
        // A and M, B and N at infinity
        { EElArray.COMPLETE_POLE_POLE, 276, q => q[1] == 0 && q[3] == 0 && q[2] > q[0] },
    };

    [Theory]
    [MemberData(nameof(Arrays))]
    public void SequenceOfTheArrayIsExportedToTxt(EElArray array, int expected, Func<int[], bool> rightForArray)
    {
        using var device = Line24(array);
        bool maxQuadReached = false;
        device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);
        string file = Path.Combine(_dir, "seq.txt");
        Assert.True(device.ExportToTxtFile(file));

        List<int[]> quadripoles = TxtQuadripoles(file);
        Assert.NotEmpty(quadripoles);
        Assert.All(quadripoles, q => Assert.True(rightForArray(q), string.Join(" ", q)));
        // Ids run from 1 to 24; 0 is allowed for the B and N columns that pole-pole writes as 0.
        Assert.All(quadripoles, q => Assert.All(q, id => Assert.InRange(id, 0, 24)));
        // Quadripoles are compared as joined strings because int arrays compare by reference, so
        // Distinct on the arrays would find no duplicates.
        Assert.Equal(quadripoles.Count, quadripoles.Select(q => string.Join(" ", q)).Distinct().Count());
        if (expected > 0) Assert.Equal(expected, quadripoles.Count);
        Assert.Equal(quadripoles.Count, device.NbQuadripole);
        // The flag stays false, so no quadripole limit cut the sequence short.
        Assert.False(maxQuadReached);
    }

    [Fact]
    public void OptimisationGathersMeasurementsOfOneInjectionUpToTheChannels()
    {
        using var device = Line24(EElArray.DIPOLE_DIPOLE);
        // Four channels is the limit the assertions below check: each group of M N pairs holds
        // from 1 to 4 measurements.
        device.MaxNbChannel = 4;
        bool maxQuadReached = false;
        device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);

        // Optimisation changes only how measurements are grouped into injections; the set of
        // quadripoles stays the same.
        Assert.Equal(device.NbQuadripole, device.NbQuadripoleWithoutOpti);
        Assert.True(device.NbInjection < device.NbInjectionWithoutOpti);
        Assert.Equal(4, device.NbChannelUsed);
        Assert.True((TimeSpan)device.EstimatedAcquisitionTime < (TimeSpan)device.EstimatedAcqTimeWithoutOpti);
        Dictionary<Tuple<int, int>, InjectionCLI> injections = device.ListInjections.ListInjections;
        // NbInjection counts the M N groups across all entries, not the entries of the dictionary.
        Assert.Equal(device.NbInjection, injections.Values.Sum(i => i.ListMN.Count));
        Assert.All(injections.Values, i => Assert.All(i.ListMN, mn => Assert.InRange(mn.Count, 1, 4)));
        Assert.Equal(device.NbQuadripole, injections.Values.Sum(i => i.ListMN.Sum(mn => mn.Count)));

        // the gap filler fills each injection of levels 1 and 2 with levels 3 and 4, marked by a negative level
        device.AllowGapfiller = true;
        device.RemoveAllLevels();
        // Only the levels that AddLevels(0, 0, 1) adds are requested; with the gap filler on, the
        // saved file also holds levels -3 and -4.
        device.AddLevels(0, 0, 1);
        device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);
        string sqt = Path.Combine(_dir, "gap.sqt");
        Assert.True(device.SaveFile(sqt));
        // Split on spaces, a "Quadripole=" line holds the level at index 5, counting "Quadripole="
        // joined to the first number as index 0.
        List<int> levels = File.ReadLines(sqt).Where(l => l.StartsWith("Quadripole=")).Select(l => int.Parse(l.Split(' ')[5])).ToList();
        // Every quadripole the gap filler adds carries a negative level, so their count equals the
        // extra quadripoles over the unoptimised count.
        Assert.Equal(device.NbQuadripole - device.NbQuadripoleWithoutOpti, levels.Count(n => n < 0));
        Assert.Equal(new[] { -4, -3, 1, 2 }, levels.Distinct().Order());

        // The gap filler stays allowed here; turning optimisation off alone brings the injection
        // count back to the unoptimised one.
        device.AllowOptimization = false;
        device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);
        Assert.Equal(device.NbInjectionWithoutOpti, device.NbInjection);
    }

    [Fact]
    public void SqtIsSavedAndReopenedWithItsSettings()
    {
        string file = Path.Combine(_dir, "a.sqt");
        using (var device = Line24(EElArray.WENNER_SCHLUMBERGER))
        {
            // These settings are set before ComputeArray and SaveFile, so the saved file carries
            // them and the reopened device can be checked against them.
            device.StackMin = 5;
            device.TimeMs = 500;
            device.Notch = ENotch.Reject60Hz;
            device.Config.SequenceName = "profile 1";
            // The timing wrappers are views into the settings: disposing them frees nothing.
            using (IpTimingCLI timing = device.IpTiming)
                timing.IpMode = EIpTiming.Logarithmic;
            // The wrapper from Config.IpTiming is disposed too; the Logarithmic mode read back
            // afterwards shows the setting survives.
            device.Config.IpTiming.Dispose();
            device.InfB = new ElectrodeCLI(0, 500, 0, 0);
            bool maxQuadReached = false;
            device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);
            Assert.True(device.SaveFile(file));
        }

        using var sqt = new SqtCli();
        Assert.True(sqt.OpenFile(file));
        Assert.Equal(ETypeOfMeasurementCLI.Line, sqt.TypeOfMeasurement);
        using var reopened = new TerraDeviceCli();
        reopened.LoadSqt(sqt);
        // Dispose must therefore tolerate a second call on the same SqtCli.
        sqt.Dispose(); // disposed again at the end of the scope
        // A fresh Line24 gives the level grid that LoadSqt is expected to rebuild from the file.
        using var expected = Line24(EElArray.WENNER_SCHLUMBERGER);
        Assert.Equal((EElArray.WENNER_SCHLUMBERGER, 5, 500, ENotch.Reject60Hz, "profile 1", EIpTiming.Logarithmic, 500.0),
            (reopened.ElArray, reopened.StackMin, reopened.TimeMs, reopened.Notch, reopened.SequenceName, reopened.IpTiming.IpMode, reopened.InfB.X));
        Assert.Equal(expected.LevelGrid.Grid, reopened.LevelGrid.Grid);
        Assert.Equal(24, reopened.Grid.NbElectrodes);
        Assert.Equal(2, reopened.Grid.SpacingX);
        Assert.True(reopened.NbQuadripole > 0);
        // A missing file is reported as InvalidDataException, not FileNotFoundException.
        Assert.Throws<InvalidDataException>(() => new TerraDeviceCli().OpenFile(Path.Combine(_dir, "missing.sqt")));
    }

    [Fact]
    public void SqzHoldsTheSettingsAndQuadripoles()
    {
        using var device = Line24(EElArray.WENNER);
        bool maxQuadReached = false;
        device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);
        string file = Path.Combine(_dir, "seq.sqz");
        Assert.True(new SqzCli().Write(file, device));
        // A missing folder makes Write throw rather than return false.
        Assert.Throws<DirectoryNotFoundException>(() => new SqzCli().Write(Path.Combine(_dir, "none", "seq.sqz"), device));

        string[] lines = File.ReadAllLines(file);
        Assert.Equal("ElectreTerraSqz=1", lines[0]);
        // TimeMs was never set by Line24, so 250 is the value the device starts with.
        Assert.Contains("TimeMs=250", lines);
        List<int[]> quadripoles = Columns(lines.Where(l => l.StartsWith("Quadripole=")));
        Assert.Equal(84, quadripoles.Count);
        // The first Wenner quadripole, A=1, B=4, M=2, N=3, has spacing 1: M - A = N - M = B - N =
        // 1.
        Assert.Equal(new[] { 1, 4, 2, 3 }, quadripoles[0]);
    }

    [Fact]
    public void ScriptIsLoadedChangedAndSaved()
    {
        string file = Path.Combine(_dir, "Program.scr");
        var scripts = new List<Script>
        {
            new() { TypeOfScript = ETypeOfScript.StartSequenceAcq, Arg1 = "wenner.sqt", Cmd = "Start sequence" },
            new() { TypeOfScript = ETypeOfScript.SleepFor, Arg1 = "1 h", Cmd = "Sleep", ScheduleDate = 3600 },
            new() { TypeOfScript = ETypeOfScript.StopMonitoring, Cmd = "Stop" },
        };
        // Only the first script gets a fullwave setting, so the round trip of FullwaveConfig is
        // checked on a value other than its starting one.
        scripts[0].FullwaveConfig.SamplingRate = 1000;
        using (var monitoring = new ScriptMonitoringCLI())
        {
            Assert.True(monitoring.updateAndSave(scripts, file));
            Assert.Throws<DirectoryNotFoundException>(() => monitoring.updateAndSave(scripts, Path.Combine(_dir, "none", "Program.scr")));
        }

        using var reloaded = new ScriptMonitoringCLI();
        Assert.True(reloaded.load(file));
        List<Script> loaded = reloaded.getScript();
        Assert.Equal(new[] { ETypeOfScript.StartSequenceAcq, ETypeOfScript.SleepFor, ETypeOfScript.StopMonitoring }, loaded.Select(s => s.TypeOfScript));
        // ScheduleDate reads back as the unsigned 3600, and Index numbers the scripts from 0 by
        // position, so the third one is 2.
        Assert.Equal((3600u, "1 h", 2), (loaded[1].ScheduleDate, loaded[1].Arg1, loaded[2].Index));
        Assert.Equal(scripts[0].FullwaveConfig, loaded[0].FullwaveConfig);

        loaded.Insert(1, new Script { TypeOfScript = ETypeOfScript.FullwaveSequence, Arg1 = "dd.sqt 1", Cmd = "Full wave" });
        Assert.True(reloaded.updateAndSave(loaded, file));
        using var again = new ScriptMonitoringCLI();
        Assert.True(again.load(file));
        Assert.Equal(4, again.getScript().Count);
        // The list takes the file name from each sequence script: "dd.sqt 1" gives "dd.sqt", and
        // the sleep and stop scripts add nothing.
        Assert.Equal(new[] { "wenner.sqt", "dd.sqt" }, again.getListSequenceFilename());

        File.AppendAllText(file, "not a command\n");
        // An unknown line makes load throw, and the message quotes that line.
        Assert.Contains("not a command", Assert.Throws<InvalidDataException>(() => new ScriptMonitoringCLI().load(file)).Message);
    }

    [Fact]
    public void RollAlongGivesTheNextSequenceShifted()
    {
        using var device = Line24(EElArray.DIPOLE_DIPOLE);
        bool flag = false;
        device.ComputeArray(ref flag, new CancelProgressCallbackCli(), true);
        device.ComputeRollAlong(6, 0, ref flag, new CancelProgressCallbackCli(), true);

        SequenceCLI roll = device.RollAlong;
        // A shift of 6 electrodes at 2 m spacing moves the grid by 6 × 2 = 12 m.
        Assert.Equal(12, roll.Grid.OffsetX);
        Assert.Equal(12, roll.Grid.GetElectrode(1).X);
        string file = Path.Combine(_dir, "roll.sqz");
        Assert.True(new SqzCli().Write(file, device.Config, roll));
        List<int[]> quadripoles = Columns(File.ReadLines(file).Where(l => l.StartsWith("Quadripole=")));
        // only the quadripoles that use one of the 6 electrodes moved to new positions
        Assert.All(quadripoles, q => Assert.Contains(q, id => id > 18));
        Assert.Equal(quadripoles.Count, roll.NbQuadripole);
        // The roll keeps only the quadripoles that reach electrodes 19 to 24, so it holds fewer
        // than the full sequence.
        Assert.True(roll.NbQuadripole < device.NbQuadripole);

        List<SequenceCLI> all = device.ComputeAllRollAlong(6, 0, ref flag, new CancelProgressCallbackCli(), true, 3, 0);
        // Three roll-alongs, each 12 m beyond the one before, and each with the same quadripole
        // count as the single roll.
        Assert.Equal(new[] { 12f, 24f, 36f }, all.Select(s => s.Grid.OffsetX));
        Assert.All(all, s => Assert.Equal(roll.NbQuadripole, s.NbQuadripole));
        // The SequenceCLI objects in the returned list are disposed here by the test.
        all.ForEach(s => s.Dispose());
        device.ClearRollAlong();
        Assert.Null(device.RollAlong);
    }

    [Fact]
    public void MistakesAreReportedAsTheCodeSays()
    {
        using var device = new TerraDeviceCli();
        device.Grid.SizeX = 3;
        // Three electrodes are too few for this level, so ComputeArray makes no quadripole and
        // logs an error.
        device.AddLevel(1, 1);
        bool maxQuadReached = false;
        device.ComputeArray(ref maxQuadReached, new CancelProgressCallbackCli(), true);
        Assert.Equal(0, device.NbQuadripole);
        // A new Logger still sees the device's error, so the log it drains is not kept per
        // instance.
        var logger = new Logger();
        var messages = new List<Tuple<DateTime, Tuple<SeverityLogger, string>>>();
        while (logger.has_log()) messages.Add(logger.pop_log());
        Assert.Contains(messages, m => m.Item2.Item1 == SeverityLogger.Error && m.Item2.Item2.Contains("Not enough electrodes"));

        // The callback throws if the import tries to show a message, so every import failure must
        // come out as an exception.
        ShowMessageCallback noSecondBox = (e, lines) => throw new Exception(e.ToString());
        // seq.sqt was never written, and the import of that missing path throws
        // InvalidDataException.
        Assert.Throws<InvalidDataException>(() => device.ImportFromTxtFile(Path.Combine(_dir, "seq.sqt"), noSecondBox));
        string txt = Path.Combine(_dir, "bad.txt");
        File.WriteAllLines(txt, new[] { "#Electrode id x y z", "1 0 0 0", "#Quadripole A B M N", "1 2 3 4" });
        // The quadripole names electrodes 2 to 4, which are not declared, and the message ends
        // with that line.
        Assert.EndsWith("1 2 3 4", Assert.Throws<InvalidDataException>(() => device.ImportFromTxtFile(txt, noSecondBox)).Message);
    }

    [Fact]
    public void TxtSequenceIsImported()
    {
        string txt = Path.Combine(_dir, "seq.txt");
        File.WriteAllLines(txt, new[] { "#Electrode id x y z", "1 0 0 0", "2 1 0 0", "3 2 0 0", "4 3 0 0", "#Quadripole A B M N", "1 4 2 3", "1 2 3 4" });
        using var device = new TerraDeviceCli();
        Assert.True(device.ImportFromTxtFile(txt, (e, lines) => throw new Exception(e.ToString())));
        Assert.Equal((EOriginFile.TXT, 4, 2), (device.OriginFile, device.Grid.NbElectrodes, device.NbQuadripole));
        Assert.Equal(3, device.Grid.GetElectrode(4).X);
    }

    [Fact]
    public void UploadWithoutInstrumentEndsInPortNotFound()
    {
        string sqz = Path.Combine(_dir, "seq1.sqz");
        File.WriteAllText(sqz, "ElectreTerraSqz=1");
        var upload = new ComSyscalProCli();
        Error error = Error.None;
        var memory = new Dictionary<string, int>();
        int asked = 0;
        // The callback is asked once, returns true, and the upload then fails with PortNotFound.
        Assert.False(upload.UploadSqz(new SortedSet<string> { sqz }, () => ++asked > 0, TPortVirtCli.CreateUsbInstance(), ref error, new(), memory, new CancelProgressCallbackCli(), new CancelProgressCallbackCli()));
        Assert.Equal((Error.PortNotFound, 1), (error, asked));
        // A callback that answers false ends in Cancel; null progress callbacks are accepted.
        Assert.False(upload.UploadSqz(new SortedSet<string> { sqz }, () => false, TPortVirtCli.CreateUsbInstance(), ref error, new(), memory, null, null));
        Assert.Equal(Error.Cancel, error);
        // A missing .sqz file gives NoSqzComputed, and memory stays empty in all three cases.
        Assert.False(upload.UploadSqz(new SortedSet<string> { Path.Combine(_dir, "none.sqz") }, () => true, TPortVirtCli.CreateUsbInstance(), ref error, new(), memory, null, null));
        Assert.Equal(Error.NoSqzComputed, error);
        Assert.Empty(memory);
    }
}
