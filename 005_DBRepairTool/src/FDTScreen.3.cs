/*
 * Builds the form's final result screen. It sets the success heading and sub-heading, decides
 * whether the action button that relaunches the executable is shown, and, when the network check
 * ran, turns the controller's NetworkCheckStatus into bullet strings laid out in a newly built
 * flow panel. ParseNetworkResultForDisplay fills the shared m_NetworkResultDispParams list, and
 * AddNetworkResultWidgets passes that list's count to ResizeAndSetNetworkResultWidgest. That
 * method measures each text with GetControlDrawSize to size the controls, grows the top panel,
 * moves the bottom panel and enlarges the window when needed. Firewall texts come from a
 * dictionary that InitWindowsFirewallMessages fills; without it GetWindowsFirewallMessage falls
 * back to a generic line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Utilities;
using System.ServiceProcess;
using NetworkRepairCore;

namespace DBRepairTool
{
    public partial class FDTScreen : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gives keyboard focus to the action button when it is visible, and otherwise to the
        /// Cancel button, so the focused button is always one that is on screen.
        /// </summary>
        private void doFinalScreenSetButtonFocus()
        {
            if (resultScrenActionButton.Visible == false)
            {
                CancelBtn.Focus();
            }
            else
            {
                this.resultScrenActionButton.Focus();
            }
        }

        /// <summary>
        /// Sets up the success screen after a file repair. With bADR true, the sub-heading becomes
        /// the fixed QBFD_RESULT_SUBHEADING_QB_RUNNING text with no link area. With bADR false, the
        /// result rows are resized and the sub-heading names the company file, with the phrases
        /// 'Find out more' and 'here' passed to AddLinks.
        /// </summary>
        private void doFinalScreenSpecificChanges(bool bADR = false)
        {
            string exefile = m_controller.GetQBWExe();
            log.Info("###@QBw file : " + exefile);
            resultScreenlabel1.Text = QBFD_RESULT_HEADING_LETSBACK_TO_WORK;
            if (!bADR)
            {
                this.finalResRowstyleRow1.Height = 60.40285f;
                this.finalResRowstyleRow2.Height = 45.59716f;
                this.finalResRowstyleRow3.Height = 95f;
                // FileInfo.Name drops the folder, so a company file at C:\Data\Books.dat is shown
                // as Books.dat. The literal "file" fills placeholder {0} of the format string and
                // the short name fills {1}.
                string str = string.Format(QBFD_RESULT_SUBHEADING_FIX_SUCCESS, "file", new System.IO.FileInfo(m_controller.m_DBCore.bCompanyFileName).Name);
                AddLinks(ref resultPanellinkLabel, str, new object[] { "Find out more", "here" });

            }
            else
            {
                resultPanellinkLabel.Text = QBFD_RESULT_SUBHEADING_QB_RUNNING;
                // An empty LinkArea keeps any part of the plain running message from being shown
                // as a link.
                resultPanellinkLabel.LinkArea = new LinkArea(0,0);
            }

            // The action button appears only when the controller returns a path and a file really
            // exists there. Otherwise the button is hidden and qbwExepath is cleared, and
            // ResizeAndSetNetworkResultWidgest checks qbwExepath again later.
            if ((string.IsNullOrEmpty(exefile) == false) && System.IO.File.Exists(exefile))
            {
                log.Info("QBW exe found :" + exefile);

                resultScrenActionButton.SuspendLayout();
                this.qbwExepath = exefile;
                // Util.DeleteRunningQBProcs is called with the executable path. Both outcomes give
                // the button the same caption; a false return also sets the heading again
                // alongside it.
                if (!Util.DeleteRunningQBProcs(true, exefile))
                {
                    this.resultScrenActionButton.Text = RES_SCREEN_GOBACKTOQB_BU;
                    this.resultScreenlabel1.Text = QBFD_RESULT_HEADING_LETSBACK_TO_WORK;                    
                }
                else
                {
                    this.resultScrenActionButton.Text = RES_SCREEN_GOBACKTOQB_BU;
                }
                log.Info(string.Format(" before resize resultScrenActionButton size {0} : {1}", this.resultScrenActionButton.Size.Width, this.resultScrenActionButton.Size.Height));
                // The button is refit to its caption: the new width is the measured text width
                // plus 40 px and the height is unchanged, so a caption measuring 120 px gives a
                // 160 px button. Layout is suspended around the change so the resize is applied in
                // one pass.
                var actionButtonDimensions = GetControlDrawSize(this.resultScrenActionButton.Handle, this.resultScrenActionButton.Text, this.resultScrenActionButton.Font);
                this.resultScrenActionButton.Size = new Size(actionButtonDimensions.Width + 40, this.resultScrenActionButton.Height);
                log.Info(string.Format(" after resize resultScrenActionButton size {0} : {1}", this.resultScrenActionButton.Size.Width, this.resultScrenActionButton.Size.Height));
                resultScrenActionButton.ResumeLayout(false);
                resultScrenActionButton.PerformLayout();
                resultScrenActionButton.Focus();
                resultScrenActionButton.Visible = true;
            }
            else
            {
                log.Info("####qbw not found");
                resultScrenActionButton.Visible = false;
                qbwExepath = null;
            }
        
            // Passing TOP_TEXT_SUCCESS makes SetResultLabel colour the top label green, and
            // CLOSE_TEXT becomes the Cancel button caption.
            SetResultLabel(TOP_TEXT_SUCCESS, CLOSE_TEXT);
            // Focus falls back to Cancel when no executable was found, because a hidden button
            // cannot take focus.
            if (resultScrenActionButton.Visible == false)
            {
                CancelBtn.Focus();
            }
        }

        /// <summary>
        /// Shrinks the form and lifts the bottom panel by m_resizeHeight, then zeroes it so a
        /// repeated call does nothing. A value of 0 or below changes nothing. For example, a 600 px
        /// form with m_resizeHeight 150 becomes 450 px, and the bottom panel rises 150 px.
        /// </summary>
        private void RemoveNWResultsIfNeeded()
        {
            if (m_resizeHeight > 0)
            {
                this.Size = new Size(this.Size.Width, this.Size.Height - m_resizeHeight);
                BottomPanel.Location = new Point(BottomPanel.Location.X, BottomPanel.Location.Y - m_resizeHeight);
                m_resizeHeight = 0;
            }
        }

        private void AddNWResultsIfNeeded()
        {
            // Parsing must run before the widgets are built, because the widget builder sizes
            // itself from the number of lines collected.
            if (m_controller.RunNDT)
            {
                
                ParseNetworkResultForDisplay();
                AddNetworkResultWidgets();
            }

        }

        /// <summary>
        /// Appends one bullet line per failed network check to m_NetworkResultDispParams without
        /// clearing it first, so new lines add to whatever the list already holds. Nothing is added
        /// when NetworkCheckStatus is null or the controller's FileDiagnosis flag is set.
        /// </summary>
        private void ParseNetworkResultForDisplay()
        {
            string strServer = "";
            string strSupport = "";
            // The location suffix depends on where the company file lives: a remote file names the
            // host from MachineHostName, and a local file says 'this computer'. A remote file with
            // an empty host name leaves both suffixes empty. strServer starts with a space because
            // it is appended straight after a message word.
            if(!m_controller.IsFileLocal())
            {
                if(m_controller.MachineHostName().Length > 0)
                {
                    strServer = " on '" + m_controller.MachineHostName() + "'.";
                    strSupport = "on '" + m_controller.MachineHostName() + "'.";
                }
            }
            else
            {
                strServer = " on this computer.";
                strSupport = "on this computer.";
            }
               

            if (m_controller .NetworkCheckStatus != null  && !m_controller.FileDiagnosis )
            {
                
                // Hosting mode, folder write access and folder sharing are reported only when the
                // file is not on a remote hosting server. The hosting-mode and sharing checks are
                // further skipped on a workstation.
                if (!m_controller.NetworkCheckStatus.RemoteHostingServer)
                {
                    if (!m_controller.NetworkCheckStatus.HostingMode && !m_controller.m_NWCore.IsWorkStation())
                    {
                        m_NetworkResultDispParams.Add("* Hosting Mode is OFF.");
                    }

                    if (!m_controller.NetworkCheckStatus.FileDirWritable)
                    {
                        m_NetworkResultDispParams.Add("* Folder containing company file is not writable  " + strSupport);
                    }

                    if (!m_controller.m_NWCore.IsWorkStation() && !m_controller.NetworkCheckStatus.IsCompanyFileFolderShared)
                    {
                        m_NetworkResultDispParams.Add("* Folder containing company file is not shared.");
                    }
                }
                if (!m_controller.NetworkCheckStatus.NetworkConnectivity)
                {
                    m_NetworkResultDispParams.Add("* No network connectivity.");
                }

                if (!m_controller.NetworkCheckStatus.ReverseIPLookup && !m_controller.m_NWCore.IsWorkStation())
                {
                    m_NetworkResultDispParams.Add("* Network problem: IP reverse lookup has failed.");
                }

                // When the port-finder check reports NotRunning on a non-workstation, the service
                // is looked up by name and, if stopped, a start is attempted with 500 passed to
                // SvcMgr.StartService. It is reported as not running only if it is still stopped
                // after that attempt, or if no service object was returned.
                if (m_controller.NetworkCheckStatus.PortFinderService == ConnectivityStatus.NotRunning
                    && !m_controller.m_NWCore.IsWorkStation())
                {
                    ServiceController svcController = SvcMgr.GetServiceControlObject("QBCFMonitorService");
                    if (svcController != null)
                    {
                        if (!SvcMgr.isRunning(svcController))
                        {
                            SvcMgr.StartService(svcController, 500);
                        }
                        if (!SvcMgr.isRunning(svcController))
                        {
                            m_NetworkResultDispParams.Add("* QBCFMonitorService not running" + strServer);
                        }
                    }
                    else
                    {
                        m_NetworkResultDispParams.Add("* QBCFMonitorService not running" + strServer);
                    }
                }

                // An unreachable database service produces one of three lines. A non-workstation
                // names the manager service as not running. On a workstation, a host that answers
                // points at the server process, and a host that does not answer points at the
                // machine itself.
                if (!m_controller.NetworkCheckStatus.DBServiceReachable)
                {
                    
                    if (!m_controller.m_NWCore.IsWorkStation())
                    {
                        m_NetworkResultDispParams.Add("* QBDBMgrN not running" + strServer);
                    }
                    else if(m_controller.NetworkCheckStatus.HostIsReachable )
                    {
                        m_NetworkResultDispParams.Add("* QBDBServer unreachable, Looks like QBDBServer is down. Order to resolve this issue, please run this tool on the Server machine.");
                    }
                    else
                    {
                        m_NetworkResultDispParams.Add("* Server/Host machine is down, Please check the Server/Host machine status");
                    }
                }

                // Only the Blocking, FilePermission and UnknownError states produce a line, each
                // mapped through m_firewallMessages. Any other firewall state adds nothing here.
                if (m_controller.NetworkCheckStatus.WindowsFirewall == FirewallStatus.FilePermission || m_controller.NetworkCheckStatus.WindowsFirewall ==  FirewallStatus.Blocking || m_controller.NetworkCheckStatus.WindowsFirewall == FirewallStatus.UnknownError)
                {

                    m_NetworkResultDispParams.Add(GetWindowsFirewallMessage(m_controller.NetworkCheckStatus.WindowsFirewall ));
                }

                // Each third-party firewall name becomes its own bullet, and a null list adds
                // none.
                if (m_controller.NetworkCheckStatus.ThirdPartyFirewall != null)
                {
                    foreach (string prod in m_controller.NetworkCheckStatus.ThirdPartyFirewall)
                    {
                        m_NetworkResultDispParams.Add("* " + prod + " on this computer and may be blocking QuickBooks.");
                    }
                }

                // On a non-workstation, each port status string is listed as it is. On a
                // workstation, any non-null list, even an empty one, becomes a single line asking
                // for the tool to be run on the server.
                if (m_controller.NetworkCheckStatus.PortsStatus != null)
                {
                    if(!m_controller.m_NWCore.IsWorkStation())
                    {
                        foreach (string prodE in m_controller.NetworkCheckStatus.PortsStatus)
                        {
                            m_NetworkResultDispParams.Add("* " + prodE);
                        }
                    }
                    else
                    {
                        m_NetworkResultDispParams.Add("* QB Server ports are down, please run this tool in the Server machine.");
                    }
                }

                string blockingProcessInfo = "";
                // GetBlockingPortsInfo fills blockingProcessInfo through its out parameter; only a
                // false return adds that text as a bullet.
                if (!m_controller.GetBlockingPortsInfo(out blockingProcessInfo))
                {
                    m_NetworkResultDispParams.Add("*" + blockingProcessInfo);
                }


                // The hosting mode type is matched by an exact, case-sensitive comparison with
                // "hostingprocess".
                if (m_controller.NetworkCheckStatus.HostingModeType == "hostingprocess")
                {
                    string s = "* NonRecommened mode or Alternative setup is on";
                    m_NetworkResultDispParams.Add(s);
                }

            }
        }

        private void AddNetworkResultWidgets()
        {
            // The widgets are built only when the list exists. An empty list still goes through
            // with count 0, which shows the all-clear message.
            if (m_NetworkResultDispParams != null)
            {
                this.ResizeAndSetNetworkResultWidgest(m_NetworkResultDispParams.Count);
            }
        }

        /// <summary>
        /// Measures the size of text drawn in font f on the control's window, using a Graphics
        /// created from its handle and disposed by the using block. ToSize truncates the SizeF, so
        /// 120.7 x 14.9 becomes 120 x 14. Reading Handle creates the control's window if it does
        /// not exist yet.
        /// </summary>
        Size GetControlDrawSize(IntPtr handle, String text, Font f)
        {
            Size sz;
            using (Graphics g = Graphics.FromHwnd(handle))
                sz = g.MeasureString(text, f).ToSize();
            return sz;
        }

        /// <summary>
        /// Hides the top label and builds a new panel of network results, then resizes the form to
        /// fit it. count is the number of bullet lines: 0 shows an all-clear paragraph; otherwise
        /// an intro paragraph, the bullet list, a help link and a firewall and port status label
        /// follow. The child controls are created anew on each call, and total_ctlheight collects
        /// their heights for the window sizing at the end.
        /// </summary>
        private void ResizeAndSetNetworkResultWidgest(int count)
        {
            this.TopLabel.Visible = false;
            int total_ctlheight = 0;
            // The RTF header declares Tahoma as font 0 and opens a bold paragraph at \fs19, which
            // is 9.5 points because RTF sizes are in half-points. rtfMessageDefault turns bold
            // off, so each message is built as start, bold part, rtfMessageDefault, regular part,
            // then \par}.
            String rtfMessageStart = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fnil\fcharset0 Tahoma;}}" + @"\uc1" + @"\pard\b" + @"\f0" + @"\fs19 ";
            String rtfMessageDefault = @"\b0" + @"\f0" + @"\fs19";
            this.NetworkResultDetail = new System.Windows.Forms.RichTextBox();
            this.NetworkResultSummary = new System.Windows.Forms.RichTextBox();
            this.NetworkResultSummaryTitle = new System.Windows.Forms.Label();
            this.NetworkResultSupportLink = new System.Windows.Forms.LinkLabel();
            networkResultBodyRichTextBox = new System.Windows.Forms.RichTextBox();
            NetworkResultForFirewallPortOpenStatus = new System.Windows.Forms.Label();
            networkResultPanelflowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            // The flow panel stays suspended while its children are added, and is resumed only
            // after it has been placed in tableLayoutPanel1.
            networkResultPanelflowLayoutPanel.SuspendLayout();
            // networkResultPanelflowLayoutPanel
            
            String strBeginCustomCaseDiagnostic = "";
            String strFinishCustomCaseDiagnostic = "";
            String strDetailCustomText = "";
            // The database port read here is added to the port status label later, but only when
            // it is positive on a non-workstation.
            int defaultPort = m_controller.m_NWCore.getdbPort();

            networkResultPanelflowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // The panel is 80 px narrower than the stored window width, and its children are 5 or
            // 10 px narrower than the panel. For example, a 600 px window gives a 520 px panel and
            // children of 515 or 510 px.
            networkResultPanelflowLayoutPanel.Size = new System.Drawing.Size(m_WindowSize.Width - 80, 400);
            networkResultPanelflowLayoutPanel.Name = "loginPanelUserIflowLayoutPanel1";
            networkResultPanelflowLayoutPanel.TabIndex = 0;
            networkResultPanelflowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;

            NetworkResultDetail.BackColor = System.Drawing.Color.White;
            NetworkResultDetail.ForeColor = System.Drawing.Color.Maroon;
            NetworkResultDetail.BorderStyle = BorderStyle.None;
            NetworkResultDetail.Name = "NetworkResultDetail";
            NetworkResultDetail.ScrollBars = RichTextBoxScrollBars.None;
            NetworkResultDetail.TabIndex = 0;
            NetworkResultDetail.Text = "";
            NetworkResultDetail.ReadOnly = true;
            NetworkResultDetail.Multiline = true;
            NetworkResultDetail.BorderStyle = BorderStyle.None;

            NetworkResultSupportLink.AutoSize = false;
            NetworkResultSupportLink.Name = "NetworkResultSupportLink";
            NetworkResultSupportLink.Size = new System.Drawing.Size(networkResultPanelflowLayoutPanel.Size.Width - 5, 40);
            NetworkResultSupportLink.Font = new System.Drawing.Font("Tahoma", 9.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            NetworkResultSupportLink.Text = "See how to fix these problems";
            // Clicking the link opens the network help article through
            // NetworkResultSummary_LinkClicked.
            NetworkResultSupportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(NetworkResultSummary_LinkClicked);

            
            NetworkResultSummary.BackColor = System.Drawing.Color.White;
            NetworkResultSummary.BorderStyle = BorderStyle.None;
            NetworkResultSummary.ScrollBars = RichTextBoxScrollBars.None;
            NetworkResultSummary.Name = "NetworkResultSummary";
            NetworkResultSummary.Size = new System.Drawing.Size(networkResultPanelflowLayoutPanel.Size.Width - 5, 80);
            NetworkResultSummary.TabIndex = 220;
            NetworkResultSummary.MaxLength = 10;
            NetworkResultSummary.Multiline = true;
            string strResultHeading = "Here's what we found:";

            NetworkResultSummaryTitle.Name = "NetworkResultSummaryTitle";            
            NetworkResultSummaryTitle.AutoSize = true;
            NetworkResultSummaryTitle.AutoSize = true;
            NetworkResultSummaryTitle.Font = new System.Drawing.Font("Tahoma", 9.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            NetworkResultSummaryTitle.TabIndex = 220;
            NetworkResultSummaryTitle.Text = strResultHeading;
            NetworkResultSummaryTitle.Margin = new Padding(0, 10, 0, 5);

            networkResultBodyRichTextBox.BackColor = System.Drawing.SystemColors.Window;
            networkResultBodyRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            networkResultBodyRichTextBox.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            networkResultBodyRichTextBox.Name = "AutoUpgradeNoterichTextBox1";
            networkResultBodyRichTextBox.ReadOnly = true;
            networkResultBodyRichTextBox.Size = new System.Drawing.Size(networkResultPanelflowLayoutPanel.Size.Width - 5, 80);
            networkResultBodyRichTextBox.TabIndex = 0;
            networkResultBodyRichTextBox.Multiline = true;
            networkResultBodyRichTextBox.SelectionChanged += new EventHandler(RichTextBox_SelectionEvent);
          

            NetworkResultForFirewallPortOpenStatus.Name = "NetworkResultForFirewallPortOpenStatus";
            NetworkResultForFirewallPortOpenStatus.Size = new System.Drawing.Size(networkResultPanelflowLayoutPanel.Size.Width - 5, 40);
            NetworkResultForFirewallPortOpenStatus.Font = new System.Drawing.Font("Tahoma", 9.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            NetworkResultForFirewallPortOpenStatus.Text = " ";
            NetworkResultForFirewallPortOpenStatus.ForeColor = Color.Green;

            // The "Here's what we found" title is added only when the combined file-and-network
            // option is off; with it on, a file diagnosis that did not succeed adds the note on
            // restoring the backup instead.
            if (!m_controller.m_bOptionFileAndNetwork)
            {
                NetworkResultSummaryTitle.Text = strResultHeading;
                networkResultPanelflowLayoutPanel.Controls.Add(NetworkResultSummaryTitle);
            }
            else if (this.TopLabel.Text != TOP_TEXT_SUCCESS)
            {
                NetworkResultSummaryTitle.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                NetworkResultSummaryTitle.Text = "Note: Be sure to run File Doctor again after restoring your backup";
                // The note label is sized to its measured text plus 10 px in each direction, so
                // text measuring 300 x 15 gives a 310 x 25 label.
                var s = GetControlDrawSize(NetworkResultSummaryTitle.Handle, NetworkResultSummaryTitle.Text, NetworkResultSummaryTitle.Font);
                NetworkResultSummaryTitle.Size = new Size(s.Width +10 , s.Height + 10);
                networkResultPanelflowLayoutPanel.Controls.Add(NetworkResultSummaryTitle);
            }

            // With no findings, the body shows one bold all-clear sentence, with its newlines
            // removed before it goes into the RTF string. Its height is the measured sentence
            // line, plus the measured line of a single space (both custom strings are still empty
            // here), plus 30 px.
            if (count == 0)
            {
                strDetailCustomText = "\nEverything is set up correctly for accessing your company file from other \ncomputers on the network.";
               
                strDetailCustomText = strDetailCustomText.Replace("\n", "");
                strDetailCustomText = strDetailCustomText.Replace("\n", "");
                networkResultBodyRichTextBox.Rtf = rtfMessageStart + strDetailCustomText + rtfMessageDefault + @"\par}";
                networkResultBodyRichTextBox.Rtf = rtfMessageStart + strDetailCustomText + rtfMessageDefault + @"\par}";
                int textDisplayHeight = GetControlDrawSize(networkResultBodyRichTextBox.Handle, strDetailCustomText, NetworkResultDetail.SelectionFont).Height;
                textDisplayHeight += GetControlDrawSize(networkResultBodyRichTextBox.Handle, strBeginCustomCaseDiagnostic + " " + strFinishCustomCaseDiagnostic , NetworkResultDetail.Font).Height +30;

                networkResultBodyRichTextBox.Size = new Size(networkResultPanelflowLayoutPanel.Size.Width - 10, textDisplayHeight);
                // In this branch, total_ctlheight counts only the title and the body.
                total_ctlheight = NetworkResultSummaryTitle.Size.Height + textDisplayHeight;

                networkResultPanelflowLayoutPanel.Controls.Add(networkResultBodyRichTextBox);
            }
            else
            {
                if (!m_controller.m_bOptionFileAndNetwork)
                {
                    strBeginCustomCaseDiagnostic = "\nRepair the following network problems ";

                    strFinishCustomCaseDiagnostic = "\\n before accessing your company file from" ;
                    strDetailCustomText = "other computers on the network.";
                }
                else
                {
                    strBeginCustomCaseDiagnostic = "\nRepair the following network problems " ;

                    strFinishCustomCaseDiagnostic = "\\n before accessing your company file from";
                    strDetailCustomText = "other computers on the network.";
                }

                // The intro is the bold part and the finish and detail texts are the regular part,
                // separated by rtfMessageDefault.
                strBeginCustomCaseDiagnostic = strBeginCustomCaseDiagnostic.Replace("\n", "");
                strFinishCustomCaseDiagnostic = strFinishCustomCaseDiagnostic.Replace("\n", " ");
                strDetailCustomText = strDetailCustomText.Replace("\n", " ");
                String rtfMessage = rtfMessageStart + strBeginCustomCaseDiagnostic + rtfMessageDefault + strFinishCustomCaseDiagnostic + " "
                + strDetailCustomText + @"\par}";
                networkResultBodyRichTextBox.Rtf = rtfMessage;
                // The body height is the intro measured as one unwrapped line, plus the remainder
                // measured as one line, plus 22 px.
                int textDisplayHeight = GetControlDrawSize(networkResultBodyRichTextBox.Handle, strBeginCustomCaseDiagnostic, NetworkResultDetail.SelectionFont).Height;
                textDisplayHeight += GetControlDrawSize(networkResultBodyRichTextBox.Handle, strFinishCustomCaseDiagnostic + " " + strDetailCustomText, NetworkResultDetail.Font).Height + 22;

                networkResultBodyRichTextBox.Size = new Size(networkResultPanelflowLayoutPanel.Size.Width - 10, textDisplayHeight);
                networkResultPanelflowLayoutPanel.Controls.Add(networkResultBodyRichTextBox);

                
                
                // The list height starts at 5 px and grows by each line's measured height plus 10.
                // The last line gets no trailing newline, so the box has no empty final row. For
                // example, three 14 px lines give 5 + 3 x 24 = 77, and the 20 added after the loop
                // makes 97 px.
                int DiagResultList_ctlheight = 5;
                int index = 0;
                foreach (String strPart in m_NetworkResultDispParams)
                {
                    if (index < m_NetworkResultDispParams.Count - 1)
                    {
                        this.NetworkResultDetail.AppendText(strPart + Environment.NewLine);
                    }
                    else
                    {
                        this.NetworkResultDetail.AppendText(strPart);
                    }
                    
                    index++;
                    DiagResultList_ctlheight = DiagResultList_ctlheight + GetControlDrawSize(NetworkResultDetail.Handle, strPart, NetworkResultDetail.Font).Height + 10;
                    log.Info(strPart);
                }
                DiagResultList_ctlheight = DiagResultList_ctlheight + 20;
                NetworkResultDetail.Size = new System.Drawing.Size(networkResultPanelflowLayoutPanel.Size.Width - 10, DiagResultList_ctlheight);
                NetworkResultDetail.Margin = new Padding(NetworkResultDetail.Margin.Left,
                    NetworkResultDetail.Margin.Top,
                    NetworkResultDetail.Margin.Right,
                    5);
                networkResultPanelflowLayoutPanel.Controls.Add(NetworkResultDetail);

                // The link keeps the width set earlier; its height becomes the measured text
                // height plus 22.
                Size sz1 = GetControlDrawSize(NetworkResultSupportLink.Handle, NetworkResultSupportLink.Text, NetworkResultSupportLink.Font);
                NetworkResultSupportLink.Size = new System.Drawing.Size(NetworkResultSupportLink.Size.Width, sz1.Height + 22);
                NetworkResultSupportLink.Padding = new Padding(0, 5, 0, 6);
                networkResultPanelflowLayoutPanel.Controls.Add(NetworkResultSupportLink);
               
                // The controller's FirewallExceptionStatus is the base text. On a non-workstation
                // with a positive port, the port number is added on a new line.
                NetworkResultForFirewallPortOpenStatus.Text = m_controller.NetworkCheckStatus.FirewallExceptionStatus;
                if(!m_controller.m_NWCore.IsWorkStation() && defaultPort > 0)
                {
                    NetworkResultForFirewallPortOpenStatus.Text = NetworkResultForFirewallPortOpenStatus.Text + "\nWe have refershed your port number. Your port number is " + 
                        defaultPort + ".";
                }



                // The label height is five times the measured text height, and its width is 10 px
                // less than the width set when the label was configured.
                sz1 = GetControlDrawSize(NetworkResultForFirewallPortOpenStatus.Handle, NetworkResultForFirewallPortOpenStatus.Text, NetworkResultForFirewallPortOpenStatus.Font);
                NetworkResultForFirewallPortOpenStatus.Size = new System.Drawing.Size(NetworkResultForFirewallPortOpenStatus.Size.Width - 10, sz1.Height * 5);
                NetworkResultForFirewallPortOpenStatus.Padding = new Padding(0, 8, 0, 0);
                networkResultPanelflowLayoutPanel.Controls.Add(NetworkResultForFirewallPortOpenStatus);

                // The total sums the title, body, list, link and status label heights plus 20, for
                // example 20 + 50 + 97 + 36 + 75 + 20 = 298.
                total_ctlheight = NetworkResultSummaryTitle.Size.Height + textDisplayHeight
                                                + DiagResultList_ctlheight + NetworkResultSupportLink.Size.Height + NetworkResultForFirewallPortOpenStatus.Size.Height + 20;
            }

            // qbwExepath is null when doFinalScreenSpecificChanges found no executable, so the
            // action button is also hidden on the network screen.
            if(string.IsNullOrEmpty (qbwExepath))
            {
                log.Info("@@@QuickBooks not found, disabled lunch quickbooks button");
                resultScrenActionButton.Visible = false;
            }

            // The top panel, the form and the bottom panel are suspended together, so the height
            // changes below are laid out in one pass.
            fileDiagFinalRessultScreenTopPanel.SuspendLayout();
            this.SuspendLayout();
            BottomPanel.SuspendLayout();
            
            tableLayoutPanel1.SuspendLayout();
            // With the combined option, the three row heights depend on m_issueRepaired, and the
            // third row gets far more room when nothing was repaired.
            if (m_controller.m_bOptionFileAndNetwork)
            {
                this.finalResRowstyleRow1.Height = m_controller.m_issueRepaired ? 45.40285f: 40.40285f;
                this.finalResRowstyleRow2.Height = m_controller.m_issueRepaired ? 60.59716f : 43.24324f;
                this.finalResRowstyleRow3.Height = m_controller.m_issueRepaired ? 95f : 240f;
            }

            // calc total height
            int currHeight = 0, totalHeight = 0;
            // In combined mode, the required height starts with the first two rows plus 25,
            // truncated, plus 35. For example, 45.40285 + 60.59716 + 25 = 131.00001, which gives
            // 131 + 35 = 166. The control total plus 20 is then added, and the top panel only
            // grows to this height, never shrinks.
            if (m_controller.m_bOptionFileAndNetwork)
            {
                float row1n2 = 25f + this.finalResRowstyleRow1.Height + this.finalResRowstyleRow2.Height ;
                totalHeight += (int)Math.Abs(row1n2) + 35;
            }

            
            totalHeight += total_ctlheight + 20;
            if (fileDiagFinalRessultScreenTopPanel.Size.Height < totalHeight)
            {
                fileDiagFinalRessultScreenTopPanel.Size = new Size(
                    fileDiagFinalRessultScreenTopPanel.Size.Width, totalHeight);
            }
            
     
            // The bottom panel gains 5 px on each call and is moved just below the top panel. The
            // window grows to the bottom panel's lower edge plus 55 when that exceeds the stored
            // window height; for example, Y 400 and height 60 give 515.
            BottomPanel.Size = new Size(BottomPanel.Size.Width, BottomPanel.Height + 5);
            BottomPanel.Location = new Point(1, fileDiagFinalRessultScreenTopPanel.Location.Y + fileDiagFinalRessultScreenTopPanel.Size.Height);
            currHeight += BottomPanel.Size.Height + BottomPanel.Location.Y + 55;
            if (m_WindowSize.Height < currHeight)
            {
                this.Size = new Size(m_WindowSize.Width, currHeight);
            }

            fileDiagFinalRessultScreenTopPanel.ResumeLayout(false);
            fileDiagFinalRessultScreenTopPanel.PerformLayout();

            BottomPanel.ResumeLayout(false);
            BottomPanel.PerformLayout();

            this.ResumeLayout(false);
            this.PerformLayout();

            // The row-3 panel is taken out of the table in every case. In combined mode with the
            // action button visible, that button is replaced by DiagnoseButton with the same
            // go-back caption, and the bottom column is narrowed by 8.
            tableLayoutPanel1.Controls.Remove(this.finalResPanelRow3flowLayoutPanel);
            if (m_controller.m_bOptionFileAndNetwork && this.resultScrenActionButton.Visible)
            {
                CancelBtn.Margin = new System.Windows.Forms.Padding(0, CancelBtn.Margin.Top, CancelBtn.Margin.Right, CancelBtn.Margin.Bottom);
                resultScrenActionButton.Visible = false;
                DiagnoseButton.Visible = true;
                DiagnoseButton.Text = RES_SCREEN_GOBACKTOQB_BU;
                DiagnoseButton.Font = new System.Drawing.Font("Tahoma", 8.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                bottomPanelTableColStyle1.Width = bottomPanelTableColStyle1.Width - 8;
                bottomPanelRightflowLayoutPanel.Padding = new Padding(6, 0, 0, 0);

                tableLayoutPanel1.Controls.Remove(this.finalResPanelRow3flowLayoutPanel);
                DiagnoseButton.AutoSize = true;
            }
            CancelBtn.Font = new System.Drawing.Font("Tahoma", 8.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            CancelBtn.TextAlign = ContentAlignment.MiddleCenter;

            // Without the combined option, the results panel replaces content_flowLayoutPanel at
            // column 1, row 1, spanning three rows. With it, the existing content stays, the
            // results start at row 2 spanning two rows, and the row-3 panel is kept at 25 px high.
            if (!m_controller.m_bOptionFileAndNetwork)
            {
                tableLayoutPanel1.Controls.Remove(this.content_flowLayoutPanel);
                tableLayoutPanel1.Controls.Add(this.networkResultPanelflowLayoutPanel, 1, 1);
                tableLayoutPanel1.SetRowSpan(this.networkResultPanelflowLayoutPanel, 3);
            }
            else
            {
                tableLayoutPanel1.Controls.Add(networkResultPanelflowLayoutPanel, 1, 2);
                tableLayoutPanel1.SetRowSpan(this.networkResultPanelflowLayoutPanel, 2);

                finalResPanelRow3flowLayoutPanel.SuspendLayout();
                finalResPanelRow3flowLayoutPanel.Size = new Size(finalResPanelRow3flowLayoutPanel.Size.Width, 25);
                finalResPanelRow3flowLayoutPanel.ResumeLayout(false);
                finalResPanelRow3flowLayoutPanel.PerformLayout();
            }
            

            // Layout resumes only after the results panel is in the table, so it is sized within
            // its table cell.
            networkResultPanelflowLayoutPanel.ResumeLayout(false);
            networkResultPanelflowLayoutPanel.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();

            if (m_controller.m_bOptionFileAndNetwork)
            {
                resultPanellinkLabel.Font = new System.Drawing.Font("Tahoma", 10.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }

            // Cancel is given DiagnoseButton's height so the two bottom buttons line up when both
            // are shown.
            if (DiagnoseButton.Visible)
            {
                CancelBtn.Size = new Size(CancelBtn.Size.Width, DiagnoseButton.Size.Height);
            }
        }

        /// <summary>
        /// The help URL is resolved by article key on each click, kept in NW_HELP_URL, and then
        /// opened.
        /// </summary>
        private void NetworkResultSummary_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NW_HELP_URL = QBUrlBundle.GetHelpUrl("article000536");
            Util.OpenURL(NW_HELP_URL);
        }


        /// <summary>
        /// Fills the lookup used by GetWindowsFirewallMessage with one text for each of three
        /// firewall states. Each call builds a new dictionary, so repeated calls do not fail on
        /// duplicate keys. An exception is only logged, and GetWindowsFirewallMessage copes with a
        /// missing or partly filled dictionary through its fallback.
        /// </summary>
        private void InitWindowsFirewallMessages()
        {
            try
            {
                m_firewallMessages = new Dictionary<FirewallStatus, string>();

                m_firewallMessages.Add(FirewallStatus.Blocking, "* Windows firewall is blocking QuickBooks");
                m_firewallMessages.Add(FirewallStatus.FilePermission, "* Windows firewall: Connection sharing not allowed");
                m_firewallMessages.Add(FirewallStatus.UnknownError, "* Unable to check Windows firewall status.");
            }
            catch (Exception ex)
            {
                log.Info("FDTScreen InitWindowsFirewallMessages Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the text mapped to result, or a generic line when the dictionary was never built
        /// or has no entry for that state.
        /// </summary>
        private string GetWindowsFirewallMessage(FirewallStatus result)
        {
            if (m_firewallMessages != null && m_firewallMessages.ContainsKey(result))
            {
                return m_firewallMessages[result];
            }
            return "* Unable to check Windows firewall confirguration.";
        }

        /// <summary>
        /// Always sets the top label, but sets the diagnosis label only for non-empty text, so
        /// passing "" keeps its current text. diagResultText must not be null, because its Length
        /// is read.
        /// </summary>
        void SetLabelText(string topText, string diagResultText)
        {
            this.TopLabel.Text = topText;
            if (diagResultText.Length > 0)
            {
                this.DiagnosisResultLabel.Text = diagResultText;
            }
        }

        /// <summary>
        /// Only the exact TOP_TEXT_SUCCESS string turns the label green, using an ordinal Equals.
        /// Any other text uses the system control text colour, and topText must not be null.
        /// </summary>
        void SetResultLabel(string topText, string cancelBtnText)
        {
            if (topText.Equals(TOP_TEXT_SUCCESS))
            {
                this.TopLabel.ForeColor = System.Drawing.Color.Green;
            }
            else
            {
                this.TopLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            }

            this.TopLabel.Text = topText;
            this.CancelBtn.Text = cancelBtnText;
        }
        /// <summary>
        /// Handles a screen-change event by passing e.NextScreen to SetScreen.
        /// </summary>
        void m_controller_ScreenChangeEvent(object o, ScreenChangeEventArgs e)
        {
            SetScreen(e.NextScreen);
        }
    }
}
