using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace ValteMex.Diagnostics
{
    /// <summary>
    /// Lists the certificates of the store StoreName ("My" when absent) in StoreLocation
    /// ("LocalMachine" when absent) as a CSV named OutputFile.
    /// </summary>
    class CertificateTask : Task
    {
        private readonly string description;
        private readonly string outputFile;
        private readonly StoreName storeName;
        private readonly StoreLocation storeLocation;

        public CertificateTask(XmlNode node)
        {
            description = GetAttribute(node, "Description", false);
            outputFile = GetAttribute(node, "OutputFile", false);

            string name = GetAttribute(node, "StoreName", true);
            storeName = string.IsNullOrEmpty(name) ? StoreName.My : (StoreName)Enum.Parse(typeof(StoreName), name, true);
            string location = GetAttribute(node, "StoreLocation", true);
            storeLocation = string.IsNullOrEmpty(location) ? StoreLocation.LocalMachine : (StoreLocation)Enum.Parse(typeof(StoreLocation), location, true);
        }

        public override string Description
        {
            get { return description; }
        }

        public override void Run(ZipOutputStream zipStream, IDictionary<string, string> dupWatcher)
        {
            var store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                using (var csv = new MemoryStream())
                {
                    using (var csvFile = new StreamWriter(csv, Encoding.UTF8, 1024, true))
                    {
                        csvFile.WriteLine("Subject,Issuer,Thumbprint,SerialNumber,NotBefore,NotAfter,HasPrivateKey,FriendlyName");
                        foreach (X509Certificate2 certificate in store.Certificates)
                        {
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.Subject);
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.Issuer);
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.Thumbprint);
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.SerialNumber);
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.NotBefore.ToString("s", CultureInfo.InvariantCulture));
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.NotAfter.ToString("s", CultureInfo.InvariantCulture));
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.HasPrivateKey.ToString());
                            DiagnosticsHelper.AddCsvEntry(csvFile, certificate.FriendlyName);
                            csvFile.WriteLine();
                        }
                    }

                    csv.Position = 0;
                    AddStreamToZip(csv, outputFile, zipStream);
                }
            }
            finally
            {
                store.Close();
            }
        }
    }
}
