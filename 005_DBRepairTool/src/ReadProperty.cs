/*
 * Sets CmdArguments.mergeAdrTlgFlag from the "stage" attribute of the element with id qbfdtversion
 * in a version page. readattributefile reads QBFDTVersion.html from the current directory.
 * readattribute fetches Program.VersionPageUrl when a connection is reported. Both hand the
 * response to readattributevalue. A failed request or parse sets the flag to release, and
 * readattribute does nothing when offline.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using Utilities;


namespace DBRepairTool
{
    class ReadProperty
    {
        public void readattributefile()
        {
            try
            {
                // Builds an absolute file URI in the current working directory, the same place
                // Program.Main checked for the file.
                System.Net.FileWebRequest request = (System.Net.FileWebRequest)System.Net.WebRequest.Create(new Uri(System.IO.Directory.GetCurrentDirectory() + "/QBFDTVersion.html", UriKind.Absolute));
                request.Method = "POST";
                string postData = string.Empty;
                byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(postData);
                request.ContentLength = byteArray.Length;
                request.ContentType = "application/x-www-form-urlencoded";

                readattributevalue(request.GetResponse());
            }
            catch (Exception)
            {
                Utilities.CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.release;

            }
        }


        public void readattribute()
        {
            // With no connection, the flag keeps whatever value it already had.
            if (Program.IsConnectedToInternet())
            {
                try
                {
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Program.VersionPageUrl);
                    request.Method = "POST";
                    request.KeepAlive = false;
                    string postData = string.Empty;
                    byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(postData);
                    request.ContentLength = byteArray.Length;
                    request.ContentType = "application/x-www-form-urlencoded";

                    readattributevalue(request.GetResponse());
                }
                catch (Exception)
                {
                    Utilities.CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.release;
                }

            }
        }
        /// <summary>
        /// A WebBrowser control hosts the HTML so GetElementById can find the element; if the
        /// element is missing the call throws, and the catch below sets release.
        /// </summary>
        private void readattributevalue(WebResponse response)
        {
            try
            {
                using (Stream dataStream = response.GetResponseStream())
                {
                    // Open the stream using a StreamReader for easy access.
                    using (StreamReader reader = new StreamReader(dataStream))
                    {
                        // Read the content.
                        string responseFromServer = reader.ReadToEnd().ToString();
                        string webbrowserValue;
                        using (WebBrowser webBrowser = new WebBrowser())
                        {
                            webBrowser.ScriptErrorsSuppressed = true;
                            webBrowser.DocumentText = responseFromServer.ToString();
                            webBrowser.Document.OpenNew(true);
                            webBrowser.Document.Write(responseFromServer.ToString());
                            webBrowser.Refresh();
                            //getting value from webpage
                            webbrowserValue = webBrowser.Document.GetElementById("qbfdtversion").GetAttribute("stage");
                        }
                        //setting value to CmdArguments instance
                        Utilities.CmdArguments.mergeAdrTlgFlag = (CmdArguments.MergeAdrTlgStage)Enum.Parse(typeof(CmdArguments.MergeAdrTlgStage), webbrowserValue);
                        // Enum.Parse also accepts numeric text, so a stage such as "7" can parse
                        // to an undefined value; this check resets anything outside release to
                        // preview back to release. The parse is case-sensitive, so a stage whose
                        // case differs from the member name throws and also ends at release.
                        if (Utilities.CmdArguments.mergeAdrTlgFlag < CmdArguments.MergeAdrTlgStage.release || Utilities.CmdArguments.mergeAdrTlgFlag > CmdArguments.MergeAdrTlgStage.preview)
                        {
                            Utilities.CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.release;
                        }
                    }
                }
            }
            catch (Exception)
            {
                Utilities.CmdArguments.mergeAdrTlgFlag = CmdArguments.MergeAdrTlgStage.release;
            }

        }
    }
}
