using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;

using ValteMex.Logging;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics
{
	abstract class UniqueFileTask : Task
	{
		private static readonly Log Log = new Log();

		/// <summary>
		/// Skips the entry when its name is already taken; any failure, including a bad argument,
		/// is logged rather than thrown.
		/// </summary>
		protected void AddFileToZip(string filePath, string zipEntryName, ZipOutputStream zipStream, IDictionary<string, string> duplicatesWatcher)
		{
			try
			{
				if (!CanAddFileToZip(zipEntryName, duplicatesWatcher))
				{
					Log.InfoFormat("Duplicate file {0}. Passing over it...", zipEntryName);
					return;
				}

				AddFileToZip(filePath, zipEntryName, zipStream);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("Unable to add {0} file to the zip.", filePath), ex);
			}
		}

		private bool CanAddFileToZip(string zipEntryName, IDictionary<string, string> duplicatesWatcher)
		{
			if (string.IsNullOrWhiteSpace(zipEntryName))
				throw new ArgumentException("Parameter can't be null or empty!", nameof(zipEntryName));

			// The watcher must be a ConcurrentDictionary so that TryAdd claims each name once even
			// when tasks run in parallel.
			var concDuplicatesWatcher = duplicatesWatcher as ConcurrentDictionary<string, string>;
			if (concDuplicatesWatcher == null)
				throw new ArgumentException("Parameter should be thread safe!", nameof(duplicatesWatcher));

			// The first task to claim a name wins; its type name is stored as the value.
			return concDuplicatesWatcher.TryAdd(zipEntryName, this.GetType().ToString());
		}
	}
}
