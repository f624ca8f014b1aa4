/*
 * Checks that the license store can be opened end to end. The file is DPAPI-unprotected with
 * machine scope, parsed as XML, then decrypted with the symmetric algorithm named in the registry.
 * TryLoadAndDecryptStore holds that pipeline and is shared with ListLicensesTestRun, which reads
 * the decrypted document. Run proceeds only when OpenStoreFile succeeded earlier in the same
 * results.
 */
using ValteMex.Licensing.Analysis.Tasks;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;
using ValteMex.Logging;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace ValteMex.Licensing.Analysis.TestRun
{
	internal class DecryptStoreFileTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "Decrypt store file";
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
				return DiagnosticTest.DecryptStore;
			}
		}

		/// <summary>
		/// Returns false only when the registry names no algorithm; file, DPAPI, XML and decryption
		/// errors propagate as exceptions, so callers must catch them. storeDoc is assigned before
		/// that point, so on false it holds the parsed but not yet decrypted document.
		/// </summary>
		internal static bool TryLoadAndDecryptStore(string fileName, Log log, out XmlDocument storeDoc)
		{
			// load from protected storage (DPAPI)
			var bytes = File.ReadAllBytes(fileName);
			// Null entropy and LocalMachine scope must match how the file was protected, otherwise
			// Unprotect throws a CryptographicException.
			var decryptedBytes = ProtectedData.Unprotect(bytes, null,
				DataProtectionScope.LocalMachine);

			using (var targetStream = new MemoryStream(decryptedBytes))
			{
				storeDoc = new XmlDocument();
				// With no resolver, loading does not fetch external DTDs or entities referenced by
				// the document.
				storeDoc.XmlResolver = null;
				storeDoc.Load(targetStream);
			}

			log.Info("Loading encryption algorithm");

			var algo = RegistryUtil.GetDefaultSymmetricAlgorithm();
			if (string.IsNullOrEmpty(algo))
			{
				log.Warn("Unable to load encryption algorithm)");
				return false;
			}

			var algorithm = LicenseStoreDAL.GetAlgorithmByName(algo);
			log.Info("Decrypting store document");

			LicenseStoreDAL.Decrypt(storeDoc, algorithm);

			return true;
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			// this test depends on result from the open store file test
			var prerequisite = previousResults.GetResult(DiagnosticTest.OpenStoreFile);

			// GetResult returns NotExecuted when OpenStoreFile has not run, so this test is also
			// skipped if it is ordered before that test.
			if (prerequisite != TestRunResult.Success)
			{
				Log.Warn("Not executing because prerequisite was not successfull");
				return TestRunResult.NotExecuted;
			}

			var result = TestRunResult.NotExecuted;
			var fileName = LicenseStoreTask.LicenseStoreFileName;

			try
			{
				this.Log.Info("Loading store document loaded");

				XmlDocument storeDoc;
				if (TryLoadAndDecryptStore(fileName, this.Log, out storeDoc))
				{
					result = TestRunResult.Success;
				}
				else
				{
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
