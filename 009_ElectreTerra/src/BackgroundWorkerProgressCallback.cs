/*
 * Ties a BackgroundWorker to a CLI progress-and-cancel object: its progress events become
 * ReportProgress calls, and CancelAsync and RunWorkerAsync keep its Cancel flag in step with the
 * worker.
 */
using System.ComponentModel;

namespace Electre_Terra
{
    public class BackgroundWorkerProgressCallback : BackgroundWorker
    {
        public CLI.CancelProgressCallbackCli m_progress = new CLI.CancelProgressCallbackCli();

        public BackgroundWorkerProgressCallback()
        {
            WorkerReportsProgress = true;

            m_progress.ProgressUpdated += (sender, position) =>
            {
                // Once cancellation is requested, later progress events are dropped.
                if (!CancellationPending)
                {
                    int pos = m_progress.PosPercent;
                    ReportProgress(pos);
                }
            };
        }

        /// <summary>
        /// These methods hide the base ones rather than override them, so calls made through a
        /// BackgroundWorker-typed reference leave Cancel unchanged.
        /// </summary>
        public new void CancelAsync()
        {
            base.CancelAsync();
            m_progress.Cancel = true;
        }

        public new void RunWorkerAsync()
        {
            m_progress.Cancel = false;
            base.RunWorkerAsync();
        }

        public new void RunWorkerAsync(object argument)
        {
            m_progress.Cancel = false;
            base.RunWorkerAsync(argument);
        }
    }
}
