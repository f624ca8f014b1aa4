using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ValteMex.Logging;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Configuration;

namespace ValteMex.Diagnostics
{
	/// <summary>
	/// Calls a web endpoint and stores the raw reply bytes in the archive under OutputFile.
	/// </summary>
	class RestApiCallTask : Task
	{
		private static readonly Log _log = new Log();

		public override string Description { get; }

		public string OutputFile { get; }

		public string Uri { get; }

		private TimeSpan RestCallTimeout { get; }

		public RestApiCallTask(XmlNode node)
		{
			Description = GetAttribute(node, "Description", false);
			OutputFile = GetAttribute(node, "OutputFile", false);
			Uri = GetAttribute(node, "Uri", false);
			// Timeout is optional; when it is missing or not an integer, the
			// DatabaseTimeoutSeconds app setting is tried, then 30 seconds.
			var timeout = GetAttribute(node, "Timeout", true);
			try
			{
				int timeoutInt;
				if (!int.TryParse(timeout, NumberStyles.Any, CultureInfo.InvariantCulture, out timeoutInt))
				{
					timeout = ConfigurationManager.AppSettings["DatabaseTimeoutSeconds"];
					if (!int.TryParse(timeout, NumberStyles.Any, CultureInfo.InvariantCulture, out timeoutInt))
					{
						timeoutInt = 30;
					}
				}

				// Both -1 and 0 mean no limit. A negative value other than -1 sets nothing,
				// leaving RestCallTimeout at TimeSpan.Zero.
				if (timeoutInt == -1 || timeoutInt == 0)
				{
					RestCallTimeout = Timeout.InfiniteTimeSpan;
				}
				else if (timeoutInt > 0)
				{
					RestCallTimeout = TimeSpan.FromSeconds(timeoutInt);
				}
			}
			catch (Exception ex)
			{
				_log.Error(ex);
			}
		}

		/// <summary>
		/// The duplicate watcher is not consulted here, so this entry is not checked against names
		/// already taken.
		/// </summary>
		public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
		{
			try
			{
				using (var webClient = new WebClientWithTimeout(RestCallTimeout))
				{
					var response = webClient.DownloadData(Uri);
					AddStreamToZip(new MemoryStream(response), OutputFile, zipStream);
				}
			}
			catch (Exception ex)
			{
				_log.Error(string.Format("Failed calling restapi query ({0}).  {1} (line {2})", Description, DiagnosticsFileInfo.FullName, LineNumber), ex);
			}
		}

		private class WebClientWithTimeout : WebClient
		{
			private readonly TimeSpan _timeout;

			public WebClientWithTimeout(TimeSpan timeout)
			{
				this._timeout = timeout;
			}

			protected override WebRequest GetWebRequest(Uri address)
			{
				var request = base.GetWebRequest(address);
				if (request != null)
				{
					// Infinite time span gives -1 milliseconds, the infinite value for both
					// timeouts; a 90 second timeout gives 90000.
					request.Timeout = (int)_timeout.TotalMilliseconds;
					((HttpWebRequest)request).ReadWriteTimeout = (int)_timeout.TotalMilliseconds;
				}

				return request;
			}
		}
	}
}
