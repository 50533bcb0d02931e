/*
 * Declares state shared by the FDTScreen form and two small nested types. The state covers
 * hyperlink and mouse flags, a logger, a tracking-update delegate and flags for first and last
 * name entry. One nested type is a sequential-layout class whose fields follow the Win32
 * BROWSEINFO structure, and the other pairs a message with a colour.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Utilities;
using DBRepairCore;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using NetworkRepairCore;
using Microsoft.Win32;
using FileUpload;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;

using System.Web;
using System.Web.Script.Serialization;
using Intuit.AuthWorkFlow.OTPLib;

namespace DBRepairTool
{
    public partial class FDTScreen : System.Windows.Forms.Form
    {

        //Set this to default because the richtextbox loads very slowly
        private static Cursor defaultRichTextBoxCursor = Cursors.Default;

        /// <summary>
        /// Static like the other fields here, so one value is shared by every FDTScreen instance in
        /// the process.
        /// </summary>
        private static string HYPERLINK_TEXT = string.Empty;

        //HYPERLINK TO RECORD WHETHER THE HYPERLINK CORRESPONDS TO CHILD PRODUCT OR GO TO THIS PRODUCT
        private static string GO_TO_PRODUCT_URL = string.Empty;
        private static bool mouseOnHyperlinkText = false;


        private static bool isMouseClick = false;

        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void UpdateTrackingDelegate();

        private static bool FirstNameEntered = false;
        private static bool LastNameEntered = false;

        /// <summary>
        /// Sequential layout with 8-byte packing fixes the field order for marshalling, so the
        /// fields must stay in this order; lpszTitle is marshalled as an ANSI string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        private class ManagedBROWSEINFO
        {
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            public IntPtr pszDisplayName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpszTitle;
            public int ulFlags;
            public int lpfn;
            public IntPtr lParam;
            public int iImage;
        }

        /// <summary>
        /// Pairs message text with the colour it is shown in.
        /// </summary>
        private class FirewallDisplay
        {
            public string Message { get; set; }
            public Color Colour { get; set; }

            public FirewallDisplay(string message, Color colour)
            {
                this.Message = message;
                this.Colour = colour;
            }
        }
    }
}
