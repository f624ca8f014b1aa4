/*
 * Gathers the sender's details, the case id and file paths from the view, then uploads the files
 * off the UI thread. The upload client reports progress and asks whether to cancel through events;
 * the handlers here copy progress into Progress and answer from the _cancel flag. When the upload
 * returns, Status shows success or the failing WebExceptionStatus.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Input;
using ValteMex.Diagnostics.Common;
using ValteMex.Diagnostics.SendDiagnostics;
using ValteMex.Diagnostics.Strings;

namespace ValteMex.Diagnostics.ViewModel
{
    /// <summary>
    /// The send-to-support dialog: who sends, the support case, the files; the upload runs on a
    /// pool thread through the given upload client, or one for the case when none is given.
    /// </summary>
    internal class SendDiagnostics : ViewModelBase
    {
        private readonly IUploadClient _uploadClient;
        private int _progress;
        private string _status;
        private bool _cancel;

        public SendDiagnostics(string initialPath, IUploadClient uploadClient)
        {
            _uploadClient = uploadClient;
            SelectedFiles = new ObservableCollection<string>();
            if (!string.IsNullOrEmpty(initialPath))
                SelectedFiles.Add(initialPath);
        }

        public string Caption
        {
            get { return Resources.Diagnostics_Send_Caption; }
        }

        public string SendCaption
        {
            get { return Resources.Diagnostics_Send_Button; }
        }

        public string UserName { get; set; }

        public string UserEmailAddress { get; set; }

        public string ConfirmEmailAddress { get; set; }

        public string NetSuiteCaseId { get; set; }

        public ObservableCollection<string> SelectedFiles { get; private set; }

        public int Progress
        {
            get { return _progress; }
            private set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        public string Status
        {
            get { return _status; }
            private set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public ICommand SendCommand
        {
            get
            {
                // Sending is enabled only with a non-blank case id and at least one file; the
                // check reruns on each WPF requery.
                return new RelayCommand(anything =>
                {
                    _cancel = false;
                    // A client passed to the constructor is reused for every send; otherwise each
                    // send makes a new one for the current case id.
                    var client = _uploadClient ?? new UploadClient(NetSuiteCaseId);
                    // Snapshotting the list keeps later edits in the view from changing what the
                    // pool thread uploads.
                    var files = SelectedFiles.ToArray();
                    // Handlers are attached before the work is queued, so they are in place when
                    // the upload starts.
                    client.OnUploadProgressUpdate += OnUploadProgressUpdate;
                    client.CheckCancel += OnCheckCancel;
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        WebExceptionStatus result = client.UploadFiles(files);
                        // Unsubscribing after each upload keeps a reused client from gathering
                        // handlers across sends.
                        client.OnUploadProgressUpdate -= OnUploadProgressUpdate;
                        client.CheckCancel -= OnCheckCancel;
                        // Runs on the pool thread; a failure fills the message with the status,
                        // for example Timeout.
                        Status = result == WebExceptionStatus.Success ? Resources.Diagnostics_Send_Succeeded : string.Format(Resources.Diagnostics_Send_Failed, result);
                    });
                }, anything => !string.IsNullOrWhiteSpace(NetSuiteCaseId) && SelectedFiles.Any());
            }
        }

        private void OnUploadProgressUpdate(object sender, ProgressChangedEventArgs e)
        {
            Progress = e.ProgressPercentage;
        }

        private void OnCheckCancel(object sender, CancelEventArgs e)
        {
            e.Cancel = _cancel;
        }
    }
}
