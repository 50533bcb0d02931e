/*
 * Main window of the repair tool. It steps through a series of screens by showing and hiding
 * groups of designer controls, while a Controller object does the file, network and upload work
 * and reports back through events. The constructor shows a splash screen, builds the controls and
 * the screen-to-controls map, and then SetInitialValues creates the controller and subscribes to
 * its events. SetInitialValues then either shows the file selection screen or starts work at once
 * on a company file named on the command line. When the controller raises its tracking event, the
 * tracker runs through an asynchronous delegate call. Callback then shows the diagnosis screen
 * through the UI thread, or switches to the network-only result screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utilities;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using NetworkRepairCore;
using System.Linq;
using System.Security.Cryptography;
using FTapi;
using FileUpload;

namespace DBRepairTool
{
    public partial class FDTScreen : System.Windows.Forms.Form
    {
        /// <summary>
        /// A mapping of which child controls belong to which screen. Makes it easy to
        /// show/hide the controls for a particular screen.
        /// </summary>
        private Dictionary<Screen, List<Control>> m_screenControlMap;

        /// <summary>
        /// The controller that handles interactions between the UI (this object) and
        /// the actual logic. This means our UI never deals with file/folder manipulation
        /// or uploading.
        /// </summary>
        private Controller m_controller;


        /// <summary>
        /// A reference to the method to call when you want to call UpdateUploadWidgets().
        /// This object is only used when calling the function from a background thread.
        /// </summary>
        private UploadStatusDelegate m_uploadStatusDelegate;

        /// <summary>
        /// A reference to the method to call back when you wanted to call SetScreen.
        /// </summary>
        private SetScreenDelegate m_setScreenDelegate;

        /// <summary>
        /// A reference to the method to call back when you wanted to call ShowDiagnosis
        /// Screen, from a non UI thread.
        /// </summary>
        private DoShowDiagnosisDelegate m_doShowDiagnosisDelegate;

        /// <summary>
        /// Support for Hot Keys
        /// </summary>
        private FDTHotKeys m_hotKeys;

        /// <summary>
        /// List of Parameter to be shown in NetworkResultPage
        /// </summary>
        private List<string> m_NetworkResultDispParams;

        private int m_resizeHeight;
        private bool m_isNextScreenESDowngradeConfirmationScreen = false;
        /// <summary>
        /// Filled in the constructor right after InitializeComponent, so it holds the size the
        /// designer gave the form before any runtime resizing.
        /// </summary>
        private Size m_WindowSize = new Size(); 
        #region Non-Designer Constants
        /// <summary>
        /// There are some controls that we programatically generate in several places
        /// so we'll have to maintain this variable.
        /// </summary>
        private const string TOOL_NAME = "QuickBooks Desktop File Doctor";
        private const string DIAG_BUTTON_OPEN_FILE = "Open New File";
        private const string DIAG_BUTTON_CONT = "Continue";
        private const string DIAG_BUTTON_CHECKCONN = "Check Connectivity";
        private const string DIAG_BUTTON_CONFIRM = "Confirm";
        private const string DIAG_BUTTON_RETRY = "Retry";
        private const string TOP_TEXT_RESULT = "Diagnosis";
        private const string TOP_TEXT_SUCCESS = "Repair Complete!";
        private const string TOP_TEXT_UPLOAD = "Send us your file. We'll review it for you.";
        private const string TOP_TEXT_ADVANCED = "Advanced Settings";
        private const string CLOSE_TEXT = "Close";
        private const string CANCEL_TEXT = "Cancel";
        private const string CONTINUE_TEXT = "Continue";
        private const string BACK_TEXT = "Back";
        private const string NEXT_TEXT = "Next";
        private const string OPEN_QB = "Open QuickBooks";
        private const string RES_SCREEN_GOBACKTOQB_BU = "Back to QuickBooks";
        private const string RES_SCREEN_OPENCOMPANYFIE_BU = "Open my company file";
        private const string RES_SCREEN_RESTORE_BU = "Restore my file";
        private const string DIAGNOSIS_RESULT_NO_PROBLEM = "We're sorry. We couldn't find anything wrong with your company file. However, if you're still having trouble, here's what we recommend:";
        private const string DIAGNOSIS_RESULT_FAIL = "We're sorry. Your company file can't be repaired.";
        private const string CHOOSE_FILE = "Please choose a company file.";
        private const string RESUME_UPLOAD = "Resuming file upload...";
        private const int BUTTON_SPACING = 116;
        /// <summary>
        /// The text differs from the name: FAILURE holds "FAILED", YELLOW holds "Potential Problem"
        /// and NONE holds "Not Installed". Any code that compares status text must use these
        /// values, not the constant names.
        /// </summary>
        private const string SUCCESS = "SUCCESS";
        private const string FAILURE = "FAILED";
        private const string YELLOW = "Potential Problem";
        private const string NOT_CHECKED = "Not Checked";
        private const string NONE = "Not Installed";
        private const string INSTALLED = "Installed";
        private const string ON = "ON";
        private const string OFF = "OFF";

        #region NW Management Constanst

        /// <summary>
        /// The trailing space lets another sentence be appended directly, for example
        /// NW_ISSUE_FIX_ATTEMPTED + NW_SUCCESS gives "We've made some changes to your set up. Your
        /// company file should be…".
        /// </summary>
        private const string NW_ISSUE_FIX_ATTEMPTED = "We've made some changes to your set up. ";
        private const string NW_SUCCESS_BRIEF = "Everything is set up correctly for hosting your QuickBooks company file on this computer.";
        private const string NW_FAILURE_BRIEF = "In case you plan to host your company file on this computer, for access from other computers, you may need to do additional changes.";
        private const string NW_SUCCESS = "Your company file should be accessible from QuickBooks on other computers on the network.";
        private const string NW_FAILURE = "Your company file may not be accessible from QuickBooks on other computers on the network.";
        /// <summary>
        /// Starts with a space because it is meant to follow another sentence, such as NW_FAILURE,
        /// without extra separator text.
        /// </summary>
        private const string NW_TURN_ON_HOSTING = " Please turn Hosting Mode ON in QuickBooks if you plan to host your company file.";
        /// <summary>
        /// The three host-access sentences cover the success, failure and uncertain outcomes, in
        /// that order of certainty.
        /// </summary>
        private const string NW_SUCCESS_HOST = "You should be able to access company files on the host machine.";
        private const string NW_FAILURE_HOST = "You will not be able to access company files on the host machine.";
        private const string NW_NOTSURE_HOST = "You may not be able to access company files on the host machine.";


        /// <summary>
        /// Used as a pair with FIREWALL_TOOLTIP2: this part ends with ": " and the second starts
        /// with ".", so the detected firewall names go between them, e.g. TOOLTIP1 + "A, B" +
        /// TOOLTIP2.
        /// </summary>
        private const string FIREWALL_TOOLTIP1 = "The following third party firewall application(s) found: ";
        private const string FIREWALL_TOOLTIP2 = ". Please ensure QuickBooks comunication is not being blocked by the firewall application(s).";
        


       
        /// <summary>
        /// Plain text tooltip for the company-file status on the network results screen.
        /// </summary>
        private const string NW_FILE_STATUS_TOOLTIP = "In case your company file is in a shared location on the network, you may still be able to acess the file.";

        #endregion      
       

        #region ESDowngrade
        /// <summary>
        /// Same value as TOOL_NAME, kept under its own name for the downgrade screens.
        /// </summary>
        private const string QB_TOOL_TITLE = "QuickBooks Desktop File Doctor";
        private const string QB_NOT_DETECTED = "We have not detected a newer version of QuickBooks on your computer. Please install QuickBooks 2011 or later and open your file from this location.";
        /// <summary>
        /// The only public constant in this group, so other classes can read it. As a const, its
        /// value is compiled into any code that uses it.
        /// </summary>
        public const string QBFD_FILE_BACKUP_INFO = "If you want to open the file in the older QuickBooks version prior to QuickBooks 2011, you need to use the backup file instead.";
        private const string QBFD_UPGRADE_MULTIPLE_QB_HEADING = "Almost there. we need you to do one more thing";
        private const string QBFD_UPGRADE_NO_QB_HEADING = "We have repaired your file and here's what you need to do";
        /// <summary>
        /// This is RTF markup, not plain text. It must be loaded as RTF, or the control words show
        /// up literally. In RTF, \fs20 is 20 half-points (10 pt), \b turns bold on and \b0 turns it
        /// off, so only "Open QuickBooks" is bold.
        /// </summary>
        private const string QBFD_UPGRADE_SUMMARY_ONEQB =
                            @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fnil\fcharset0 Tahoma;}}\uc1\pard\f0\fs20 We have successfully upgraded your company file. " +
                            @"You can now open it in your new version of QuickBooks by clicking the " +
                            @"\b\f0\fs20 Open QuickBooks " +
                            @"\b0\f0\fs20 button in this window." +
                            @"\par}";

        /// <summary>
        /// RTF in the same style as the one-version summary. The two bold runs mark the drop-down
        /// label and the button name the user has to click.
        /// </summary>
        private const string QBFD_UPGRADE_SUMMARY_MULTIQB =
                            @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fnil\fcharset0 Tahoma;}}\uc1\pard\f0\fs20 We found multiple versions of QuickBooks on your computer. " +
                            @"Click the " +
                            @"\b\f0\fs20 Open file in " +
                            @"\b0\f0\fs20 drop down arrow, and select the appropriate QuickBooks version, and then click the " +
                            @"\b\f0\fs20 Open QuickBooks " +
                            @"\b0\f0\fs20 button.";

        /// <summary>
        /// Unlike the two summaries above, these are plain strings with no RTF markup.
        /// </summary>
        private const string QBFD_UPGRADE_SUMMARY_NOQB = "We have not found QuickBooks on your computer. Please install the latest version of QuickBooks and open your file from the following locaiton.";
        private const string QBFD_UPGRADE_SUMMARY_NONEWQB = "We have not found a new version of QuickBooks on your computer. Please install the latest version of QuickBooks, and open your file from the following locaiton.";
        /// <summary>
        /// Placeholder text for the empty company file combo box.
        /// </summary>
        private const string QBFD_FILE_SELECT_COMBOBOXSHADOW_TEXT = "Select your company file";

        /// <summary>
        /// Headings for the final result screen. Each one pairs with the subheading of the same
        /// suffix further down, except the successful-fix case, which uses the formatted text.
        /// </summary>
        private const string QBFD_RESULT_HEADING_LETSBACK_TO_WORK = "Let's get back to work";
        private const string QBFD_RESULT_HEADING_BACKUP_AVAILABLE = "A backup's available";
        private const string QBFD_RESULT_HEADING_NO_FIX = "We couldn't fix your company file";
        private const string QBFD_RESULT_HEADING_QB_RUNNING = "QuickBooks is already open";
        private const string QBFD_RESULT_HEADING_NO_ISSUE = "We didn't find anything wrong";

        /// <summary>
        /// Composite format string: {0} and {1} are filled by string.Format, and each \n is a real
        /// newline because this is a regular literal. For example, string.Format(x, "company file",
        /// "old.qbw") gives three numbered lines, the second naming 'old.qbw'.
        /// </summary>
        private const string QBFD_RESULT_SUBHEADING_FIX_SUCCESS = "1. We successfully repaired your {0} and it is available at the current location. \n"+
                                                                  "2. Your original file is renamed to '{1}' and is available here. \n"+
                                                                  "3. Remember to backup your company file regularly. Find out more.";

        private const string QBFD_RESULT_SUBHEADING_BACKUP = "We couldn't fix your file, but a backup is available. You'll need to redo any transactions entered since the backup.";
        private const string QBFD_RESULT_SUBHEADING_NO_FIX = "We know this is frustrating. Submit a support ticket for expert help, or restore from a backup.";
        private const string QBFD_RESULT_SUBHEADING_QB_RUNNING = "We restored your company file from your last backup. You can open it in QuickBooks now.";
        private const string QBFD_RESULT_SUBHEADING_NO_ISSUE = "If you still can't open your company file, submit a support ticket for expert help, or restore from a backup.";
        #endregion

        bool bCancelMsgShown = false;

        /// <summary>
        /// The trailing "+" or "-" shows whether clicking will expand or collapse the advanced
        /// options.
        /// </summary>
        private const string QBFD_ADVANCESETTING_OPTION_SHOW = "Advanced Options +";
        private const string QBFD_ADVANCESETTING_OPTION_HIDE = "Advanced Options -";
        /// <summary>
        /// Mixes verbatim and regular literals: the regular piece "\\par\\par\r\n" becomes the RTF
        /// words \par\par followed by a real CRLF. The result is a blank line between the error
        /// sentence and the bold "Note:" paragraph.
        /// </summary>
        private const string LOGIN_ERROR_WAR_MSG = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fnil\fcharset0 Tahoma;}}\uc1\pard\f0\fs20 " +
                                                    "Sorry, the user name or password is incorrect.\\par\\par\r\n" +
                                                    @"\b Note:" +
                                                    @"\b0  Passwords are case-sensitive. If you didn't set up a password for your user name leave the password field blank." +
                                                    @"\f1\fs22\par" + "\r\n" +
                                                    @"}";
        /// <summary>
        /// Shorter RTF variant with no note paragraph. It sends the user to an administrator
        /// instead of explaining case sensitivity.
        /// </summary>
        private const string LOGIN_ERROR_WAR_MSG2 = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fnil\fcharset0 Tahoma;}}\uc1\pard\f0\fs20 " +
                                                    "The user name or password you typed is incorrect. Please contact your QuickBooks administrator for help." +
                                                    @"\f1\fs22\par" + "\r\n" +
                                                    @"}";

        /// <summary>
        /// Starts false; nothing here sets it.
        /// </summary>
        bool DisableNetworkCheck4XPNoAdmin = false;
        string compName;

        /// <summary>
        /// Splash window shown for the length of the constructor and hidden once initialization
        /// finishes.
        /// </summary>
        splashScreen scr;

        string qbwExepath;
        /// <summary>
        /// CSIDL_NETWORK is the shell's special-folder ID for the network root. It is the kind of
        /// value passed to SHGetSpecialFolderLocation to get a starting PIDL for browsing
        /// computers.
        /// </summary>
        private const int CSIDL_NETWORK = 0X12;

        /// <summary>
        /// Filled by InitWindowsFirewallMessages in the constructor. It maps each firewall status
        /// from the network core to the text shown for it.
        /// </summary>
        private Dictionary<NetworkRepairCore.FirewallStatus, string> m_firewallMessages;
        #endregion

        /// <summary>
        /// Static, so Callback can reach the same delegate whose BeginInvoke started the tracking
        /// run. EndInvoke has to be called on that delegate with the IAsyncResult it returned.
        /// Being static, it is shared by every FDTScreen instance.
        /// </summary>
        public static UpdateTrackingDelegate inv;

        /// <summary>
        /// Count of failed login attempts, starting from zero for each form.
        /// </summary>
        int loginRetry = 0;

        #region Controls
        /// <summary>
        /// Designer container for components that need disposal along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel FileSelectPanel;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.ComboBox CompanyFileComboBox;
        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox PasswordText;
        private System.Windows.Forms.TextBox UserNameText;
        private System.Windows.Forms.Label userName;
        private System.Windows.Forms.Panel ESDowngradeStartingPanel;
        private System.Windows.Forms.TableLayoutPanel ESDowngradeStartingTableLayoutPanel;
        private System.Windows.Forms.Label ESDowngradeStartingLabel1;
        private System.Windows.Forms.Label ESDowngradeStartingLabel2;
        private System.Windows.Forms.TableLayoutPanel ESDowngradeStartingTableLayoutPanel2;
        private System.Windows.Forms.Label ESDowngradeStartingOTPLabel;
        private System.Windows.Forms.TextBox ESDowngradeStartingOTPText;
        private System.Windows.Forms.Label ESDowngradeOTPError;
        private System.Windows.Forms.Label ESDowngradeStartingEmailLabel;
        private System.Windows.Forms.TextBox ESDowngradeStartingEmailText;
        private System.Windows.Forms.Label ESDowngradeEmailError;
        private System.Windows.Forms.Panel ESDowngradeConfirmationPanel;
        private System.Windows.Forms.TableLayoutPanel ESDowngradeConfirmationTableLayoutPanel;
        private System.Windows.Forms.Label ESDowngradeConfirmationLabel1;
        private System.Windows.Forms.Label ESDowngradeConfirmationLabel2;
        private System.Windows.Forms.RichTextBox ESDowngradeConfirmationRichTextBox1;
        private System.Windows.Forms.RichTextBox ESDowngradeConfirmationRichTextBox2;
        private System.Windows.Forms.Panel ESDowngradeProgressBarPanel;
        private System.Windows.Forms.Label ESDowngradeProgressBarTopLabel;
        private System.Windows.Forms.FlowLayoutPanel ESDowngradeProgressBarflowLayoutPanel;
        private System.Windows.Forms.Label ESDowngradeProgressBarMessage;
        private System.Windows.Forms.ProgressBar ESDowngradeProgressBar;
        private System.Windows.Forms.Panel ESDowngradeGeneralPanel;
        private System.Windows.Forms.TableLayoutPanel ESDowngradeGeneralTableLayoutPanel;
        private System.Windows.Forms.PictureBox ESDowngradePicBox;
        private System.Windows.Forms.RichTextBox ESDowngradeGeneralMsgRichTextBox1;
        private System.Windows.Forms.RichTextBox ESDowngradeGeneralMsgRichTextBox2;
        private System.Windows.Forms.RichTextBox ESDowngradeGeneralMsgRichTextBox3;
        private System.Windows.Forms.Panel DiagnoseRepairPanel;
        private System.Windows.Forms.Label DiagnoseRepairMessage;
        private System.Windows.Forms.ProgressBar DiagnoseProgressBar;
        private System.Windows.Forms.Panel FileFixedPanel;
        private System.Windows.Forms.Label TopLabel;
        private System.Windows.Forms.Panel CustomerInfoPanel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RichTextBox CaseID;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox PhoneNumber;
        private System.Windows.Forms.RichTextBox EmailID;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel UploadPanel;
        private System.Windows.Forms.ProgressBar UploadProgressBar;
        private System.Windows.Forms.Label UploadProgress;
        private System.Windows.Forms.Label FileSelectError;
        private System.Windows.Forms.Label LoginError;
        private System.Windows.Forms.OpenFileDialog OpenCompanyFileDialog;
        private System.Windows.Forms.Label DiagnosisResultLabel;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel NoSuccessPanel;
        private System.Windows.Forms.RichTextBox LastName;
        private System.Windows.Forms.Panel FixFailedInnerPanel;
        private System.Windows.Forms.Panel FixFailedADRUploadInnerPanel;
        private System.Windows.Forms.Panel FixFailedUploadInnerPanel;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label DiagnosisResult;
        private System.Windows.Forms.Label BackupMessage;
        private System.Windows.Forms.Label BackupMessagesuffix;
        private System.Windows.Forms.Label BackupMessagesuffix1;
        private System.Windows.Forms.Panel AdvancedPanel;
        private System.Windows.Forms.Panel FixFailedADRInnerPanel;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label ADRTimeStampLabel;
        private System.Windows.Forms.Label ADRTimeDurationLabel;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label ADRTimeStamp2Label;
        private System.Windows.Forms.Label ADRTimeDuration2Label;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.RichTextBox UploadMessage;
        private System.Windows.Forms.Panel RemoteHostPanel;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox HostNameTextBox;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.RadioButton RemoteHostNDTButton;
        private System.Windows.Forms.LinkLabel NWSettingsHelpLink;
        private System.Windows.Forms.Label RemoteHostNameErr;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Panel MissingNameFixFailInnerPanel;
        private System.Windows.Forms.Label MissingListFailTopText;
        private System.Windows.Forms.LinkLabel DataSyncDisableInfoLink;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Panel NDTResultsUserQueryPanel;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Panel ShareFoldersQueryPanel;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.RadioButton ShareFoldersRadioBtnNo;
        private System.Windows.Forms.RadioButton ShareFoldersRadioBtnYes;
        private System.Windows.Forms.RadioButton NDTQueryRadioBtnNo;
        private System.Windows.Forms.RadioButton NDTQueryRadioBtnYes;
        private System.Windows.Forms.RichTextBox NetworkResultSummary;
        private System.Windows.Forms.Label NetworkResultSummaryTitle;
        private System.Windows.Forms.RichTextBox NetworkResultDetail;
        private System.Windows.Forms.Label NetworkResultForFirewallPortOpenStatus;
        private System.Windows.Forms.LinkLabel NetworkResultSupportLink;
        private System.Windows.Forms.Button ResumeButton;
        private System.Windows.Forms.Button DiagnoseButton;
        private System.Windows.Forms.Button UploadButton;
        private System.Windows.Forms.Button UseADRButton;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.Label ChooseNWOptionError;
        private System.Windows.Forms.Button NetworkBrowseButton;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label CustInfoMessage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RichTextBox FirstName;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label FileUploadSuccessUserMsg;
        private System.Windows.Forms.ToolStripButton AdvancedStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ReadMeFileBtn;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RadioButton FileDiagnosisButton;
        private System.Windows.Forms.FlowLayoutPanel fileSelectadvanceOptionflowLayoutPanel;
        private System.Windows.Forms.CheckBox FixDataSyncCheckBox;
        private System.Windows.Forms.CheckBox Fix6130CheckBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Panel AutoupgradePanel;
        private System.Windows.Forms.Panel AutoupgradeResultPanel;
        private System.Windows.Forms.Label autoUpgradeLabel;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.RadioButton AutoUpgraderadioButton1;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.RadioButton AutoUpgradeRadioButton2;
        private System.Windows.Forms.RichTextBox AutoUpgradeNoterichTextBox1;
        private System.Windows.Forms.RichTextBox AutoUpgraderichTextBox_norm;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.RichTextBox AutoUpgradeSummary;
        private System.Windows.Forms.Label MultiQBComoboLabel;
        private System.Windows.Forms.ComboBox MulitiQBComboBox;
        private System.Windows.Forms.FlowLayoutPanel UpgradeMultiQBflowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel UpgradeSummaryflowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.Label UpgradeHeadinglabel;
        private System.Windows.Forms.LinkLabel UpgradedFilePath;
        private System.Windows.Forms.FlowLayoutPanel UgradeNoNewQBflowLayoutPanel;
        private System.Windows.Forms.Label UpgradeNoQBLabel;
        private System.Windows.Forms.LinkLabel UpgradeBackuplinkLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private System.Windows.Forms.FlowLayoutPanel AdvancePanelflowLayoutPanel1;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.FlowLayoutPanel AdvancePannelflowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel AdvancePannelflowLayoutPanel2;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox ErrorInfoTextBox;
        private System.Windows.Forms.RichTextBox advanceDigNote;
        private System.Windows.Forms.Label Advance_warning_textbox;
        private System.Windows.Forms.Panel fileDiagFinalRessultScreenTopPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel content_flowLayoutPanel;
        private System.Windows.Forms.Label resultScreenlabel1;
        private System.Windows.Forms.LinkLabel resultPanellinkLabel;
        private System.Windows.Forms.Button resultScrenActionButton;
        private System.Windows.Forms.LinkLabel needHelpBottompanellinkLabel1;
        private System.Windows.Forms.TableLayoutPanel fileSelecttableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel fileSelectRow1flowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel fileSelectRow2flowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel fileDiagOptionflowLayoutPanel;
        private System.Windows.Forms.RadioButton FullNDTRadioButton;
        private System.Windows.Forms.RadioButton FileDiagnosisOnly;
        private System.Windows.Forms.RadioButton LocalHostNDTButton;
        private System.Windows.Forms.Label advanceSettinglabel;
        private System.Windows.Forms.Label fAdvanceSettingOptionlabel;
        private System.Windows.Forms.TableLayoutPanel bottomPaneltableLayout;
        private System.Windows.Forms.FlowLayoutPanel bottomPanelflowLayoutPanel1;
        private System.Windows.Forms.PictureBox helpPictureBox1;
        private System.Windows.Forms.FlowLayoutPanel bottomPanelRightflowLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel loginPaneltableLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel loginPanelTableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel loginPanelUserIflowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel loginPanelPwdflowLayoutPanel1;
        private System.Windows.Forms.Label Pwdmsglabel2;
        private System.Windows.Forms.FlowLayoutPanel networkResultPanelflowLayoutPanel;
        private System.Windows.Forms.RichTextBox networkResultBodyRichTextBox;
        private System.Windows.Forms.RowStyle finalResRowstyleRow1;
        private System.Windows.Forms.RowStyle finalResRowstyleRow2;
        private System.Windows.Forms.RowStyle finalResRowstyleRow3;
        private System.Windows.Forms.Label adrCreationTimelabel;
        private System.Windows.Forms.Label diagnoseTopLabel;
        private System.Windows.Forms.ColumnStyle bottomPanelTableColStyle1;
        private System.Windows.Forms.ColumnStyle bottomPanelTableColStyle12;
        private System.Windows.Forms.RadioButton MergeAdrTlgButton;
        private System.Windows.Forms.RadioButton ESDowngradeButton;
        private System.Windows.Forms.TableLayoutPanel finalResPanelRow3flowLayoutPanel;
        #endregion

        #region Native methods
        /// <summary>
        /// SHBrowseForFolder flags (BROWSEINFO.ulFlags).
        /// </summary>
        private enum BrowseForFolderOptions
        {
            /// <summary>
            /// Win32 flag that restricts the folder browser to computers, so only network machines
            /// can be picked.
            /// </summary>
            BIF_BROWSEFORCOMPUTER = 0x1000
        }

        /// <summary>
        /// Returns a PIDL for the chosen item, or IntPtr.Zero if the user cancels. [In, Out] makes
        /// the marshaller copy the structure's fields back after the call, so results written into
        /// ManagedBROWSEINFO can be read.
        /// </summary>
        [DllImport("Shell32.dll", EntryPoint = "SHBrowseForFolder")]
        private static extern IntPtr SHBrowseForFolder([In, Out] ManagedBROWSEINFO mBinf);

        /// <summary>
        /// Returns an HRESULT as uint, where zero means success. On success, Pidl receives an item
        /// list the caller owns and must free.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderLocation", CharSet = CharSet.Auto)]
        private static extern uint SHGetSpecialFolderLocation(IntPtr hWnd, int nFolder, out IntPtr Pidl);

        /// <summary>
        /// Hides the text caret in the window with the given handle, which lets a text box show
        /// text without a blinking cursor.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        public static extern long HideCaret(IntPtr hwnd);

        /// <summary>
        /// Writes the 8.3 form of path into shortPath and returns its length. If the buffer is too
        /// small, it returns the size needed instead, and it returns zero on failure. SetLastError
        /// = true lets the caller read the error through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string path,
                                                   [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath,
                                                   int shortPathLength);
        #endregion

        /// <summary>
        /// Starts empty, so any code that opens this URL has to check for it being set first.
        /// </summary>
        private string NW_HELP_URL = string.Empty;
        /// <summary>
        /// Registry subkey path, relative to whichever hive the reading code opens. The backslashes
        /// are doubled because this is a regular literal.
        /// </summary>
        private string QbSubKey = "Software\\Intuit\\QuickBooksCommon\\QBFinder";
        /// <summary>
        /// The Windows MAX_PATH limit: 260 characters, including the terminating null.
        /// </summary>
        private readonly int MAX_PATH = 260;
        /// <summary>
        /// Composite format for showing a file's location, e.g. string.Format(x, @"C:\data") gives
        /// "Location: C:\data".
        /// </summary>
        private string label17_FilePathformat = "Location: {0}";
        /// <summary>
        /// Company files keyed by an integer, such as a list position.
        /// </summary>
        private Dictionary<int, string> qbwFileList = new Dictionary<int, string>();

        /// <summary>
        /// Sets the text of the link label and turns every occurrence of the
        /// given link texts into a link.
        /// </summary>
        private void AddLinks(ref LinkLabel linkLabel, string inputStr, params object[] links)
        {
            // The text is set first because LinkLabel link ranges are character offsets into the
            // current Text.
            linkLabel.Text = inputStr;
            try
            {
                // Each element of links is cast to string as the loop moves on. A non-string
                // element throws outside the inner try, lands in the outer catch and skips every
                // remaining link.
                foreach (string link in links)
                {
                    try
                    {
                        // IndexOf starts at 0 and runs once per link, so only the first occurrence
                        // of each link text becomes a link. For "Find out more. Find out more."
                        // and link "Find out more", only the range (0, 13) is added.
                        int start = inputStr.IndexOf(link, 0);
                        if (start >= 0)
                        {
                            // Any error here, or in IndexOf for a null link, is swallowed by the
                            // inner catch, so the loop goes on with the next link.
                            linkLabel.Links.Add(start, link.Length);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region Constructor and initialization methods
        /// <summary>
        /// Order matters here. The splash is shown and Application.DoEvents lets it paint before
        /// the slow InitializeComponent call. The screen map is built before SetInitialValues,
        /// which may already call SetScreen when a company file came from the command line.
        /// </summary>
        public FDTScreen()
        {
            scr = new splashScreen();
            scr.Show();
            Application.DoEvents();
            scr.Refresh();
            InitializeComponent();
            // Captured after InitializeComponent so the stored size is the designer layout size.
            m_WindowSize = this.Size;
            InitScreenControlMap();
            SetInitialValues();
            // Runs after SetInitialValues, so the firewall message table is filled only after any
            // command-line work has been started.
            InitWindowsFirewallMessages();
            scr.Hide();
        }

        /// <summary>
        /// Creates a new ToolTip on every call. IsBalloon draws it as a balloon, ReshowDelay of 500
        /// ms sets the pause before it shows again when the pointer moves to another control, and
        /// ShowAlways shows it even when the form is not active.
        /// </summary>
        private void SetToolTipForNetworkHelpMsg()
        {
            System.Windows.Forms.ToolTip Tooltip = new System.Windows.Forms.ToolTip();

            Tooltip.IsBalloon = true;
            Tooltip.ReshowDelay = 500;
            Tooltip.ShowAlways = true;
            // The \n escapes split the guidance into three numbered steps on separate lines.
            Tooltip.SetToolTip(NWSettingsHelpLink, "ControlPanel Network Settings window is opened for you please \n1. Turn On Network discovery " +
                                                    "\n\n 2. Turn On Sharing so anyone with network access can read andwrite files in the public folders " +
                                                    "\n\n3. Turn Off Password protected sharing ");
        }

        /// <summary>
        /// As the starting of a new diagnosis we want to clear/reset the values of
        /// the textboxes, labels, etc. that may have been changed as a consequence
        /// of actions from the previous diagnosis.
        /// </summary>
        private void SetInitialValues()
        {
            try
            {
                // A fresh Controller is created on each call. Its events are hooked up here before
                // any work starts, so no screen change or status update raised by FileSelected
                // below is missed.
                m_controller = new Controller();
                m_controller.ScreenChangeEvent += new ScreenChangeEventHandler(m_controller_ScreenChangeEvent);
                m_controller.StatusMessageChangeEvent += new StatusMessageChangeEventHandler(m_controller_StatusMessageChangeEvent);
                m_controller.CloseAppEvent += new CloseApplicationEventHandler(m_controller_CloseAppEvent);
                m_controller.BringAppFrontEvent += new BringApplicationToFrontEventHandler(m_controller_BringAppFrontEvent);

                // These delegates are built once. Code on background threads can then pass them to
                // BeginInvoke to run ActualSetScreen, UpdateUploadWidgets or the controller's
                // DoShowDiagnosisScreen on the UI thread.
                m_doShowDiagnosisDelegate = new DoShowDiagnosisDelegate(m_controller.DoShowDiagnosisScreen);
                m_uploadStatusDelegate = new UploadStatusDelegate(UpdateUploadWidgets);
                m_setScreenDelegate = new SetScreenDelegate(ActualSetScreen);
                m_controller.TrackDataEvent += new UpdateTrackingHandler(m_controller_TrackDataEvent);
                m_controller.CloseBtnGrayOutEvent += new CloseBtnGrayOutEventHandler(m_controller_CloseBtnGrayOutEvent);

                // Initialize Hot Keys
                m_hotKeys = new FDTHotKeys();
                this.Text = TOOL_NAME;
                m_NetworkResultDispParams = new List<string>();
                // If file name is passed
                try
                {
                    // Falls back to the file selection screen when no company file is given or the
                    // path does not exist, so a stale path never starts a diagnosis.
                    if (string.IsNullOrEmpty(Utilities.CmdArguments.CompanyFile) || !File.Exists(Utilities.CmdArguments.CompanyFile))
                    {
                        SetScreen(Screen.FileSelect);
                    }
                    else
                    {
                        log.Info("Company file name: " + Utilities.CmdArguments.CompanyFile);
                        // The command-line type picks the mode flags. File-only sets
                        // FileDiagnosis. Network-only clears m_fileDiagOnly and sets RunNDT and
                        // m_bNDTResultOnly, which Callback later checks. Any other value runs both
                        // file and network checks.
                        if (Utilities.CmdArguments.DiagnosesType == Utilities.CmdArguments.DiagnosesTypeEnum.FileDiagnosisOnly)
                        {
                            m_controller.FileDiagnosis = true;
                            m_controller.m_bOptionFileAndNetwork = false;
                            m_controller.m_bNDTResultOnly = false;
                        }
                        else if (Utilities.CmdArguments.DiagnosesType == Utilities.CmdArguments.DiagnosesTypeEnum.NetworkDiagnosisOnly)
                        {
                            m_controller.m_fileDiagOnly = false;
                            m_controller.m_bOptionFileAndNetwork = false;
                            m_controller.m_bNDTResultOnly = true;
                            m_controller.RunNDT = true;
                        }
                        else
                        {
                            m_controller.m_bOptionFileAndNetwork = true;
                            m_controller.FileDiagnosis = false;
                            m_controller.m_bNDTResultOnly = false;
                        }
                        // The second argument is true only for NetworkDiagnosisOnly. Equals here
                        // is object.Equals on boxed enums, which compares by value.
                        m_controller.NotifyUserAction(UserAction.LocalHostNDT,
                                Equals(Utilities.CmdArguments.DiagnosesType, Utilities.CmdArguments.DiagnosesTypeEnum.NetworkDiagnosisOnly));
                        // Hands the file to the controller. From here on, the controller drives
                        // screen changes through the events subscribed above.
                        m_controller.FileSelected(Utilities.CmdArguments.CompanyFile);
                    }
                }
                catch (Exception Ex)
                {
                    // If anything in the command-line handling throws, the user still gets the
                    // file selection screen rather than a blank form.
                    SetScreen(Screen.FileSelect);
                    log.Error("FDTScreen Exception: " + Ex.Message);
                }
            }
            catch (Exception ex)
            {
               
                // Failures outside the command-line block, such as in creating the Controller, are
                // only logged, and no screen is chosen here.
                log.Error("FDTScreen SetInitialValues Exception: " + ex.Message);
            }
        }

        private void m_controller_BringAppFrontEvent()
        {
            // Activate and BringToFront pull the window forward. TopMost stays true after this,
            // since nothing here clears it.
            Activate();
            TopMost = true;
            this.Focus();
            this.BringToFront();
        }

        public void show()
        {
        }

        #endregion

       

        #region File and Folder Interactions
        #region BrowseCompanyFileFolder
        /// <summary>
        /// Completion callback for the asynchronous tracking call, so it runs on a thread-pool
        /// thread, not the UI thread.
        /// </summary>
        public void Callback(IAsyncResult t)
        {
            // EndInvoke is called first. It ends the asynchronous call and rethrows here any
            // exception thrown by UpdateTrackingData.
            inv.EndInvoke(t);
            if(m_controller.m_bNDTResultOnly ==false)
            {
                log.Info(" File and network result");
                // From the pool thread, InvokeRequired is true, so the controller's
                // DoShowDiagnosisScreen is queued onto the UI thread with BeginInvoke.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(m_doShowDiagnosisDelegate);
                }
                else
                {
                    m_controller.DoShowDiagnosisScreen();
                }   
            }
            else
            {
                log.Info("Network only result");
                // Network-only runs skip the diagnosis screen and go straight to the network-only
                // result screen.
                SetScreen(Screen.NDTOnlyResult);
                // Clears the wait cursor that was shown while tracking ran, on the UI thread after
                // the screen change. The other branch leaves this to DoShowDiagnosisScreen or to
                // later code.
                this.BeginInvoke((MethodInvoker)delegate { Application.UseWaitCursor = false; });
            }
          
        }
        #endregion
        #endregion

        #region Login window messages handler
        private void m_controller_CloseBtnGrayOutEvent()
        {
            // CancelBtn acts as the close button here. Nothing here enables it again.
            CancelBtn.Enabled = false;
        }
        private void m_controller_TrackDataEvent()
        {

            // When no upload is available, the tracker gets the company file path first, because
            // UpdateTrackingData reads it. The update then runs asynchronously, with Callback
            // deciding which screen comes next.
            if (m_controller.isUploadAvailable() == false)
            {
                m_controller.m_tracker.FileName = m_controller.CompanyFileFullPath;
                inv = new UpdateTrackingDelegate(m_controller.m_tracker.UpdateTrackingData);
                // Asynchronous delegate BeginInvoke is supported only on .NET Framework. inv is
                // stored first so Callback can call EndInvoke on it.
                inv.BeginInvoke(new AsyncCallback(Callback), null);
            }
            else
            {
                // When an upload is available, tracking is skipped. The diagnosis screen is shown
                // at once on the thread that raised the event, and the wait cursor is cleared.
                m_controller.DoShowDiagnosisScreen();
                Application.UseWaitCursor = false;
            }

        }
        private void m_controller_CloseAppEvent()
        {
            // Closes the form whenever the controller raises its close-application event.
            Close();
        }
        #endregion
    }

}
