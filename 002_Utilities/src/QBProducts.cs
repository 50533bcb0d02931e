/*
 * Builds a list of installed desktop product entries when the object is constructed, and the
 * public members then read that list. It first walks a vendor registry tree under
 * HKEY_LOCAL_MACHINE, reading the WOW6432Node path and then the native path. A leaf key becomes an
 * entry only when it has a Product value and its Path value names an existing file. The last two
 * segments of the leaf's key path become Version and SKU. Only when both walks find nothing does
 * it probe per-version database services and a server registry key, adding server-only entries.
 * Nothing is added after the constructor returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.ServiceProcess;

namespace Utilities
{
    public class QBProducts
    {
        /// <summary>
        /// Because this is a struct, any element read from the list or the array is a copy, so
        /// setting its properties does not change the stored entry.
        /// </summary>
        public struct InstalledProductElement
        {
            public string Name { get; set; }
            public string Path { get; set; }
            public string SKU { get; set; }
            public string Version { get; set; }
        }

        /// <summary>
        /// Lower bound of the server-only probe, which counts down from 30 to this value inclusive,
        /// giving 15 versions checked.
        /// </summary>
        private const int DENALI_QB_MAJOR_VERSION = 16;
        /// <summary>
        /// Both paths are opened through the 64-bit registry view, so this path reaches the
        /// 32-bit-registered entries explicitly rather than through redirection.
        /// </summary>
        private string subkey32 = @"Software\WOW6432Node\Intuit\QuickBooks";
        private string subkey = @"Software\Intuit\QuickBooks";

        /// <summary>
        /// Filled by the registry walk and the service fallback during construction, and read by
        /// every public member.
        /// </summary>
        private List<InstalledProductElement> __InstalledQBProducts =
                new List<InstalledProductElement>();

        public QBProducts()
        {
            // Order matters: entries under the 32-bit node are appended before those under the
            // native path, and the list keeps that order.
            GetQuickBooksProducts(subkey32);
            GetQuickBooksProducts(subkey);
            // The service probe runs only when neither registry walk produced an entry.
            if ( __InstalledQBProducts.Count == 0)
            {
                LookForServerOnlyInstall();
            }
          
        }

        /// <summary>
        /// Returns the stored list itself, so a caller's changes affect later results;
        /// InstalledQBProducts returns a copy instead.
        /// </summary>
        public List<InstalledProductElement> InstalledQBProductsList
        {
            get { return __InstalledQBProducts; }
        }

        public InstalledProductElement[] InstalledQBProducts
        {
            get { return __InstalledQBProducts.ToArray(); }
        }

        public int NumberOfQBVersions
        {
            // Each access builds a fresh array through InstalledQBProducts just to read its
            // length.
            get { return this.InstalledQBProducts.Length; }
        }

        /// <summary>
        /// The result is the Name of the last entry added, which follows enumeration order rather
        /// than any numeric comparison of versions; it is an empty string when the list is empty.
        /// </summary>
        public string LatestQBVersionInstalled()
        {
            if (this.InstalledQBProducts.Length != 0)
                return this.InstalledQBProducts[this.InstalledQBProducts.Length - 1].Name;
            return string.Empty;
        }

        /// <summary>
        /// Recursive walk: any key that has subkeys is only descended, and only keys with no
        /// subkeys are read as products. For a leaf at Software\X\24.0\abc, splitting on
        /// backslashes gives Version "24.0" and SKU "abc".
        /// </summary>
        private void GetQuickBooksProducts(string IntuitKey)
        {
            RegistryKey sub = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(IntuitKey);
            if (sub != null)
            {
                // A key holding both values and subkeys is treated purely as a branch, so its own
                // values are never read.
                if (sub.SubKeyCount > 0)
                {
                    foreach (string s in sub.GetSubKeyNames())
                    {
                        string k = IntuitKey + "\\" + s;
                        GetQuickBooksProducts(k);
                    }
                }
                else
                {
                    try
                    {
                        InstalledProductElement product = new InstalledProductElement();
                        object name = sub.GetValue("Product");
                        if (name != null)
                            product.Name = name.ToString();
                        object folder = sub.GetValue("Path");
                        if (folder != null)
                            product.Path = folder.ToString();
                        // Empty segments are dropped; with fewer than two segments, SKU and
                        // Version stay null.
                        string[] splitter = IntuitKey.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                        if (splitter.Length > 1)
                        {
                            if (splitter[splitter.Length - 1].Length > 0)
                                product.SKU = splitter[splitter.Length - 1];
                            if (splitter[splitter.Length - 2].Length > 0)
                                product.Version = splitter[splitter.Length - 2];
                        }
                        // The file name in Path is swapped for a fixed executable in the same
                        // folder, so C:\A\B\x.exe becomes C:\A\B\QBW32SimpleStart.exe. A null
                        // Path, or one with no backslash, throws here, and the catch below skips
                        // this leaf.
                        if (product.Name != null && product.Name.Contains("QuickBooks Simple Start"))
                        {
                            int lastSlashIndex = product.Path.LastIndexOf('\\');
                            string fileName = product.Path.Substring(0, lastSlashIndex);
                            product.Path = fileName + "\\QBW32SimpleStart.exe";
                        }
                        // File.Exists is false for a null path, so leaves without a usable Path
                        // are not added.
                        if (File.Exists(product.Path) && product.Name != null)
                        {
                            __InstalledQBProducts.Add(product);
                            log.Info("QuickBooks :" + product.Name + " sku : "+product.SKU);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is handled inside this leaf, so the parent's loop goes on
                        // to the sibling keys.
                        log.Error(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Matching uses ordinal, case-sensitive string equality and calls Equals on each stored
        /// SKU, so every entry needs a non-null SKU. Server-only entries store Version as the plain
        /// integer text (for example "24"), while registry entries store the key segment exactly as
        /// written.
        /// </summary>
        public bool IsInstalled(string version, string sku) {
            foreach (InstalledProductElement product in InstalledQBProducts){
                if ( product.SKU.Equals(sku) && product.Version.Equals(version))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// A single logger is shared by all instances and named after this class through
        /// reflection.
        /// </summary>
        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The result is ignored by the constructor. Reading Status on a service that is not
        /// installed throws, so a missing monitor service ends up in the outer catch and returns
        /// false.
        /// </summary>
        private bool LookForServerOnlyInstall()
        {
            //check to see if qb service exists
            try
            {
                ServiceController sc1 = new ServiceController("QBCFMonitorService");
                if (sc1 != null)
                {
                    // States other than Running or Stopped, such as a pending start, skip the
                    // probe entirely.
                    if ((sc1.Status == ServiceControllerStatus.Running) || (sc1.Status == ServiceControllerStatus.Stopped))
                    {
                        // Counting down means higher versions are appended first, so in this path
                        // the last entry belongs to the lowest version found.
                        for (int count = 30; count >= DENALI_QB_MAJOR_VERSION; count--)
                        {
                            // A per-version try block lets a missing database service, which
                            // throws on Status, be logged without stopping the remaining versions.
                            try
                            {
                                Console.WriteLine("checking Service QuickBooksDB" + count.ToString());
                                log.Info("checking Service QuickBooksDB" + count.ToString() + "....");
                                ServiceController sc2 = new ServiceController("QuickBooksDB" + count.ToString());
                                // One struct per version serves both flavors. Because Add stores a
                                // copy, reusing it for the second flavor does not change the first
                                // entry, so a single version can add two entries.
                                InstalledProductElement product = new InstalledProductElement();

                                if (sc2 != null)
                                {
                                    if (sc2.Status == ServiceControllerStatus.Running || sc2.Status == ServiceControllerStatus.Stopped)
                                    {
                                        string exePath = "";
                                        if (CheckServerOnly(count, "EnterpriseServerPath", out exePath))
                                        {

                                            log.Info("found bel");
                                            product.SKU = "Bel";
                                            product.Path = exePath;
                                            product.Version = count.ToString();
                                            product.Name = "QuickBooks Server Only Install";
                                            __InstalledQBProducts.Add(product);
                                        }
                                        if (CheckServerOnly(count, "StandardServerPath", out exePath))
                                        {
                                            log.Info("found standard");
                                            product.SKU = "Standard";
                                            product.Path = exePath;
                                            product.Version = count.ToString();
                                            product.Name = "QuickBooks Server Only Install";
                                            __InstalledQBProducts.Add(product);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                log.Info("Exception in service control manager: " + ex + ex.StackTrace);
                            }
               
                        }
                     

                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in service control manager: " + ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the server key for the given major version through Registry.LocalMachine, which
        /// uses the process's own registry view rather than the forced 64-bit view of the walk. The
        /// flavor value is trimmed and the executable name is appended with exactly one separator.
        /// Both C:\Srv\ and C:\Srv give C:\Srv\qbw32.exe. The method returns false with an empty
        /// exePath when the key is missing, the value is missing or blank, or reading throws,
        /// including when the value is not a string. The file's existence is not checked.
        /// </summary>
        private bool CheckServerOnly(int version, string flavor, out string exePath)
        {
            exePath = "";
            try
            {
           
                    RegistryKey rk1 = Registry.LocalMachine.OpenSubKey("Software\\Intuit\\QuickBooks\\" + version.ToString() + ".0\\server");

                    if (rk1 != null)
                    {
                        string strExePath = (string)rk1.GetValue(flavor);
                        rk1.Close();
                        if (strExePath != null)
                            strExePath = strExePath.Trim();


                        if (strExePath != null && (strExePath.Length > 0))
                        {
                            if (strExePath[strExePath.Length - 1] == '\\')
                                strExePath += "qbw32.exe";
                            else
                                strExePath += "\\qbw32.exe";
                            exePath = strExePath;
                            log.Info("Server Only Exe Path is : " + exePath);
                            log.Info("Server Only Installation in the machine!");
                            
                            return true;
                        }
                    }
    
            }
            catch (Exception ex)
            {
                log.Error("Exception while reading registry keys: " + ex);
            }
            return false;
        }
    }
}
