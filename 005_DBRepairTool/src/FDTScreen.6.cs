/*
 * Builds the form's stacked screen panels, which share one area, and wires their event handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DBRepairTool
{
    public partial class FDTScreen : Form
    {
        /// <summary>
        /// Layout stays suspended until every panel is built, then resumes once.
        /// </summary>
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FDTScreen));
            this.FileSelectPanel = new System.Windows.Forms.Panel();
            this.fileSelecttableLayoutPanel = new TableLayoutPanel();
            this.fileSelectRow1flowLayoutPanel = new FlowLayoutPanel();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.fileSelectRow2flowLayoutPanel = new FlowLayoutPanel();
            this.CompanyFileComboBox = new System.Windows.Forms.ComboBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.FileSelectError = new System.Windows.Forms.Label();
            this.fileDiagOptionflowLayoutPanel = new FlowLayoutPanel();
            this.FullNDTRadioButton = new System.Windows.Forms.RadioButton();
            this.FileDiagnosisOnly = new System.Windows.Forms.RadioButton();
            this.LocalHostNDTButton = new System.Windows.Forms.RadioButton();
            this.advanceSettinglabel = new System.Windows.Forms.Label();
            this.fileSelectadvanceOptionflowLayoutPanel = new FlowLayoutPanel();
            this.FixDataSyncCheckBox = new System.Windows.Forms.CheckBox();
            this.Fix6130CheckBox = new System.Windows.Forms.CheckBox();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.ESDowngradeButton = new RadioButton();
            this.FileFixedPanel = new System.Windows.Forms.Panel();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.DiagnosisResultLabel = new System.Windows.Forms.Label();
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.loginPaneltableLayoutPanel = new TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.loginPanelTableLayoutPanel2 = new TableLayoutPanel();
            this.loginPanelUserIflowLayoutPanel1 = new FlowLayoutPanel();
            this.userName = new System.Windows.Forms.Label();
            this.UserNameText = new System.Windows.Forms.TextBox();
            this.loginPanelPwdflowLayoutPanel1 = new FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.PasswordText = new System.Windows.Forms.TextBox();
            this.LoginError = new System.Windows.Forms.Label();
            this.Pwdmsglabel2 = new System.Windows.Forms.Label();
            this.ESDowngradeStartingPanel = new Panel();
            this.ESDowngradeStartingTableLayoutPanel = new TableLayoutPanel();
            this.ESDowngradeStartingLabel1 = new Label();
            this.ESDowngradeStartingLabel2 = new Label();
            this.ESDowngradeStartingTableLayoutPanel2 = new TableLayoutPanel();
            this.ESDowngradeStartingEmailLabel = new Label();
            this.ESDowngradeStartingEmailText = new TextBox();
            this.ESDowngradeEmailError = new Label();
            this.ESDowngradeStartingOTPLabel = new Label();
            this.ESDowngradeStartingOTPText = new TextBox();
            this.ESDowngradeOTPError = new Label();
            this.ESDowngradeConfirmationPanel = new Panel();
            this.ESDowngradeConfirmationTableLayoutPanel = new TableLayoutPanel();
            this.ESDowngradeConfirmationLabel1 = new Label();
            this.ESDowngradeConfirmationLabel2 = new Label();
            this.ESDowngradeConfirmationRichTextBox1 = new RichTextBox();
            this.ESDowngradeConfirmationRichTextBox2 = new RichTextBox();
            this.ESDowngradeProgressBarPanel = new System.Windows.Forms.Panel();
            this.ESDowngradeProgressBarTopLabel = new System.Windows.Forms.Label();
            this.ESDowngradeProgressBarflowLayoutPanel = new FlowLayoutPanel();
            this.ESDowngradeProgressBarMessage = new System.Windows.Forms.Label();
            this.ESDowngradeProgressBar = new System.Windows.Forms.ProgressBar();
            this.ESDowngradeGeneralPanel = new Panel();
            this.ESDowngradeGeneralTableLayoutPanel = new TableLayoutPanel();
            this.ESDowngradePicBox = new PictureBox();
            this.ESDowngradeGeneralMsgRichTextBox1 = new RichTextBox();
            this.ESDowngradeGeneralMsgRichTextBox2 = new RichTextBox();
            this.ESDowngradeGeneralMsgRichTextBox3 = new RichTextBox();
            this.CustomerInfoPanel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.LastName = new System.Windows.Forms.RichTextBox();
            this.CustInfoMessage = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.CaseID = new System.Windows.Forms.RichTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.FirstName = new System.Windows.Forms.RichTextBox();
            this.PhoneNumber = new System.Windows.Forms.TextBox();
            this.EmailID = new System.Windows.Forms.RichTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.DiagnoseRepairPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel5 = new FlowLayoutPanel();
            this.DiagnoseRepairMessage = new System.Windows.Forms.Label();
            this.DiagnoseProgressBar = new System.Windows.Forms.ProgressBar();
            this.flowLayoutPanel6 = new FlowLayoutPanel();
            this.label64 = new Label();
            this.TopLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.UploadPanel = new System.Windows.Forms.Panel();
            this.FileUploadSuccessUserMsg = new System.Windows.Forms.Label();
            this.UploadMessage = new System.Windows.Forms.RichTextBox();
            this.UploadProgress = new System.Windows.Forms.Label();
            this.UploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.OpenCompanyFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.NoSuccessPanel = new System.Windows.Forms.Panel();
            this.FixFailedADRInnerPanel = new System.Windows.Forms.Panel();
            this.label41 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.ADRTimeDuration2Label = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.ADRTimeStamp2Label = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.MissingNameFixFailInnerPanel = new Panel();
            this.label55 = new System.Windows.Forms.Label();
            this.DataSyncDisableInfoLink = new System.Windows.Forms.LinkLabel();
            this.MissingListFailTopText = new Label();
            this.UseADRButton = new System.Windows.Forms.Button();
            this.FixFailedADRUploadInnerPanel = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.ADRTimeDurationLabel = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.ADRTimeStampLabel = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.FixFailedUploadInnerPanel = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.FixFailedInnerPanel = new System.Windows.Forms.Panel();
            this.DiagnosisResult = new System.Windows.Forms.Label();
            this.BackupMessage = new System.Windows.Forms.Label();
            this.BackupMessagesuffix = new System.Windows.Forms.Label();
            this.BackupMessagesuffix1 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.AdvancedPanel = new System.Windows.Forms.Panel();
            this.AdvancePannelflowLayoutPanel3 = new FlowLayoutPanel();
            this.FileDiagnosisButton = new System.Windows.Forms.RadioButton();
            this.advanceDigNote = new System.Windows.Forms.RichTextBox();
            this.RemoteHostNDTButton = new System.Windows.Forms.RadioButton();
            this.MergeAdrTlgButton = new System.Windows.Forms.RadioButton();
            this.AdvancePannelflowLayoutPanel2 = new FlowLayoutPanel();
            this.label66 = new System.Windows.Forms.Label();
            this.ErrorInfoTextBox = new System.Windows.Forms.TextBox();
            this.Advance_warning_textbox = new System.Windows.Forms.Label();
            this.AdvancePanelflowLayoutPanel1 = new FlowLayoutPanel();
            this.label65 = new System.Windows.Forms.Label();
            this.RemoteHostPanel = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.NetworkBrowseButton = new System.Windows.Forms.Button();
            this.RemoteHostNameErr = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.HostNameTextBox = new System.Windows.Forms.TextBox();
            this.NWSettingsHelpLink = new System.Windows.Forms.LinkLabel();
            this.NDTResultsUserQueryPanel = new System.Windows.Forms.Panel();
            this.label43 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.ChooseNWOptionError = new System.Windows.Forms.Label();
            this.NDTQueryRadioBtnNo = new System.Windows.Forms.RadioButton();
            this.NDTQueryRadioBtnYes = new System.Windows.Forms.RadioButton();
            this.label57 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.ShareFoldersQueryPanel = new System.Windows.Forms.Panel();
            this.ShareFoldersRadioBtnNo = new System.Windows.Forms.RadioButton();
            this.ShareFoldersRadioBtnYes = new System.Windows.Forms.RadioButton();
            this.label61 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.ResumeButton = new System.Windows.Forms.Button();
            this.DiagnoseButton = new System.Windows.Forms.Button();
            this.UploadButton = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.bottomPaneltableLayout = new TableLayoutPanel();
            this.bottomPanelflowLayoutPanel1 = new FlowLayoutPanel();
            this.helpPictureBox1 = new System.Windows.Forms.PictureBox();
            this.needHelpBottompanellinkLabel1 = new System.Windows.Forms.LinkLabel();
            this.bottomPanelRightflowLayoutPanel = new FlowLayoutPanel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AdvancedStripButton = new System.Windows.Forms.ToolStripButton();
            this.ReadMeFileBtn = new System.Windows.Forms.ToolStripButton();
            this.AutoupgradePanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this.autoUpgradeLabel = new Label();
            this.AutoUpgraderichTextBox_norm = new RichTextBox();
            this.AutoUpgradeNoterichTextBox1 = new RichTextBox();
            this.AutoUpgradeRadioButton2 = new RadioButton();
            this.label63 = new System.Windows.Forms.Label();
            this.AutoUpgraderadioButton1 = new System.Windows.Forms.RadioButton();
            this.label62 = new System.Windows.Forms.Label();
            this.AutoupgradeResultPanel = new System.Windows.Forms.Panel();
            this.UgradeNoNewQBflowLayoutPanel = new FlowLayoutPanel();
            this.UpgradeNoQBLabel = new Label();
            this.UpgradeBackuplinkLabel = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel4 = new FlowLayoutPanel();
            this.UpgradeHeadinglabel = new Label();
            this.UpgradeMultiQBflowLayoutPanel = new FlowLayoutPanel();
            this.MultiQBComoboLabel = new Label();
            this.MulitiQBComboBox = new System.Windows.Forms.ComboBox();
            this.UpgradeSummaryflowLayoutPanel = new FlowLayoutPanel();
            this.AutoUpgradeSummary = new System.Windows.Forms.RichTextBox();
            this.UpgradedFilePath = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.fileDiagFinalRessultScreenTopPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.content_flowLayoutPanel = new FlowLayoutPanel();
            this.resultScreenlabel1 = new System.Windows.Forms.Label();
            this.resultPanellinkLabel = new System.Windows.Forms.LinkLabel();
            this.finalResPanelRow3flowLayoutPanel = new TableLayoutPanel();
            this.resultScrenActionButton = new System.Windows.Forms.Button();
            this.adrCreationTimelabel = new System.Windows.Forms.Label();

            this.FileSelectPanel.SuspendLayout();
            this.fileSelecttableLayoutPanel.SuspendLayout();
            this.fileSelectRow1flowLayoutPanel.SuspendLayout();

            this.fileSelectRow2flowLayoutPanel.SuspendLayout();
            this.fileDiagOptionflowLayoutPanel.SuspendLayout();
            this.fileSelectadvanceOptionflowLayoutPanel.SuspendLayout();
            this.FileFixedPanel.SuspendLayout();
            this.LoginPanel.SuspendLayout();
            this.loginPaneltableLayoutPanel.SuspendLayout();
            this.loginPanelTableLayoutPanel2.SuspendLayout();
            this.loginPanelUserIflowLayoutPanel1.SuspendLayout();
            this.loginPanelPwdflowLayoutPanel1.SuspendLayout();
            this.ESDowngradeStartingPanel.SuspendLayout();
            this.ESDowngradeStartingTableLayoutPanel.SuspendLayout();
            this.ESDowngradeStartingTableLayoutPanel2.SuspendLayout();
            this.ESDowngradeConfirmationPanel.SuspendLayout();
            this.ESDowngradeConfirmationTableLayoutPanel.SuspendLayout();
            this.ESDowngradeProgressBarPanel.SuspendLayout();
            this.ESDowngradeProgressBarflowLayoutPanel.SuspendLayout();
            this.ESDowngradeGeneralPanel.SuspendLayout();
            this.ESDowngradeGeneralTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ESDowngradePicBox)).BeginInit();
            this.CustomerInfoPanel.SuspendLayout();
            this.DiagnoseRepairPanel.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.UploadPanel.SuspendLayout();
            this.NoSuccessPanel.SuspendLayout();
            this.FixFailedADRInnerPanel.SuspendLayout();
            this.MissingNameFixFailInnerPanel.SuspendLayout();
            this.FixFailedADRUploadInnerPanel.SuspendLayout();
            this.FixFailedUploadInnerPanel.SuspendLayout();
            this.FixFailedInnerPanel.SuspendLayout();
            this.AdvancedPanel.SuspendLayout();
            this.AdvancePannelflowLayoutPanel3.SuspendLayout();
            this.AdvancePannelflowLayoutPanel2.SuspendLayout();
            this.AdvancePanelflowLayoutPanel1.SuspendLayout();
            this.RemoteHostPanel.SuspendLayout();
            this.NDTResultsUserQueryPanel.SuspendLayout();
            this.ShareFoldersQueryPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.bottomPaneltableLayout.SuspendLayout();
            this.bottomPanelflowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpPictureBox1)).BeginInit();
            this.bottomPanelRightflowLayoutPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.AutoupgradePanel.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.AutoupgradeResultPanel.SuspendLayout();
            this.UgradeNoNewQBflowLayoutPanel.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.UpgradeMultiQBflowLayoutPanel.SuspendLayout();
            this.UpgradeSummaryflowLayoutPanel.SuspendLayout();
            this.fileDiagFinalRessultScreenTopPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.content_flowLayoutPanel.SuspendLayout();
            this.finalResPanelRow3flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FileSelectPanel
            // 
            this.FileSelectPanel.Controls.Add(this.fileSelecttableLayoutPanel);
            this.FileSelectPanel.Controls.Add(this.VersionLabel);
            this.FileSelectPanel.Location = new System.Drawing.Point(0, 1);
            this.FileSelectPanel.Margin = new System.Windows.Forms.Padding(0);
            this.FileSelectPanel.Name = "FileSelectPanel";
            this.FileSelectPanel.Size = new System.Drawing.Size(570, 286);
            this.FileSelectPanel.TabIndex = 0;
            this.FileSelectPanel.Visible = false;
            // 
            // fileSelecttableLayoutPanel
            // 
            this.fileSelecttableLayoutPanel.ColumnCount = 2;
            this.fileSelecttableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 3.947368F));
            this.fileSelecttableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 96.05264F));
            this.fileSelecttableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.fileSelecttableLayoutPanel.Controls.Add(this.fileSelectRow1flowLayoutPanel, 1, 1);
            this.fileSelecttableLayoutPanel.Controls.Add(this.fileSelectRow2flowLayoutPanel, 1, 2);
            this.fileSelecttableLayoutPanel.Controls.Add(this.FileSelectError, 1, 3);
            this.fileSelecttableLayoutPanel.Controls.Add(this.fileDiagOptionflowLayoutPanel, 1, 4);
            this.fileSelecttableLayoutPanel.Controls.Add(this.advanceSettinglabel, 1, 5);
            this.fileSelecttableLayoutPanel.Controls.Add(this.fileSelectadvanceOptionflowLayoutPanel, 1, 6);
            this.fileSelecttableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileSelecttableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.fileSelecttableLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.fileSelecttableLayoutPanel.Name = "fileSelecttableLayoutPanel";
            this.fileSelecttableLayoutPanel.RowCount = 7;
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.543138F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 21.25465F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35.20118F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.00104F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.fileSelecttableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.fileSelecttableLayoutPanel.Size = new System.Drawing.Size(570, 286);
            this.fileSelecttableLayoutPanel.TabIndex = 236;
            // 
            // fileSelectRow1flowLayoutPanel
            // 
            this.fileSelectRow1flowLayoutPanel.Controls.Add(this.label15);
            this.fileSelectRow1flowLayoutPanel.Controls.Add(this.label16);
            this.fileSelectRow1flowLayoutPanel.Dock = DockStyle.Fill;
            this.fileSelectRow1flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.fileSelectRow1flowLayoutPanel.Location = new System.Drawing.Point(24, 16);
            this.fileSelectRow1flowLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.fileSelectRow1flowLayoutPanel.Name = "fileSelectRow1flowLayoutPanel";
            this.fileSelectRow1flowLayoutPanel.Size = new System.Drawing.Size(544, 41);
            this.fileSelectRow1flowLayoutPanel.TabIndex = 0;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Tahoma", 10.2F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(0, 2);
            this.label15.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(218, 17);
            this.label15.TabIndex = 233;
            this.label15.Text = "Can't open your company file?";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label16.Location = new System.Drawing.Point(0, 25);
            this.label16.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(478, 14);
            this.label16.TabIndex = 234;
            this.label16.Text = "Let's have a look. We'll back up everything before we start so your data is prote" +
            "cted.";
            this.label16.Click += new System.EventHandler(this.label16_Click);
            // 
            // fileSelectRow2flowLayoutPanel
            // 
            this.fileSelectRow2flowLayoutPanel.Controls.Add(this.CompanyFileComboBox);
            this.fileSelectRow2flowLayoutPanel.Controls.Add(this.BrowseButton);
            this.fileSelectRow2flowLayoutPanel.Controls.Add(this.label17);
            this.fileSelectRow2flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileSelectRow2flowLayoutPanel.Location = new System.Drawing.Point(24, 61);
            this.fileSelectRow2flowLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.fileSelectRow2flowLayoutPanel.Name = "fileSelectRow2flowLayoutPanel";
            this.fileSelectRow2flowLayoutPanel.Size = new System.Drawing.Size(544, 45);
            this.fileSelectRow2flowLayoutPanel.TabIndex = 1;
            // 
            // CompanyFileComboBox
            // 
            this.CompanyFileComboBox.BackColor = System.Drawing.Color.White;
            this.CompanyFileComboBox.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.CompanyFileComboBox.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.CompanyFileComboBox.Location = new System.Drawing.Point(3, 3);
            this.CompanyFileComboBox.Name = "CompanyFileComboBox";
            this.CompanyFileComboBox.Size = new System.Drawing.Size(420, 25);
            this.CompanyFileComboBox.TabIndex = 210;
            this.CompanyFileComboBox.Text = QBFD_FILE_SELECT_COMBOBOXSHADOW_TEXT;
            this.CompanyFileComboBox.DropDown += new System.EventHandler(this.CompanyFileComboBox_DropDown);
            this.CompanyFileComboBox.SelectedIndexChanged += new System.EventHandler(this.CompanyFileComboBox_SelectionChanged);
            this.CompanyFileComboBox.DropDownClosed += new System.EventHandler(this.CompanyFileComboBox_DropDownClosed);
            // 
            // BrowseButton
            // 
            this.BrowseButton.BackColor = System.Drawing.Color.FromArgb(236, 238, 241);
            this.BrowseButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.BrowseButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(236, 238, 241);
            this.BrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.BrowseButton.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.BrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BrowseButton.Location = new System.Drawing.Point(429, 3);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(95, 27);
            this.BrowseButton.TabIndex = 211;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.UseVisualStyleBackColor = false;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Tahoma", 7.2F);
            this.label17.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label17.Location = new System.Drawing.Point(3, 33);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(177, 12);
            this.label17.TabIndex = 235;
            this.label17.Text = "QuickBooks files end in QBW or QBA.";
            // 
            // FileSelectError
            // 
            this.FileSelectError.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.FileSelectError.ForeColor = Color.Red;
            this.FileSelectError.Location = new System.Drawing.Point(25, 111);
            this.FileSelectError.Margin = new Padding(3, 3, 3, 0);
            this.FileSelectError.Name = "FileSelectError";
            this.FileSelectError.Size = new System.Drawing.Size(524, 16);
            this.FileSelectError.TabIndex = 224;
            this.FileSelectError.Text = "There was an error opening the file you selected. Please choose another file.";
            this.FileSelectError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.FileSelectError.Visible = false;
            // 
            // fileDiagOptionflowLayoutPanel
            // 
            this.fileDiagOptionflowLayoutPanel.Controls.Add(this.FullNDTRadioButton);
            this.fileDiagOptionflowLayoutPanel.Controls.Add(this.FileDiagnosisOnly);
            this.fileDiagOptionflowLayoutPanel.Controls.Add(this.LocalHostNDTButton);
            this.fileDiagOptionflowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileDiagOptionflowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fileDiagOptionflowLayoutPanel.Location = new System.Drawing.Point(24, 130);
            this.fileDiagOptionflowLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.fileDiagOptionflowLayoutPanel.Name = "fileDiagOptionflowLayoutPanel";
            this.fileDiagOptionflowLayoutPanel.Size = new System.Drawing.Size(544, 72);
            this.fileDiagOptionflowLayoutPanel.TabIndex = 225;
            // 
            // FullNDTRadioButton
            // 
            this.FullNDTRadioButton.AutoSize = true;
            this.FullNDTRadioButton.Checked = true;
            this.FullNDTRadioButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FullNDTRadioButton.Location = new System.Drawing.Point(3, 3);
            this.FullNDTRadioButton.Name = "FullNDTRadioButton";
            this.FullNDTRadioButton.Size = new System.Drawing.Size(237, 17);
            this.FullNDTRadioButton.TabIndex = 233;
            this.FullNDTRadioButton.TabStop = true;
            this.FullNDTRadioButton.Text = "Check your file and network (recommended)";
            this.FullNDTRadioButton.UseVisualStyleBackColor = true;
            this.FullNDTRadioButton.CheckedChanged += new System.EventHandler(this.FullNDTCheckedChanged);
            // 
            // FileDiagnosisOnly
            // 
            this.FileDiagnosisOnly.AutoSize = true;
            this.FileDiagnosisOnly.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FileDiagnosisOnly.Location = new System.Drawing.Point(2, 25);
            this.FileDiagnosisOnly.Margin = new System.Windows.Forms.Padding(2);
            this.FileDiagnosisOnly.Name = "FileDiagnosisOnly";
            this.FileDiagnosisOnly.Size = new System.Drawing.Size(96, 17);
            this.FileDiagnosisOnly.TabIndex = 235;
            this.FileDiagnosisOnly.TabStop = true;
            this.FileDiagnosisOnly.Text = "Check your file";
            this.FileDiagnosisOnly.UseVisualStyleBackColor = true;
            this.FileDiagnosisOnly.CheckedChanged += new System.EventHandler(this.FullNDTCheckedChanged);
            // 
            // LocalHostNDTButton
            // 
            this.LocalHostNDTButton.AutoSize = true;
            this.LocalHostNDTButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.LocalHostNDTButton.Location = new System.Drawing.Point(3, 47);
            this.LocalHostNDTButton.Name = "LocalHostNDTButton";
            this.LocalHostNDTButton.Size = new System.Drawing.Size(121, 17);
            this.LocalHostNDTButton.TabIndex = 234;
            this.LocalHostNDTButton.Text = "Check your network";
            this.LocalHostNDTButton.UseVisualStyleBackColor = true;
            this.LocalHostNDTButton.CheckedChanged += new System.EventHandler(this.LocalHostNDTCheckedChanged);
            // 
            // advanceSettinglabel
            // 
            this.advanceSettinglabel.AutoSize = true;
            this.advanceSettinglabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.advanceSettinglabel.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.advanceSettinglabel.ForeColor = System.Drawing.Color.Blue;
            this.advanceSettinglabel.Location = new System.Drawing.Point(25, 204);
            this.advanceSettinglabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.advanceSettinglabel.Name = "advanceSettinglabel";
            this.advanceSettinglabel.Size = new System.Drawing.Size(106, 13);
            this.advanceSettinglabel.TabIndex = 232;
            this.advanceSettinglabel.Text = QBFD_ADVANCESETTING_OPTION_SHOW;
            this.advanceSettinglabel.Click += new System.EventHandler(this.advanceSettinglabel_Click);
            // 
            // fileSelectadvanceOptionflowLayoutPanel
            // 
            this.fileSelectadvanceOptionflowLayoutPanel.AllowDrop = true;
            this.fileSelectadvanceOptionflowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.fileSelectadvanceOptionflowLayoutPanel.Controls.Add(this.FixDataSyncCheckBox);
            this.fileSelectadvanceOptionflowLayoutPanel.Controls.Add(this.Fix6130CheckBox);
            this.fileSelectadvanceOptionflowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileSelectadvanceOptionflowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fileSelectadvanceOptionflowLayoutPanel.Location = new System.Drawing.Point(24, 220);
            this.fileSelectadvanceOptionflowLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.fileSelectadvanceOptionflowLayoutPanel.Name = "fileSelectadvanceOptionflowLayoutPanel";
            this.fileSelectadvanceOptionflowLayoutPanel.Size = new System.Drawing.Size(544, 64);
            this.fileSelectadvanceOptionflowLayoutPanel.TabIndex = 230;
            this.fileSelectadvanceOptionflowLayoutPanel.Visible = false;
            // 
            // FixDataSyncCheckBox
            // 
            this.FixDataSyncCheckBox.AutoSize = true;
            this.FixDataSyncCheckBox.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.FixDataSyncCheckBox.Location = new System.Drawing.Point(4, 2);
            this.FixDataSyncCheckBox.Margin = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.FixDataSyncCheckBox.Name = "FixDataSyncCheckBox";
            this.FixDataSyncCheckBox.Size = new System.Drawing.Size(146, 17);
            this.FixDataSyncCheckBox.TabIndex = 231;
            this.FixDataSyncCheckBox.Text = "Force fix Data sync error";
            this.FixDataSyncCheckBox.UseVisualStyleBackColor = true;
            this.FixDataSyncCheckBox.CheckedChanged += new System.EventHandler(this.FixDataSyncErrorChecked);
            // 
            // Fix6130CheckBox
            // 
            this.Fix6130CheckBox.AutoSize = true;
            this.Fix6130CheckBox.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.Fix6130CheckBox.Location = new System.Drawing.Point(4, 23);
            this.Fix6130CheckBox.Margin = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.Fix6130CheckBox.Name = "Fix6130CheckBox";
            this.Fix6130CheckBox.Size = new System.Drawing.Size(122, 17);
            this.Fix6130CheckBox.TabIndex = 230;
            this.Fix6130CheckBox.Text = "Force fix 6130 error";
            this.Fix6130CheckBox.UseVisualStyleBackColor = true;
            this.Fix6130CheckBox.CheckedChanged += new System.EventHandler(this.Fix6130ErrorChecked);
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Font = new System.Drawing.Font("Tahoma", 7.75F);
            this.VersionLabel.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.VersionLabel.Location = new System.Drawing.Point(500, 4);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(0, 13);
            this.VersionLabel.TabIndex = 7;
            // 
            // ESDowngradeButton
            // 
            this.ESDowngradeButton.AutoSize = true;
            this.ESDowngradeButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ESDowngradeButton.Location = new System.Drawing.Point(2, 107);
            this.ESDowngradeButton.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.ESDowngradeButton.Name = "ESDowngradeButton";
            this.ESDowngradeButton.Size = new System.Drawing.Size(285, 17);
            this.ESDowngradeButton.TabIndex = 10;
            this.ESDowngradeButton.Text = "Perform a specific task with QuickBooks agent";
            this.ESDowngradeButton.UseVisualStyleBackColor = true;
            ESDowngradeButton.CheckedChanged += new EventHandler(ESDowngradeButton_CheckedChanged);
            // 
            // FileFixedPanel
            // 
            this.FileFixedPanel.BackColor = System.Drawing.SystemColors.Window;
            this.FileFixedPanel.Controls.Add(this.label24);
            this.FileFixedPanel.Controls.Add(this.label23);
            this.FileFixedPanel.Controls.Add(this.DiagnosisResultLabel);
            this.FileFixedPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileFixedPanel.Location = new System.Drawing.Point(0, 30);
            this.FileFixedPanel.Name = "FileFixedPanel";
            this.FileFixedPanel.Size = new System.Drawing.Size(570, 115);
            this.FileFixedPanel.TabIndex = 221;
            this.FileFixedPanel.Visible = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(43, 33);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(96, 16);
            this.label24.TabIndex = 222;
            this.label24.Text = DIAG_BUTTON_OPEN_FILE;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(136, 34);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(206, 16);
            this.label23.TabIndex = 221;
            this.label23.Text = "to continue working in QuickBooks.";
            // 
            // DiagnosisResultLabel
            // 
            this.DiagnosisResultLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnosisResultLabel.Location = new System.Drawing.Point(13, 16);
            this.DiagnosisResultLabel.Name = "DiagnosisResultLabel";
            this.DiagnosisResultLabel.Size = new System.Drawing.Size(472, 37);
            this.DiagnosisResultLabel.TabIndex = 220;
            this.DiagnosisResultLabel.Text = "We have successfully fixed the problem and created a new company file for you. Cl" +
            "ick";
            // 
            // LoginPanel
            // 
            this.LoginPanel.Controls.Add(this.loginPaneltableLayoutPanel);
            this.LoginPanel.Dock = DockStyle.Fill;
            this.LoginPanel.Location = new System.Drawing.Point(0, 0);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(572, 324);
            this.LoginPanel.TabIndex = 216;
            this.LoginPanel.Visible = false;
            // 
            // loginPaneltableLayoutPanel
            // 
            this.loginPaneltableLayoutPanel.ColumnCount = 2;
            this.loginPaneltableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 3.684211F));
            this.loginPaneltableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 96.31579F));
            this.loginPaneltableLayoutPanel.Controls.Add(this.label1, 1, 2);
            this.loginPaneltableLayoutPanel.Controls.Add(this.loginPanelTableLayoutPanel2, 1, 3);
            this.loginPaneltableLayoutPanel.Dock = DockStyle.Fill;
            this.loginPaneltableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.loginPaneltableLayoutPanel.Margin = new Padding(2);
            this.loginPaneltableLayoutPanel.Name = "loginPaneltableLayoutPanel";
            this.loginPaneltableLayoutPanel.RowCount = 6;
            this.loginPaneltableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 7.543138F));
            this.loginPaneltableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 22.25465F));
            this.loginPaneltableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.loginPaneltableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 37.20118F));
            this.loginPaneltableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.loginPaneltableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 33.00104F));
            this.loginPaneltableLayoutPanel.Size = new System.Drawing.Size(572, 324);
            this.loginPaneltableLayoutPanel.TabIndex = 223;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(21, 86);
            this.label1.Margin = new Padding(0, 0, 22, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(529, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Lannister Lending";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // loginPanelTableLayoutPanel2
            // 
            this.loginPanelTableLayoutPanel2.ColumnCount = 3;
            this.loginPanelTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.10703F));
            this.loginPanelTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 67.89297F));
            this.loginPanelTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 146F));
            this.loginPanelTableLayoutPanel2.Controls.Add(this.loginPanelUserIflowLayoutPanel1, 1, 0);
            this.loginPanelTableLayoutPanel2.Controls.Add(this.loginPanelPwdflowLayoutPanel1, 1, 1);
            this.loginPanelTableLayoutPanel2.Dock = DockStyle.Fill;
            this.loginPanelTableLayoutPanel2.Location = new System.Drawing.Point(23, 104);
            this.loginPanelTableLayoutPanel2.Margin = new Padding(2);
            this.loginPanelTableLayoutPanel2.Name = "loginPanelTableLayoutPanel2";
            this.loginPanelTableLayoutPanel2.RowCount = 4;
            this.loginPanelTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.loginPanelTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.loginPanelTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.loginPanelTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.loginPanelTableLayoutPanel2.Size = new System.Drawing.Size(547, 104);
            this.loginPanelTableLayoutPanel2.TabIndex = 2;
            // 
            // loginPanelUserIflowLayoutPanel1
            // 
            this.loginPanelUserIflowLayoutPanel1.Controls.Add(this.userName);
            this.loginPanelUserIflowLayoutPanel1.Controls.Add(this.UserNameText);
            this.loginPanelUserIflowLayoutPanel1.Dock = DockStyle.Fill;
            this.loginPanelUserIflowLayoutPanel1.Location = new System.Drawing.Point(130, 2);
            this.loginPanelUserIflowLayoutPanel1.Margin = new Padding(2);
            this.loginPanelUserIflowLayoutPanel1.Name = "loginPanelUserIflowLayoutPanel1";
            this.loginPanelUserIflowLayoutPanel1.Size = new System.Drawing.Size(268, 32);
            this.loginPanelUserIflowLayoutPanel1.TabIndex = 0;
            // 
            // userName
            // 
            this.userName.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userName.Location = new System.Drawing.Point(8, 4);
            this.userName.Margin = new System.Windows.Forms.Padding(8, 4, 16, 8);
            this.userName.Name = "userName";
            this.userName.Size = new System.Drawing.Size(54, 21);
            this.userName.TabIndex = 216;
            this.userName.Text = "User ID";
            // 
            // UserNameText
            // 
            this.UserNameText.Font = new System.Drawing.Font("Tahoma", 9F);
            this.UserNameText.Location = new System.Drawing.Point(78, 4);
            this.UserNameText.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.UserNameText.Name = "UserNameText";
            this.UserNameText.Size = new System.Drawing.Size(160, 22);
            this.UserNameText.TabIndex = 218;
            this.UserNameText.Text = "Admin";
            // 
            // loginPanelPwdflowLayoutPanel1
            // 
            this.loginPanelPwdflowLayoutPanel1.Controls.Add(this.label3);
            this.loginPanelPwdflowLayoutPanel1.Controls.Add(this.PasswordText);
            this.loginPanelPwdflowLayoutPanel1.Dock = DockStyle.Fill;
            this.loginPanelPwdflowLayoutPanel1.Location = new System.Drawing.Point(130, 38);
            this.loginPanelPwdflowLayoutPanel1.Margin = new Padding(2);
            this.loginPanelPwdflowLayoutPanel1.Name = "loginPanelPwdflowLayoutPanel1";
            this.loginPanelPwdflowLayoutPanel1.Size = new System.Drawing.Size(268, 32);
            this.loginPanelPwdflowLayoutPanel1.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(8, 4);
            this.label3.Margin = new System.Windows.Forms.Padding(8, 4, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 19);
            this.label3.TabIndex = 219;
            this.label3.Text = "Password";
            // 
            // PasswordText
            // 
            this.PasswordText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.PasswordText.Location = new System.Drawing.Point(79, 4);
            this.PasswordText.Margin = new Padding(2, 4, 0, 2);
            this.PasswordText.MaxLength = 20;
            this.PasswordText.Name = "PasswordText";
            this.PasswordText.PasswordChar = '*';
            this.PasswordText.Size = new System.Drawing.Size(160, 23);
            this.PasswordText.TabIndex = 217;
            // 
            // LoginError
            // 
            this.LoginError.AutoSize = true;
            this.LoginError.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.LoginError.ForeColor = Color.Red;
            this.LoginError.Location = new System.Drawing.Point(191, 106);
            this.LoginError.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LoginError.Name = "LoginError";
            this.LoginError.Size = new System.Drawing.Size(402, 21);
            this.LoginError.TabIndex = 222;
            this.LoginError.Text = "The user name or password you entered is incorrect.";
            this.LoginError.Visible = false;
            // 
            // Pwdmsglabel2
            // 
            this.Pwdmsglabel2.AutoSize = true;
            this.Pwdmsglabel2.Dock = DockStyle.Top;
            this.Pwdmsglabel2.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.Pwdmsglabel2.Location = new System.Drawing.Point(190, 86);
            this.Pwdmsglabel2.Name = "Pwdmsglabel2";
            this.Pwdmsglabel2.Padding = new Padding(100, 0, 0, 0);
            this.Pwdmsglabel2.Size = new System.Drawing.Size(390, 17);
            this.Pwdmsglabel2.TabIndex = 223;
            this.Pwdmsglabel2.Text = "* Passwords are case sensitive";
            // 
            // ESDowngradeStartingPanel
            // 
            this.ESDowngradeStartingPanel.Controls.Add(this.ESDowngradeStartingTableLayoutPanel);
            this.ESDowngradeStartingPanel.Dock = DockStyle.Fill;
            this.ESDowngradeStartingPanel.Location = new System.Drawing.Point(0, 0);
            this.ESDowngradeStartingPanel.Name = "ESDowngradeStartingPanel";
            this.ESDowngradeStartingPanel.Size = new System.Drawing.Size(572, 324);
            this.ESDowngradeStartingPanel.TabIndex = 3;
            this.ESDowngradeStartingPanel.Visible = false;
            // 
            // ESDowngradeStartingTableLayoutPanel
            // 
            this.ESDowngradeStartingTableLayoutPanel.ColumnCount = 2;
            this.ESDowngradeStartingTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            this.ESDowngradeStartingTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 95F));
            this.ESDowngradeStartingTableLayoutPanel.Controls.Add(this.ESDowngradeStartingLabel1, 1, 0);
            this.ESDowngradeStartingTableLayoutPanel.Controls.Add(this.ESDowngradeStartingLabel2, 1, 1);
            this.ESDowngradeStartingTableLayoutPanel.Controls.Add(this.ESDowngradeStartingTableLayoutPanel2, 1, 3);
            this.ESDowngradeStartingTableLayoutPanel.Dock = DockStyle.Fill;
            this.ESDowngradeStartingTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.ESDowngradeStartingTableLayoutPanel.Margin = new Padding(2);
            this.ESDowngradeStartingTableLayoutPanel.Name = "ESDowngradeStartingTableLayoutPanel";
            this.ESDowngradeStartingTableLayoutPanel.RowCount = 4;
            this.ESDowngradeStartingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10.90909F));
            this.ESDowngradeStartingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10.90909F));
            this.ESDowngradeStartingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 5.454545F));
            this.ESDowngradeStartingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 72.72727F));
            this.ESDowngradeStartingTableLayoutPanel.Size = new System.Drawing.Size(572, 324);
            this.ESDowngradeStartingTableLayoutPanel.TabIndex = 260;
            // 
            // ESDowngradeStartingLabel1
            // 
            this.ESDowngradeStartingLabel1.AutoSize = true;
            this.ESDowngradeStartingLabel1.Dock = DockStyle.Fill;
            this.ESDowngradeStartingLabel1.Font = new System.Drawing.Font("Tahoma", 10.65F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeStartingLabel1.Location = new System.Drawing.Point(28, 0);
            this.ESDowngradeStartingLabel1.Margin = new Padding(0);
            this.ESDowngradeStartingLabel1.Name = "ESDowngradeStartingLabel1";
            this.ESDowngradeStartingLabel1.Size = new System.Drawing.Size(544, 35);
            this.ESDowngradeStartingLabel1.TabIndex = 1;
            this.ESDowngradeStartingLabel1.Text = "Validation Required";
            // 
            // ESDowngradeStartingLabel2
            // 
            this.ESDowngradeStartingLabel2.AutoSize = true;
            this.ESDowngradeStartingLabel2.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeStartingLabel2.Location = new System.Drawing.Point(28, 35);
            this.ESDowngradeStartingLabel2.Margin = new Padding(0);
            this.ESDowngradeStartingLabel2.Name = "ESDowngradeStartingLabel2";
            this.ESDowngradeStartingLabel2.Size = new System.Drawing.Size(513, 16);
            this.ESDowngradeStartingLabel2.TabIndex = 1;
            this.ESDowngradeStartingLabel2.Text = "Enter the email and one-time password (OTP) while working with the QuickBooks age" +
            "nt.";
            // 
            // ESDowngradeStartingTableLayoutPanel2
            // 
            this.ESDowngradeStartingTableLayoutPanel2.ColumnCount = 4;
            this.ESDowngradeStartingTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.ESDowngradeStartingTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.ESDowngradeStartingTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.ESDowngradeStartingTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.ESDowngradeStartingTableLayoutPanel2.Controls.Add(this.ESDowngradeStartingEmailLabel, 1, 1);
            this.ESDowngradeStartingTableLayoutPanel2.Controls.Add(this.ESDowngradeStartingEmailText, 2, 1);
            this.ESDowngradeStartingTableLayoutPanel2.Controls.Add(this.ESDowngradeEmailError, 2, 2);
            this.ESDowngradeStartingTableLayoutPanel2.Controls.Add(this.ESDowngradeStartingOTPLabel, 1, 3);
            this.ESDowngradeStartingTableLayoutPanel2.Controls.Add(this.ESDowngradeStartingOTPText, 2, 3);
            this.ESDowngradeStartingTableLayoutPanel2.Controls.Add(this.ESDowngradeOTPError, 2, 4);
            this.ESDowngradeStartingTableLayoutPanel2.Dock = DockStyle.Fill;
            this.ESDowngradeStartingTableLayoutPanel2.Location = new System.Drawing.Point(30, 89);
            this.ESDowngradeStartingTableLayoutPanel2.Margin = new Padding(2);
            this.ESDowngradeStartingTableLayoutPanel2.Name = "ESDowngradeStartingTableLayoutPanel2";
            this.ESDowngradeStartingTableLayoutPanel2.RowCount = 6;
            this.ESDowngradeStartingTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 5.63636F));
            this.ESDowngradeStartingTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.90909F));
            this.ESDowngradeStartingTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 13.454545F));
            this.ESDowngradeStartingTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 10.90909F));
            this.ESDowngradeStartingTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 13.454545F));
            this.ESDowngradeStartingTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 47.63636F));
            this.ESDowngradeStartingTableLayoutPanel2.Size = new System.Drawing.Size(540, 233);
            this.ESDowngradeStartingTableLayoutPanel2.TabIndex = 260;
            // 
            // ESDowngradeStartingEmailLabel
            // 
            this.ESDowngradeStartingEmailLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeStartingEmailLabel.ImageAlign = ContentAlignment.MiddleLeft;
            this.ESDowngradeStartingEmailLabel.Location = new System.Drawing.Point(135, 13);
            this.ESDowngradeStartingEmailLabel.Margin = new Padding(0);
            this.ESDowngradeStartingEmailLabel.Name = "ESDowngradeStartingEmailLabel";
            this.ESDowngradeStartingEmailLabel.Size = new System.Drawing.Size(81, 21);
            this.ESDowngradeStartingEmailLabel.TabIndex = 265;
            this.ESDowngradeStartingEmailLabel.Text = "Enter email";
            this.ESDowngradeStartingEmailLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ESDowngradeStartingEmailText
            // 
            this.ESDowngradeStartingEmailText.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ESDowngradeStartingEmailText.Location = new System.Drawing.Point(243, 13);
            this.ESDowngradeStartingEmailText.Margin = new Padding(0);
            this.ESDowngradeStartingEmailText.Name = "ESDowngradeStartingEmailText";
            this.ESDowngradeStartingEmailText.Size = new System.Drawing.Size(162, 22);
            this.ESDowngradeStartingEmailText.TabIndex = 266;
            this.ESDowngradeStartingEmailText.TextChanged += new System.EventHandler(ESDowngradeEmailText_Changed);
            // 
            // ESDowngradeEmailError
            // 
            this.ESDowngradeEmailError.AutoSize = true;
            this.ESDowngradeEmailError.Dock = DockStyle.Top;
            this.ESDowngradeEmailError.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.ESDowngradeEmailError.ForeColor = Color.Red;
            this.ESDowngradeEmailError.Location = new System.Drawing.Point(243, 38);
            this.ESDowngradeEmailError.Margin = new Padding(0);
            this.ESDowngradeEmailError.Name = "ESDowngradeEmailError";
            this.ESDowngradeEmailError.Size = new System.Drawing.Size(162, 13);
            this.ESDowngradeEmailError.TabIndex = 270;
            // 
            // ESDowngradeStartingOTPLabel
            // 
            this.ESDowngradeStartingOTPLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeStartingOTPLabel.ImageAlign = ContentAlignment.MiddleLeft;
            this.ESDowngradeStartingOTPLabel.Location = new System.Drawing.Point(135, 57);
            this.ESDowngradeStartingOTPLabel.Margin = new Padding(0);
            this.ESDowngradeStartingOTPLabel.Name = "ESDowngradeStartingOTPLabel";
            this.ESDowngradeStartingOTPLabel.Size = new System.Drawing.Size(81, 21);
            this.ESDowngradeStartingOTPLabel.TabIndex = 265;
            this.ESDowngradeStartingOTPLabel.Text = "Enter OTP";
            // 
            // ESDowngradeStartingOTPText
            // 
            this.ESDowngradeStartingOTPText.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ESDowngradeStartingOTPText.Location = new System.Drawing.Point(243, 57);
            this.ESDowngradeStartingOTPText.Margin = new Padding(0);
            this.ESDowngradeStartingOTPText.Name = "ESDowngradeStartingOTPText";
            this.ESDowngradeStartingOTPText.Size = new System.Drawing.Size(162, 22);
            this.ESDowngradeStartingOTPText.TabIndex = 266;
            this.ESDowngradeStartingOTPText.TextChanged += new System.EventHandler(ESDowngradeOTPText_Changed);
            // 
            // ESDowngradeOTPError
            // 
            this.ESDowngradeOTPError.AutoSize = true;
            this.ESDowngradeOTPError.Dock = DockStyle.Top;
            this.ESDowngradeOTPError.Font = new System.Drawing.Font("Tahoma", 7.8F);
            this.ESDowngradeOTPError.ForeColor = Color.Red;
            this.ESDowngradeOTPError.Location = new System.Drawing.Point(243, 82);
            this.ESDowngradeOTPError.Margin = new Padding(0);
            this.ESDowngradeOTPError.Name = "ESDowngradeOTPError";
            this.ESDowngradeOTPError.Size = new System.Drawing.Size(162, 13);
            this.ESDowngradeOTPError.TabIndex = 270;
            // 
            // ESDowngradeConfirmationPanel
            // 
            this.ESDowngradeConfirmationPanel.Controls.Add(this.ESDowngradeConfirmationTableLayoutPanel);
            this.ESDowngradeConfirmationPanel.Dock = DockStyle.Fill;
            this.ESDowngradeConfirmationPanel.Location = new System.Drawing.Point(0, 0);
            this.ESDowngradeConfirmationPanel.Name = "ESDowngradeConfirmationPanel";
            this.ESDowngradeConfirmationPanel.Size = new System.Drawing.Size(572, 324);
            this.ESDowngradeConfirmationPanel.TabIndex = 3;
            this.ESDowngradeConfirmationPanel.Visible = false;
            // 
            // ESDowngradeConfirmationTableLayoutPanel
            // 
            this.ESDowngradeConfirmationTableLayoutPanel.ColumnCount = 2;
            this.ESDowngradeConfirmationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            this.ESDowngradeConfirmationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 95F));
            this.ESDowngradeConfirmationTableLayoutPanel.Controls.Add(this.ESDowngradeConfirmationLabel1, 1, 0);
            this.ESDowngradeConfirmationTableLayoutPanel.Controls.Add(this.ESDowngradeConfirmationLabel2, 1, 1);
            this.ESDowngradeConfirmationTableLayoutPanel.Controls.Add(this.ESDowngradeConfirmationRichTextBox1, 1, 3);
            this.ESDowngradeConfirmationTableLayoutPanel.Controls.Add(this.ESDowngradeConfirmationRichTextBox2, 1, 6);
            this.ESDowngradeConfirmationTableLayoutPanel.Dock = DockStyle.Fill;
            this.ESDowngradeConfirmationTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.ESDowngradeConfirmationTableLayoutPanel.Margin = new Padding(2);
            this.ESDowngradeConfirmationTableLayoutPanel.Name = "ESDowngradeConfirmationTableLayoutPanel";
            this.ESDowngradeConfirmationTableLayoutPanel.RowCount = 8;
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10.90879F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10.90879F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 5.454396F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 4.999865F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 4.999891F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 4.999865F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 4.999891F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 52.72852F));
            this.ESDowngradeConfirmationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.ESDowngradeConfirmationTableLayoutPanel.Size = new System.Drawing.Size(572, 324);
            this.ESDowngradeConfirmationTableLayoutPanel.TabIndex = 260;
            // 
            // ESDowngradeConfirmationLabel1
            // 
            this.ESDowngradeConfirmationLabel1.AutoSize = true;
            this.ESDowngradeConfirmationLabel1.Dock = DockStyle.Fill;
            this.ESDowngradeConfirmationLabel1.Font = new System.Drawing.Font("Tahoma", 10.65F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeConfirmationLabel1.Location = new System.Drawing.Point(28, 0);
            this.ESDowngradeConfirmationLabel1.Margin = new Padding(0);
            this.ESDowngradeConfirmationLabel1.Name = "ESDowngradeConfirmationLabel1";
            this.ESDowngradeConfirmationLabel1.Size = new System.Drawing.Size(544, 33);
            this.ESDowngradeConfirmationLabel1.TabIndex = 1;
            this.ESDowngradeConfirmationLabel1.Text = DIAG_BUTTON_CONFIRM;
            // 
            // ESDowngradeConfirmationLabel2
            // 
            this.ESDowngradeConfirmationLabel2.AutoSize = true;
            this.ESDowngradeConfirmationLabel2.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeConfirmationLabel2.Location = new System.Drawing.Point(28, 33);
            this.ESDowngradeConfirmationLabel2.Margin = new Padding(0);
            this.ESDowngradeConfirmationLabel2.Name = "ESDowngradeConfirmationLabel2";
            this.ESDowngradeConfirmationLabel2.Size = new System.Drawing.Size(475, 16);
            this.ESDowngradeConfirmationLabel2.TabIndex = 2;
            this.ESDowngradeConfirmationLabel2.Text = "You chose to make your company file compatible with QuickBooks Pro or Premier.";
            // 
            // ESDowngradeConfirmationRichTextBox1
            // 
            this.ESDowngradeConfirmationRichTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.ESDowngradeConfirmationRichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ESDowngradeConfirmationRichTextBox1.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeConfirmationRichTextBox1.ForeColor = System.Drawing.Color.Black;
            this.ESDowngradeConfirmationRichTextBox1.Location = new System.Drawing.Point(28, 82);
            this.ESDowngradeConfirmationRichTextBox1.Margin = new System.Windows.Forms.Padding(0);
            this.ESDowngradeConfirmationRichTextBox1.Name = "ESDowngradeConfirmationRichTextBox1";
            this.ESDowngradeConfirmationRichTextBox1.ReadOnly = true;
            this.ESDowngradeConfirmationTableLayoutPanel.SetRowSpan(this.ESDowngradeConfirmationRichTextBox1, 2);
            this.ESDowngradeConfirmationRichTextBox1.ScrollBars = RichTextBoxScrollBars.None;
            this.ESDowngradeConfirmationRichTextBox1.Size = new System.Drawing.Size(525, 30);
            this.ESDowngradeConfirmationRichTextBox1.TabIndex = 1;
            this.ESDowngradeConfirmationRichTextBox1.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fnil\\fcharset0 Tahoma;}}" +
            "\\uc1\\pard\\f0\\fs20 \r\n\\b Note:\\b0  Once the company file becomes compatible with QuickBooks Pro" +
            " or Premier, Enterprise specific features won't be available. \\par\\f0\\fs20}";
            this.ESDowngradeConfirmationRichTextBox1.SelectionChanged += new System.EventHandler(RichTextBox_SelectionEvent);
            // 
            // ESDowngradeConfirmationRichTextBox2
            // 
            this.ESDowngradeConfirmationRichTextBox2.BackColor = System.Drawing.SystemColors.Window;
            this.ESDowngradeConfirmationRichTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ESDowngradeConfirmationRichTextBox2.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeConfirmationRichTextBox2.ForeColor = System.Drawing.Color.Black;
            this.ESDowngradeConfirmationRichTextBox2.Location = new System.Drawing.Point(28, 127);
            this.ESDowngradeConfirmationRichTextBox2.Margin = new System.Windows.Forms.Padding(0);
            this.ESDowngradeConfirmationRichTextBox2.Name = "ESDowngradeConfirmationRichTextBox2";
            this.ESDowngradeConfirmationRichTextBox2.ReadOnly = true;
            this.ESDowngradeConfirmationTableLayoutPanel.SetRowSpan(this.ESDowngradeConfirmationRichTextBox2, 3);
            this.ESDowngradeConfirmationRichTextBox2.ScrollBars = RichTextBoxScrollBars.None;
            this.ESDowngradeConfirmationRichTextBox2.Size = new System.Drawing.Size(524, 83);
            this.ESDowngradeConfirmationRichTextBox2.TabIndex = 1;
            this.ESDowngradeConfirmationRichTextBox2.Text = "";
            this.ESDowngradeConfirmationRichTextBox2.SelectionChanged += new System.EventHandler(RichTextBox_SelectionEvent);
            // 
            // ESDowngradeProgressBarPanel
            // 
            this.ESDowngradeProgressBarPanel.Controls.Add(this.ESDowngradeProgressBarTopLabel);
            this.ESDowngradeProgressBarPanel.Controls.Add(this.ESDowngradeProgressBarflowLayoutPanel);
            this.ESDowngradeProgressBarPanel.Location = new System.Drawing.Point(0, 30);
            this.ESDowngradeProgressBarPanel.Name = "ESDowngradeProgressBarPanel";
            this.ESDowngradeProgressBarPanel.Size = new System.Drawing.Size(570, 220);
            this.ESDowngradeProgressBarPanel.TabIndex = 220;
            this.ESDowngradeProgressBarPanel.Visible = false;
            // 
            // ESDowngradeProgressBarTopLabel
            // 
            this.ESDowngradeProgressBarTopLabel.Font = new System.Drawing.Font("Tahoma", 10.65F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeProgressBarTopLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ESDowngradeProgressBarTopLabel.Location = new System.Drawing.Point(15, 0);
            this.ESDowngradeProgressBarTopLabel.Name = "ESDowngradeProgressBarTopLabel";
            this.ESDowngradeProgressBarTopLabel.Size = new System.Drawing.Size(378, 23);
            this.ESDowngradeProgressBarTopLabel.TabIndex = 222;
            this.ESDowngradeProgressBarTopLabel.Text = "This could take a few minutes";
            this.ESDowngradeProgressBarTopLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // ESDowngradeProgressBarflowLayoutPanel
            // 
            this.ESDowngradeProgressBarflowLayoutPanel.Controls.Add(this.ESDowngradeProgressBarMessage);
            this.ESDowngradeProgressBarflowLayoutPanel.Controls.Add(this.ESDowngradeProgressBar);
            this.ESDowngradeProgressBarflowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.ESDowngradeProgressBarflowLayoutPanel.Location = new System.Drawing.Point(63, 76);
            this.ESDowngradeProgressBarflowLayoutPanel.Margin = new Padding(2);
            this.ESDowngradeProgressBarflowLayoutPanel.Name = "ESDowngradeProgressBarflowLayoutPanel";
            this.ESDowngradeProgressBarflowLayoutPanel.Size = new System.Drawing.Size(490, 92);
            this.ESDowngradeProgressBarflowLayoutPanel.TabIndex = 217;
            // 
            // ESDowngradeProgressBarMessage
            // 
            this.ESDowngradeProgressBarMessage.AutoSize = true;
            this.ESDowngradeProgressBarMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeProgressBarMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ESDowngradeProgressBarMessage.Location = new System.Drawing.Point(3, 0);
            this.ESDowngradeProgressBarMessage.Name = "ESDowngradeProgressBarMessage";
            this.ESDowngradeProgressBarMessage.Padding = new Padding(0, 0, 0, 3);
            this.ESDowngradeProgressBarMessage.Size = new System.Drawing.Size(186, 19);
            this.ESDowngradeProgressBarMessage.TabIndex = 213;
            this.ESDowngradeProgressBarMessage.Text = "Converting your company file...";
            this.ESDowngradeProgressBarMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ESDowngradeProgressBar
            // 
            this.ESDowngradeProgressBar.Location = new System.Drawing.Point(3, 22);
            this.ESDowngradeProgressBar.Name = "ESDowngradeProgressBar";
            this.ESDowngradeProgressBar.Size = new System.Drawing.Size(400, 11);
            this.ESDowngradeProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.ESDowngradeProgressBar.TabIndex = 216;
            // 
            // ESDowngradeGeneralPanel
            // 
            this.ESDowngradeGeneralPanel.Controls.Add(this.ESDowngradeGeneralTableLayoutPanel);
            this.ESDowngradeGeneralPanel.Dock = DockStyle.Fill;
            this.ESDowngradeGeneralPanel.Location = new System.Drawing.Point(0, 0);
            this.ESDowngradeGeneralPanel.Name = "ESDowngradeGeneralPanel";
            this.ESDowngradeGeneralPanel.Size = new System.Drawing.Size(572, 324);
            this.ESDowngradeGeneralPanel.TabIndex = 3;
            this.ESDowngradeGeneralPanel.Visible = false;
            // 
            // ESDowngradeGeneralTableLayoutPanel
            // 
            this.ESDowngradeGeneralTableLayoutPanel.ColumnCount = 2;
            this.ESDowngradeGeneralTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.75724F));
            this.ESDowngradeGeneralTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 83.24275F));
            this.ESDowngradeGeneralTableLayoutPanel.Controls.Add(this.ESDowngradePicBox, 0, 0);
            this.ESDowngradeGeneralTableLayoutPanel.Controls.Add(this.ESDowngradeGeneralMsgRichTextBox1, 1, 0);
            this.ESDowngradeGeneralTableLayoutPanel.Controls.Add(this.ESDowngradeGeneralMsgRichTextBox2, 1, 1);
            this.ESDowngradeGeneralTableLayoutPanel.Controls.Add(this.ESDowngradeGeneralMsgRichTextBox3, 1, 2);
            this.ESDowngradeGeneralTableLayoutPanel.Dock = DockStyle.Fill;
            this.ESDowngradeGeneralTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.ESDowngradeGeneralTableLayoutPanel.Margin = new Padding(2);
            this.ESDowngradeGeneralTableLayoutPanel.Name = "ESDowngradeGeneralTableLayoutPanel";
            this.ESDowngradeGeneralTableLayoutPanel.RowCount = 6;
            this.ESDowngradeGeneralTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 13.71505F));
            this.ESDowngradeGeneralTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 18.64517F));
            this.ESDowngradeGeneralTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.ESDowngradeGeneralTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 67.63978F));
            this.ESDowngradeGeneralTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.ESDowngradeGeneralTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.ESDowngradeGeneralTableLayoutPanel.Size = new System.Drawing.Size(572, 324);
            this.ESDowngradeGeneralTableLayoutPanel.TabIndex = 260;
            // 
            // ESDowngradePicBox
            // 
            this.ESDowngradePicBox.Anchor = AnchorStyles.Right;
            this.ESDowngradePicBox.ErrorImage = global::DBRepairTool.Properties.Resources.Error;
            this.ESDowngradePicBox.Image = global::DBRepairTool.Properties.Resources.Alert_32;
            this.ESDowngradePicBox.InitialImage = global::DBRepairTool.Properties.Resources.Alert_32;
            this.ESDowngradePicBox.Location = new System.Drawing.Point(37, 17);
            this.ESDowngradePicBox.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.ESDowngradePicBox.Name = "ESDowngradePicBox";
            this.ESDowngradeGeneralTableLayoutPanel.SetRowSpan(this.ESDowngradePicBox, 2);
            this.ESDowngradePicBox.Size = new System.Drawing.Size(58, 57);
            this.ESDowngradePicBox.TabIndex = 0;
            this.ESDowngradePicBox.TabStop = false;
            // 
            // ESDowngradeGeneralMsgRichTextBox1
            // 
            this.ESDowngradeGeneralMsgRichTextBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ESDowngradeGeneralMsgRichTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.ESDowngradeGeneralMsgRichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ESDowngradeGeneralMsgRichTextBox1.Font = new System.Drawing.Font("Tahoma", 10.8F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeGeneralMsgRichTextBox1.ForeColor = System.Drawing.Color.Black;
            this.ESDowngradeGeneralMsgRichTextBox1.Location = new System.Drawing.Point(95, 11);
            this.ESDowngradeGeneralMsgRichTextBox1.Margin = new System.Windows.Forms.Padding(0);
            this.ESDowngradeGeneralMsgRichTextBox1.Name = "ESDowngradeGeneralMsgRichTextBox1";
            this.ESDowngradeGeneralMsgRichTextBox1.ReadOnly = true;
            this.ESDowngradeGeneralMsgRichTextBox1.ScrollBars = RichTextBoxScrollBars.None;
            this.ESDowngradeGeneralMsgRichTextBox1.Size = new System.Drawing.Size(441, 24);
            this.ESDowngradeGeneralMsgRichTextBox1.TabIndex = 2;
            this.ESDowngradeGeneralMsgRichTextBox1.Text = "";
            this.ESDowngradeGeneralMsgRichTextBox1.SelectionChanged += new System.EventHandler(RichTextBox_SelectionEvent);
            // 
            // ESDowngradeGeneralMsgRichTextBox2
            // 
            this.ESDowngradeGeneralMsgRichTextBox2.BackColor = System.Drawing.SystemColors.Window;
            this.ESDowngradeGeneralMsgRichTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ESDowngradeGeneralMsgRichTextBox2.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeGeneralMsgRichTextBox2.ForeColor = System.Drawing.Color.Black;
            this.ESDowngradeGeneralMsgRichTextBox2.Location = new System.Drawing.Point(95, 35);
            this.ESDowngradeGeneralMsgRichTextBox2.Margin = new System.Windows.Forms.Padding(0);
            this.ESDowngradeGeneralMsgRichTextBox2.Name = "ESDowngradeGeneralMsgRichTextBox2";
            this.ESDowngradeGeneralMsgRichTextBox2.ReadOnly = true;
            this.ESDowngradeGeneralMsgRichTextBox2.ScrollBars = RichTextBoxScrollBars.None;
            this.ESDowngradeGeneralMsgRichTextBox2.Size = new System.Drawing.Size(441, 32);
            this.ESDowngradeGeneralMsgRichTextBox2.TabIndex = 2;
            this.ESDowngradeGeneralMsgRichTextBox2.Text = "";
            this.ESDowngradeGeneralMsgRichTextBox2.SelectionChanged += new System.EventHandler(RichTextBox_SelectionEvent);
            // 
            // ESDowngradeGeneralMsgRichTextBox3
            // 
            this.ESDowngradeGeneralMsgRichTextBox3.BackColor = System.Drawing.SystemColors.Window;
            this.ESDowngradeGeneralMsgRichTextBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ESDowngradeGeneralMsgRichTextBox3.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ESDowngradeGeneralMsgRichTextBox3.ForeColor = System.Drawing.Color.Black;
            this.ESDowngradeGeneralMsgRichTextBox3.Location = new System.Drawing.Point(95, 82);
            this.ESDowngradeGeneralMsgRichTextBox3.Margin = new System.Windows.Forms.Padding(0);
            this.ESDowngradeGeneralMsgRichTextBox3.Name = "ESDowngradeGeneralMsgRichTextBox3";
            this.ESDowngradeGeneralMsgRichTextBox3.ReadOnly = true;
            this.ESDowngradeGeneralMsgRichTextBox3.ScrollBars = RichTextBoxScrollBars.None;
            this.ESDowngradeGeneralMsgRichTextBox3.Size = new System.Drawing.Size(441, 24);
            this.ESDowngradeGeneralMsgRichTextBox3.TabIndex = 2;
            this.ESDowngradeGeneralMsgRichTextBox3.Text = "";
            this.ESDowngradeGeneralMsgRichTextBox3.SelectionChanged += new System.EventHandler(RichTextBox_SelectionEvent);
            // 
            // CustomerInfoPanel
            // 
            this.CustomerInfoPanel.BackColor = System.Drawing.SystemColors.Window;
            this.CustomerInfoPanel.Controls.Add(this.label7);
            this.CustomerInfoPanel.Controls.Add(this.label20);
            this.CustomerInfoPanel.Controls.Add(this.LastName);
            this.CustomerInfoPanel.Controls.Add(this.CustInfoMessage);
            this.CustomerInfoPanel.Controls.Add(this.label13);
            this.CustomerInfoPanel.Controls.Add(this.CaseID);
            this.CustomerInfoPanel.Controls.Add(this.label8);
            this.CustomerInfoPanel.Controls.Add(this.FirstName);
            this.CustomerInfoPanel.Controls.Add(this.PhoneNumber);
            this.CustomerInfoPanel.Controls.Add(this.EmailID);
            this.CustomerInfoPanel.Controls.Add(this.label11);
            this.CustomerInfoPanel.Controls.Add(this.label12);
            this.CustomerInfoPanel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.CustomerInfoPanel.Location = new System.Drawing.Point(0, 28);
            this.CustomerInfoPanel.Name = "CustomerInfoPanel";
            this.CustomerInfoPanel.Size = new System.Drawing.Size(570, 247);
            this.CustomerInfoPanel.TabIndex = 222;
            this.CustomerInfoPanel.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(86, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 227;
            this.label7.Text = "Name";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Tahoma", 6.75F);
            this.label20.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label20.Location = new System.Drawing.Point(83, 217);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(168, 11);
            this.label20.TabIndex = 226;
            this.label20.Text = "If you have a Case ID, please enter it.";
            // 
            // LastName
            // 
            this.LastName.Font = new System.Drawing.Font("Tahoma", 9F);
            this.LastName.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LastName.Location = new System.Drawing.Point(265, 51);
            this.LastName.MaxLength = 255;
            this.LastName.Multiline = false;
            this.LastName.Name = "LastName";
            this.LastName.Size = new System.Drawing.Size(173, 20);
            this.LastName.TabIndex = 15;
            this.LastName.Text = "Last";
            this.LastName.TextChanged += new System.EventHandler(this.LastName_TextChanged);
            this.LastName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LastName_KeyDown);
            this.LastName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LastName_KeyUp);
            this.LastName.Leave += new System.EventHandler(this.LastName_Leave);
            this.LastName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LastName_MouseDown);
            this.LastName.MouseLeave += new System.EventHandler(this.LastName_MouseLeave);
            // 
            // CustInfoMessage
            // 
            this.CustInfoMessage.AutoSize = true;
            this.CustInfoMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CustInfoMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CustInfoMessage.Location = new System.Drawing.Point(15, 229);
            this.CustInfoMessage.Name = "CustInfoMessage";
            this.CustInfoMessage.Size = new System.Drawing.Size(0, 13);
            this.CustInfoMessage.TabIndex = 217;
            this.CustInfoMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label13.Location = new System.Drawing.Point(25, 7);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(455, 20);
            this.label13.TabIndex = 221;
            this.label13.Text = "Just provide your contact information and we'll follow up with what to do next.";
            // 
            // CaseID
            // 
            this.CaseID.Font = new System.Drawing.Font("Tahoma", 9F);
            this.CaseID.Location = new System.Drawing.Point(85, 194);
            this.CaseID.MaxLength = 255;
            this.CaseID.Multiline = false;
            this.CaseID.Name = "CaseID";
            this.CaseID.Size = new System.Drawing.Size(173, 20);
            this.CaseID.TabIndex = 20;
            this.CaseID.Text = "";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(86, 178);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Case ID (Optional)";
            // 
            // FirstName
            // 
            this.FirstName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.FirstName.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FirstName.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.FirstName.Location = new System.Drawing.Point(85, 51);
            this.FirstName.MaxLength = 255;
            this.FirstName.Multiline = false;
            this.FirstName.Name = "FirstName";
            this.FirstName.Size = new System.Drawing.Size(173, 20);
            this.FirstName.TabIndex = 14;
            this.FirstName.Text = "First";
            this.FirstName.TextChanged += new System.EventHandler(this.FirstName_TextChanged);
            this.FirstName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FirstName_KeyDown);
            this.FirstName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FirstName_KeyUp);
            this.FirstName.Leave += new System.EventHandler(this.FirstName_Leave);
            this.FirstName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FirstName_MouseDown);
            this.FirstName.MouseLeave += new System.EventHandler(this.FirstName_MouseLeave);
            // 
            // PhoneNumber
            // 
            this.PhoneNumber.Font = new System.Drawing.Font("Tahoma", 9F);
            this.PhoneNumber.Location = new System.Drawing.Point(85, 146);
            this.PhoneNumber.MaxLength = 10;
            this.PhoneNumber.Name = "PhoneNumber";
            this.PhoneNumber.Size = new System.Drawing.Size(172, 22);
            this.PhoneNumber.TabIndex = 17;
            this.PhoneNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PhoneNumber_KeyPress);
            // 
            // EmailID
            // 
            this.EmailID.Font = new System.Drawing.Font("Tahoma", 9F);
            this.EmailID.Location = new System.Drawing.Point(86, 99);
            this.EmailID.MaxLength = 255;
            this.EmailID.Multiline = false;
            this.EmailID.Name = "EmailID";
            this.EmailID.Size = new System.Drawing.Size(351, 20);
            this.EmailID.TabIndex = 16;
            this.EmailID.Text = "";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(86, 129);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "Phone";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label12.Location = new System.Drawing.Point(86, 83);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(37, 13);
            this.label12.TabIndex = 15;
            this.label12.Text = "Email";
            // 
            // DiagnoseRepairPanel
            // 
            this.DiagnoseRepairPanel.Controls.Add(this.flowLayoutPanel5);
            this.DiagnoseRepairPanel.Location = new System.Drawing.Point(0, 30);
            this.DiagnoseRepairPanel.Name = "DiagnoseRepairPanel";
            this.DiagnoseRepairPanel.Size = new System.Drawing.Size(570, 220);
            this.DiagnoseRepairPanel.TabIndex = 220;
            this.DiagnoseRepairPanel.Visible = false;
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.DiagnoseRepairMessage);
            this.flowLayoutPanel5.Controls.Add(this.DiagnoseProgressBar);
            this.flowLayoutPanel5.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(63, 76);
            this.flowLayoutPanel5.Margin = new Padding(2);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(490, 92);
            this.flowLayoutPanel5.TabIndex = 217;
            // 
            // DiagnoseRepairMessage
            // 
            this.DiagnoseRepairMessage.AutoSize = true;
            this.DiagnoseRepairMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnoseRepairMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DiagnoseRepairMessage.Location = new System.Drawing.Point(3, 0);
            this.DiagnoseRepairMessage.Name = "DiagnoseRepairMessage";
            this.DiagnoseRepairMessage.Padding = new Padding(0, 0, 0, 3);
            this.DiagnoseRepairMessage.Size = new System.Drawing.Size(112, 19);
            this.DiagnoseRepairMessage.TabIndex = 213;
            this.DiagnoseRepairMessage.Text = "Let’s take a look...";
            this.DiagnoseRepairMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DiagnoseProgressBar
            // 
            this.DiagnoseProgressBar.Location = new System.Drawing.Point(3, 22);
            this.DiagnoseProgressBar.Name = "DiagnoseProgressBar";
            this.DiagnoseProgressBar.Size = new System.Drawing.Size(400, 11);
            this.DiagnoseProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.DiagnoseProgressBar.TabIndex = 216;
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Controls.Add(this.label64);
            this.flowLayoutPanel6.Location = new System.Drawing.Point(3, 50);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(549, 60);
            this.flowLayoutPanel6.TabIndex = 217;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Font = new System.Drawing.Font("Tahoma", 8.5f);
            this.label64.Location = new System.Drawing.Point(3, 0);
            this.label64.Name = "label64";
            this.label64.Padding = new Padding(0, 12, 0, 0);
            this.label64.Size = new System.Drawing.Size(525, 13+13);
            this.label64.TabIndex = 217;
            this.label64.Text = "Go grab a coffee. This might take several minutes depending on the size of your c" +
                "ompany file.";
            // 
            // TopLabel
            // 
            this.TopLabel.Font = new System.Drawing.Font("Tahoma", 11.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TopLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TopLabel.Location = new System.Drawing.Point(10, 4);
            this.TopLabel.Name = "TopLabel";
            this.TopLabel.Size = new System.Drawing.Size(378, 23);
            this.TopLabel.TabIndex = 222;
            this.TopLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.TopLabel.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(20, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(532, 49);
            this.label4.TabIndex = 220;
            this.label4.Text = "QuickBooks File Diagnistic Tool was unable to fix the problem in your company fil" +
            "e. If you wish to use the original file you may upload the file to Intuit for r" +
            "eview.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 165);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(532, 40);
            this.label5.TabIndex = 218;
            this.label5.Text = "If you wish to use the original file you may upload the file to Intuit for review" +
            ".";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UploadPanel
            // 
            this.UploadPanel.Controls.Add(this.FileUploadSuccessUserMsg);
            this.UploadPanel.Controls.Add(this.UploadMessage);
            this.UploadPanel.Controls.Add(this.UploadProgress);
            this.UploadPanel.Controls.Add(this.UploadProgressBar);
            this.UploadPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadPanel.Location = new System.Drawing.Point(0, 30);
            this.UploadPanel.Name = "UploadPanel";
            this.UploadPanel.Size = new System.Drawing.Size(570, 220);
            this.UploadPanel.TabIndex = 223;
            this.UploadPanel.Visible = false;
            // 
            // FileUploadSuccessUserMsg
            // 
            this.FileUploadSuccessUserMsg.Font = new System.Drawing.Font("Tahoma", 11.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileUploadSuccessUserMsg.Location = new System.Drawing.Point(16, 10);
            this.FileUploadSuccessUserMsg.Name = "FileUploadSuccessUserMsg";
            this.FileUploadSuccessUserMsg.Size = new System.Drawing.Size(525, 35);
            this.FileUploadSuccessUserMsg.TabIndex = 226;
            this.FileUploadSuccessUserMsg.Visible = false;
            // 
            // UploadMessage
            // 
            this.UploadMessage.BackColor = System.Drawing.SystemColors.Window;
            this.UploadMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.UploadMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.UploadMessage.Location = new System.Drawing.Point(34, 117);
            this.UploadMessage.Name = "UploadMessage";
            this.UploadMessage.ReadOnly = true;
            this.UploadMessage.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.UploadMessage.Size = new System.Drawing.Size(502, 79);
            this.UploadMessage.TabIndex = 225;
            this.UploadMessage.Text = "";
            this.UploadMessage.LinkClicked += new LinkClickedEventHandler(UploadMessage_LinkClicked);
            // 
            // UploadProgress
            // 
            this.UploadProgress.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadProgress.Location = new System.Drawing.Point(17, 71);
            this.UploadProgress.Name = "UploadProgress";
            this.UploadProgress.Size = new System.Drawing.Size(500, 19);
            this.UploadProgress.TabIndex = 224;
            this.UploadProgress.Text = "Starting file upload...";
            // 
            // UploadProgressBar
            // 
            this.UploadProgressBar.Location = new System.Drawing.Point(34, 91);
            this.UploadProgressBar.Name = "UploadProgressBar";
            this.UploadProgressBar.Size = new System.Drawing.Size(499, 10);
            this.UploadProgressBar.TabIndex = 222;
            this.UploadProgressBar.Visible = false;
            // 
            // OpenCompanyFileDialog
            // 
            this.OpenCompanyFileDialog.FileName = "OpenCompanyFileDialog";
            // 
            // NoSuccessPanel
            // 
            this.NoSuccessPanel.BackColor = Color.White;
            this.NoSuccessPanel.Controls.Add(this.FixFailedADRInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.MissingNameFixFailInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.UseADRButton);
            this.NoSuccessPanel.Controls.Add(this.FixFailedADRUploadInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.FixFailedUploadInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.FixFailedInnerPanel);
            this.NoSuccessPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoSuccessPanel.Location = new System.Drawing.Point(0, 0);
            this.NoSuccessPanel.Name = "NoSuccessPanel";
            this.NoSuccessPanel.Size = new System.Drawing.Size(570, 250);
            this.NoSuccessPanel.TabIndex = 225;
            this.NoSuccessPanel.Visible = false;
            // 
            // FixFailedADRInnerPanel
            // 
            this.FixFailedADRInnerPanel.BackColor = Color.White;
            this.FixFailedADRInnerPanel.Controls.Add(this.label41);
            this.FixFailedADRInnerPanel.Controls.Add(this.label36);
            this.FixFailedADRInnerPanel.Controls.Add(this.ADRTimeDuration2Label);
            this.FixFailedADRInnerPanel.Controls.Add(this.label45);
            this.FixFailedADRInnerPanel.Controls.Add(this.ADRTimeStamp2Label);
            this.FixFailedADRInnerPanel.Controls.Add(this.label37);
            this.FixFailedADRInnerPanel.Controls.Add(this.label46);
            this.FixFailedADRInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.FixFailedADRInnerPanel.Name = "FixFailedADRInnerPanel";
            this.FixFailedADRInnerPanel.Size = new System.Drawing.Size(550, 140);
            this.FixFailedADRInnerPanel.TabIndex = 225;
            this.FixFailedADRInnerPanel.Visible = false;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label41.Location = new System.Drawing.Point(110, 123);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(294, 14);
            this.label41.TabIndex = 240;
            this.label41.Text = "any transactions entered after the backup copy was made.";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label36.Location = new System.Drawing.Point(1, 66);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(210, 16);
            this.label36.TabIndex = 239;
            this.label36.Text = "The automatic backup was created";
            // 
            // ADRTimeDuration2Label
            // 
            this.ADRTimeDuration2Label.AutoSize = true;
            this.ADRTimeDuration2Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeDuration2Label.Location = new System.Drawing.Point(211, 66);
            this.ADRTimeDuration2Label.Name = "ADRTimeDuration2Label";
            this.ADRTimeDuration2Label.Size = new System.Drawing.Size(12, 16);
            this.ADRTimeDuration2Label.TabIndex = 239;
            this.ADRTimeDuration2Label.Text = " ";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(277, 66);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(47, 16);
            this.label45.TabIndex = 234;
            this.label45.Text = "ago on";
            // 
            // ADRTimeStamp2Label
            // 
            this.ADRTimeStamp2Label.AutoSize = true;
            this.ADRTimeStamp2Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeStamp2Label.Location = new System.Drawing.Point(320, 66);
            this.ADRTimeStamp2Label.Name = "ADRTimeStamp2Label";
            this.ADRTimeStamp2Label.Size = new System.Drawing.Size(12, 16);
            this.ADRTimeStamp2Label.TabIndex = 237;
            this.ADRTimeStamp2Label.Text = " ";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.Location = new System.Drawing.Point(90, 108);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(332, 14);
            this.label37.TabIndex = 238;
            this.label37.Text = "Reminder: After you restore your backup, you may need to re-enter";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label46.Location = new System.Drawing.Point(1, 15);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(492, 36);
            this.label46.TabIndex = 233;
            this.label46.Text = "We\'re sorry. Your company file can\'t be repaired. But don\'t worry, we \nfound a" +
            " backup of your file.";
            // 
            // MissingNameFixFailInnerPanel
            // 
            this.MissingNameFixFailInnerPanel.Controls.Add(this.label55);
            this.MissingNameFixFailInnerPanel.Controls.Add(this.DataSyncDisableInfoLink);
            this.MissingNameFixFailInnerPanel.Controls.Add(this.MissingListFailTopText);
            this.MissingNameFixFailInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.MissingNameFixFailInnerPanel.Name = "MissingNameFixFailInnerPanel";
            this.MissingNameFixFailInnerPanel.Size = new System.Drawing.Size(532, 115);
            this.MissingNameFixFailInnerPanel.TabIndex = 250;
            this.MissingNameFixFailInnerPanel.Visible = false;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label55.Location = new System.Drawing.Point(20, 77);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(469, 14);
            this.label55.TabIndex = 2;
            this.label55.Text = "Note: You can setup DataSync again once the problem in your company file is fixed" +
            ".";
            // 
            // DataSyncDisableInfoLink
            // 
            this.DataSyncDisableInfoLink.LinkArea = new LinkArea(87, 4);
            this.DataSyncDisableInfoLink.Location = new System.Drawing.Point(20, 40);
            this.DataSyncDisableInfoLink.Name = "DataSyncDisableInfoLink";
            this.DataSyncDisableInfoLink.Size = new System.Drawing.Size(509, 34);
            this.DataSyncDisableInfoLink.TabIndex = 1;
            this.DataSyncDisableInfoLink.TabStop = true;
            this.DataSyncDisableInfoLink.Text = "Disable DataSync and re-run the application. You can get details on disabling Da" +
                "taSync here.";
            this.DataSyncDisableInfoLink.UseCompatibleTextRendering = true;
            this.DataSyncDisableInfoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DataSyncDisableInfoLink_LinkClicked);
            // 
            // MissingListFailTopText
            // 
            this.MissingListFailTopText.AutoSize = true;
            this.MissingListFailTopText.Location = new System.Drawing.Point(5, 5);
            this.MissingListFailTopText.Name = "MissingListFailTopText";
            this.MissingListFailTopText.Size = new System.Drawing.Size(391, 16);
            this.MissingListFailTopText.TabIndex = 0;
            this.MissingListFailTopText.Text = "Sorry we can't repair your company file as it is setup for DataSync.";
            // 
            // UseADRButton
            // 
            this.UseADRButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.UseADRButton.Location = new System.Drawing.Point(130, 145);
            this.UseADRButton.Name = "UseADRButton";
            this.UseADRButton.Size = new System.Drawing.Size(290, 35);
            this.UseADRButton.TabIndex = 3000;
            this.UseADRButton.Text = "Restore my file from this backup";
            this.UseADRButton.UseVisualStyleBackColor = true;
            this.UseADRButton.Visible = false;
            this.UseADRButton.Click += new System.EventHandler(this.UseADRButton_Click);
            // 
            // FixFailedADRUploadInnerPanel
            // 
            this.FixFailedADRUploadInnerPanel.BackColor = Color.White;
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label26);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label31);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.ADRTimeDurationLabel);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label32);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.ADRTimeStampLabel);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label28);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label34);
            this.FixFailedADRUploadInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.FixFailedADRUploadInnerPanel.Name = "FixFailedADRUploadInnerPanel";
            this.FixFailedADRUploadInnerPanel.Size = new System.Drawing.Size(550, 140);
            this.FixFailedADRUploadInnerPanel.TabIndex = 226;
            this.FixFailedADRUploadInnerPanel.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(1, 15);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(351, 36);
            this.label26.TabIndex = 231;
            this.label26.Text = "We\'re Sorry. Your company file can\'t be repaired.\nBut don\'t worry - we found a b" +
            "ackup of your file.";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(1, 66);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(210, 16);
            this.label31.TabIndex = 233;
            this.label31.Text = "The automatic backup was created";
            // 
            // ADRTimeDurationLabel
            // 
            this.ADRTimeDurationLabel.AutoSize = true;
            this.ADRTimeDurationLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeDurationLabel.Location = new System.Drawing.Point(211, 66);
            this.ADRTimeDurationLabel.Name = "ADRTimeDurationLabel";
            this.ADRTimeDurationLabel.Size = new System.Drawing.Size(12, 16);
            this.ADRTimeDurationLabel.TabIndex = 232;
            this.ADRTimeDurationLabel.Text = " ";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(279, 66);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(47, 16);
            this.label32.TabIndex = 229;
            this.label32.Text = "ago on";
            // 
            // ADRTimeStampLabel
            // 
            this.ADRTimeStampLabel.AutoSize = true;
            this.ADRTimeStampLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeStampLabel.Location = new System.Drawing.Point(322, 66);
            this.ADRTimeStampLabel.Name = "ADRTimeStampLabel";
            this.ADRTimeStampLabel.Size = new System.Drawing.Size(12, 16);
            this.ADRTimeStampLabel.TabIndex = 232;
            this.ADRTimeStampLabel.Text = " ";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(1, 98);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(394, 16);
            this.label28.TabIndex = 226;
            this.label28.Text = "Reminder: After you restore your backup, you may need to re-enter";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.Location = new System.Drawing.Point(1, 113);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(347, 16);
            this.label34.TabIndex = 227;
            this.label34.Text = "any transactions entered after the backup copy was made.";
            // 
            // FixFailedUploadInnerPanel
            // 
            this.FixFailedUploadInnerPanel.BackColor = Color.White;
            this.FixFailedUploadInnerPanel.Controls.Add(this.label9);
            this.FixFailedUploadInnerPanel.Controls.Add(this.label40);
            this.FixFailedUploadInnerPanel.Controls.Add(this.label39);
            this.FixFailedUploadInnerPanel.Controls.Add(this.label48);
            this.FixFailedUploadInnerPanel.Location = new System.Drawing.Point(13, 5);
            this.FixFailedUploadInnerPanel.Name = "FixFailedUploadInnerPanel";
            this.FixFailedUploadInnerPanel.Size = new System.Drawing.Size(550, 140);
            this.FixFailedUploadInnerPanel.TabIndex = 224;
            this.FixFailedUploadInnerPanel.Visible = false;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(3, 5);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(354, 20);
            this.label9.TabIndex = 245;
            this.label9.Text = "We\'re Sorry. Your company file can\'t be repaired.";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label40.Location = new System.Drawing.Point(1, 60);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(214, 14);
            this.label40.TabIndex = 243;
            this.label40.Text = "Restore a backup file if you have one.";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label39.Location = new System.Drawing.Point(1, 98);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(383, 14);
            this.label39.TabIndex = 244;
            this.label39.Text = "Reminder: After you restore your backup, you may need to re-enter";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label48.Location = new System.Drawing.Point(1, 115);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(332, 14);
            this.label48.TabIndex = 237;
            this.label48.Text = "any transactions entered after the backup copy was made.";
            // 
            // FixFailedInnerPanel
            // 
            this.FixFailedInnerPanel.BackColor = Color.White;
            this.FixFailedInnerPanel.Controls.Add(this.DiagnosisResult);
            this.FixFailedInnerPanel.Controls.Add(this.BackupMessage);
            this.FixFailedInnerPanel.Controls.Add(this.BackupMessagesuffix);
            this.FixFailedInnerPanel.Controls.Add(this.BackupMessagesuffix1);
            this.FixFailedInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.FixFailedInnerPanel.Name = "FixFailedInnerPanel";
            this.FixFailedInnerPanel.Size = new System.Drawing.Size(550, 160);
            this.FixFailedInnerPanel.TabIndex = 222;
            // 
            // DiagnosisResult
            // 
            this.DiagnosisResult.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnosisResult.Location = new System.Drawing.Point(9, 5);
            this.DiagnosisResult.Name = "DiagnosisResult";
            this.DiagnosisResult.Size = new System.Drawing.Size(494, 56);
            this.DiagnosisResult.TabIndex = 243;
            this.DiagnosisResult.Text = "We're Sorry. Your company file can't be repaired.";
            // 
            // BackupMessage
            // 
            this.BackupMessage.AutoSize = true;
            this.BackupMessage.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackupMessage.Location = new System.Drawing.Point(1, 75);
            this.BackupMessage.Name = "BackupMessage";
            this.BackupMessage.Size = new System.Drawing.Size(252, 16);
            this.BackupMessage.TabIndex = 243;
            this.BackupMessage.Text = "Restore a backup file, if you have one.";
            // 
            // BackupMessagesuffix
            // 
            this.BackupMessagesuffix.AutoSize = true;
            this.BackupMessagesuffix.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackupMessagesuffix.Location = new System.Drawing.Point(250, 75);
            this.BackupMessagesuffix.Name = "BackupMessagesuffix";
            this.BackupMessagesuffix.Size = new System.Drawing.Size(237, 16);
            this.BackupMessagesuffix.TabIndex = 243;
            this.BackupMessagesuffix.Text = "After you restore your backup, you may\n";
            // 
            // BackupMessagesuffix1
            // 
            this.BackupMessagesuffix1.AutoSize = true;
            this.BackupMessagesuffix1.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackupMessagesuffix1.Location = new System.Drawing.Point(1, 90);
            this.BackupMessagesuffix1.Name = "BackupMessagesuffix1";
            this.BackupMessagesuffix1.Size = new System.Drawing.Size(442, 16);
            this.BackupMessagesuffix1.TabIndex = 243;
            this.BackupMessagesuffix1.Text = "need to re-enter any transactions entered after the backup copy was made.";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.Location = new System.Drawing.Point(1, 110);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(394, 32);
            this.label49.TabIndex = 244;
            this.label49.Text = "After you restore your backup, you may need to re-enter any transactions entered " +
            "\nafter the backup copy was made.";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Arial", 10.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label44.Location = new System.Drawing.Point(1, 38);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(100, 23);
            this.label44.TabIndex = 235;
            this.label44.Text = "But don\'t worry we found a backup of your file.";
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(0, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(100, 23);
            this.label33.TabIndex = 0;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.Location = new System.Drawing.Point(111, 30);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(369, 16);
            this.label30.TabIndex = 225;
            this.label30.Text = "to try to restore an automatic copy QuickBooks created for you.";
            // 
            // label29
            // 
            this.label29.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(47, 30);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(67, 16);
            this.label29.TabIndex = 224;
            this.label29.Text = "Use Copy";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(1, 30);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(49, 16);
            this.label14.TabIndex = 222;
            this.label14.Text = "1. Click";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(34, 97);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 16);
            this.label10.TabIndex = 246;
            this.label10.Text = "do next).";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label42.Location = new System.Drawing.Point(111, 78);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(400, 16);
            this.label42.TabIndex = 239;
            this.label42.Text = "and we\'ll review it for you (you\'ll receive an email explaining what to";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label47.Location = new System.Drawing.Point(49, 78);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(64, 16);
            this.label47.TabIndex = 238;
            this.label47.Text = "Send File";
            // 
            // AdvancedPanel
            // 
            this.AdvancedPanel.Controls.Add(this.AdvancePannelflowLayoutPanel3);
            this.AdvancedPanel.Controls.Add(this.AdvancePannelflowLayoutPanel2);
            this.AdvancedPanel.Controls.Add(this.AdvancePanelflowLayoutPanel1);
            this.AdvancedPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdvancedPanel.Location = new System.Drawing.Point(0, 8);
            this.AdvancedPanel.Name = "AdvancedPanel";
            this.AdvancedPanel.Size = new System.Drawing.Size(570, 279);
            this.AdvancedPanel.TabIndex = 226;
            this.AdvancedPanel.Visible = false;
            // 
            // AdvancePannelflowLayoutPanel3
            // 
            this.AdvancePannelflowLayoutPanel3.Controls.Add(this.FileDiagnosisButton);
            this.AdvancePannelflowLayoutPanel3.Controls.Add(this.advanceDigNote);
            this.AdvancePannelflowLayoutPanel3.Controls.Add(this.RemoteHostNDTButton);
            this.AdvancePannelflowLayoutPanel3.Controls.Add(this.MergeAdrTlgButton);
            this.AdvancePannelflowLayoutPanel3.Controls.Add(this.ESDowngradeButton);
            this.AdvancePannelflowLayoutPanel3.FlowDirection = FlowDirection.TopDown;
            this.AdvancePannelflowLayoutPanel3.Location = new System.Drawing.Point(17, 141);
            this.AdvancePannelflowLayoutPanel3.Margin = new Padding(2);
            this.AdvancePannelflowLayoutPanel3.Name = "AdvancePannelflowLayoutPanel3";
            this.AdvancePannelflowLayoutPanel3.Size = new System.Drawing.Size(532, 131);
            this.AdvancePannelflowLayoutPanel3.TabIndex = 12;
            // 
            // FileDiagnosisButton
            // 
            this.FileDiagnosisButton.AutoSize = true;
            this.FileDiagnosisButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.FileDiagnosisButton.Location = new System.Drawing.Point(3, 3);
            this.FileDiagnosisButton.Name = "FileDiagnosisButton";
            this.FileDiagnosisButton.Size = new System.Drawing.Size(242, 17);
            this.FileDiagnosisButton.TabIndex = 9;
            this.FileDiagnosisButton.Text = "Run advanced file diagnosis and repair";
            this.FileDiagnosisButton.UseVisualStyleBackColor = true;
            this.FileDiagnosisButton.CheckedChanged += new EventHandler(this.FileDiagnosisButton_CheckedChanged);
            // 
            // advanceDigNote
            // 
            this.advanceDigNote.BackColor = System.Drawing.SystemColors.Window;
            this.advanceDigNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.advanceDigNote.Font = new System.Drawing.Font("Tahoma", 8F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advanceDigNote.ForeColor = System.Drawing.Color.Black;
            this.advanceDigNote.Location = new System.Drawing.Point(22, 25);
            this.advanceDigNote.Margin = new Padding(22, 2, 2, 3);
            this.advanceDigNote.Name = "advanceDigNote";
            this.advanceDigNote.ReadOnly = true;
            this.advanceDigNote.Size = new System.Drawing.Size(497, 32);
            this.advanceDigNote.TabIndex = 10;
            this.advanceDigNote.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fnil\\fcharset0 Tahoma;}}" +
            "\\uc1\\pard\\b\\f0\\fs17 Note\\b0\\f0\\fs17 : File Doctor always creates a backup of " +
            "your file before running any fixes. Please use that \r\nbackup in case face any is" +
            "sues with your file after running these fixes.\\par}";
            advanceDigNote.SelectionChanged += new EventHandler(RichTextBox_SelectionEvent);

            // 
            // RemoteHostNDTButton
            // 
            this.RemoteHostNDTButton.AutoSize = true;
            this.RemoteHostNDTButton.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoteHostNDTButton.Location = new System.Drawing.Point(2, 60);
            this.RemoteHostNDTButton.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.RemoteHostNDTButton.Name = "RemoteHostNDTButton";
            this.RemoteHostNDTButton.Size = new System.Drawing.Size(277, 17);
            this.RemoteHostNDTButton.TabIndex = 6;
            this.RemoteHostNDTButton.Text = "Check connectivity to the QuickBooks server";
            this.RemoteHostNDTButton.UseVisualStyleBackColor = true;
            this.RemoteHostNDTButton.CheckedChanged += new EventHandler(this.RemoteHostNDTButton_CheckedChanged);
            // 
            // MergeAdrTlgButton
            // 
            this.MergeAdrTlgButton.AutoSize = true;
            this.MergeAdrTlgButton.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MergeAdrTlgButton.Location = new System.Drawing.Point(2, 85);
            this.MergeAdrTlgButton.Margin = new Padding(2, 8, 0, 5);
            this.MergeAdrTlgButton.Name = "MergeAdrTlgButton";
            this.MergeAdrTlgButton.Size = new System.Drawing.Size(294, 17);
            this.MergeAdrTlgButton.TabIndex = 9;
            this.MergeAdrTlgButton.Text = "Use your existing back-up and log files to repair";
            this.MergeAdrTlgButton.UseVisualStyleBackColor = true;
            this.MergeAdrTlgButton.CheckedChanged += new EventHandler(this.FileDiagnosisButton_CheckedChanged);
            // 
            // AdvancePannelflowLayoutPanel2
            // 
            this.AdvancePannelflowLayoutPanel2.Controls.Add(this.label66);
            this.AdvancePannelflowLayoutPanel2.Controls.Add(this.ErrorInfoTextBox);
            this.AdvancePannelflowLayoutPanel2.Controls.Add(this.Advance_warning_textbox);
            this.AdvancePannelflowLayoutPanel2.FlowDirection = FlowDirection.TopDown;
            this.AdvancePannelflowLayoutPanel2.Font = new System.Drawing.Font("Tahoma", 9.5F);
            this.AdvancePannelflowLayoutPanel2.Location = new System.Drawing.Point(16, 58);
            this.AdvancePannelflowLayoutPanel2.Margin = new Padding(2);
            this.AdvancePannelflowLayoutPanel2.Name = "AdvancePannelflowLayoutPanel2";
            this.AdvancePannelflowLayoutPanel2.Size = new System.Drawing.Size(532, 80);
            this.AdvancePannelflowLayoutPanel2.TabIndex = 11;
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Font = new System.Drawing.Font("Tahoma", 8.75F, ((System.Drawing.FontStyle.Bold)));
            this.label66.Location = new System.Drawing.Point(1, 0);
            this.label66.Margin = new Padding(1, 0, 2, 0);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(267, 14);
            this.label66.TabIndex = 0;
            this.label66.Text = "Please tell us the error that you are facing";
            // 
            // ErrorInfoTextBox
            // 
            this.ErrorInfoTextBox.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.ErrorInfoTextBox.Location = new System.Drawing.Point(2, 22);
            this.ErrorInfoTextBox.Margin = new Padding(2, 8, 2, 2);
            this.ErrorInfoTextBox.Name = "ErrorInfoTextBox";
            this.ErrorInfoTextBox.Size = new System.Drawing.Size(447, 23);
            this.ErrorInfoTextBox.TabIndex = 1;
            this.ErrorInfoTextBox.Text = "Type in the QuickBooks error code";
            this.ErrorInfoTextBox.Click += new EventHandler(this.ErrorInfoTextBox_Click);
            // 
            // Advance_warning_textbox
            // 
            this.Advance_warning_textbox.AutoSize = true;
            this.Advance_warning_textbox.ForeColor = Color.Red;
            this.Advance_warning_textbox.Location = new System.Drawing.Point(2, 53);
            this.Advance_warning_textbox.Margin = new Padding(2, 6, 2, 0);
            this.Advance_warning_textbox.Name = "Advance_warning_textbox";
            this.Advance_warning_textbox.Size = new System.Drawing.Size(196, 16);
            this.Advance_warning_textbox.TabIndex = 2;
            this.Advance_warning_textbox.Text = "Please choose one of the options";
            // 
            // AdvancePanelflowLayoutPanel1
            // 
            this.AdvancePanelflowLayoutPanel1.Controls.Add(this.label65);
            this.AdvancePanelflowLayoutPanel1.Location = new System.Drawing.Point(16, 6);
            this.AdvancePanelflowLayoutPanel1.Margin = new Padding(2);
            this.AdvancePanelflowLayoutPanel1.Name = "AdvancePanelflowLayoutPanel1";
            this.AdvancePanelflowLayoutPanel1.Size = new System.Drawing.Size(535, 49);
            this.AdvancePanelflowLayoutPanel1.TabIndex = 10;
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.ForeColor = Color.Red;
            this.label65.Location = new System.Drawing.Point(1, 0);
            this.label65.Margin = new Padding(1, 0, 2, 0);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(472, 32);
            this.label65.TabIndex = 0;
            this.label65.Text = "Caution: It is recommended to use these advanced repair options only under the s" +
            "upervision of a QuickBooks support agent!";
            // 
            // RemoteHostPanel
            // 
            this.RemoteHostPanel.Controls.Add(this.label22);
            this.RemoteHostPanel.Controls.Add(this.NetworkBrowseButton);
            this.RemoteHostPanel.Controls.Add(this.RemoteHostNameErr);
            this.RemoteHostPanel.Controls.Add(this.label38);
            this.RemoteHostPanel.Controls.Add(this.label27);
            this.RemoteHostPanel.Controls.Add(this.label35);
            this.RemoteHostPanel.Controls.Add(this.label50);
            this.RemoteHostPanel.Controls.Add(this.label52);
            this.RemoteHostPanel.Controls.Add(this.label53);
            this.RemoteHostPanel.Controls.Add(this.label54);
            this.RemoteHostPanel.Controls.Add(this.HostNameTextBox);
            this.RemoteHostPanel.Location = new System.Drawing.Point(0, 30);
            this.RemoteHostPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RemoteHostPanel.Name = "RemoteHostPanel";
            this.RemoteHostPanel.Size = new System.Drawing.Size(570, 220);
            this.RemoteHostPanel.TabIndex = 227;
            this.RemoteHostPanel.Visible = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label22.Location = new System.Drawing.Point(122, 167);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(260, 13);
            this.label22.TabIndex = 234;
            this.label22.Text = "System name or IP address of the hosting computer.";
            // 
            // NetworkBrowseButton
            // 
            this.NetworkBrowseButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.NetworkBrowseButton.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NetworkBrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.NetworkBrowseButton.Location = new System.Drawing.Point(446, 135);
            this.NetworkBrowseButton.Name = "NetworkBrowseButton";
            this.NetworkBrowseButton.Size = new System.Drawing.Size(74, 24);
            this.NetworkBrowseButton.TabIndex = 233;
            this.NetworkBrowseButton.Text = "Browse";
            this.NetworkBrowseButton.UseVisualStyleBackColor = false;
            this.NetworkBrowseButton.Visible = false;
            this.NetworkBrowseButton.Click += new System.EventHandler(this.NetworkBrowseButton_Click);
            // 
            // RemoteHostNameErr
            // 
            this.RemoteHostNameErr.AutoSize = true;
            this.RemoteHostNameErr.Font = new System.Drawing.Font("Tahoma", 9.5F);
            this.RemoteHostNameErr.ForeColor = Color.Red;
            this.RemoteHostNameErr.Location = new System.Drawing.Point(130, 182);
            this.RemoteHostNameErr.Name = "RemoteHostNameErr";
            this.RemoteHostNameErr.Size = new System.Drawing.Size(298, 16);
            this.RemoteHostNameErr.TabIndex = 232;
            this.RemoteHostNameErr.Text = "Please check host computer name entered is valid.";
            this.RemoteHostNameErr.Visible = false;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label38.Location = new System.Drawing.Point(27, 70);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(483, 16);
            this.label38.TabIndex = 231;
            this.label38.Text = "Note: If the company file is hosted on this computer, you can leave the field emp" +
            "ty.";
            // 
            // label27
            // 
            this.label27.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label27.Location = new System.Drawing.Point(60, 94);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(168, 20);
            this.label27.TabIndex = 230;
            this.label27.Text = "Check Connectivity.";
            // 
            // label35
            // 
            this.label35.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label35.Location = new System.Drawing.Point(14, 94);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(49, 20);
            this.label35.TabIndex = 229;
            this.label35.Text = "2. Click";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label50.Location = new System.Drawing.Point(12, 53);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(486, 16);
            this.label50.TabIndex = 225;
            this.label50.Text = "1. Enter the name of the computer on which the QuickBooks company file is hosted." +
            "";
            // 
            // label52
            // 
            this.label52.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.ForeColor = Color.Red;
            this.label52.Location = new System.Drawing.Point(20, 177);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(524, 32);
            this.label52.TabIndex = 224;
            this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label52.Visible = false;
            // 
            // label53
            // 
            this.label53.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label53.Location = new System.Drawing.Point(12, 11);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(540, 42);
            this.label53.TabIndex = 213;
            this.label53.Text = "We\'re sorry you can\'t connect to your company file. QuickBooks Desktop File Doc" +
            "tor will check connectivity to the computer on which your company file is hoste" +
            "d. To begin:";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.BackColor = System.Drawing.Color.Transparent;
            this.label54.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label54.Location = new System.Drawing.Point(17, 140);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(106, 14);
            this.label54.TabIndex = 212;
            this.label54.Text = "Hosting Computer";
            // 
            // HostNameTextBox
            // 
            this.HostNameTextBox.BackColor = System.Drawing.Color.White;
            this.HostNameTextBox.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HostNameTextBox.Location = new System.Drawing.Point(125, 134);
            this.HostNameTextBox.Name = "HostNameTextBox";
            this.HostNameTextBox.Size = new System.Drawing.Size(312, 27);
            this.HostNameTextBox.TabIndex = 210;
            // 
            // NWSettingsHelpLink
            // 
            this.NWSettingsHelpLink.AutoSize = true;
            this.NWSettingsHelpLink.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NWSettingsHelpLink.Location = new System.Drawing.Point(82, 263);
            this.NWSettingsHelpLink.Name = "NWSettingsHelpLink";
            this.NWSettingsHelpLink.Size = new System.Drawing.Size(213, 14);
            this.NWSettingsHelpLink.TabIndex = 231;
            this.NWSettingsHelpLink.TabStop = true;
            this.NWSettingsHelpLink.Text = "Advanced network configuration help";
            this.NWSettingsHelpLink.Visible = false;
            this.NWSettingsHelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NWSettingsHelpLink_LinkClicked);
            // 
            // NDTResultsUserQueryPanel
            // 
            this.NDTResultsUserQueryPanel.Controls.Add(this.label43);
            this.NDTResultsUserQueryPanel.Controls.Add(this.label25);
            this.NDTResultsUserQueryPanel.Controls.Add(this.label19);
            this.NDTResultsUserQueryPanel.Controls.Add(this.label18);
            this.NDTResultsUserQueryPanel.Controls.Add(this.ChooseNWOptionError);
            this.NDTResultsUserQueryPanel.Controls.Add(this.NDTQueryRadioBtnNo);
            this.NDTResultsUserQueryPanel.Controls.Add(this.NDTQueryRadioBtnYes);
            this.NDTResultsUserQueryPanel.Controls.Add(this.label57);
            this.NDTResultsUserQueryPanel.Controls.Add(this.label56);
            this.NDTResultsUserQueryPanel.Location = new System.Drawing.Point(0, 2);
            this.NDTResultsUserQueryPanel.Name = "NDTResultsUserQueryPanel";
            this.NDTResultsUserQueryPanel.Size = new System.Drawing.Size(570, 248);
            this.NDTResultsUserQueryPanel.TabIndex = 232;
            this.NDTResultsUserQueryPanel.Visible = false;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.Location = new System.Drawing.Point(386, 198);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(36, 13);
            this.label43.TabIndex = 9;
            this.label43.Text = "Next.";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(34, 198);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(371, 13);
            this.label25.TabIndex = 8;
            this.label25.Text = "the workstation). Make sure QuickBooks Desktop is installed before you click";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(39, 147);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(362, 13);
            this.label19.TabIndex = 7;
            this.label19.Text = "You access your company file on this computer but it\'s stored on a server.";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(37, 99);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(466, 13);
            this.label18.TabIndex = 6;
            this.label18.Text = "Your company file is stored on this computer. We recommend you run File Doctor on" +
            " the server.";
            // 
            // ChooseNWOptionError
            // 
            this.ChooseNWOptionError.AutoSize = true;
            this.ChooseNWOptionError.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChooseNWOptionError.ForeColor = System.Drawing.Color.Black;
            this.ChooseNWOptionError.Location = new System.Drawing.Point(34, 181);
            this.ChooseNWOptionError.Name = "ChooseNWOptionError";
            this.ChooseNWOptionError.Size = new System.Drawing.Size(486, 13);
            this.ChooseNWOptionError.TabIndex = 5;
            this.ChooseNWOptionError.Text = "File Doctor works best when you run it on the server (most problems happen on the" +
            " server, not just";
            // 
            // NDTQueryRadioBtnNo
            // 
            this.NDTQueryRadioBtnNo.AutoSize = true;
            this.NDTQueryRadioBtnNo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.NDTQueryRadioBtnNo.Location = new System.Drawing.Point(34, 76);
            this.NDTQueryRadioBtnNo.Name = "NDTQueryRadioBtnNo";
            this.NDTQueryRadioBtnNo.Size = new System.Drawing.Size(74, 20);
            this.NDTQueryRadioBtnNo.TabIndex = 4;
            this.NDTQueryRadioBtnNo.TabStop = true;
            this.NDTQueryRadioBtnNo.Text = " Server";
            this.NDTQueryRadioBtnNo.UseVisualStyleBackColor = true;
            this.NDTQueryRadioBtnNo.CheckedChanged += new System.EventHandler(this.NDTQueryRadioBtnNo_CheckedChanged);
            // 
            // NDTQueryRadioBtnYes
            // 
            this.NDTQueryRadioBtnYes.AutoSize = true;
            this.NDTQueryRadioBtnYes.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NDTQueryRadioBtnYes.Location = new System.Drawing.Point(34, 123);
            this.NDTQueryRadioBtnYes.Name = "NDTQueryRadioBtnYes";
            this.NDTQueryRadioBtnYes.Size = new System.Drawing.Size(110, 20);
            this.NDTQueryRadioBtnYes.TabIndex = 3;
            this.NDTQueryRadioBtnYes.TabStop = true;
            this.NDTQueryRadioBtnYes.Text = " Workstation";
            this.NDTQueryRadioBtnYes.UseVisualStyleBackColor = true;
            this.NDTQueryRadioBtnYes.CheckedChanged += new System.EventHandler(this.NDTQueryRadioBtnYes_CheckedChanged);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label57.Location = new System.Drawing.Point(34, 14);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(103, 14);
            this.label57.TabIndex = 2;
            this.label57.Text = "Network Access";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label56.Location = new System.Drawing.Point(34, 48);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(213, 16);
            this.label56.TabIndex = 0;
            this.label56.Text = "Are you on a server or workstation?";
            // 
            // ShareFoldersQueryPanel
            // 
            this.ShareFoldersQueryPanel.Controls.Add(this.ShareFoldersRadioBtnNo);
            this.ShareFoldersQueryPanel.Controls.Add(this.ShareFoldersRadioBtnYes);
            this.ShareFoldersQueryPanel.Controls.Add(this.label61);
            this.ShareFoldersQueryPanel.Controls.Add(this.label60);
            this.ShareFoldersQueryPanel.Controls.Add(this.label59);
            this.ShareFoldersQueryPanel.Location = new System.Drawing.Point(0, 0);
            this.ShareFoldersQueryPanel.Name = "ShareFoldersQueryPanel";
            this.ShareFoldersQueryPanel.Size = new System.Drawing.Size(570, 250);
            this.ShareFoldersQueryPanel.TabIndex = 239;
            this.ShareFoldersQueryPanel.Visible = false;
            // 
            // ShareFoldersRadioBtnNo
            // 
            this.ShareFoldersRadioBtnNo.AutoSize = true;
            this.ShareFoldersRadioBtnNo.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ShareFoldersRadioBtnNo.Location = new System.Drawing.Point(157, 180);
            this.ShareFoldersRadioBtnNo.Name = "ShareFoldersRadioBtnNo";
            this.ShareFoldersRadioBtnNo.Size = new System.Drawing.Size(40, 17);
            this.ShareFoldersRadioBtnNo.TabIndex = 4;
            this.ShareFoldersRadioBtnNo.Text = "No";
            this.ShareFoldersRadioBtnNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ShareFoldersRadioBtnNo.UseVisualStyleBackColor = true;
            // 
            // ShareFoldersRadioBtnYes
            // 
            this.ShareFoldersRadioBtnYes.AutoSize = true;
            this.ShareFoldersRadioBtnYes.Checked = true;
            this.ShareFoldersRadioBtnYes.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ShareFoldersRadioBtnYes.Location = new System.Drawing.Point(157, 152);
            this.ShareFoldersRadioBtnYes.Name = "ShareFoldersRadioBtnYes";
            this.ShareFoldersRadioBtnYes.Size = new System.Drawing.Size(45, 17);
            this.ShareFoldersRadioBtnYes.TabIndex = 3;
            this.ShareFoldersRadioBtnYes.TabStop = true;
            this.ShareFoldersRadioBtnYes.Text = "Yes";
            this.ShareFoldersRadioBtnYes.UseVisualStyleBackColor = true;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label61.Location = new System.Drawing.Point(110, 120);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(219, 14);
            this.label61.TabIndex = 2;
            this.label61.Text = "Do you want to share the folder now?";
            // 
            // label60
            // 
            this.label60.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label60.Location = new System.Drawing.Point(19, 45);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(508, 58);
            this.label60.TabIndex = 1;
            this.label60.Text = resources.GetString("label60.Text");
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label59.Location = new System.Drawing.Point(34, 15);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(95, 14);
            this.label59.TabIndex = 0;
            this.label59.Text = "Folder Sharing";
            // 
            // ResumeButton
            // 
            this.ResumeButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ResumeButton.Location = new System.Drawing.Point(145, 78);
            this.ResumeButton.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ResumeButton.Name = "ResumeButton";
            this.ResumeButton.Size = new System.Drawing.Size(133, 27);
            this.ResumeButton.TabIndex = 224;
            this.ResumeButton.Text = "Resume";
            this.ResumeButton.UseVisualStyleBackColor = true;
            this.ResumeButton.Visible = false;
            this.ResumeButton.Click += new System.EventHandler(this.ResumeButton_Click);
            // 
            // DiagnoseButton
            // 
            this.DiagnoseButton.BackColor = Color.FromArgb(5, 83, 147);
            this.DiagnoseButton.FlatAppearance.BorderColor = Color.FromArgb(5, 83, 147);
            this.DiagnoseButton.FlatAppearance.BorderSize = 0;
            this.DiagnoseButton.FlatAppearance.CheckedBackColor = Color.FromArgb(5, 83, 147);
            this.DiagnoseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.DiagnoseButton.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnoseButton.ForeColor = System.Drawing.Color.White;
            this.DiagnoseButton.Location = new System.Drawing.Point(139, 0);
            this.DiagnoseButton.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DiagnoseButton.Name = "DiagnoseButton";
            this.DiagnoseButton.Padding = new System.Windows.Forms.Padding(2);
            this.DiagnoseButton.Size = new System.Drawing.Size(124, 27);
            this.DiagnoseButton.TabIndex = 5;
            this.DiagnoseButton.Text = DIAG_BUTTON_CHECKCONN;
            this.DiagnoseButton.UseVisualStyleBackColor = false;
            this.DiagnoseButton.Click += new System.EventHandler(this.DiagnoseButton_Click);
            // 
            // UploadButton
            // 
            this.UploadButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.UploadButton.Location = new System.Drawing.Point(4, 78);
            this.UploadButton.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.UploadButton.Name = "UploadButton";
            this.UploadButton.Size = new System.Drawing.Size(133, 27);
            this.UploadButton.TabIndex = 2;
            this.UploadButton.Text = "Send File";
            this.UploadButton.UseVisualStyleBackColor = true;
            this.UploadButton.Visible = false;
            this.UploadButton.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.BackColor = Color.FromArgb(236, 238, 241);
            this.CancelBtn.FlatAppearance.BorderColor = Color.FromArgb(236, 238, 241);
            this.CancelBtn.FlatAppearance.CheckedBackColor = Color.FromArgb(236, 238, 241);
            this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CancelBtn.Font = new System.Drawing.Font("Tahoma", 9.25F);
            this.CancelBtn.Location = new System.Drawing.Point(8, 0);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Padding = new System.Windows.Forms.Padding(2);
            this.CancelBtn.Size = new System.Drawing.Size(124, 26);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = CANCEL_TEXT;
            this.CancelBtn.UseVisualStyleBackColor = false;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // BottomPanel
            // 
            this.BottomPanel.BackColor = System.Drawing.SystemColors.Window;
            this.BottomPanel.Controls.Add(bottomPaneltableLayout);
            this.BottomPanel.Location = new System.Drawing.Point(1, 269);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(566, 49);
            this.BottomPanel.TabIndex = 240;
            // 
            // bottomPaneltableLayout
            // 
            this.bottomPaneltableLayout.Anchor = AnchorStyles.Bottom;
            this.bottomPaneltableLayout.ColumnCount = 3;
            this.bottomPaneltableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 3.708609F));
            this.bottomPaneltableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 43.97351F));
            this.bottomPaneltableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52.45033F));
            this.bottomPaneltableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            this.bottomPaneltableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            this.bottomPaneltableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            this.bottomPaneltableLayout.Controls.Add(this.bottomPanelflowLayoutPanel1, 1, 2);
            this.bottomPaneltableLayout.Controls.Add(this.bottomPanelRightflowLayoutPanel, 2, 2);
            this.bottomPaneltableLayout.Location = new System.Drawing.Point(0, 1);
            this.bottomPaneltableLayout.Margin = new Padding(2);
            this.bottomPaneltableLayout.Name = "bottomPaneltableLayout";
            this.bottomPaneltableLayout.RowCount = 3;
            this.bottomPaneltableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 13F));
            this.bottomPaneltableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 18.18182F));
            this.bottomPaneltableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 81.81818F));
            this.bottomPaneltableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.bottomPaneltableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.bottomPaneltableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.bottomPaneltableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            this.bottomPaneltableLayout.Size = new System.Drawing.Size(566, 50);
            this.bottomPaneltableLayout.TabIndex = 0;
            // 
            // bottomPanelflowLayoutPanel1
            // 
            this.bottomPanelflowLayoutPanel1.Controls.Add(this.helpPictureBox1);
            this.bottomPanelflowLayoutPanel1.Controls.Add(this.needHelpBottompanellinkLabel1);
            this.bottomPanelflowLayoutPanel1.Controls.Add(this.UploadButton);
            this.bottomPanelflowLayoutPanel1.Controls.Add(this.ResumeButton);
            this.bottomPanelflowLayoutPanel1.Dock = DockStyle.Fill;
            this.bottomPanelflowLayoutPanel1.Location = new System.Drawing.Point(22, 21);
            this.bottomPanelflowLayoutPanel1.Margin = new Padding(2);
            this.bottomPanelflowLayoutPanel1.Name = "bottomPanelflowLayoutPanel1";
            this.bottomPanelflowLayoutPanel1.Size = new System.Drawing.Size(244, 27);
            this.bottomPanelflowLayoutPanel1.TabIndex = 0;
            this.bottomPanelflowLayoutPanel1.Visible = false;
            // 
            // helpPictureBox1
            // 
            this.helpPictureBox1.Image = global::DBRepairTool.Properties.Resources.help_icon_1x;
            this.helpPictureBox1.Location = new System.Drawing.Point(2, 2);
            this.helpPictureBox1.Margin = new Padding(2);
            this.helpPictureBox1.Name = "helpPictureBox1";
            this.helpPictureBox1.Size =new System.Drawing.Size(19, 19);
            this.helpPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.helpPictureBox1.TabIndex = 0;
            this.helpPictureBox1.TabStop = false;
            // 
            // needHelpBottompanellinkLabel1
            // 
            this.needHelpBottompanellinkLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.needHelpBottompanellinkLabel1.Location = new System.Drawing.Point(23, 3);
            this.needHelpBottompanellinkLabel1.Margin = new Padding(0, 3, 0, 0);
            this.needHelpBottompanellinkLabel1.Name = "needHelpBottompanellinkLabel1";
            this.needHelpBottompanellinkLabel1.Size = new System.Drawing.Size(41, 16);
            this.needHelpBottompanellinkLabel1.TabIndex = 248;
            this.needHelpBottompanellinkLabel1.TabStop = true;
            this.needHelpBottompanellinkLabel1.Text = "Help?";
            this.needHelpBottompanellinkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(NeedhelpLink_LinkClicked);

            // 
            // bottomPanelRightflowLayoutPanel
            // 
            this.bottomPanelRightflowLayoutPanel.Controls.Add(this.CancelBtn);
            this.bottomPanelRightflowLayoutPanel.Controls.Add(this.DiagnoseButton);
            this.bottomPanelRightflowLayoutPanel.Location = new System.Drawing.Point(270, 21);
            this.bottomPanelRightflowLayoutPanel.Margin = new Padding(2);
            this.bottomPanelRightflowLayoutPanel.Name = "bottomPanelRightflowLayoutPanel";
            this.bottomPanelRightflowLayoutPanel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bottomPanelRightflowLayoutPanel.Size = new System.Drawing.Size(293, 26);
            this.bottomPanelRightflowLayoutPanel.TabIndex = 1;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Enabled = false;
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AdvancedStripButton,
            this.toolStripSeparator1,
            this.ReadMeFileBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(567, 25);
            this.toolStrip1.TabIndex = 235;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // AdvancedStripButton
            // 
            this.AdvancedStripButton.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdvancedStripButton.Image = ((System.Drawing.Image)(resources.GetObject("AdvancedStripButton.Image")));
            this.AdvancedStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AdvancedStripButton.Name = "AdvancedStripButton";
            this.AdvancedStripButton.Size = new System.Drawing.Size(147, 22);
            this.AdvancedStripButton.Text = TOP_TEXT_ADVANCED;
            this.AdvancedStripButton.Click += new System.EventHandler(this.AdvancedStripButton_Click);
            // 
            // ReadMeFileBtn
            // 
            this.ReadMeFileBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReadMeFileBtn.Font = new System.Drawing.Font("Tahoma", 11.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReadMeFileBtn.Image = global::DBRepairTool.Properties.Resources._16x16_help;
            this.ReadMeFileBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReadMeFileBtn.Name = "ReadMeFileBtn";
            this.ReadMeFileBtn.Size = new System.Drawing.Size(24, 22);
            this.ReadMeFileBtn.Text = "I";
            this.ReadMeFileBtn.ToolTipText = "View ReadMe File";
            this.ReadMeFileBtn.Click += new System.EventHandler(this.ReadMeFileBtn_Click);
            // 
            // AutoupgradePanel
            // 
            this.AutoupgradePanel.Controls.Add(this.flowLayoutPanel3);
            this.AutoupgradePanel.Controls.Add(this.AutoUpgraderichTextBox_norm);
            this.AutoupgradePanel.Controls.Add(this.AutoUpgradeNoterichTextBox1);
            this.AutoupgradePanel.Controls.Add(this.AutoUpgradeRadioButton2);
            this.AutoupgradePanel.Controls.Add(this.label63);
            this.AutoupgradePanel.Controls.Add(this.AutoUpgraderadioButton1);
            this.AutoupgradePanel.Controls.Add(this.label62);
            this.AutoupgradePanel.Location = new System.Drawing.Point(0, 0);
            this.AutoupgradePanel.Name = "AutoupgradePanel";
            this.AutoupgradePanel.Size = new System.Drawing.Size(570, 281);
            this.AutoupgradePanel.TabIndex = 239;
            this.AutoupgradePanel.Visible = false;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.autoUpgradeLabel);
            this.flowLayoutPanel3.Location = new System.Drawing.Point(20, 20);
            this.flowLayoutPanel3.Margin = new Padding(2);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(518, 45);
            this.flowLayoutPanel3.TabIndex = 11;
            // 
            // autoUpgradeLabel
            // 
            this.autoUpgradeLabel.AutoSize = true;
            this.autoUpgradeLabel.BackColor = System.Drawing.SystemColors.Window;
            this.autoUpgradeLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autoUpgradeLabel.Location = new System.Drawing.Point(3, 0);
            this.autoUpgradeLabel.Name = "autoUpgradeLabel";
            this.autoUpgradeLabel.Size = new System.Drawing.Size(510, 32);
            this.autoUpgradeLabel.TabIndex = 2;
            this.autoUpgradeLabel.Text = "You are trying to open a company file that belongs to an older QuickBooks version" +
            " prior to QuickBooks 2011.";
            // 
            // AutoUpgraderichTextBox_norm
            // 
            this.AutoUpgraderichTextBox_norm.BackColor = System.Drawing.SystemColors.Window;
            this.AutoUpgraderichTextBox_norm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AutoUpgraderichTextBox_norm.Font = new System.Drawing.Font("Tahoma", 10F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoUpgraderichTextBox_norm.Location = new System.Drawing.Point(35, 208);
            this.AutoUpgraderichTextBox_norm.Margin = new Padding(2);
            this.AutoUpgraderichTextBox_norm.Name = "AutoUpgraderichTextBox_norm";
            this.AutoUpgraderichTextBox_norm.ReadOnly = true;
            this.AutoUpgraderichTextBox_norm.Size = new System.Drawing.Size(509, 46);
            this.AutoUpgraderichTextBox_norm.TabIndex = 10;
            this.AutoUpgraderichTextBox_norm.Text = "This only repairs your file and does not open it in a newer version of QuickBooks" +
            ". Therefore, you can continue working on this file in your existing version of Q" +
            "uickBooks.";
            this.AutoUpgraderichTextBox_norm.SelectionChanged += new EventHandler(RichTextBox_SelectionEvent);
            // 
            // AutoUpgradeNoterichTextBox1
            // 
            this.AutoUpgradeNoterichTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.AutoUpgradeNoterichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AutoUpgradeNoterichTextBox1.Font = new System.Drawing.Font("Tahoma", 8F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoUpgradeNoterichTextBox1.Location = new System.Drawing.Point(39, 141);
            this.AutoUpgradeNoterichTextBox1.Margin = new Padding(2);
            this.AutoUpgradeNoterichTextBox1.Name = "AutoUpgradeNoterichTextBox1";
            this.AutoUpgradeNoterichTextBox1.ReadOnly = true;
            this.AutoUpgradeNoterichTextBox1.Size = new System.Drawing.Size(507, 45);
            this.AutoUpgradeNoterichTextBox1.TabIndex = 0;
            this.AutoUpgradeNoterichTextBox1.Text = "Note: After you use this option, you cannot open the same file in older versions " +
            "of QuickBooks. No worries, we always create a backup file that you can use with" +
            " your old version of QuickBooks.";
            this.AutoUpgradeNoterichTextBox1.SelectionChanged += new EventHandler(RichTextBox_SelectionEvent);
            // 
            // AutoUpgradeRadioButton2
            // 
            this.AutoUpgradeRadioButton2.AutoSize = true;
            this.AutoUpgradeRadioButton2.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoUpgradeRadioButton2.Location = new System.Drawing.Point(19, 182);
            this.AutoUpgradeRadioButton2.Margin = new Padding(2);
            this.AutoUpgradeRadioButton2.Name = "AutoUpgradeRadioButton2";
            this.AutoUpgradeRadioButton2.Size = new System.Drawing.Size(356, 17);
            this.AutoUpgradeRadioButton2.TabIndex = 9;
            this.AutoUpgradeRadioButton2.TabStop = true;
            this.AutoUpgradeRadioButton2.Text = "Repair the file for your existing version of QuickBooks";
            this.AutoUpgradeRadioButton2.UseVisualStyleBackColor = true;
            this.AutoUpgradeRadioButton2.CheckedChanged += new EventHandler(this.AutoUpgrdeRadioButton2_CheckedChanged);
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label63.Location = new System.Drawing.Point(38, 118);
            this.label63.Margin = new Padding(2, 0, 2, 0);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(390, 16);
            this.label63.TabIndex = 5;
            this.label63.Text = "This opens your company file in QuickBooks 2011 or later versions.";
            // 
            // AutoUpgraderadioButton1
            // 
            this.AutoUpgraderadioButton1.AutoSize = true;
            this.AutoUpgraderadioButton1.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoUpgraderadioButton1.Location = new System.Drawing.Point(23, 96);
            this.AutoUpgraderadioButton1.Margin = new Padding(2);
            this.AutoUpgraderadioButton1.Name = "AutoUpgraderadioButton1";
            this.AutoUpgraderadioButton1.Size = new System.Drawing.Size(311, 17);
            this.AutoUpgraderadioButton1.TabIndex = 4;
            this.AutoUpgraderadioButton1.TabStop = true;
            this.AutoUpgraderadioButton1.Text = "Open the file in a newer version of QuickBooks";
            this.AutoUpgraderadioButton1.UseVisualStyleBackColor = true;
            this.AutoUpgraderadioButton1.CheckedChanged += new EventHandler(this.AutoUpgrdeRadioButton1_CheckedChanged);
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Font = new System.Drawing.Font("Tahoma", 10F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label62.Location = new System.Drawing.Point(19, 68);
            this.label62.Margin = new Padding(2, 0, 2, 0);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(185, 17);
            this.label62.TabIndex = 3;
            this.label62.Text = "What do you want to do?";
            // 
            // AutoupgradeResultPanel
            // 
            this.AutoupgradeResultPanel.Controls.Add(this.UgradeNoNewQBflowLayoutPanel);
            this.AutoupgradeResultPanel.Controls.Add(this.flowLayoutPanel4);
            this.AutoupgradeResultPanel.Controls.Add(this.UpgradeMultiQBflowLayoutPanel);
            this.AutoupgradeResultPanel.Controls.Add(this.UpgradeSummaryflowLayoutPanel);
            this.AutoupgradeResultPanel.Location = new System.Drawing.Point(0, 0);
            this.AutoupgradeResultPanel.Name = "AutoupgradeResultPanel";
            this.AutoupgradeResultPanel.Size = new System.Drawing.Size(570, 281);
            this.AutoupgradeResultPanel.TabIndex = 239;
            this.AutoupgradeResultPanel.Visible = false;
            // 
            // UgradeNoNewQBflowLayoutPanel
            // 
            this.UgradeNoNewQBflowLayoutPanel.Anchor = AnchorStyles.Left;
            this.UgradeNoNewQBflowLayoutPanel.Controls.Add(this.UpgradeNoQBLabel);
            this.UgradeNoNewQBflowLayoutPanel.Controls.Add(this.UpgradeBackuplinkLabel);
            this.UgradeNoNewQBflowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.UgradeNoNewQBflowLayoutPanel.Location = new System.Drawing.Point(27, 144);
            this.UgradeNoNewQBflowLayoutPanel.Margin = new Padding(2);
            this.UgradeNoNewQBflowLayoutPanel.Name = "UgradeNoNewQBflowLayoutPanel";
            this.UgradeNoNewQBflowLayoutPanel.Size = new System.Drawing.Size(521, 81);
            this.UgradeNoNewQBflowLayoutPanel.TabIndex = 8;
            // 
            // UpgradeNoQBLabel
            // 
            this.UpgradeNoQBLabel.AutoSize = true;
            this.UpgradeNoQBLabel.Font = new System.Drawing.Font("Tahoma", 9.2F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpgradeNoQBLabel.Location = new System.Drawing.Point(2, 0);
            this.UpgradeNoQBLabel.Margin = new Padding(2, 0, 2, 0);
            this.UpgradeNoQBLabel.Name = "UpgradeNoQBLabel";
            this.UpgradeNoQBLabel.Size = new System.Drawing.Size(465, 32);
            this.UpgradeNoQBLabel.TabIndex = 0;
            this.UpgradeNoQBLabel.Text = "Remember that you will not be able to open this file in your old version of QuickBooks.Don\'t worry, you can use the backup file from the following location.";
            this.UpgradeNoQBLabel.Visible = false;
            // 
            // UpgradeBackuplinkLabel
            // 
            this.UpgradeBackuplinkLabel.ActiveLinkColor = System.Drawing.Color.Black;
            this.UpgradeBackuplinkLabel.AutoSize = true;
            this.UpgradeBackuplinkLabel.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpgradeBackuplinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.UpgradeBackuplinkLabel.LinkColor = System.Drawing.Color.Blue;
            this.UpgradeBackuplinkLabel.Location = new System.Drawing.Point(2, 32);
            this.UpgradeBackuplinkLabel.Margin = new Padding(2, 0, 2, 0);
            this.UpgradeBackuplinkLabel.Name = "UpgradeBackuplinkLabel";
            this.UpgradeBackuplinkLabel.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.UpgradeBackuplinkLabel.Size = new System.Drawing.Size(59, 14+8);
            this.UpgradeBackuplinkLabel.TabIndex = 1;
            this.UpgradeBackuplinkLabel.TabStop = true;
            this.UpgradeBackuplinkLabel.Text = "linkLabel1";
            this.UpgradeBackuplinkLabel.Visible = false;
            this.UpgradeBackuplinkLabel.VisitedLinkColor = System.Drawing.Color.Black;
            this.UpgradeBackuplinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.FielinkLabe_LinkClicked);
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.UpgradeHeadinglabel);
            this.flowLayoutPanel4.Location = new System.Drawing.Point(27, 13);
            this.flowLayoutPanel4.Margin = new Padding(2);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(520, 34);
            this.flowLayoutPanel4.TabIndex = 7;
            // 
            // UpgradeHeadinglabel
            // 
            this.UpgradeHeadinglabel.AutoSize = true;
            this.UpgradeHeadinglabel.Font = new System.Drawing.Font("Tahoma", 10.8F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpgradeHeadinglabel.Location = new System.Drawing.Point(2, 0);
            this.UpgradeHeadinglabel.Margin = new Padding(2, 0, 2, 0);
            this.UpgradeHeadinglabel.Name = "UpgradeHeadinglabel";
            this.UpgradeHeadinglabel.Padding = new Padding(0, 4, 0, 0);
            this.UpgradeHeadinglabel.Size = new System.Drawing.Size(441, 22);
            this.UpgradeHeadinglabel.TabIndex = 0;
            this.UpgradeHeadinglabel.Text = QBFD_UPGRADE_NO_QB_HEADING;
            // 
            // UpgradeMultiQBflowLayoutPanel
            // 
            this.UpgradeMultiQBflowLayoutPanel.Controls.Add(this.MultiQBComoboLabel);
            this.UpgradeMultiQBflowLayoutPanel.Controls.Add(this.MulitiQBComboBox);
            this.UpgradeMultiQBflowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.UpgradeMultiQBflowLayoutPanel.Location = new System.Drawing.Point(28, 134);
            this.UpgradeMultiQBflowLayoutPanel.Margin = new Padding(2);
            this.UpgradeMultiQBflowLayoutPanel.Name = "UpgradeMultiQBflowLayoutPanel";
            this.UpgradeMultiQBflowLayoutPanel.Size = new System.Drawing.Size(518, 57);
            this.UpgradeMultiQBflowLayoutPanel.TabIndex = 6;
            // 
            // MultiQBComoboLabel
            // 
            this.MultiQBComoboLabel.AutoSize = true;
            this.MultiQBComoboLabel.Font = new System.Drawing.Font("Tahoma", 10.2F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MultiQBComoboLabel.Location = new System.Drawing.Point(2, 0);
            this.MultiQBComoboLabel.Margin = new Padding(2, 0, 2, 0);
            this.MultiQBComoboLabel.Name = "MultiQBComoboLabel";
            this.MultiQBComoboLabel.Size = new System.Drawing.Size(84, 17);
            this.MultiQBComoboLabel.TabIndex = 2;
            this.MultiQBComoboLabel.Text = "Open file in";
            this.MultiQBComoboLabel.Visible = false;
            // 
            // MulitiQBComboBox
            // 
            this.MulitiQBComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.MulitiQBComboBox.Font = new System.Drawing.Font("Tahoma", 8.8F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MulitiQBComboBox.FormattingEnabled = true;
            this.MulitiQBComboBox.Location = new System.Drawing.Point(2, 23);
            this.MulitiQBComboBox.Margin = new Padding(2, 6, 2, 2);
            this.MulitiQBComboBox.Name = "MulitiQBComboBox";
            this.MulitiQBComboBox.Size = new System.Drawing.Size(188, 23);
            this.MulitiQBComboBox.TabIndex = 3;
            this.MulitiQBComboBox.Visible = false;
            this.MulitiQBComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox2_DrawItem);
            this.MulitiQBComboBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.comboBox2_MeasureItem);
            // 
            // UpgradeSummaryflowLayoutPanel
            // 
            this.UpgradeSummaryflowLayoutPanel.Anchor = AnchorStyles.Left;
            this.UpgradeSummaryflowLayoutPanel.Controls.Add(this.AutoUpgradeSummary);
            this.UpgradeSummaryflowLayoutPanel.Controls.Add(this.UpgradedFilePath);
            this.UpgradeSummaryflowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.UpgradeSummaryflowLayoutPanel.Location = new System.Drawing.Point(27, 52);
            this.UpgradeSummaryflowLayoutPanel.Margin = new Padding(2);
            this.UpgradeSummaryflowLayoutPanel.Name = "UpgradeSummaryflowLayoutPanel";
            this.UpgradeSummaryflowLayoutPanel.Size = new System.Drawing.Size(518, 90);
            this.UpgradeSummaryflowLayoutPanel.TabIndex = 5;
            // 
            // AutoUpgradeSummary
            // 
            this.AutoUpgradeSummary.AutoSize = true;
            this.AutoUpgradeSummary.BackColor = System.Drawing.SystemColors.Window;
            this.AutoUpgradeSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AutoUpgradeSummary.Font = new System.Drawing.Font("Tahoma", 10F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoUpgradeSummary.ForeColor = System.Drawing.Color.Black;
            this.AutoUpgradeSummary.Location = new System.Drawing.Point(2, 2);
            this.AutoUpgradeSummary.Margin = new Padding(2);
            this.AutoUpgradeSummary.Name = "AutoUpgradeSummary";
            this.AutoUpgradeSummary.ReadOnly = true;
            this.AutoUpgradeSummary.Size = new System.Drawing.Size(515, 50);
            this.AutoUpgradeSummary.TabIndex = 0;
            this.AutoUpgradeSummary.Text = "";
            this.AutoUpgradeSummary.SelectionChanged += new EventHandler(RichTextBox_SelectionEvent);
            // 
            // UpgradedFilePath
            // 
            this.UpgradedFilePath.ActiveLinkColor = System.Drawing.Color.Black;
            this.UpgradedFilePath.AutoSize = true;
            this.UpgradedFilePath.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UpgradedFilePath.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.UpgradedFilePath.LinkColor = System.Drawing.Color.Blue;
            this.UpgradedFilePath.Location = new System.Drawing.Point(2, 54);
            this.UpgradedFilePath.Margin = new Padding(2, 0, 2, 0);
            this.UpgradedFilePath.Name = "UpgradedFilePath";
            this.UpgradedFilePath.Size = new System.Drawing.Size(59, 14);
            this.UpgradedFilePath.TabIndex = 1;
            this.UpgradedFilePath.TabStop = true;
            this.UpgradedFilePath.Text = "linkLabel1";
            this.UpgradedFilePath.Visible = false;
            this.UpgradedFilePath.VisitedLinkColor = System.Drawing.Color.Black;
            this.UpgradedFilePath.LinkClicked += new LinkLabelLinkClickedEventHandler(this.FielinkLabe_LinkClicked);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(200, 100);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // fileDiagFinalRessultScreenTopPanel
            // 
            this.fileDiagFinalRessultScreenTopPanel.Controls.Add(this.tableLayoutPanel1);
            this.fileDiagFinalRessultScreenTopPanel.Dock = DockStyle.Fill;
            this.fileDiagFinalRessultScreenTopPanel.Location = new System.Drawing.Point(0, 0);
            this.fileDiagFinalRessultScreenTopPanel.Margin = new System.Windows.Forms.Padding(2);
            this.fileDiagFinalRessultScreenTopPanel.Name = "fileDiagFinalRessultScreenTopPanel";
            this.fileDiagFinalRessultScreenTopPanel.Size = new System.Drawing.Size(572, 324);
            this.fileDiagFinalRessultScreenTopPanel.TabIndex = 12;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Controls.Add(this.content_flowLayoutPanel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.finalResPanelRow3flowLayoutPanel, 1, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            finalResRowstyleRow1 = new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.40285F);
            this.tableLayoutPanel1.RowStyles.Add(finalResRowstyleRow1);
            finalResRowstyleRow2 = new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 54.59716F);
            this.tableLayoutPanel1.RowStyles.Add(finalResRowstyleRow2);
            finalResRowstyleRow3 = new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 93F);
            this.tableLayoutPanel1.RowStyles.Add(finalResRowstyleRow3);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(572, 324);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // content_flowLayoutPanel
            // 
            this.content_flowLayoutPanel.Controls.Add(this.resultScreenlabel1);
            this.content_flowLayoutPanel.Controls.Add(this.resultPanellinkLabel);
            this.content_flowLayoutPanel.Dock = DockStyle.Fill;
            this.content_flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.content_flowLayoutPanel.Location = new System.Drawing.Point(30, 22);
            this.content_flowLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.content_flowLayoutPanel.Name = "content_flowLayoutPanel";
            this.content_flowLayoutPanel.Size = new System.Drawing.Size(510, 91);
            this.content_flowLayoutPanel.TabIndex = 0;
            // 
            // resultScreenlabel1
            // 
            this.resultScreenlabel1.AutoSize = true;
            this.resultScreenlabel1.Font = new System.Drawing.Font("Tahoma", 10.8F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultScreenlabel1.Location = new System.Drawing.Point(2, 0);
            this.resultScreenlabel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.resultScreenlabel1.Name = "resultScreenlabel1";
            this.resultScreenlabel1.Size = new System.Drawing.Size(445, 32);
            this.resultScreenlabel1.TabIndex = 0;
            this.resultScreenlabel1.Text = "That didn't work, but you can restore your file from backup";
            this.resultScreenlabel1.Visible = false;
            // 
            // resultPanellinkLabel
            // 
            this.resultPanellinkLabel.AutoSize = true;
            this.resultPanellinkLabel.MaximumSize = new System.Drawing.Size(506, 0);
            this.resultPanellinkLabel.Font = new Font("Tahoma", 10.15F);
            this.resultPanellinkLabel.Location = new System.Drawing.Point(4, 26);
            this.resultPanellinkLabel.Margin = new System.Windows.Forms.Padding(4, 8, 0, 0);
            this.resultPanellinkLabel.Name = "resultPanellinkLabel";
            this.resultPanellinkLabel.Size = new System.Drawing.Size(445, 17);
            this.resultPanellinkLabel.TabIndex = 1;
            this.resultPanellinkLabel.TabStop = true;
            this.resultPanellinkLabel.Text = "We successfully repaired your file. Your original file";
            this.resultPanellinkLabel.Visible = false;
            resultPanellinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(LearnmoreLink_LinkClicked);
            // 
            // finalResPanelRow3flowLayoutPanel
            // 
            this.finalResPanelRow3flowLayoutPanel.ColumnCount = 1;
            this.finalResPanelRow3flowLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.finalResPanelRow3flowLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            this.finalResPanelRow3flowLayoutPanel.Controls.Add(this.resultScrenActionButton, 0, 0);
            this.finalResPanelRow3flowLayoutPanel.Controls.Add(this.adrCreationTimelabel, 0, 1);
            this.finalResPanelRow3flowLayoutPanel.Dock = DockStyle.Fill;
            this.finalResPanelRow3flowLayoutPanel.Location = new System.Drawing.Point(30, 117);
            this.finalResPanelRow3flowLayoutPanel.Margin = new Padding(2);
            this.finalResPanelRow3flowLayoutPanel.Name = "finalResPanelRow3flowLayoutPanel";
            this.finalResPanelRow3flowLayoutPanel.RowCount = 3;
            this.finalResPanelRow3flowLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 42F));
            this.finalResPanelRow3flowLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.finalResPanelRow3flowLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.finalResPanelRow3flowLayoutPanel.Size = new Size(510, 111);
            this.finalResPanelRow3flowLayoutPanel.TabIndex = 2;
            // 
            // resultScrenActionButton
            // 
            this.resultScrenActionButton.Anchor = AnchorStyles.Top;
            this.resultScrenActionButton.BackColor = Color.FromArgb(5, 83, 147);
            this.resultScrenActionButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.resultScrenActionButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(5, 83, 147);
            this.resultScrenActionButton.FlatAppearance.BorderSize = 0;
            this.resultScrenActionButton.FlatAppearance.CheckedBackColor = Color.FromArgb(5, 83, 147);
            this.resultScrenActionButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.resultScrenActionButton.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultScrenActionButton.ForeColor = System.Drawing.Color.White;
            this.resultScrenActionButton.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.resultScrenActionButton.Location = new System.Drawing.Point(187, 2);
            this.resultScrenActionButton.Margin = new Padding(0, 2, 2, 0);
            this.resultScrenActionButton.Name = "resultScrenActionButton";
            this.resultScrenActionButton.Size = new System.Drawing.Size(133, 32);
            this.resultScrenActionButton.TabIndex = 1;
            this.resultScrenActionButton.Text = RES_SCREEN_OPENCOMPANYFIE_BU;
            this.resultScrenActionButton.UseVisualStyleBackColor = true;
            this.resultScrenActionButton.Visible = false;
            resultScrenActionButton.Click += new EventHandler(ResultScrenActionButton_Click);
            // 
            // adrCreationTimelabel
            // 
            this.adrCreationTimelabel.Anchor = AnchorStyles.Top;
            this.adrCreationTimelabel.AutoSize = true;
            this.adrCreationTimelabel.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.adrCreationTimelabel.Location = new System.Drawing.Point(249, 39);
            this.adrCreationTimelabel.Margin = new System.Windows.Forms.Padding(25, 0, 2, 2);
            this.adrCreationTimelabel.Name = "adrCreationTimelabel";
            this.adrCreationTimelabel.Size = new System.Drawing.Size(35, 13);
            this.adrCreationTimelabel.TabIndex = 0;
            this.adrCreationTimelabel.Text = "label2";
            this.adrCreationTimelabel.Visible = false;
            // 
            // FDTScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(572, 324);
            this.Controls.Add(this.FileSelectPanel);
            this.Controls.Add(this.NDTResultsUserQueryPanel);
            this.Controls.Add(this.ShareFoldersQueryPanel);
            this.Controls.Add(this.AdvancedPanel);
            this.Controls.Add(this.RemoteHostPanel);
            this.Controls.Add(this.NoSuccessPanel);
            this.Controls.Add(this.UploadPanel);
            this.Controls.Add(this.FileFixedPanel);
            this.Controls.Add(this.CustomerInfoPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.DiagnoseRepairPanel);
            this.Controls.Add(this.LoginPanel);
            this.Controls.Add(ESDowngradeStartingPanel);
            this.Controls.Add(ESDowngradeConfirmationPanel);
            this.Controls.Add(ESDowngradeProgressBarPanel);
            this.Controls.Add(ESDowngradeGeneralPanel);
            this.Controls.Add(NWSettingsHelpLink);
            this.Controls.Add(TopLabel);
            this.Controls.Add(AutoupgradePanel);
            this.Controls.Add(AutoupgradeResultPanel);
            this.Controls.Add(this.fileDiagFinalRessultScreenTopPanel);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FDTScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuickBooks Desktop File Doctor";
            this.Deactivate += new System.EventHandler(this.FDTScreen_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FDTScreen_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FDTScreen_FormClosed);
            this.Load += new System.EventHandler(this.FDTScreen_Load);

            this.FileSelectPanel.ResumeLayout(false);
            this.FileSelectPanel.PerformLayout();
            this.fileSelecttableLayoutPanel.ResumeLayout(false);

            this.fileSelecttableLayoutPanel.PerformLayout();
            this.fileSelectRow1flowLayoutPanel.ResumeLayout(false);
            this.fileSelectRow1flowLayoutPanel.PerformLayout();
            this.fileSelectRow2flowLayoutPanel.ResumeLayout(false);
            this.fileSelectRow2flowLayoutPanel.PerformLayout();
            this.fileDiagOptionflowLayoutPanel.ResumeLayout(false);
            this.fileDiagOptionflowLayoutPanel.PerformLayout();
            this.fileSelectadvanceOptionflowLayoutPanel.ResumeLayout(false);
            this.fileSelectadvanceOptionflowLayoutPanel.PerformLayout();
            this.FileFixedPanel.ResumeLayout(false);
            this.FileFixedPanel.PerformLayout();
            this.LoginPanel.ResumeLayout(false);
            this.loginPaneltableLayoutPanel.ResumeLayout(false);
            this.loginPaneltableLayoutPanel.PerformLayout();
            this.loginPanelTableLayoutPanel2.ResumeLayout(false);
            this.loginPanelUserIflowLayoutPanel1.ResumeLayout(false);
            this.loginPanelUserIflowLayoutPanel1.PerformLayout();
            this.loginPanelPwdflowLayoutPanel1.ResumeLayout(false);
            this.loginPanelPwdflowLayoutPanel1.PerformLayout();
            this.ESDowngradeStartingPanel.ResumeLayout(false);
            this.ESDowngradeStartingTableLayoutPanel.ResumeLayout(false);
            this.ESDowngradeStartingTableLayoutPanel.PerformLayout();
            this.ESDowngradeStartingTableLayoutPanel2.ResumeLayout(false);
            this.ESDowngradeStartingTableLayoutPanel2.PerformLayout();
            this.ESDowngradeConfirmationPanel.ResumeLayout(false);
            this.ESDowngradeConfirmationTableLayoutPanel.ResumeLayout(false);
            this.ESDowngradeConfirmationTableLayoutPanel.PerformLayout();
            this.ESDowngradeProgressBarPanel.ResumeLayout(false);
            this.ESDowngradeProgressBarflowLayoutPanel.ResumeLayout(false);
            this.ESDowngradeProgressBarflowLayoutPanel.PerformLayout();
            this.ESDowngradeGeneralPanel.ResumeLayout(false);
            this.ESDowngradeGeneralTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ESDowngradePicBox)).EndInit();
            this.CustomerInfoPanel.ResumeLayout(false);
            this.CustomerInfoPanel.PerformLayout();
            this.DiagnoseRepairPanel.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel6.PerformLayout();
            this.UploadPanel.ResumeLayout(false);
            this.NoSuccessPanel.ResumeLayout(false);
            this.FixFailedADRInnerPanel.ResumeLayout(false);
            this.FixFailedADRInnerPanel.PerformLayout();
            this.MissingNameFixFailInnerPanel.ResumeLayout(false);
            this.MissingNameFixFailInnerPanel.PerformLayout();
            this.FixFailedADRUploadInnerPanel.ResumeLayout(false);
            this.FixFailedADRUploadInnerPanel.PerformLayout();
            this.FixFailedUploadInnerPanel.ResumeLayout(false);
            this.FixFailedUploadInnerPanel.PerformLayout();
            this.FixFailedInnerPanel.ResumeLayout(false);
            this.FixFailedInnerPanel.PerformLayout();
            this.AdvancedPanel.ResumeLayout(false);
            this.AdvancePannelflowLayoutPanel3.ResumeLayout(false);
            this.AdvancePannelflowLayoutPanel3.PerformLayout();
            this.AdvancePannelflowLayoutPanel2.ResumeLayout(false);
            this.AdvancePannelflowLayoutPanel2.PerformLayout();
            this.AdvancePanelflowLayoutPanel1.ResumeLayout(false);
            this.AdvancePanelflowLayoutPanel1.PerformLayout();
            this.RemoteHostPanel.ResumeLayout(false);
            this.RemoteHostPanel.PerformLayout();
            this.NDTResultsUserQueryPanel.ResumeLayout(false);
            this.NDTResultsUserQueryPanel.PerformLayout();
            this.ShareFoldersQueryPanel.ResumeLayout(false);
            this.ShareFoldersQueryPanel.PerformLayout();
            this.BottomPanel.ResumeLayout(false);
            this.bottomPaneltableLayout.ResumeLayout(false);
            this.bottomPanelflowLayoutPanel1.ResumeLayout(false);
            this.bottomPanelflowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpPictureBox1)).EndInit();
            this.bottomPanelRightflowLayoutPanel.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.AutoupgradePanel.ResumeLayout(false);
            this.AutoupgradePanel.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.AutoupgradeResultPanel.ResumeLayout(false);
            this.UgradeNoNewQBflowLayoutPanel.ResumeLayout(false);
            this.UgradeNoNewQBflowLayoutPanel.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.UpgradeMultiQBflowLayoutPanel.ResumeLayout(false);
            this.UpgradeMultiQBflowLayoutPanel.PerformLayout();
            this.UpgradeSummaryflowLayoutPanel.ResumeLayout(false);
            this.UpgradeSummaryflowLayoutPanel.PerformLayout();
            this.fileDiagFinalRessultScreenTopPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.content_flowLayoutPanel.ResumeLayout(false);
            this.content_flowLayoutPanel.PerformLayout();
            this.finalResPanelRow3flowLayoutPanel.ResumeLayout(false);
            this.finalResPanelRow3flowLayoutPanel.PerformLayout();

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
