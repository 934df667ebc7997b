using CLI;

namespace Electre_Terra
{
    /// <summary>
    /// What the main window asks of a page that edits a sequence (the 2D and 3D pages).
    /// </summary>
    public interface IPageSequence
    {
        TerraDeviceCli Device { get; }
        string Workspace { get; set; }
        string SequenceFilePath { get; set; }
        void NewFile(string filename);
        void OpenSqt(SqtCli sqt, string filename);
        void SaveSqt(string filename, bool messageSaved = true);
        void ImportFromTxt(string filename);
        void ExportToTxt(string filename, bool messageExported = true);
        void ExportRollAlongToSqz(string filename);
        void UpdateTheme();
    }
}
