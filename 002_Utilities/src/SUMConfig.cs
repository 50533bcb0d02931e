/*
 * Keeps a cached XML configuration file in the user's local application data folder and derives
 * one process-wide enable flag from it. ReadSUMPolicy runs the refresh: it takes the URL element
 * from the cached file, or the default URL, and downloads a fresh copy over that file. If the
 * download fails and no copy exists, it writes a default file. It then reads the first Enable
 * element into the static flag. getSUMPolicy only returns that flag, so the file has no effect
 * until ReadSUMPolicy has run.
 */
using System.Diagnostics;
using System.Xml;
using System.IO;
using System;
using System.Net;

namespace Utilities
{
	public class SUMConfig
	{
        private const string sumconfigFile = "SUMConfig.xml";
        /// <summary>
        /// A relative path, combined with the LocalApplicationData folder in GetAppLocalDir.
        /// </summary>
        private const string applocalPath = @"Intuit\ExtQBFDT";

        private static string DefaultUrl = "http://download.example/CMO/quickbooks/SUM/SUMConfig.xml";

        /// <summary>
        /// Starts true, so getSUMPolicy reports true until a refresh finds an Enable element with
        /// different text.
        /// </summary>
        private static bool strSUMPolicy = true;

        /// <summary>
        /// Returns the cache folder, creating it if needed; any failure, for example in creating
        /// the folder, yields an empty string instead of an exception.
        /// </summary>
        private static string GetAppLocalDir()
        {
            String fileName = "";
            try
            {
                fileName = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applocalPath);

                if (!Directory.Exists(fileName))
                {
                    Directory.CreateDirectory(fileName);

                }
            }
            catch (Exception)
            {
                fileName = "";
            }

            return fileName;
        }

        /// <summary>
        /// Only the first element named URL anywhere in the cached file is used. Only WebException
        /// is handled around the download, so other failures, such as a malformed URL string,
        /// propagate to the caller.
        /// </summary>
        private static void SyncSUMConfigurationDataFromWeb()
        {
            String url = "";
            ILogger Log1 = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            Log1.Info("SyncSUMConfigurationDataFromWeb----");
            string configFile = Path.Combine(GetAppLocalDir(), sumconfigFile);

            if (File.Exists(configFile))
            {
                XmlTextReader reader = null;
                try
                {
                   reader = new XmlTextReader(configFile);
                    // With no resolver set, external DTDs or entities referenced by the file are
                    // not fetched.
                    reader.XmlResolver = null;
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "URL")
                            {
                                url = reader.ReadString();
                                break;
                            }
                        }
                    }
                }
                catch (XmlException ex)
                {
                    Log1.Info(" exception SyncSUMConfigurationDataFromWeb----" + ex.Message + ex.StackTrace);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }

            // The URL is still empty when the file is missing, has no URL element, fails to parse,
            // or the element's text is empty.
            if (url.Equals(""))
            {
                url = DefaultUrl;
            }    
            try
            {
                WebClient webClient;
                webClient = new WebClient();
                // A successful download overwrites the cached file that the URL was just read
                // from.
                webClient.DownloadFile(new Uri(url), configFile);
            }
            catch (WebException ex)
            {
                Log1.Info(" exception SyncSUMConfigurationDataFromWeb----" + ex.Message + ex.StackTrace);
                try
                {
                    // A default is written only when no cached copy exists, so after a failed
                    // download an older file is kept and read by RefreshSUMPolicy.
                    if (!File.Exists(configFile))
                    {
                        // The fallback document has a SUM root holding URL and DynamicPort, with
                        // an Enable element set to true inside DynamicPort, so it leaves the flag
                        // on.
                        XmlTextWriter writer = new XmlTextWriter(configFile, System.Text.Encoding.UTF8);
                        writer.WriteStartDocument(true);
                        writer.Formatting = Formatting.Indented;
                        writer.Indentation = 2;

                        writer.WriteStartElement("SUM");
                        createNode("http://download.example/CMO/quickbooks/SUM/SUMConfig.xml", true, writer);
                        writer.WriteEndElement();
                        writer.WriteEndDocument();

                        writer.Close();
                    }
                }
                catch(Exception e){
                    Log1.Error("Exception when writing a default file to system " + e.Message+e.StackTrace);
                }
            }
        }
        
        private static void RefreshSUMPolicy()
        {
            // The sync runs first, so the policy read below sees the newly downloaded or defaulted
            // file.
            SyncSUMConfigurationDataFromWeb();
            XmlTextReader reader = null;
            ILogger Log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            Log.Info("*** RefreshSUMPolicy() enter...");
            try
            {
                string policyFile = Path.Combine(GetAppLocalDir(), sumconfigFile);
                if (File.Exists(policyFile))
                {
                    reader = new XmlTextReader(policyFile);
                    reader.XmlResolver = null;
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            Log.Info("*** RefreshSUMPolicy() " + reader.Name);
                            if (reader.Name == "Enable")
                            {
                                string sEnable = reader.ReadString();
                                // Only the exact text "true" sets the flag; any other text,
                                // including "True" or an empty element, clears it. If no Enable
                                // element exists, the previous value stays.
                                strSUMPolicy = ((0 == sEnable.CompareTo("true")) ? true : false);
                                Log.Info("*** Enable = " + sEnable);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Info("*** exception RefreshSUMPolicy() " + ex.Message+ex.StackTrace);
            }    
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            Log.Info("*** RefreshSUMPolicy() exit...");
        }

        public static void ReadSUMPolicy()
        {
            RefreshSUMPolicy();
        }

        /// <summary>
        /// Writes URL and then a DynamicPort element wrapping Enable; the caller must already have
        /// opened the root element and must close it afterwards.
        /// </summary>
        private static void createNode(string value, bool benabled, XmlTextWriter writer)
        {
            writer.WriteStartElement("URL");
            writer.WriteString(value);
            writer.WriteEndElement();
            
            writer.WriteStartElement("DynamicPort");
            
            writer.WriteStartElement("Enable");
            if (benabled)
            {
                writer.WriteString("true");
            }
            else
            {
                writer.WriteString("false");
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the value left by the last refresh without reading the file again.
        /// </summary>
        public static bool getSUMPolicy()
        {
            ILogger Log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            Log.Info("getSUMPolicy ");
            Log.Info("***sum policy = " + SUMConfig.strSUMPolicy.ToString());
            return SUMConfig.strSUMPolicy;
        }
	}
}
