/*
 * Filters a report by media, protocol and print type, reading and writing these choices on the
 * reportData held by CReportsController. On load it builds the media list from the consumable
 * costs of the printer groups that hold the report's printers, and the protocol list from a fixed
 * set of names. It checks every entry, then restores the saved selections and print type. In each
 * list the first entry is a localized "all" item, which the ItemCheck handlers keep in step with
 * the rest; they also disable Next when a list is about to be left empty. Next and Back copy the
 * checked entries and print type back to reportData before the controller moves the wizard, and
 * Next picks its target step by report kind.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Resources;
using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
    /// <summary>
    /// Summary description for ReportsFilterForm.
    /// </summary>
    public class ReportsFilterForm : WinFormView
    {
        #region Controll and attributes declarations

        /// <summary>
        /// Client controller singleton, fetched once when the form is constructed.
        /// </summary>
        private CUATClientController ClientController = CUATClientController.GetInstance();
        private Label titleLabel;
        private Button backButton;
        private Button nextButton;
        private Button cancelButton;
        private RTLGroupBox wizardGroupBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonColorMono;
        private System.Windows.Forms.RadioButton radioButtonMono;
        private System.Windows.Forms.RadioButton radioButtonColor;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView listView1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Raised while code changes listView1 checks, so listView1_ItemCheck returns at once and
        /// those changes do not cascade.
        /// </summary>
        private bool IsLoadForm = false;
        /// <summary>
        /// Same guard as IsLoadForm, for listView2 and listView2_ItemCheck.
        /// </summary>
        private bool IsLoadFormProtocol = false;
        /// <summary>
        /// Protocol names filled in Load; their order is the order of the entries after the "all"
        /// entry in listView2.
        /// </summary>
        private string[] protocolsList;
        #endregion

        #region Constructions and deconstucts
        public ReportsFilterForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // For a Hebrew user culture the form, the group box and both list views are mirrored
            // right to left.
            if (CUATMainForm.currentUserCulture.LCID == UIConstants.HEBREW_LCID)
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;

                wizardGroupBox.RightToLeft = RightToLeft.Yes;
                wizardGroupBox.Mirrored = true;
                titleLabel.TextAlign = ContentAlignment.MiddleCenter;
                listView1.RightToLeft = RightToLeft.Yes;
                listView1.RightToLeftLayout = true;
                listView2.RightToLeft = RightToLeft.Yes;
                listView2.RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Typed view of the base Controller; the cast throws InvalidCastException if the form is
        /// bound to any other controller type.
        /// </summary>
        private CReportsController CReportsController
        {
            get
            {
                return (CReportsController)Controller;
            }
        }
        #endregion

        #region Methods

        #region Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsFilterForm));
            this.titleLabel = new System.Windows.Forms.Label();
            this.backButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.wizardGroupBox = new RTLGroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.listView2 = new System.Windows.Forms.ListView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonColorMono = new System.Windows.Forms.RadioButton();
            this.radioButtonMono = new System.Windows.Forms.RadioButton();
            this.radioButtonColor = new System.Windows.Forms.RadioButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.wizardGroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Name = "titleLabel";
            // 
            // backButton
            // 
            this.backButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.Name = "backButton";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // nextButton
            // 
            resources.ApplyResources(this.nextButton, "nextButton");
            this.nextButton.Name = "nextButton";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items")))});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            // 
            // wizardGroupBox
            // 
            this.wizardGroupBox.Controls.Add(this.groupBox3);
            this.wizardGroupBox.Controls.Add(this.groupBox2);
            this.wizardGroupBox.Controls.Add(this.checkBox1);
            resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
            this.wizardGroupBox.Name = "wizardGroupBox";
            this.wizardGroupBox.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.listView2);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // listView2
            // 
            this.listView2.CheckBoxes = true;
            this.listView2.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView2.Items")))});
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.List;
            this.listView2.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
            this.listView2.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView2_ItemCheck);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonColorMono);
            this.groupBox2.Controls.Add(this.radioButtonMono);
            this.groupBox2.Controls.Add(this.radioButtonColor);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // radioButtonColorMono
            // 
            this.radioButtonColorMono.Checked = true;
            resources.ApplyResources(this.radioButtonColorMono, "radioButtonColorMono");
            this.radioButtonColorMono.Name = "radioButtonColorMono";
            this.radioButtonColorMono.TabStop = true;
            // 
            // radioButtonMono
            // 
            resources.ApplyResources(this.radioButtonMono, "radioButtonMono");
            this.radioButtonMono.Name = "radioButtonMono";
            // 
            // radioButtonColor
            // 
            resources.ApplyResources(this.radioButtonColor, "radioButtonColor");
            this.radioButtonColor.Name = "radioButtonColor";
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            // 
            // ReportsFilterForm
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.wizardGroupBox);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportsFilterForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ReportsFilterForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.wizardGroupBox.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private void nextButton_Click(object sender, System.EventArgs e)
        {
            //save media
            if (CReportsController.reportData !=null)
            {
                // m_media gets one slot per media entry but only checked entries are written, so
                // trailing slots stay null; m_protocol is sized to the checked protocols exactly.
                // The restore loops in Load skip null entries.
                CReportsController.reportData.m_media = new string[listView1.Items.Count];
                CReportsController.reportData.m_protocol = new string[listView2.CheckedItems.Count];

                // The localized "all" labels are looked up so the first entry can be recognized
                // and saved as the fixed text "All Media" or "All Protocols". The restore loops
                // compare against that fixed text whatever the UI language is.
                string strAllMedia = CUATMainForm.stringTableRes.GetString("ALL_MEDIA");
                string strAllProtocols = CUATMainForm.stringTableRes.GetString("ALL_PROTOCOLS");

                // Checked item i goes to slot i, so the saved order follows the list order.
                for (int i = 0; i < listView1.CheckedItems.Count; i++)
                {
                    if (strAllMedia.Equals(listView1.CheckedItems[i].Text.Trim()))
                    {
                        CReportsController.reportData.m_media[i] = "All Media";
                    }
                    else
                    {
                        CReportsController.reportData.m_media[i] = listView1.CheckedItems[i].Text; 
                    }
                     
                }
                for (int i = 0; i < listView2.CheckedItems.Count; i++)
                {
                    if (strAllProtocols.Equals(listView2.CheckedItems[i].Text.Trim()))
                    {
                        CReportsController.reportData.m_protocol[i] = "All Protocols";
                    }
                    else
                    {
                        CReportsController.reportData.m_protocol[i] = listView2.CheckedItems[i].Text; 
                    }
                   
                }
                
                // The three radio buttons share one group box, so at most one is checked; the
                // designer default is color/mono.
                if (radioButtonColorMono.Checked)
                {
                    CReportsController.reportData.m_printType = (int)UIConstants.PrintType.COLOR_MONO; 
                }
                if (radioButtonColor.Checked)
                {
                    CReportsController.reportData.m_printType = (int)UIConstants.PrintType.COLOR; 
                }
                if (radioButtonMono.Checked)
                {
                    CReportsController.reportData.m_printType = (int)UIConstants.PrintType.MONO; 
                }
            }
            // A TCO report goes to Show1AfterNextStep even when reportData is null. Otherwise
            // trends reports go to Show2AfterNextStep and other types go to ShowNextStep. With
            // null reportData and no TCO report, no step is shown.
            if (CReportsController.bIsTCOReport)
            {
                CReportsController.Show1AfterNextStep();
            }
            else
            {
                if (CReportsController.reportData != null)
                {
                    if (CReportsController.reportData.m_reportType == (int)UIConstants.reportType.TRENDS)
                    {
                        CReportsController.Show2AfterNextStep();
                    }
                    else
                    {
                        CReportsController.ShowNextStep();
                    }
                }
            }
        }

        /// <summary>
        /// Back saves exactly what Next saves, then always returns to the previous step.
        /// </summary>
        private void backButton_Click(object sender, System.EventArgs e)
        {
            //save media and ptotocols
            if (CReportsController.reportData != null)
            {
                CReportsController.reportData.m_media = new string[listView1.Items.Count];
                string strAllMedia = CUATMainForm.stringTableRes.GetString("ALL_MEDIA");

                for (int i = 0; i < listView1.CheckedItems.Count; i++)
                {
                    if (strAllMedia.Equals(listView1.CheckedItems[i].Text.Trim()))
                    {
                        CReportsController.reportData.m_media[i] = "All Media";
                    }
                    else
                    {
                        CReportsController.reportData.m_media[i] = listView1.CheckedItems[i].Text;
                    }
                    
                }
                CReportsController.reportData.m_protocol = new string[listView2.CheckedItems.Count];

                string strAllProtocols = CUATMainForm.stringTableRes.GetString("ALL_PROTOCOLS");
                for (int i = 0; i < listView2.CheckedItems.Count; i++)
                {
                    if (strAllProtocols.Equals(listView2.CheckedItems[i].Text.Trim()))
                    {
                        CReportsController.reportData.m_protocol[i] = "All Protocols";
                    }
                    else
                    {
                        CReportsController.reportData.m_protocol[i] = listView2.CheckedItems[i].Text;
                    }
                    
                }
                
                if (radioButtonColorMono.Checked)
                {
                    CReportsController.reportData.m_printType = (int)UIConstants.PrintType.COLOR_MONO; 
                }
                if (radioButtonColor.Checked)
                {
                     CReportsController.reportData.m_printType = (int)UIConstants.PrintType.COLOR; 
                }
                if (radioButtonMono.Checked)
                {
                     CReportsController.reportData.m_printType = (int)UIConstants.PrintType.MONO; 
                }

            }
            CReportsController.ShowPreviousStep();
           
        }

        /// <summary>
        /// The controller is cleaned up before the form closes.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            CReportsController.CleanUp();
            Close();
        }

        private void ReportsFilterForm_Load(object sender, System.EventArgs e)
        {
            // Created up front because groupCollection must be definitely assigned for the loop
            // below when the catch path is taken.
            CPrinterGroupCollection groupCollection = new CPrinterGroupCollection();
            ArrayList printersList = new ArrayList();

            /**
             * new protocol should be added to the end of lsit according designer desire
             */

            protocolsList = new string[] {
													 "appletalk",
													 "CWIS Submission",
													 "CentreWare IS",
													 "Copy",
													 "EtherTalk",
													 "FileDownload",
													 "ftp",
													 "http",
													 "IPP",
													 "ipp",
													 "LPR",
													 "lpr-lp",
													 "other",
													 "Parallel",
													 "pop3",
													 "PrintServer",
													 "Proof Job",
													 "Sample Print",
													 "Remote Internet Printing",
													 "Saved Job",
													 "Personal Print",
													 "SECURE JOB",
													 "Secured Print",
													 "Serial",
                                                     "AppSocket",
                                                     "unknown",
                                                     "socket",
                                                     "USB",
                                                     "Internal",
                                                     "WSDP"
                                     };
            
            CConsumableCostCollection cconsumableCostColl = new CConsumableCostCollection();
            CUATClientController clientController = CUATClientController.GetInstance();
            try
            {
                clientController.GetPrinterGroups(out groupCollection);
            }
            catch (Exception e0)
            {
                // For Hebrew the message box is right-aligned with right-to-left reading; in both
                // cases loading continues.
                if (CUATMainForm.currentUserCulture.LCID == UIConstants.HEBREW_LCID)
                {
                    MessageBox.Show(e0.Message, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(e0.Message);
                }
            }

            // A group name is added once for each of its printers that matches a report printer's
            // trimmed name. For example, group G holding report printers P1 and P2 is added twice.
            for (int i = 0; i < groupCollection.Count; i++)
            {
                string groupName = groupCollection[i].GroupName;
                for (int j = 0; j < groupCollection[i].printerCollection.Count; j++)
                {
                    string printerName = groupCollection[i].printerCollection[j].PrinterName;
                    if (CReportsController.reportData != null && CReportsController.reportData.printers != null)
                    { 
                        foreach (CReportPrinterData printerData in CReportsController.reportData.printers) 
                        { 
                            if (printerData.m_printerName != null) 
                            { 
                                string name = printerData.m_printerName.ToString().Trim(); 
                                if (name.Equals(printerName)) 
                                { 
                                    printersList.Add(groupName.ToString());
                                    break; 
                                } 
                            } 
                        }
                    }
                }
            }
            // With no match, including when the report has no printers, costs are fetched for a
            // single fixed model name.
            if(printersList.Count > 0)
            {
                cconsumableCostColl = ClientController.GetConsumableCost(printersList);
            } 
            else
            {
                cconsumableCostColl = ClientController.GetConsumableCost("Phaser 7750");
            }
            // The media list is the localized "all" entry at index 0, followed by every media
            // consumable except INCLUDE_MEDIA.
            listView1.Items.Clear();
            listView1.Items.Add(CUATMainForm.stringTableRes.GetString("ALL_MEDIA"));
            foreach (CConsumableCost consumableCost in cconsumableCostColl)
            {
                if (consumableCost.ConsumableMedia && !consumableCost.ConsumableName.ToString().Equals("INCLUDE_MEDIA"))
                {
                    listView1.Items.Add(consumableCost.ConsumableName.ToString());
                }
            }
            // The guard is raised only after the first assignment, so checking entry 0 still runs
            // listView1_ItemCheck, which itself checks every other entry. The remaining
            // assignments then run with the handler muted.
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                listView1.Items[i].Checked = true;
                IsLoadForm = true;

            }
            IsLoadForm = false;

            //filling items to listView2
            listView2.Items.Clear();
            // Protocols follow the "all" entry in protocolsList order, and the same initial
            // check-all pass as for media follows.
            listView2.Items.Add(CUATMainForm.stringTableRes.GetString("ALL_PROTOCOLS"));              
            foreach(string item in protocolsList)
            {
                listView2.Items.Add(item);
            }
            for (int i = 0; i < listView2.Items.Count; i++)
            {
                listView2.Items[i].Checked = true;
                IsLoadFormProtocol = true;
            }
            IsLoadFormProtocol = false;

            // A saved print type outside the three known values leaves the designer default
            // selected.
            if (CReportsController.reportData != null)
            {
                switch (CReportsController.reportData.m_printType)
                {
                    case (int)UIConstants.PrintType.COLOR_MONO:
                        radioButtonColorMono.Checked = true;
                        break;
                    case (int)UIConstants.PrintType.COLOR:
                        radioButtonColor.Checked = true;
                        break;
                    case (int)UIConstants.PrintType.MONO:
                        radioButtonMono.Checked = true;
                        break;
                }

                // Entry 0 stays checked only if "All Protocols" was saved, and every other entry
                // only if its trimmed text equals a saved name exactly and case-sensitively, so
                // "IPP" and "ipp" are distinct. Unmatched entries are unchecked, and because the
                // guard flag is down this runs listView2_ItemCheck.
                if (CReportsController.reportData.m_protocol != null)
                {
                    int count = 0;
                    for (int i = 0; i < listView2.Items.Count; i++)
                    {
                        bool bFound = false;
                        foreach (string item in CReportsController.reportData.m_protocol)
                        {
                            // Each saved name visited first checks entry i; the !bFound step below
                            // unchecks it again when nothing matched.
                            listView2.Items[i].Checked = true;
                            if (item != null)
                            {
                                // For entry 0 only "All Protocols" counts, and every other saved
                                // name is skipped.
                                if (i == 0)
                                {
                                    if (item.Equals("All Protocols"))
                                    {
                                        listView2.Items[i].Checked = true;
                                        bFound = true;
                                        count++;
                                        break;
                                    }
                                    else 
                                    {
                                        continue;
                                    }
                                }
                                if (item.Equals(listView2.Items[i].Text.Trim()))
                                {
                                    listView2.Items[i].Checked = true;
                                    bFound = true;
                                    count++;
                                    break;
                                }
                            }
                            if (bFound && i == 0)
                            {
                                for (i = 1; i < listView2.Items.Count; i++)
                                {
                                    listView2.Items[i].Checked = true;
                                }
                                break;
                            }
                        }
                        // For example, unchecking entry 0 runs the handler, which unchecks every
                        // other protocol; later entries are then checked again when they match.
                        if (!bFound)
                        {
                            listView2.Items[i].Checked = false;
                        }
                    }
                }

                // Media are restored by the same matching as protocols, except that entries are
                // not checked first. An entry keeps its current state until it is matched and
                // checked, or unmatched and unchecked.
                if (CReportsController.reportData.m_media != null)
                {
                    int count = 0;
                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        bool bFound = false;
                        foreach (string item in CReportsController.reportData.m_media)
                        {
                            if (item != null)
                            {
                                if (i == 0)
                                {
                                    if (item.Equals("All Media"))
                                    {
                                        listView1.Items[i].Checked = true;
                                        bFound = true;
                                        count++;
                                        break;
                                    }
                                    else
                                    {
                                        continue; 
                                    }
                                }
                                if (item.Equals(listView1.Items[i].Text.Trim()))
                                {
                                    listView1.Items[i].Checked = true;
                                    bFound = true;
                                    count++;
                                    break;
                                }
                            }
                            if (bFound && i == 0)
                            {
                                for (i = 1; i < listView1.Items.Count; i++)
                                {
                                    listView1.Items[i].Checked = true;
                                }
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            listView1.Items[i].Checked = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Checks the "all" entry only when every other media entry is checked, and unchecks it
        /// otherwise.
        /// </summary>
        private void listView1_ItemActivate(object sender, System.EventArgs e)
        {
            bool allItemsAreChecked = true;
            for (int i = 1; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].Checked == false)
                {
                    allItemsAreChecked = false;
                }
            }
            listView1.Items[0].Checked = allItemsAreChecked;
        }

        /// <summary>
        /// Checks the "all" entry only when every other protocol entry is checked, and unchecks it
        /// otherwise.
        /// </summary>
        private void listView2_ItemActivate(object sender, System.EventArgs e)
        {
            bool allItemsAreChecked = true;
            for (int i = 1; i < listView2.Items.Count; i++)
            {
                if (listView2.Items[i].Checked == false)
                {
                    allItemsAreChecked = false;
                }
            }
            listView2.Items[0].Checked = allItemsAreChecked;
        }

        /// <summary>
        /// ItemCheck is raised before the state changes, so Checked still holds the old value.
        /// Checking entry 0 checks every other entry, and unchecking it unchecks them; only one of
        /// the two branches runs, because the old value does not change in between. Unchecking any
        /// other entry clears entry 0.
        /// </summary>
        private void listView1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (IsLoadForm)
                return;

            // Muting the handler here keeps the assignments below from re-entering it.
            IsLoadForm = true;

            int index = e.Index;

            if (index == 0)
            {
                if (listView1.Items[0].Checked == false)
                {
                    for (int i = 1; i < listView1.Items.Count; i++)
                    {
                        listView1.Items[i].Checked = true;
                    }
                }
                if (listView1.Items[0].Checked == true)
                {
                    for (int i = 1; i < listView1.Items.Count; i++)
                    {
                        listView1.Items[i].Checked = false;
                    }
                }
            }
            else if (listView1.Items[index].Checked == true)
            {
                listView1.Items[0].Checked = false;
            }

            // Runs before the clicked entry's new state applies, which SetStateOfNextBtn relies
            // on.
            SetStateOfNextBtn((int)UIConstants.mediaList.MEDIA_LIST, index);
            IsLoadForm = false;
        }

        /// <summary>
        /// Same "all" entry rules as listView1_ItemCheck, applied to the protocol list.
        /// </summary>
        private void listView2_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (IsLoadFormProtocol)
                return;

            IsLoadFormProtocol = true;

            int index = e.Index;

            if (index == 0)
            {
                if (listView2.Items[0].Checked == false)
                {
                    for (int i = 1; i < listView2.Items.Count; i++)
                    {
                        listView2.Items[i].Checked = true;
                    }
                }
                if (listView2.Items[0].Checked == true)
                {
                    for (int i = 1; i < listView2.Items.Count; i++)
                    {
                        listView2.Items[i].Checked = false;
                    }
                }
            }
            else if (listView2.Items[index].Checked == true)
            {
                listView2.Items[0].Checked = false;
            }
            
            SetStateOfNextBtn((int)UIConstants.mediaList.PROTOCOL, index);
            IsLoadFormProtocol = false;

        }

        /// <summary>
        /// index is the entry being toggled, and its old state is still visible. A checked count of
        /// 1 with that entry checked means the list is about to become empty, so Next is disabled;
        /// e.g. only USB checked and USB being unchecked. Any other count enables Next, and the
        /// other list being empty disables it again.
        /// </summary>
        private void SetStateOfNextBtn(int listviewIndex, int index)
        {
            // Any value other than MEDIA_LIST selects listView2.
            ListView currentListviewName = (listviewIndex == (int)UIConstants.mediaList.MEDIA_LIST) ? listView1 : listView2; //because there are only 2 listviews
            if (currentListviewName.CheckedItems.Count != 1)
            {
                nextButton.Enabled = true;
            }
            else
            {
                // With one checked item and the toggled entry unchecked (about to be checked), the
                // button state is left unchanged.
                if (currentListviewName.Items[index].Checked == true)
                {
                    nextButton.Enabled = false;
                }
            }
            // Next also needs at least one checked entry in the list that was not toggled.
            if (listView1 == currentListviewName)
            {
                if (listView2.CheckedItems.Count <= 0)
                {
                    nextButton.Enabled = false;
                }
            }
            else
            {
                if (listView1.CheckedItems.Count <= 0)
                {
                    nextButton.Enabled = false;
                }
            }
        }


        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }

}
