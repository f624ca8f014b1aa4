/*
 * Contract for uploading one or more files, returning a network status, with events for upload
 * progress and for checking whether to cancel.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace ValteMex.Diagnostics.SendDiagnostics
{
    public interface IUploadClient
    {
        WebExceptionStatus UploadFile(string pathToFile);

        WebExceptionStatus UploadFiles(string[] pathsToFiles);

        event ProgressChangedEventHandler OnUploadProgressUpdate;

        event EventHandler<CancelEventArgs> CheckCancel;
    }
}
