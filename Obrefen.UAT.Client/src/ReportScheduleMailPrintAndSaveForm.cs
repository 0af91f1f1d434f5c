using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;
using Microsoft.ApplicationBlocks.UIProcess;

using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// 	Summary description for ReportScheduleMailPrintAndSaveForm.
	/// </summary>
	public class ReportScheduleMailPrintAndSaveForm : WinFormView
	{
		private System.Windows.Forms.Label titleLabel;
		private RTLGroupBox wizardGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Label fileNameLabel;
		private System.Windows.Forms.ComboBox fileNameComboBox;
		private System.Windows.Forms.CheckBox overwriteFileCheckBox;
		private System.Windows.Forms.Label fileTypeLabel;
		private System.Windows.Forms.ComboBox fileTypeComboBox;
		private System.Windows.Forms.Button toButton;
		private System.Windows.Forms.TextBox toTextBox;
		private System.Windows.Forms.TextBox ccTextBox;
		private System.Windows.Forms.Label ccLabel;
		private System.Windows.Forms.Label fromLabel;
		private System.Windows.Forms.TextBox fromTextBox;
		private System.Windows.Forms.Label smtpServerNameLabel;
		private System.Windows.Forms.TextBox smtpServerTextBox;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default c'tor
		/// </summary>
		public ReportScheduleMailPrintAndSaveForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// For this culture the form and the group box are mirrored for right-to-left reading,
			// and the title is centred.
			if( CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW )
			{
				this.RightToLeft = RightToLeft.Yes;
				this.RightToLeftLayout = true;
				wizardGroupBox.RightToLeft = RightToLeft.Yes;
				wizardGroupBox.Mirrored = true;
				titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Accessor for the view's controller
		/// </summary>
		private CReportScheduleController CReportScheduleController
		{
			get
			{
				// This cast requires the view's controller to be a CReportScheduleController.
				return (CReportScheduleController)Controller;
			}
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportScheduleMailPrintAndSaveForm));
			this.titleLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.wizardGroupBox = new RTLGroupBox();
			this.smtpServerTextBox = new System.Windows.Forms.TextBox();
			this.smtpServerNameLabel = new System.Windows.Forms.Label();
			this.fromTextBox = new System.Windows.Forms.TextBox();
			this.fromLabel = new System.Windows.Forms.Label();
			this.ccTextBox = new System.Windows.Forms.TextBox();
			this.toTextBox = new System.Windows.Forms.TextBox();
			this.toButton = new System.Windows.Forms.Button();
			this.fileTypeComboBox = new System.Windows.Forms.ComboBox();
			this.fileTypeLabel = new System.Windows.Forms.Label();
			this.overwriteFileCheckBox = new System.Windows.Forms.CheckBox();
			this.fileNameComboBox = new System.Windows.Forms.ComboBox();
			this.fileNameLabel = new System.Windows.Forms.Label();
			this.ccLabel = new System.Windows.Forms.Label();
			this.wizardGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.ForeColor = System.Drawing.Color.White;
			this.titleLabel.Name = "titleLabel";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
			this.backButton.Name = "backButton";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// wizardGroupBox
			// 
			this.wizardGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.smtpServerTextBox,
																						 this.smtpServerNameLabel,
																						 this.fromTextBox,
																						 this.fromLabel,
																						 this.ccTextBox,
																						 this.toTextBox,
																						 this.toButton,
																						 this.fileTypeComboBox,
																						 this.fileTypeLabel,
																						 this.overwriteFileCheckBox,
																						 this.fileNameComboBox,
																						 this.fileNameLabel,
																						 this.ccLabel});
			resources.ApplyResources(this.wizardGroupBox, "wizardGroupBox");
			this.wizardGroupBox.Name = "wizardGroupBox";
			this.wizardGroupBox.TabStop = false;
			// 
			// smtpServerTextBox
			// 
			resources.ApplyResources(this.smtpServerTextBox, "smtpServerTextBox");
			this.smtpServerTextBox.Name = "smtpServerTextBox";
			this.smtpServerTextBox.TextChanged += new System.EventHandler(this.smtpServerTextBox_TextChanged);
			// 
			// smtpServerNameLabel
			// 
			resources.ApplyResources(this.smtpServerNameLabel, "smtpServerNameLabel");
			this.smtpServerNameLabel.Name = "smtpServerNameLabel";
			// 
			// fromTextBox
			// 
			resources.ApplyResources(this.fromTextBox, "fromTextBox");
			this.fromTextBox.Name = "fromTextBox";
			this.fromTextBox.TextChanged += new System.EventHandler(this.fromTextBox_TextChanged);
			// 
			// fromLabel
			// 
			resources.ApplyResources(this.fromLabel, "fromLabel");
			this.fromLabel.Name = "fromLabel";
			// 
			// ccTextBox
			// 
			resources.ApplyResources(this.ccTextBox, "ccTextBox");
			this.ccTextBox.Name = "ccTextBox";
			this.ccTextBox.TextChanged += new System.EventHandler(this.ccTextBox_TextChanged);
			// 
			// toTextBox
			// 
			resources.ApplyResources(this.toTextBox, "toTextBox");
			this.toTextBox.Name = "toTextBox";
			this.toTextBox.TextChanged += new System.EventHandler(this.toTextBox_TextChanged);
			// 
			// toButton
			// 
			resources.ApplyResources(this.toButton, "toButton");
			this.toButton.Name = "toButton";
			this.toButton.Click += new System.EventHandler(this.toButton_Click);
			// 
			// fileTypeComboBox
			// 
			this.fileTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.fileTypeComboBox, "fileTypeComboBox");
			this.fileTypeComboBox.Name = "fileTypeComboBox";
			this.fileTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.fileTypeComboBox_SelectedIndexChanged);
			// 
			// fileTypeLabel
			// 
			resources.ApplyResources(this.fileTypeLabel, "fileTypeLabel");
			this.fileTypeLabel.Name = "fileTypeLabel";
			// 
			// overwriteFileCheckBox
			// 
			resources.ApplyResources(this.overwriteFileCheckBox, "overwriteFileCheckBox");
			this.overwriteFileCheckBox.Name = "overwriteFileCheckBox";
			this.overwriteFileCheckBox.CheckedChanged += new System.EventHandler(this.overwriteFileCheckBox_CheckedChanged);
			// 
			// fileNameComboBox
			// 
			resources.ApplyResources(this.fileNameComboBox, "fileNameComboBox");
			this.fileNameComboBox.Name = "fileNameComboBox";
			this.fileNameComboBox.SelectedIndexChanged += new System.EventHandler(this.fileNameComboBox_SelectedIndexChanged);
			this.fileNameComboBox.TextChanged += new System.EventHandler(this.fileNameComboBox_TextChanged);
			// 
			// fileNameLabel
			// 
			resources.ApplyResources(this.fileNameLabel, "fileNameLabel");
			this.fileNameLabel.Name = "fileNameLabel";
			// 
			// ccLabel
			// 
			resources.ApplyResources(this.ccLabel, "ccLabel");
			this.ccLabel.Name = "ccLabel";
			// 
			// ReportScheduleMailPrintAndSaveForm
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.backButton,
																		  this.nextButton,
																		  this.cancelButton,
																		  this.titleLabel,
																		  this.wizardGroupBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportScheduleMailPrintAndSaveForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportScheduleMailPrintAndSaveForm_Load);
			this.wizardGroupBox.ResumeLayout(false);
			this.wizardGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#region Event Handlers

		/// <summary>
		/// Event Handler for the cancelButton's Click event
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// The controller is cleaned up before the form closes.
			this.CReportScheduleController.CleanUp();
			this.Close();
		}

		/// <summary>
		/// Button to move to next window in wizard.
		/// </summary>
		private void nextButton_Click(object sender, System.EventArgs e)
		{
			// The settings are saved first so the schedule holds this page's values before the
			// controller moves on. A false result keeps the user on this page.
			if (this.SaveSettings())
			{
				//update the next wizard page based on selection by user.
				this.CReportScheduleController.ShowNextStep();
			}
		}

		/// <summary>
		/// Button to move to previous window in wizard.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			// Going back also saves, so the entered values are still there when the user returns
			// to this page.
			if (this.SaveSettings())
			{
				//update the previous wizard page based on selection by user.
				this.CReportScheduleController.ShowPreviousStep();
			}
		}

		/// <summary>
		/// Update state of various controls.
		/// </summary>
		private void ReportScheduleMailPrintAndSaveForm_Load(object sender, System.EventArgs e)
		{
			//set the form Theme to be XP theme
			try
			{
				// A failure to apply the theme is ignored so the page still opens.
				CUATClientController instance = CUATClientController.GetInstance();
				if (instance != null)
					instance.SetFormsToXPStyle(this.Controls);
			}
			catch{}

			// This registers the page as the current wizard form before any data is loaded.
			CUATMainForm.currReportWizardForm = this;
            String strChar = ";";
			if (this.CReportScheduleController != null)
			{
				if (CReportScheduleController.isSaveSelected == true)
				{
					EnableSavingControls(true);
					enErrorCodes error = this.CReportScheduleController.GetAllSavedFileNames();
					if (error != enErrorCodes.ErrNone)
					{
						// A logged-out user ends the wizard. Other errors return early, which
						// skips the mail setup and the Next update below.
						if (error == enErrorCodes.ErrUserNotLoggedIn)
						{
							CUATClientController.DisplayError((int) error);
							this.CReportScheduleController.CleanUp();
							this.Close();
							return;
						}
						else
						{
							CUATClientController.DisplayError((int) error);
							return;
						}
					}
					FillSavedFileNamesComboListControl();
				
					error = this.CReportScheduleController.GetAllSupportedFileTypes();
					// A failure to load file types returns quietly and also skips the mail setup
					// and the Next update.
					if (error != enErrorCodes.ErrNone || CReportScheduleController.supportedFileTypes == null)
					{
						return;
					}
					FillSupportedFileTypesComboListControl();
				}
				else
				{
					EnableSavingControls(false);
				}

				if (CReportScheduleController.isMailSelected == true)
				{
					EnableMailingControls(true);
					// The box is cleared before refilling so that loading the page again does not
					// duplicate addresses.
					toTextBox.Text = "";
					if (CReportScheduleController.reportSchedule.toAddresses != null)
					{
						foreach(string address in CReportScheduleController.reportSchedule.toAddresses)
						{
							if (address != null && address != "")
							{
                                // Each stored address gets a ';' appended unless it already
                                // contains one. For example, ["a@x", "b@x"] becomes "a@x;b@x;",
                                // which SaveMailAddressess splits back into the same two
                                // addresses.
                                if (address.IndexOf(strChar) == -1)
                                    toTextBox.Text += address + strChar;
                                else
                                    toTextBox.Text += address;
                            }
						}

					}
					ccTextBox.Text = "";
					if (CReportScheduleController.reportSchedule.ccAddresses != null)
					{
						foreach(string address in CReportScheduleController.reportSchedule.ccAddresses)
						{
							if (address != null && address != "")
							{
                                if (address.IndexOf(strChar) == -1)
                                    ccTextBox.Text += address + strChar;
                                else
                                    ccTextBox.Text += address;
                            }
						}
					}
				}
				else
				{
					EnableMailingControls(false);
				}
				EnableNextButton();
			}
		}
		#endregion

		/// <summary>
		/// enable or disable all saving related controls
		/// </summary>
		private void EnableSavingControls(bool flag)
		{
			this.fileNameLabel.Enabled = flag;
			this.fileNameComboBox.Enabled = flag;
			this.overwriteFileCheckBox.Enabled = flag;
			this.fileTypeLabel.Enabled = flag;
			this.fileTypeComboBox.Enabled = flag;
		}

		/// <summary>
		/// enable or disable all mailing related controls
		/// </summary>
		private void EnableMailingControls(bool flag)
		{
			this.toButton.Enabled = flag;
			this.toTextBox.Enabled = flag;
			this.ccLabel.Enabled = flag;
			this.ccTextBox.Enabled = flag;
			this.fromLabel.Enabled = flag;
			this.fromTextBox.Enabled = flag;
			this.smtpServerNameLabel.Enabled = flag;
			this.smtpServerTextBox.Enabled = flag;
		}

		/// <summary>
		/// Fill the saved file names in the ComboBox
		/// </summary>
        private void FillSavedFileNamesComboListControl()
		{            
			// The saved names are listed whether or not the schedule already carries a file name.
			if (CReportScheduleController.savedFileNames != null)
			{
				fileNameComboBox.Items.Clear();
				// Saved names are shown without their last extension. For example, "Q1.pdf" is
				// shown as "Q1".
				foreach (string fileName in CReportScheduleController.savedFileNames)
				{
                    if (fileName == "")
                        continue;
                    
                    // Remove the filename extension for display
                    string visibleFileName = fileName.Substring(0, fileName.LastIndexOf("."));

                    // Add the file name
					fileNameComboBox.Items.Add(visibleFileName);
				}
				if (CReportScheduleController.reportSchedule.fileName != null && CReportScheduleController.reportSchedule.fileName != "")
				{
                    // Remove the filename extension for display
                    string visibleFileName = CReportScheduleController.reportSchedule.fileName;
                    visibleFileName = visibleFileName.Substring(0, visibleFileName.LastIndexOf("."));
                
                    // Add the file name
					fileNameComboBox.Text = visibleFileName;
                }
				EnableOverWriteCheckBox();
			}
		}

		/// <summary>
		/// Retrieve all file types supported for this report from Stored Procedure
		/// </summary>
		private void FillSupportedFileTypesComboListControl()
		{
			if (this.CReportScheduleController != null && CReportScheduleController.supportedFileTypes != null)
			{
				if (CReportScheduleController.supportedFileTypes.Length > 0)
				{
					fileTypeComboBox.Items.Clear();
					foreach (int fileType in CReportScheduleController.supportedFileTypes)
					{
						// The numeric codes are shown by their enum names.
						// fileTypeComboBox_SelectedIndexChanged matches the selection back by the
						// same name, so the displayed text must stay the enum's ToString.
						enSupportedReportFileTypes readFileType = (enSupportedReportFileTypes)fileType;
						fileTypeComboBox.Items.Add(readFileType.ToString());
					}
					// The stored type is reselected only if it is among the supported types.
					// Otherwise the list is left with no selection.
					if(fileTypeComboBox.Items.Contains(CReportScheduleController.selectedFileType.ToString()))
					{
						fileTypeComboBox.SelectedItem = CReportScheduleController.selectedFileType.ToString();
					}
				}	
			}
		}

		/// <summary>
		/// Event to catch the change in selected file name from the list
		/// </summary>
		private void fileNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing an existing name counts as agreeing to overwrite. Checking the box raises
			// CheckedChanged, which updates Next before EnableOverWriteCheckBox runs.
			CReportScheduleController.reportSchedule.fileName = fileNameComboBox.SelectedItem.ToString();

            // Check the overwrite check box, as the user has chosen an existing name
			this.overwriteFileCheckBox.Checked = true;

			EnableOverWriteCheckBox();
		}
		
		/// <summary>
		/// Event to catch the change in selected file type from the dropdown.
		/// </summary>
		private void fileTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//Save the Selected Item in the reportSchedule object.
			foreach (int fileType in CReportScheduleController.supportedFileTypes)
			{
				enSupportedReportFileTypes supportedFileType = (enSupportedReportFileTypes)fileType;
				if(supportedFileType.ToString() == fileTypeComboBox.SelectedItem.ToString())
				{
					CReportScheduleController.selectedFileType = supportedFileType;
					break;
				}
			}
		}
		
		/// <summary>
		/// if user enters a new file name, then enable/disable the overwrite file checkbox accordingly.
		/// </summary>
		private void fileNameComboBox_TextChanged(object sender, System.EventArgs e)
		{
            // Save the changed title to the schedule object
			CReportScheduleController.reportSchedule.fileName = fileNameComboBox.Text;

            // Ensure proper state of the overwrite check box
            EnableOverWriteCheckBox();

            // Ensure proper state of the next button
            EnableNextButton();
            
			return;
		}

		/// <summary>
		/// Enable the Overwrite file checkbox only if valid file name is entered in the text area of the File name Combobox 
		/// </summary>
		private void EnableOverWriteCheckBox()
		{
			if ((fileNameComboBox.Text != null) && (fileNameComboBox.Text != ""))
			{
				overwriteFileCheckBox.Enabled = true;
			}
			else
			{
				overwriteFileCheckBox.Enabled = false;
			}
		}

		/// <summary>
		/// Event handler for the overwrite file checkbox's CheckedChanged event
		/// </summary>
		private void overwriteFileCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.overwriteFileCheckBox.Checked == false)
			{
				// Unchecking overwrite always disables Next.
				nextButton.Enabled = false;
			}
			else
			{
				if (CReportScheduleController.isMailSelected == false)
				{
					nextButton.Enabled = true;
				}
				else
				{
					if ((this.toTextBox.Text == "") && (this.ccTextBox.Text == ""))
					{
						nextButton.Enabled = false;
					}
					else
					{
						nextButton.Enabled = true;
					}
				}				
			}
		}

		/// <summary>
		/// Enables Next button enable if valid filename/filetpe 
		/// or valid To/CC/From/SMTPServerName values are entered.
		/// </summary>
		private void EnableNextButton()
		{
			// Without a controller or a schedule there is nothing to save, so Next stays disabled.
			if ((this.CReportScheduleController!= null) && (CReportScheduleController.reportSchedule != null))
			{
				if (CReportScheduleController.isSaveSelected == true)
				{
					if (CReportScheduleController.reportSchedule.fileName != null && CReportScheduleController.reportSchedule.fileName != "")
					{
						// Check if the file name is existing in the savedfilenames array list
						if (this.fileNameComboBox.Items.Contains(this.fileNameComboBox.Text))
						{
							// A typed name that matches an existing saved name needs the overwrite
							// box checked. A new name enables Next straight away.
							this.nextButton.Enabled = this.overwriteFileCheckBox.Checked;
						}
						else
						{
							this.nextButton.Enabled = true;	
						}
					}
					else
					{
						nextButton.Enabled = false;
						overwriteFileCheckBox.Enabled = false;
					}

					// Save Selected and the entered file name is invalid
					// so disable the Next button
					if (this.nextButton.Enabled == false)
					{
						// Returning here stops the mail check below from enabling Next again while
						// the file name is invalid.
						return;
					}
				}

				// When both save and mail are selected, this check runs last and decides the final
				// state. Next then needs a valid file name and valid mail fields.
				if (CReportScheduleController.isMailSelected == true)
				{
					// Next needs both From and the SMTP server, plus at least one of To or CC.
					if ((this.fromTextBox.Text != "") && (this.smtpServerTextBox.Text != ""))
					{
						if ((this.toTextBox.Text == "") && (this.ccTextBox.Text == ""))
						{
							this.nextButton.Enabled = false;
						}
						else
						{
							this.nextButton.Enabled = true;
						}					
					}
					else
					{
						this.nextButton.Enabled = false;				
					}				
				}
			}
			else
			{
				this.nextButton.Enabled = false;				
			}
		}

		/// <summary>
		/// Event handler for the toButton Click
		/// </summary>
		private void toButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				String toAddress = "";
				String ccAddresses = "";
				// Addresses from the address book are added to the existing text rather than
				// replacing it. Any exception is swallowed.
				CReportHelper.LaunchAddressBook(out toAddress, out ccAddresses);
				// Changing the text raises TextChanged, which re-evaluates Next.
				this.toTextBox.Text += toAddress;
				ccTextBox.Text += ccAddresses;
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Event handler for To edit box's Text Changed event
		/// </summary>
		private void toTextBox_TextChanged(object sender, System.EventArgs e)
		{
			//enabling the Next button if valid input to/cc/from/SMTPServerName is given.
			EnableNextButton();
		}

		/// <summary>
		/// Event handler for cc edit box's Text Changed event
		/// </summary>
		private void ccTextBox_TextChanged(object sender, System.EventArgs e)
		{
			//enabling the Next button if valid input to/cc/from/SMTPServerName is given.
			EnableNextButton();
		}

		/// <summary>
		/// Save the users choice of mail and save settings in the schedule object
		/// </summary>
		private bool SaveSettings()
		{
			if (this.CReportScheduleController == null)
			{
				return false;
			}

			if (CReportScheduleController.isSaveSelected == true)
			{
				// Without loaded file types the file name cannot get an extension, so the step is
				// refused.
				if (CReportScheduleController.supportedFileTypes == null)
				{
					return false;
				}
				SaveFileName();
			}

			if (CReportScheduleController.isMailSelected == true)
			{
				SaveMailAddressess();
			}
			return true;
		}

		/// <summary>
		/// Save the file name, with the selected file type as extension, in the schedule object
		/// </summary>
		private void SaveFileName()
		{
			bool includeFileType = true;
            string extn = ".";
			String fileName = fileNameComboBox.Text;
			String fileExtn = fileTypeComboBox.Text;
			fileExtn = fileExtn.ToLower();

			int extnPos = fileName.LastIndexOf(extn);
			if (extnPos != -1)
			{
				// Found the extension char
				// Get the extension
                String fileExtnContained = fileName.Substring(extnPos + 1);
				if (fileExtnContained != null || fileExtnContained != "")
				{
					// Check if selected file extension is same as the one contained in the name
					// if contained..then dont attach anything with the file
					if (fileExtn == fileExtnContained.ToString().ToLower())
					{
						includeFileType = false;
					}
				}
			}
			
			if (includeFileType == true)
			{
                // The lower-cased type text becomes the extension. For example, name "Q1" with
                // type "PDF" is stored as "Q1.pdf".
                CReportScheduleController.reportSchedule.fileName = fileName + extn + fileExtn;
			}
			else
			{
				CReportScheduleController.reportSchedule.fileName = fileName;
			}
		}

		/// <summary>
		/// Create string arrays of and assign to the schedule object
		/// </summary>
		private void SaveMailAddressess()
		{
			// Seperators to be considered to seperate addresses 
			char [] seperators = new char [] {';', ',', '\r', '\n'};
			
			// temporary string for asssigning toTextBox.Text & format it to pass as params to the CSchedule object
			String temp = null;
			String [] tempArray = null;

			if (toTextBox.Text != "")
			{
				temp = toTextBox.Text;
				// Addresses may be separated by ';', ',', CR or LF. For example, "a@x;
				// b@x,\r\nc@x" splits into five parts, and after trimming and dropping the empty
				// ones three addresses remain.
				tempArray = temp.Split(seperators);

				System.Collections.Specialized.StringCollection allAddresses = new System.Collections.Specialized.StringCollection();
				foreach (string addr in tempArray)
				{
					String nextAddress = addr.Trim();
					if (nextAddress != "")
					{
						allAddresses.Add(nextAddress);
					}
				}

				int nIndex = 0;
				// The array is sized to the non-empty addresses only. An empty To box skips this
				// block and leaves the stored toAddresses as they were.
				CReportScheduleController.reportSchedule.toAddresses = new String[allAddresses.Count];
				foreach(String item in allAddresses)
				{
					CReportScheduleController.reportSchedule.toAddresses[nIndex++] = item;
				}
			}

			temp = null;
			tempArray = null;
			if (ccTextBox.Text != "")
			{
				temp = ccTextBox.Text;
				tempArray = temp.Split(seperators);
				System.Collections.Specialized.StringCollection allAddresses = new System.Collections.Specialized.StringCollection();
				foreach (string addr in tempArray)
				{
					String nextAddress = addr.Trim();
					if (nextAddress != "")
					{
						allAddresses.Add(nextAddress);
					}
				}

				CReportScheduleController.reportSchedule.ccAddresses = new String[allAddresses.Count];
				int nIndex = 0;
				foreach(String item in allAddresses)
				{
					CReportScheduleController.reportSchedule.ccAddresses[nIndex++] = item;
				}
			}
			
			temp = null;
			if (fromTextBox.Text != "")
			{
				// save fromTextBox.Text in CSchedule object
				temp = fromTextBox.Text;
				// Only non-empty boxes are stored, after trimming. An empty box keeps the earlier
				// value.
				temp = temp.Trim();
				CReportScheduleController.reportSchedule.fromAddress = temp;
			}

			if (smtpServerTextBox.Text != "")
			{			
				// save smtpServerTextBox.Text in CSchedule object
				String tempSMTP = null;
				tempSMTP = smtpServerTextBox.Text;
				tempSMTP = tempSMTP.Trim();
				CReportScheduleController.reportSchedule.smtpServerName = tempSMTP;
			}
		}

		/// <summary>
		/// Event handler for from edit box's Text Changed event
		/// </summary>
		private void fromTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Enable next button if mailing is enabled nd smptp servername is there
			// enabling the Next button if valid input to/cc/from/SMTPServerName is given.
			EnableNextButton();
		}

		/// <summary>
		/// Event handler for SMTP server edit box's Text Changed event
		/// </summary>
		private void smtpServerTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Enable next button if mailing is enabled nd from is there
			// enabling the Next button if valid input to/cc/from/SMTPServerName is given.
			EnableNextButton();
		}
	}
}
