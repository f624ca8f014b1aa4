using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using ValteMex.Diagnostics.SendDiagnostics;
using ValteMex.Logging;

namespace ValteMex.Diagnostics.Common
{
    /// <summary>
    /// Sends files to the support upload address (the DiagnosticsUploadUri app setting) with an HTTP
    /// PUT each, under the case folder; progress is reported and cancellation asked after every
    /// block.
    /// </summary>
    internal class UploadClient : IUploadClient
    {
        private static readonly Log log = new Log();

        private const int BlockSize = 64 * 1024;

        private readonly string caseId;

        public UploadClient(string caseId)
        {
            this.caseId = caseId;
        }

        public event ProgressChangedEventHandler OnUploadProgressUpdate;

        public event EventHandler<CancelEventArgs> CheckCancel;

        public WebExceptionStatus UploadFile(string pathToFile)
        {
            return UploadFiles(new[] { pathToFile });
        }

        public WebExceptionStatus UploadFiles(string[] pathsToFiles)
        {
            try
            {
                var baseUri = new Uri(ConfigurationManager.AppSettings["DiagnosticsUploadUri"]);
                foreach (var path in pathsToFiles)
                {
                    var request = WebRequest.CreateHttp(new Uri(baseUri, Uri.EscapeDataString(caseId) + "/" + Uri.EscapeDataString(Path.GetFileName(path))));
                    request.Method = "PUT";
                    request.AllowWriteStreamBuffering = false;

                    using (var file = File.OpenRead(path))
                    {
                        request.ContentLength = file.Length;
                        using (var upload = request.GetRequestStream())
                        {
                            var buffer = new byte[BlockSize];
                            long sent = 0;
                            int read;
                            while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                upload.Write(buffer, 0, read);
                                sent += read;
                                if (OnUploadProgressUpdate != null)
                                    OnUploadProgressUpdate(this, new ProgressChangedEventArgs((int)(sent * 100 / Math.Max(1, file.Length)), path));

                                var cancel = new CancelEventArgs();
                                if (CheckCancel != null)
                                    CheckCancel(this, cancel);
                                if (cancel.Cancel)
                                {
                                    request.Abort();
                                    return WebExceptionStatus.RequestCanceled;
                                }
                            }
                        }
                    }

                    using (request.GetResponse())
                    {
                        log.InfoFormat("{0} sent to support.", path);
                    }
                }
                return WebExceptionStatus.Success;
            }
            catch (WebException ex)
            {
                log.Error("Sending diagnostics failed", ex);
                return ex.Status;
            }
            catch (Exception ex)
            {
                log.Error("Sending diagnostics failed", ex);
                return WebExceptionStatus.UnknownError;
            }
        }
    }
}
