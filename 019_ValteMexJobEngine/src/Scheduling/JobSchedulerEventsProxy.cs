/*
 * Sends job-finished and job-progress notifications to a scheduler endpoint over a channel that is
 * created on first use and kept for later calls. Each public call asks for Windows message
 * credentials. If a call times out or raises a CommunicationException, the cached channel is
 * closed or aborted. For a net.tcp address only, the call is then tried once more with UserName
 * credentials. A second failure, or any failure on another scheme, is wrapped in a
 * ResultNotificationException. A UserName channel that succeeds stays cached, so later calls reuse
 * it even though they ask for Windows credentials. Dispose closes the cached channel.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel;
using ValteMex.Logging;
using ValteMex.JobEngine.ServiceModel;

namespace ValteMex.JobEngine.Scheduling
{
    internal class JobSchedulerEventsProxy : IJobSchedulerEvents, IDisposable
    {
        private static readonly Log log = new Log();
        private bool disposed = false;

        /// <summary>
        /// This holds the cached open channel. It is null until first use and after SafeCloseProxy,
        /// which makes EnsureRemoteObject build a new one.
        /// </summary>
        private IJobSchedulerEvents remoteObject = null;
        private Uri uri;
        private IWCFChannelFactory<IJobSchedulerEvents> channelFactory;

        public JobSchedulerEventsProxy(Uri uri, IWCFChannelFactory<IJobSchedulerEvents> channelFactory)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            if (channelFactory == null)
            {
                throw new ArgumentNullException("channelFactory");
            }

            this.uri = uri;
            this.channelFactory = channelFactory;
        }

        #region IJobSchedulerEvents Members

        public void OnJobFinished(FinishedJobInfo[] jobFinishedInfo)
        {
            using (log.Block())
            {
                if (jobFinishedInfo == null)
                {
                    throw new ArgumentNullException("jobFinishedInfo");
                }

                /*
                 * Credential is provided with the transport, not the request. 
                 * And since NetNamedPipe does not support certificate (or username/psw) based authentication, 
                 * we should always send it using Windows credentials.
                 */
                NotifyJobFinished(jobFinishedInfo, MessageCredentialType.Windows);
            }
        }


        public void OnJobProgress(JobProgress[] jobProgress)
        {
            using (log.Block())
            {
                if (jobProgress == null)
                {
                    throw new ArgumentNullException("jobProgress");
                }

                NotifyJobProgress(jobProgress,MessageCredentialType.Windows);
            }
        }

        /// <summary>
        /// A faulted channel cannot be closed cleanly, so it is aborted; if Close itself throws,
        /// the channel is aborted instead. The finally block clears the cache in every case, so the
        /// next call opens a fresh channel.
        /// </summary>
        private void SafeCloseProxy()
        {
            using (log.Block())
            {
                if (remoteObject != null)
                {
                    ICommunicationObject obj = remoteObject as ICommunicationObject;
                    try
                    {
                        if (obj != null)
                        {
                            if (obj.State != CommunicationState.Faulted)
                            {
                                obj.Close();
                            }
                            else
                            {
                                obj.Abort();
                            }
                        }
                    }
                    catch (TimeoutException)
                    {
                        obj.Abort();
                    }
                    catch (CommunicationException)
                    {
                        obj.Abort();
                    }
                    catch // anything not covered above
                    {
                        obj.Abort();
                    }
                    finally
                    {
                        remoteObject = null;
                    }
                }
            }
        }

        private void EnsureRemoteObject(MessageCredentialType credentialType)
        {
            using (log.Block())
            {
                // The credential type matters only when a channel is created; a cached channel is
                // reused whatever type is requested.
                if (remoteObject == null)
                {
                    remoteObject = channelFactory.CreateOpenedChannel(this.uri, credentialType);
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes every Dispose call after the first do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.SafeCloseProxy();
                }
                this.disposed = true;
            }
        }
        #endregion

        /// <summary>
        /// The recursion goes at most two levels deep. The retry passes UserName, which fails the
        /// Windows check, so a second failure is wrapped and thrown rather than retried again.
        /// </summary>
        private void NotifyJobFinished(FinishedJobInfo[] jobFinishedInfo,MessageCredentialType credentialType)
        {
            // Credential is provided with the transport, not the request.

            try
            {
                EnsureRemoteObject(credentialType);
                this.remoteObject.OnJobFinished(jobFinishedInfo);
            }
            catch (TimeoutException exc)
            {
                // The channel is dropped before the retry so that EnsureRemoteObject builds a new
                // one with the new credential type.
                SafeCloseProxy();

                // since NetNamedPipe does not support certificate based authentication, we should always send it using Windows credentials.
                if (uri.Scheme.Equals("net.tcp", StringComparison.OrdinalIgnoreCase) &&
                    credentialType.Equals(MessageCredentialType.Windows))
                {
                    NotifyJobFinished(jobFinishedInfo, MessageCredentialType.UserName);
                }
                else
                {
                    throw new ResultNotificationException(exc);
                }
            }
            catch (CommunicationException exc)
            {
                SafeCloseProxy();

                // since NetNamedPipe does not support certificate (or username/psw) based authentication, we should always send it using Windows credentials.
                if (uri.Scheme.Equals("net.tcp", StringComparison.OrdinalIgnoreCase) &&
                    credentialType.Equals(MessageCredentialType.Windows))
                {
                    NotifyJobFinished(jobFinishedInfo, MessageCredentialType.UserName);
                }
                else
                {
                    throw new ResultNotificationException(exc);
                }
            }
        }

        /// <summary>
        /// This uses the same fallback as NotifyJobFinished, but as a loop. The first eligible
        /// failure switches credentialType to UserName and sets retry. The loop ends on success, or
        /// when a second failure throws the wrapped exception.
        /// </summary>
        private void NotifyJobProgress(JobProgress[] progress, MessageCredentialType credentialType)
        {
            // Credential is provided with the transport, not the request.
            bool retry=false;
            
            do
            {
                try
                {
                    EnsureRemoteObject(credentialType);
                    this.remoteObject.OnJobProgress(progress);
                    // Cleared on success so that a retried pass ends the loop.
                    retry = false;
                }
                catch (TimeoutException exc)
                {
                    SafeCloseProxy();

                    // just retrying won't help anything because that would pretty much run out all the timeouts anyway.
                    // since NetNamedPipe does not support certificate base authentication, we should always send it using username/password credentials.
                    if (uri.Scheme.Equals("net.tcp", StringComparison.OrdinalIgnoreCase) &&
                        credentialType.Equals(MessageCredentialType.Windows))
                    {
                        credentialType = MessageCredentialType.UserName;
                        retry = true;
                    }
                    else
                    {
                        throw new ResultNotificationException(exc);
                    }
                }
                catch (CommunicationException exc)
                {
                    SafeCloseProxy();

                    // since NetNamedPipe does not support certificate (or username/psw) based authentication, we should always send it using Windows credentials.
                    if (uri.Scheme.Equals("net.tcp", StringComparison.OrdinalIgnoreCase) &&
                        credentialType.Equals(MessageCredentialType.Windows))
                    {
                        credentialType = MessageCredentialType.UserName;
                        retry = true;
                    }
                    else
                    {
                        throw new ResultNotificationException(exc);
                    }
                }
            }
            while (retry);
        }
    }
}
