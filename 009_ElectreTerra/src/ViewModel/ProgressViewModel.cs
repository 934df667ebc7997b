/*
 * Generic progress view model for a progress window. It wraps a BackgroundWorkerProgressCallback
 * whose work and completion steps are supplied as actions. A derived class or caller sets
 * DoWorkAction and CompletedAction, and the window then calls RunWorker. Reported percentages
 * drive ProgressBarValue, and completion runs CompletedAction and then closes the window.
 * Cancelling requests cancellation, waits until the worker is idle, and closes the window.
 */
using System;
using System.Windows.Threading;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Electre_Terra.Base;
using CLI;
using System.Threading.Tasks;
using Electre_Terra.Services.Interfaces;
using LoggerWpf;

namespace Electre_Terra.ViewModel
{
    public class ProgressViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Min defaults to 0 and Max to 100, so ReportProgress(42) shows as 42 % of the bar without
        /// any scaling.
        /// </summary>
        public double ProgressBarMin
        {
            get
            {
                return _progressBarMin;
            }
            set
            {
                _progressBarMin = value;
                OnPropertyChanged("ProgressBarMin");
            }
        }
        public double ProgressBarMax
        {
            get
            {
                return _progressBarMax;
            }
            set
            {
                _progressBarMax = value;
                OnPropertyChanged("ProgressBarMax");
            }
        }

        public double ProgressBarValue
        {
            get
            {
                return _progressBarValue;
            }
            set
            {
                _progressBarValue = value;
                OnPropertyChanged("ProgressBarValue");
            }
        }

        /// <summary>
        /// Exposes the worker's m_progress member so work code can pass it to calls that take a
        /// CancelProgressCallbackCli.
        /// </summary>
        public CancelProgressCallbackCli ProgressCallback
        {
            get
            {
                return _worker.m_progress;
            }
        }

        public bool IsBusy
        {
            get
            {
                return _worker.IsBusy;
            }
        }

        public bool CancellationPending
        {
            get
            {
                return _worker.CancellationPending;
            }
        }

        /// <summary>
        /// Runs inside the worker's DoWork handler. It must be set before RunWorker, or the work
        /// step does nothing.
        /// </summary>
        public System.Action<DoWorkEventArgs> DoWorkAction
        {
            get; set;
        }

        /// <summary>
        /// Invoked before the window is closed, so it can still set the window's dialog result.
        /// </summary>
        public System.Action<RunWorkerCompletedEventArgs> CompletedAction
        {
            get; set;
        }

        /// <summary>
        /// Defaults to true; subclasses whose work cannot be cancelled set it to false.
        /// </summary>
        public bool VisibilityCancelButton
        {
            get
            {
                return _visibilityCancelButton;
            }
            set
            {
                _visibilityCancelButton = value;
                OnPropertyChanged("VisibilityCancelButton");
            }
        }

        public ProgressViewModel(IWindowService windowService)
        {
            _windowService = windowService;

            CancelCommand = new RelayCommand(OnCancel);
            // Cancellation and progress reporting are enabled here; without them, CancelAsync and
            // ReportProgress would not be accepted by a standard worker.
            _worker.WorkerSupportsCancellation = true;
            _worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
            _worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
            _worker.WorkerReportsProgress = true;
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
        }

        /// <summary>
        /// When the worker is busy, this requests cancellation and polls every 100 ms until the
        /// worker stops, then closes the window. The wait only ends once DoWorkAction checks
        /// CancellationPending and returns. If the worker is idle, the window closes at once.
        /// </summary>
        async void OnCancel()
        {
            if (_worker.IsBusy)
            {
                _worker.CancelAsync();
                while (_worker.IsBusy)
                {
                    await Task.Delay(100);
                }
            }
            _windowService.Close();
        }

        public void RunWorker()
        {
            _worker.RunWorkerAsync();
        }
        void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage is copied as is; it matches the bar only while Min and Max stay 0 and
            // 100.
            ProgressBarValue = e.ProgressPercentage;
        }

        void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CompletedAction?.Invoke(e);

            // Close can fail, for example when OnCancel or CompletedAction already closed the
            // window, so the error is logged instead of propagating.
            try
            {
                _windowService.Close();
            }
            catch(Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.ProgressViewModel, "Close window : " + ex.Message, SeverityLogger.Error);
            }
        }

        void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            DoWorkAction?.Invoke(e);
        }

        /// <summary>
        /// Work code calls this to move the bar; the worker raises ProgressChanged, which sets
        /// ProgressBarValue.
        /// </summary>
        public void ReportProgress(int percentProgress)
        {
            _worker.ReportProgress(percentProgress);
        }

        protected BackgroundWorkerProgressCallback _worker = new BackgroundWorkerProgressCallback();
        protected readonly IWindowService _windowService;

        private double _progressBarMin = 0.0;
        private double _progressBarMax = 100.0;
        private double _progressBarValue = 0.0;
        private bool _visibilityCancelButton = true;
    }
}
