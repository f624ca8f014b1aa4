/*
 * Finds installed ValteMex products through Windows Installer and reports the version of every
 * copy of the licensing framework assembly under their install folders. Data passes through three
 * stages: product codes from MsiWrapper, a distinct list of install locations, and a distinct list
 * of framework file paths from a recursive directory walk. Each product, folder and file is
 * handled in its own try, so a failure is logged and the rest continue. A failure to list the
 * products themselves escapes Run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;


namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Contains information about the managed framework and settings.
    /// </summary>
    class FrameworkTask : TaskBase
    {
        /// <summary>
        /// Lowercase, because publisher names are lowercased before the substring test.
        /// </summary>
        private const string ValteMexPublisherName = "valtemex";
        private const string LicensingFrameworkFileName = "ValteMex.Licensing.Framework.dll";

        public override string TaskName
        {
            get { return "Framework Task"; }
        }

        internal override void Run()
        {
            List<string> allInstallLocationDirs = new List<string>();
            Print("Loading list of MSI packages...");
            // Throws on an unexpected enumeration status; that exception is not caught in this
            // method.
            List<string> products = MsiWrapper.EnumProducts();
            PrintFormat("{0} MSI packages found. Searching for ValteMex products...", products.Count);

            foreach (string product in products)
            {
                try
                {
                    // A null or empty publisher, including a failed property read, skips the
                    // product.
                    string publisherName = MsiWrapper.MsiGetProductInfo(product, "Publisher");
                    if (string.IsNullOrEmpty(publisherName))
                    {
                        continue;
                    }

                    // Substring match, so any publisher whose name contains valtemex in any letter
                    // case qualifies.
                    if (publisherName.ToLower().Contains(ValteMexPublisherName))
                    {
                        string productName = MsiWrapper.MsiGetProductInfo(product, "InstalledProductName");
                        string installLocation = MsiWrapper.MsiGetProductInfo(product, "InstallLocation");

                        PrintFormat("Found product {0}, Publisher: {1}; Install location: {2}", productName,
                            publisherName, installLocation);
                        // Empty locations are dropped and exact-string duplicates are kept once;
                        // different spellings of the same folder are not merged.
                        if (!string.IsNullOrEmpty(installLocation) && !allInstallLocationDirs.Contains(installLocation))
                        {
                            allInstallLocationDirs.Add(installLocation);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("Exception occurred when loading product properties for {0}", product),
                        ex);
                }
            }

            PrintFormat("{0} directories found", allInstallLocationDirs.Count);
            List<string> licensingFrameworkFiles = new List<string>();
            
            foreach (string directory in allInstallLocationDirs)
            {
                try
                {
                    // An exception deep in the walk abandons the rest of that folder's tree, but
                    // files already added stay in the shared list.
                    FindFrameworkFiles(directory, licensingFrameworkFiles);
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("Exception occurred when searching for license framework files in {0}", directory), ex);   
                }
                                
            }

            foreach (string file in licensingFrameworkFiles)
            {
                try
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(file);
                    PrintFormat("File {0} - Product version {1}, File version: {2}", file, versionInfo.ProductVersion, versionInfo.FileVersion);
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("Exception occurred when trying to obtain version info for {0}", file), ex);
                }
            }

        }

        /// <summary>
        /// Depth-first: matches in this folder are added, then each subfolder is searched the same
        /// way. Full paths already listed are skipped, so overlapping install folders do not report
        /// a file twice.
        /// </summary>
        private void FindFrameworkFiles(string directory, List<string> licensingFrameworkFiles)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(directory);
            // The pattern is the exact file name, so only files with that name are returned.
            FileInfo[] files = dirInfo.GetFiles(LicensingFrameworkFileName);
            if (files != null)
            {
                foreach (FileInfo fi in files)
                {
                    if (!licensingFrameworkFiles.Contains(fi.FullName))
                    {
                        licensingFrameworkFiles.Add(fi.FullName);    
                    }
                }
            }

            DirectoryInfo[] subDirectories = dirInfo.GetDirectories();
            foreach (DirectoryInfo di in subDirectories)
            {
                FindFrameworkFiles(di.FullName, licensingFrameworkFiles);
            }
        }
    }
}
