/*
 * Decrypts the license store, turns each stored license blob into an ILicense and prints its
 * details, then checks each license against the licensing framework and the registry. For every
 * license it asks LicenseManager for a license and reads the activation serial from a debug store
 * that is created once and reused. It also looks up days left in the registry. The result starts
 * as Success and each failed step lowers it to Failure without stopping the loop, so one bad
 * license does not hide the others. The test runs only after DecryptStore succeeded.
 */
using ValteMex.Licensing.Analysis.Tasks;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;
using System;
using System.Collections.Generic;

namespace ValteMex.Licensing.Analysis.TestRun
{
	internal class ListLicensesTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "List licenses";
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
				return DiagnosticTest.ListLicenses;
			}
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			// this test depends on result from previous test
			var prerequisite = previousResults.GetResult(DiagnosticTest.DecryptStore);

			if (prerequisite != TestRunResult.Success)
			{
				Log.Warn("Not executing because prerequisite was not successfull");
				return TestRunResult.NotExecuted;
			}

			// Starts at Success because every check below can only lower it to Failure.
			var result = TestRunResult.Success;
			var fileName = LicenseStoreTask.LicenseStoreFileName;

			try
			{
				this.Log.Info("Loading store document loaded");

				System.Xml.XmlDocument storeDoc;
				if (DecryptStoreFileTestRun.TryLoadAndDecryptStore(fileName, this.Log, out storeDoc))
				{
					// store element
					var storageElement = LicenseStoreDAL.GetStorageElement(storeDoc);

					// licenses - grouped by product, indexed by creation timestamp
					var products = LicenseStoreDAL.RetrieveLicensesInternal(storageElement);

					List<ILicense> licenses;
					// CheckLicenses returns false if any blob failed to parse; in that case the
					// whole branch is skipped, so even the licenses that did parse are neither
					// printed nor checked.
					if (CheckLicenses(products, out licenses))
					{
						Print($"{licenses.Count} licences found");

						foreach (var license in licenses)
						{
							var nodeLock = "N/A";
							// Node lock bytes are shown as Base64 in brackets; null or empty data
							// prints N/A.
							if (license.NodeLockInformation != null && license.NodeLockInformation.Length > 0)
							{
								nodeLock = $"[{Convert.ToBase64String(license.NodeLockInformation)}]";
							}

							// Defaults to 0 when the license has no customer id feature, which
							// prints as SW0.
							var swid = 0ul;
							IFeature leFeature;
							if (license.Features.TryGet(WellKnownFeatures.CustomerIdFeatureName, out leFeature))
							{
								swid = leFeature.FeatureValue;
							}

							// Placeholders run out of argument order ({5} is LicenseType, {6}
							// nodeLock, {7} swid), so adding or moving an argument needs the
							// indexes renumbered.
							var value =
								string.Format(
									"Found license - Name: {0}; Version: {1}; Type: {5}, ActivationKey: {2}, MaintenanceEndDate: {3}, SWID: SW{7}, #Features: {4}, Node Locking Data: {6} ",
									license.ProductName, license.ProductVersion, license.ActivationKey,
									license.MaintenanceExpiration,
									license.Features.Count, license.LicenseType, nodeLock, swid);

							this.Print(value);
						}

						// storeRequested limits GetStoreDebug to one attempt per run, even if it
						// throws; after a failure store stays null and serial lookups are skipped
						// for every remaining license.
						var storeRequested = false;
						LicenseStore store = null;

						foreach (var license in licenses)
						{
							var pdString = $"{license.ProductName} / {license.ProductVersion} / {license.LicenseType}";
							this.PrintFormat("Using Licensing Framework to obtain license for {0}", pdString);

							// - Do we have license?
							try
							{
								var lm = LicenseManager.GetInstanceInternal();
								// The lookup uses LicenseVersion, while the printed label uses
								// ProductVersion.
								var lic = lm.GetLicense(license.ProductName, license.LicenseVersion, license.LicenseType);

								PrintFormat("License for {0} obtained sucessfully: {1} ", pdString, (lic != null));

								if (lic == null)
								{
									result = TestRunResult.Failure;
								}
							}
							catch (Exception e)
							{
								Log.Error($"Exception occurred when trying to obtain license for {pdString}", e);
								result = TestRunResult.Failure;
							}

							// - Get serial number used during activation
							try
							{
								if (!storeRequested)
								{
									storeRequested = true;

									try
									{
										store = LicenseStoreHelper.GetStoreDebug();
									}
									catch (Exception storeException)
									{
										Log.Error("Unable to create license store", storeException);
										result = TestRunResult.Failure;
									}
								}

								if (store != null)
								{
									var serialBytes = store.GetOrCreateSerialNumber(license.ProductName, license.LicenseVersion, false);
									// A missing or empty serial only prints a message and does not
									// lower the result.
									if (serialBytes == null || serialBytes.Length == 0)
									{
										PrintFormat("Serial number for product {0} was not found", pdString);
									}
									else
									{
										var serialBase64 = Convert.ToBase64String(serialBytes);
										var serialInBrackets = $"[{serialBase64}]";

										PrintFormat("Serial number for product {0}: {1}", pdString, serialInBrackets);

										// - Check license state (is license expired)
										PrintFormat("Trying to get license information from registry for product {0}", pdString);
										// Queried with the same Base64 text that was printed
										// above; only -1 marks failure, and any other value is
										// just printed.
										var daysLeft =
											RegistryUtil.GetLicenseStatus(serialBase64, license.LicenseType);

										PrintFormat("Days left for product {0}: {1}", pdString, daysLeft);

										if (daysLeft == -1)
										{
											result = TestRunResult.Failure;
										}
									}
								}
							}
							catch (Exception e)
							{
								Log.Error($"Exception occurred when checking license information in registry for {pdString}", e);
								result = TestRunResult.Failure;
							}
						}
					}
					else
					{
						// error getting some license information
						result = TestRunResult.Failure;
					}
				}
				else
				{
					this.Log.Warn("Unable to load/decrypt license store");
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

		// returns true if all sucessfully parsed
		// could return some licenses anyway
		private bool CheckLicenses(List<SortedList<DateTime, byte[]>> productLicenses,
			out List<ILicense> foundLicenses)
		{
			// Licenses are collected product by product and, within a product, in ascending
			// DateTime key order, because SortedList keeps its keys sorted.
			foundLicenses = new List<ILicense>();

			var result = true;

			foreach (var product in productLicenses)
			{
				foreach (var key in product.Keys)
				{
					var bytes = product[key];

					try
					{
						var license = Utility.GetLicenseFromByteArray(bytes);

						foundLicenses.Add(license);
					}
					catch (Exception e)
					{
						Log.Error("Unable to get license from license bytes", e);
						// A blob that fails to parse is logged and skipped while the loop
						// continues, so foundLicenses can be partial when false is returned.
						result = false;
					}
				}
			}

			return result;
		}
	}
}
