/*
 * Deletes directories and files while logging failures instead of stopping. SafeDeleteDirectory
 * removes a directory tree and turns any error into a warning. DeleteOldFiles removes files
 * matching a pattern whose last write is older than a given age.
 */
using System;
using System.Globalization;
using System.IO;

namespace ValteMex.JobEngine.IO
{
	internal static class FileHelper
	{
		public static void SafeDeleteDirectory(string path)
		{
			try
			{
				if (Directory.Exists(path))
				{
					Directory.Delete(path, true);
				}
			}
			catch (Exception e)
			{
				log.Warn(String.Format(CultureInfo.CurrentCulture, "Could not delete {0}", path), e);
			}
		}

		private static readonly Logging.Log log = new Logging.Log();

		public static void DeleteOldFiles(string path, string pattern, TimeSpan age)
		{
			using(log.Block())
			{
				if (path == null) throw new ArgumentNullException("path");
				if (pattern == null) throw new ArgumentNullException("pattern");

				if(log.IsDebugEnabled)
					log.DebugFormat("path = {0}, pattern = {1}, age = {2}", path, pattern, age);

				// Duration makes the sign of age irrelevant, so -2 days and 2 days both set the
				// cutoff two days before the current local time.
				DateTime cutoffTime = DateTime.Now - age.Duration();

				DirectoryInfo dirInfo = new DirectoryInfo(path);
				// Only the top directory is searched, and a missing directory throws here, before
				// any file is deleted.
				FileInfo[] files = dirInfo.GetFiles(pattern);

				foreach (FileInfo file in files)
				{
					if (file.LastWriteTime < cutoffTime)
					{
						log.DebugFormat("Deleting log file {0}", file.FullName);
						try
						{
							file.Delete();
						}
						catch (IOException e)
						{
							log.Warn(String.Format("Error deleting file {0}", file.FullName), e);
						}
					}
				}
			}
		}
	}
}
