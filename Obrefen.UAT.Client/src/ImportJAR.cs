/*
 * A dialog collects a printer's MAC address, name and IP, checks them, lets the user pick an XML
 * file and passes all four values to the shared controller's UATImportJAR. The checks run in a
 * fixed order: no field empty, MAC pattern, then AddPrintersByIP.BasicLevel for the IP. Each
 * failed check shows a localized message box, right-to-left when the culture is Hebrew, and
 * returns with the dialog still open. On status 0 the public tree views are handed to
 * RefreshTreeview, so the opener assigns them before OK is clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Obrefen.UAT.Client
{
	public class ImportJAR : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read only when an import returns status 0, where both trees are passed to
		/// RefreshTreeview together with the status code.
		/// </summary>
		public TreeView printerTreeView;
		public TreeView userTreeView;
		private System.Windows.Forms.TextBox textBox_PrinterMacAddress;
		private System.Windows.Forms.Label label_PrinterMacAddress;
		private System.Windows.Forms.TextBox textBox_PrinterIP;
		private System.Windows.Forms.Label label_PrinterIP;
		private System.Windows.Forms.TextBox textBox_PrinterName;
		private System.Windows.Forms.Label label_PrinterName;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Close;
		private RTLStatusBar statusBarImport;
		private System.Windows.Forms.StatusBarPanel statusBarText;
		/// <summary>
		/// Instance obtained through GetInstance when the form is constructed; every import goes
		/// through this controller.
		/// </summary>
		CUATClientController Controller = CUATClientController.GetInstance();

		public ImportJAR()
		{
			InitializeComponent();
			// Runs after InitializeComponent because the status bar and panel it mirrors must
			// already exist.
			if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
			{	
				this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
				this.RightToLeftLayout = true;
				statusBarImport.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
				statusBarImport.Mirrored = true;
				this.statusBarText.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			}
		}

		/// <summary>
		/// Applies sizes, positions and texts from the form's resources, wires both button handlers
		/// and sets the status panel to the READY string after layout resumes.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportJAR));
			this.textBox_PrinterMacAddress = new System.Windows.Forms.TextBox();
			this.label_PrinterMacAddress = new System.Windows.Forms.Label();
			this.textBox_PrinterIP = new System.Windows.Forms.TextBox();
			this.label_PrinterIP = new System.Windows.Forms.Label();
			this.textBox_PrinterName = new System.Windows.Forms.TextBox();
			this.label_PrinterName = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Close = new System.Windows.Forms.Button();
			this.statusBarImport = new RTLStatusBar();
			this.statusBarText = new System.Windows.Forms.StatusBarPanel();
			((System.ComponentModel.ISupportInitialize)(this.statusBarText)).BeginInit();
			this.SuspendLayout();
			// 
			// textBox_PrinterMacAddress
			// 
			resources.ApplyResources(this.textBox_PrinterMacAddress, "textBox_PrinterMacAddress");
			this.textBox_PrinterMacAddress.Name = "textBox_PrinterMacAddress";
			// 
			// label_PrinterMacAddress
			// 
			resources.ApplyResources(this.label_PrinterMacAddress, "label_PrinterMacAddress");
			this.label_PrinterMacAddress.Name = "label_PrinterMacAddress";
			// 
			// textBox_PrinterIP
			// 
			resources.ApplyResources(this.textBox_PrinterIP, "textBox_PrinterIP");
			this.textBox_PrinterIP.Name = "textBox_PrinterIP";
			// 
			// label_PrinterIP
			// 
			resources.ApplyResources(this.label_PrinterIP, "label_PrinterIP");
			this.label_PrinterIP.Name = "label_PrinterIP";
			// 
			// textBox_PrinterName
			// 
			resources.ApplyResources(this.textBox_PrinterName, "textBox_PrinterName");
			this.textBox_PrinterName.Name = "textBox_PrinterName";
			// 
			// label_PrinterName
			// 
			resources.ApplyResources(this.label_PrinterName, "label_PrinterName");
			this.label_PrinterName.Name = "label_PrinterName";
			// 
			// button_OK
			// 
			resources.ApplyResources(this.button_OK, "button_OK");
			this.button_OK.Name = "button_OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Close
			// 
			resources.ApplyResources(this.button_Close, "button_Close");
			this.button_Close.Name = "button_Close";
			this.button_Close.UseVisualStyleBackColor = true;
			this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
			// 
			// statusBarImport
			// 
			resources.ApplyResources(this.statusBarImport, "statusBarImport");
			this.statusBarImport.Name = "statusBarImport";
			this.statusBarImport.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarText});
			this.statusBarImport.ShowPanels = true;
			this.statusBarImport.SizingGrip = false;
			// 
			// statusBarText
			// 
			resources.ApplyResources(this.statusBarText, "statusBarText");
			// 
			// ImportJAR
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.statusBarImport);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.label_PrinterName);
			this.Controls.Add(this.textBox_PrinterName);
			this.Controls.Add(this.label_PrinterIP);
			this.Controls.Add(this.textBox_PrinterIP);
			this.Controls.Add(this.label_PrinterMacAddress);
			this.Controls.Add(this.textBox_PrinterMacAddress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportJAR";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.statusBarText)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
			this.statusBarText.Text = CUATMainForm.stringTableRes.GetString("READY");

		}

		private void button_OK_Click (object sender, System.EventArgs e)
		{
			// A main form instance is constructed on every OK click, before the try block, and is
			// used only for its RefreshTreeview call on the trees assigned to this dialog.
			CUATMainForm UATclientMainForm = new CUATMainForm();
			UATclientMainForm.WindowState = FormWindowState.Maximized;
			try
			{
				string PrinterMACAddress = "";
				string PrinterName = "";
				string PrinterIP = "";
				int iStatusCode = 0;

				//Get values from the controls
				PrinterMACAddress = this.textBox_PrinterMacAddress.Text.Trim();
				// Trimming means a field holding only spaces counts as empty in the check below.
				PrinterName = this.textBox_PrinterName.Text.Trim();
				PrinterIP = this.textBox_PrinterIP.Text.Trim();

				if(PrinterMACAddress != "" && PrinterName != "" && PrinterIP != "")
				{
					// MACAddressValidation
					if(MacAddressValidation(PrinterMACAddress) == true)
					{
						//Validate the IP address
						if(AddPrintersByIP.BasicLevel(PrinterIP) == true)
						{
							// Process JAR file
							System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();
							openFileDialog1.AddExtension = true;
							openFileDialog1.FileName = "*.xml";
							openFileDialog1.DefaultExt = "xml";
							openFileDialog1.Filter = "XML Files|*.xml";
							openFileDialog1.RestoreDirectory = true;
							openFileDialog1.Title = CUATMainForm.stringTableRes.GetString("IMPORT_JAR");
							openFileDialog1.Multiselect = false;
							openFileDialog1.CheckFileExists = true;
							openFileDialog1.CheckPathExists = true;
							openFileDialog1.ValidateNames = true;
							// Cancelling the file dialog returns with no import and leaves this
							// dialog open.
							if(openFileDialog1.ShowDialog() == DialogResult.OK)
							{
								// The controller call returns only when the import finishes, so
								// the wait cursor and progress text stay up for its whole
								// duration.
								this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
								this.statusBarText.Text = CUATMainForm.stringTableRes.GetString("IMPORT_PROGRESS");
								//Controller for processing JAR file
								iStatusCode = Controller.UATImportJAR(PrinterMACAddress, PrinterName, PrinterIP, openFileDialog1.FileName);
								// Cursor and status text are reset before any message appears.
								// Status 31 is shown as error 71, 81 as the no-records text with
								// the printer name, and 80 and 79 as errors with the same numbers;
								// each returns with the dialog open. Any other nonzero status
								// reaches the success text and closes the dialog.
								if(iStatusCode != 0)
								{
									this.statusBarText.Text = CUATMainForm.stringTableRes.GetString("READY");
									this.Cursor = this.DefaultCursor;
									if(iStatusCode == 31)
									{
										CUATClientController.DisplayError(71);
										return;
									}
									if(iStatusCode == 81) 
									{	
										if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
										{
											System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("STATUS_DOWNLOAD_NO_RECORDS") + " " + PrinterName,
												"UsageAnalysisTool", 
												System.Windows.Forms.MessageBoxButtons.OK, 
												System.Windows.Forms.MessageBoxIcon.None, 
												System.Windows.Forms.MessageBoxDefaultButton.Button1, 
												System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading); 
										}
										else
										{
											System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("STATUS_DOWNLOAD_NO_RECORDS") + " " + PrinterName, 
												"UsageAnalysisTool"); 
										}
										return;
									}
									if(iStatusCode == 80) 
									{	
										CUATClientController.DisplayError(80);
										return;
									}
									if(iStatusCode == 79) 
									{	
										CUATClientController.DisplayError(79);
										return;
									}
                                            
								}
                                else if (iStatusCode == 0)
                                {
                                    // Only a status of 0 refreshes the trees.
                                    UATclientMainForm.RefreshTreeview(iStatusCode, printerTreeView, userTreeView);
                                }
							}
							else
							{
								return;
							}
						}
						else
						{
							if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
							{
								System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_IP"),
									"Usage Analysis Tool", 
									System.Windows.Forms.MessageBoxButtons.OK, 
									System.Windows.Forms.MessageBoxIcon.None, 
									System.Windows.Forms.MessageBoxDefaultButton.Button1, 
									System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading); 
							}
							else
							{
								System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_IP"), "Usage Analysis Tool"); 
							}
						
							return;
						}
					}
					else
					{
						if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
						{
							System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_MAC_ADDRESS"),
								"Usage Analysis Tool", 
								System.Windows.Forms.MessageBoxButtons.OK, 
								System.Windows.Forms.MessageBoxIcon.None, 
								System.Windows.Forms.MessageBoxDefaultButton.Button1, 
								System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading); 
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_MAC_ADDRESS"), "Usage Analysis Tool"); 
						}
						
						return;
					}
				}
				else
				{
					if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
					{
						System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("IMPORT_JAR_TEXTBOX_FIELD_EMPTY"),
							"UsageAnalysisTool", 
							System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.None, 
							System.Windows.Forms.MessageBoxDefaultButton.Button1, 
							System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading); 
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("IMPORT_JAR_TEXTBOX_FIELD_EMPTY"),"UsageAnalysisTool"); 
					}
					return;
				}

                // Reached after status 0 or an unlisted nonzero status. Every validation failure
                // and every handled status returns before this point.
                statusBarText.Text = CUATMainForm.stringTableRes.GetString("IMPORT_SUCCESS");
                this.Cursor = System.Windows.Forms.Cursors.Default;
				this.Close();
			}
			catch(Exception ex)
			{
				// Any exception, including one raised inside the controller, shows its message and
				// closes the dialog, unlike validation failures, which keep it open.
				if(CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,"",
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.None, 
						System.Windows.Forms.MessageBoxDefaultButton.Button1, 
						System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading); 
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(ex.Message);
				}
				
				this.Close();
			}
		}

		/// <summary>
		/// Closes the dialog without importing.
		/// </summary>
		private void button_Close_Click (object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Accepts exactly six pairs of hex digits joined by colons, in either letter case, with
		/// nothing before or after, for example "00:1A:2b:3C:4D:5E". Hyphens, a missing pair or a
		/// one-digit pair such as "0:1A:2B:3C:4D:5E" fail. Any exception also yields false.
		/// </summary>
		private bool MacAddressValidation(string macAddress)
		{
			try
			{
				string macPattern = @"^([0-9a-fA-F]{2}:){5}([0-9a-fA-F]{2})$";
				if(Regex.IsMatch(macAddress, macPattern) == true)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}
	
	}
}
