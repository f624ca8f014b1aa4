/*
 * Computes a hash over the raw license store file bytes and compares it with the hash loaded from
 * the registry. The test succeeds only when LicenseStoreDAL.CompareStoreHashes reports a match. A
 * missing file, a null hash, a missing registry value, a mismatch or any exception all yield
 * Failure. The test checks no prerequisite and ignores previousResults.
 */
using ValteMex.Licensing.Analysis.Tasks;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;
using System.IO;

namespace ValteMex.Licensing.Analysis.TestRun
{
	internal class CompareHashesTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "Compare data bytes";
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
				return DiagnosticTest.CompareHashes;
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
			
			try
			{
				// check store file

				if (!File.Exists(fileName))
				{
					// Returning from inside the try skips the registry lookup entirely when the
					// file is absent.
					this.Print("License store file does not exists");
					result = TestRunResult.Failure;
					return result;
				}

				this.Log.Info("Loading store document loaded");

				// read file bytes 
				var storeBytes = File.ReadAllBytes(fileName);

				// calculate hash from file bytes
				var readData = LicenseStoreDAL.CalculateHash(storeBytes);

				// A null hash is treated as failure without consulting the registry at all.
				if (readData != null)
				{
					this.PrintFormat("Store data bytes length: {0} ", readData.Length);
					this.PrintFormat("Store data bytes: {0} ", LicenseStoreHelper.GetByteArrayString(readData));

					this.Log.Info("Loading Data from registry");

					var regData = RegistryUtil.LoadHash();

					// A null from LoadHash means the registry value is absent; nothing is compared
					// in that case.
					if (regData == null)
					{
						this.Print("'Data' value not found in registry");
						result = TestRunResult.Failure;
					}
					else
					{
						// Both byte arrays are printed in full before comparing, so a mismatch can
						// be inspected in the output.
						this.PrintFormat("rData length: {0} ", regData.Length);
						this.PrintFormat("rData : {0} ", LicenseStoreHelper.GetByteArrayString(regData));

						// The registry bytes are passed first and the file hash second to
						// CompareStoreHashes.
						this.Log.Warn("Comparing file data bytes with registry data");

						// compare file bytes with registry
						if (LicenseStoreDAL.CompareStoreHashes(regData, readData))
						{
							result = TestRunResult.Success;
						}
						else
						{
							this.Log.Warn("File data bytes do not match with registry data");
							result = TestRunResult.Failure;
						}
					}
				}
				else
				{
					this.Print("Store data bytes: NULL");
					result = TestRunResult.Failure;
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
