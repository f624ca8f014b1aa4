/*
 * Checks that both global license store mutexes can be obtained, locked and released by this
 * process. Run passes each name to PerformMutexTest, which gets a handle through TryGetMutex,
 * waits for the lock, releases it and closes the handle. The test succeeds only when both names
 * pass. If a mutex did not yet exist, TryGetMutex sets its access rights through
 * LicenseStoreDAL.SetMutexRights and only logs a failure there.
 */
using System;
using System.Threading;
using ValteMex.Licensing.Framework.Store;

namespace ValteMex.Licensing.Analysis.TestRun
{
    class ObtainMutexTestRun : TestRunBase
    {
        public override string TestName
        {
            get { return "Obtain mutex"; }
        }

        public override DiagnosticTest Test
        {
            get { return DiagnosticTest.ObtainMutex; }
        }

        internal override TestRunResult Run(TestRunResults previousResults)
        {
            string ldalMutexName = "Global\\ValteMexLicenseStoreDALMutex";
            string storeFileMutexName = "Global\\ValteMexLicenseStoreDALFileMutex";

            // Both names are tested before the results are combined, so the second mutex is still
            // checked and logged when the first fails.
            bool ldalMutexTestResult = PerformMutexTest(ldalMutexName);
            bool storeFileMutexTestResult = PerformMutexTest(storeFileMutexName);

            if (ldalMutexTestResult && storeFileMutexTestResult)
                return TestRunResult.Success;
            
            return TestRunResult.Failure;

        }

        private bool PerformMutexTest(string mutexName)
        {
            Mutex m = null;
            bool isSuccess = false;

            try
            {
                if (!TryGetMutex(mutexName, out m))
                {
                    Log.WarnFormat("Unable to get mutex {0}", mutexName);
                    return false;
                }

                Log.InfoFormat("Trying to obtain lock on mutex {0}", mutexName);
                // WaitOne has no timeout, so the run waits for as long as another holder keeps the
                // lock. An exception from it lands in the catch below and fails this name.
                m.WaitOne();
                Log.InfoFormat("Releasing lock on mutex {0}", mutexName);
                m.ReleaseMutex();

                isSuccess = true;
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Exception during test of mutex {0}", mutexName ), ex);
                isSuccess = false;
            }
            finally
            {
                if (m != null)
                {
                    try
                    {
                        // Errors from Close are swallowed so that cleanup never changes the result
                        // already computed.
                        m.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return isSuccess;
        }

        private bool TryGetMutex(string mutexName, out Mutex mutex)
        {
            mutex = null;

            try
            {
                bool createdNew = false;
                // Passing false for initial ownership means creating the mutex does not take the
                // lock; the lock is taken only by WaitOne.
                mutex = new Mutex(false, mutexName, out createdNew);

                if (createdNew)
                {
                    // we created a mutex - change rights
                    try
                    {
                        LicenseStoreDAL.SetMutexRights(mutex);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception when trying to set mutex access rights", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception when trying to create mutex", ex);
                return false;
            }

            return true;
        }
    }
}
