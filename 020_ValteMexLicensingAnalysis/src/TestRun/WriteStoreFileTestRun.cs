using System.IO;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Checks write access to the store by rewriting the existing file with its own bytes, or by
	/// creating and deleting a temporary file.
	/// </summary>
	internal class WriteStoreFileTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "Write store file";
			}
		}

		/// <summary>
		/// Gets the test.
		/// </summary>
		/// <value>The test.</value>
		public override DiagnosticTest Test
		{
			get
			{
				return DiagnosticTest.WriteStoreFile;
			}
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			var result = TestRunResult.NotExecuted;
			var fileName = LicenseStoreTask.LicenseStoreFileName;
			var fileInfo = new FileInfo(fileName);
			// Content is irrelevant; only the ability to create the file is tested.
			var testBytes = new byte[] { 0x01, 0x02, 0x03 };
			var exists = fileInfo.Exists;

			try
			{
				// read and write - same file
				if (exists)
				{
					var readBytes = File.ReadAllBytes(fileName);
					this.Log.InfoFormat("Read license store successfull - {0} bytes",
						readBytes.Length);

					// The same bytes are written back so the store content is unchanged when the
					// write succeeds.
					File.WriteAllBytes(fileName, readBytes);
					this.Log.InfoFormat("Write license store successfull - {0} bytes",
						readBytes.Length);
					result = TestRunResult.Success;
				}
				else
				{
					// store file does not exists - cannot try read/write on same file
					// let's write data bytes into new file

					try
					{
						this.Print("License store file does not exists, creating temporary file for test");
						File.WriteAllBytes(fileName, testBytes);

						this.PrintFormat("Write license store successfull - {0} bytes",
							testBytes.Length);

						// The temporary file is removed at once so no invalid store is left for
						// later tests or the product.
						fileInfo.Delete();
						this.Print("Temporary license store removed successfully");
						result = TestRunResult.Success;
					}
					catch (System.Exception e)
					{
						result = TestRunResult.Failure;
						this.Log.Error("Exception occurred during write test to new file", e);

						#region try to fix situation - delete test file

						try
						{
							// Cleanup runs after a partial write too, since the file may have been
							// created before the failure.
							if (fileInfo.Exists)
							{
								fileInfo.Delete();
							}
						}
						catch (System.Exception ex)
						{
							this.Log.Error("Exception occurred when trying to delete test file", ex);
						}

						#endregion
					}
				}
			}
			catch (System.Exception e)
			{
				this.Log.Error("Exception occurred during test", e);
				result = TestRunResult.Failure;
			}

			return result;
		}
	}
}
