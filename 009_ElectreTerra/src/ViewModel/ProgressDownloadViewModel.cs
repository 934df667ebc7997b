/*
 * Progress view model that checks for and installs the latest software version in its work step,
 * using the running executable's file version as the current one. Any exception is kept as a
 * message rather than rethrown. On completion, the message is logged and shown, the window's
 * dialog result is set to whether the update can be installed, and the window is closed.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.ComponentModel;
using System.Reflection;
using Electre_Terra.Services.Interfaces;
using LoggerWpf;
using CLI;
using Utils;

namespace Electre_Terra.ViewModel
{
    public class ProgressDownloadViewModel : ProgressViewModel
    {
        public ProgressDownloadViewModel(IWindowService windowService, IUserDialogService userDialogService) : base(windowService)
        {
            _userDialogService = userDialogService;

            // The cancel button is hidden because nothing in this work step checks for
            // cancellation.
            VisibilityCancelButton = false;
            // These handlers are attached in the constructor so they are in place before the
            // window's Loaded event calls RunWorker.
            DoWorkAction += OnDoWork;
            CompletedAction += OnComplete;
        }

        void OnComplete(RunWorkerCompletedEventArgs args)
        {
            // The message is cleared after being shown, so a later completion does not report it
            // again.
            if (_messageError != "")
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), _messageError, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                _userDialogService.ShowError(_messageError);
                _messageError = "";
            }
            // _canInstallUpdate stays false when installLastVersion threw, because its assignment
            // never ran.
            _windowService.SetDialogResult(_canInstallUpdate);
            // The base completion handler closes the window again after this action returns,
            // inside its own try/catch.
            _windowService.Close();
        }
        void OnDoWork(DoWorkEventArgs args)
        {
            // The four file-version parts map in order onto Major, Minor, Release and Build.
            System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            Utils.Version version = new Utils.Version();
            version.Major = myFileVersionInfo.FileMajorPart;
            version.Minor = myFileVersionInfo.FileMinorPart;
            version.Release = myFileVersionInfo.FileBuildPart;
            version.Build = myFileVersionInfo.FilePrivatePart;
            try
            {
                // The worker is passed along, presumably so installLastVersion can report progress
                // through it.
                _canInstallUpdate = UpdateVersion.installLastVersion(version, ESoftwareIris.ElectreTerraProminence, _worker);
            }
            catch (Exception e)
            {
                // The exception is caught here, so it never reaches the completion arguments'
                // Error; only the message string carries it.
                _messageError = e.Message;
            }
        }

        private readonly IUserDialogService _userDialogService;
        private bool _canInstallUpdate;
        private string _messageError = "";
    }
}
