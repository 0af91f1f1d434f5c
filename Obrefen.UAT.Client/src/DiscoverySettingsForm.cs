using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrefen.UAT.BusinessObjects;

namespace Obrefen.UAT.Client
{
	/// <summary>
	/// Dialog where the user picks which printer models to look for and which subnets to scan. Load
	/// fills it from the controller, and OK writes both choices back through the controller and
	/// closes.
	/// </summary>
	public class DiscoverySettingsForm : Form
	{
		/// <summary>
		/// Shared controller instance used for every read and write of discovery settings in this
		/// dialog.
		/// </summary>
		private CUATClientController Controller = CUATClientController.GetInstance();
		private System.Windows.Forms.ListView listViewPrinterModels;
		/// <summary>
		/// Custom group box type whose Mirrored flag the constructor sets for right-to-left layout.
		/// </summary>
		private RTLGroupBox groupBoxIP;
		private System.Windows.Forms.ListBox listBoxSubnets;
		private System.Windows.Forms.Label labelSubnets;
		private System.Windows.Forms.Label labelIP;
		private System.Windows.Forms.Button buttonToSubnets;
		private System.Windows.Forms.Button buttonDeleteSubnets;
		private System.Windows.Forms.TextBox textBoxIP;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelPrinterModel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton_broadcast;
		private System.Windows.Forms.RadioButton radioButton_sweep;
		private System.Windows.Forms.Label groupBoxIPLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DiscoverySettingsForm()
		{
				
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Right-to-left layout is applied only when the current culture's LCID equals the
			// Hebrew locale ID. InitializeComponent must run first so the controls exist.
			if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW) // Hebrew-Israel. Our only RTL language now...
			{
				this.RightToLeft = RightToLeft.Yes;
				//list view
				this.RightToLeftLayout = true;
				listViewPrinterModels.RightToLeft = RightToLeft.Yes;
				// The list view needs both RightToLeft and RightToLeftLayout to mirror its items.
				listViewPrinterModels.RightToLeftLayout = true;

				// Group boxes
				//Form Controls
				groupBoxIP.RightToLeft = RightToLeft.Yes;
				groupBoxIP.Mirrored = true;
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscoverySettingsForm));
			this.listViewPrinterModels = new System.Windows.Forms.ListView();
			this.groupBoxIP = new Obrefen.UAT.Client.RTLGroupBox();
			this.listBoxSubnets = new System.Windows.Forms.ListBox();
			this.labelSubnets = new System.Windows.Forms.Label();
			this.labelIP = new System.Windows.Forms.Label();
			this.buttonToSubnets = new System.Windows.Forms.Button();
			this.buttonDeleteSubnets = new System.Windows.Forms.Button();
			this.textBoxIP = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelPrinterModel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton_sweep = new System.Windows.Forms.RadioButton();
			this.radioButton_broadcast = new System.Windows.Forms.RadioButton();
			this.groupBoxIPLabel = new System.Windows.Forms.Label();
			this.groupBoxIP.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewPrinterModels
			// 
			this.listViewPrinterModels.CheckBoxes = true;
			this.listViewPrinterModels.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																								  ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewPrinterModels.Items"))),
																								  ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewPrinterModels.Items1")))});
			resources.ApplyResources(this.listViewPrinterModels, "listViewPrinterModels");
			this.listViewPrinterModels.Name = "listViewPrinterModels";
			this.listViewPrinterModels.UseCompatibleStateImageBehavior = false;
			this.listViewPrinterModels.View = System.Windows.Forms.View.List;
			// 
			// groupBoxIP
			// 
			this.groupBoxIP.Controls.Add(this.groupBoxIPLabel);
			this.groupBoxIP.Controls.Add(this.listBoxSubnets);
			this.groupBoxIP.Controls.Add(this.labelSubnets);
			this.groupBoxIP.Controls.Add(this.labelIP);
			this.groupBoxIP.Controls.Add(this.buttonToSubnets);
			this.groupBoxIP.Controls.Add(this.buttonDeleteSubnets);
			this.groupBoxIP.Controls.Add(this.textBoxIP);
			resources.ApplyResources(this.groupBoxIP, "groupBoxIP");
			this.groupBoxIP.Name = "groupBoxIP";
			this.groupBoxIP.TabStop = false;
			// 
			// listBoxSubnets
			// 
			resources.ApplyResources(this.listBoxSubnets, "listBoxSubnets");
			this.listBoxSubnets.Name = "listBoxSubnets";
			// 
			// labelSubnets
			// 
			resources.ApplyResources(this.labelSubnets, "labelSubnets");
			this.labelSubnets.Name = "labelSubnets";
			// 
			// labelIP
			// 
			resources.ApplyResources(this.labelIP, "labelIP");
			this.labelIP.Name = "labelIP";
			// 
			// buttonToSubnets
			// 
			resources.ApplyResources(this.buttonToSubnets, "buttonToSubnets");
			this.buttonToSubnets.Name = "buttonToSubnets";
			this.buttonToSubnets.Click += new System.EventHandler(this.buttonToSubnets_Click);
			// 
			// buttonDeleteSubnets
			// 
			resources.ApplyResources(this.buttonDeleteSubnets, "buttonDeleteSubnets");
			this.buttonDeleteSubnets.Name = "buttonDeleteSubnets";
			this.buttonDeleteSubnets.Click += new System.EventHandler(this.buttonDeleteSubnets_Click);
			// 
			// textBoxIP
			// 
			resources.ApplyResources(this.textBoxIP, "textBoxIP");
			this.textBoxIP.Name = "textBoxIP";
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelPrinterModel
			// 
			resources.ApplyResources(this.labelPrinterModel, "labelPrinterModel");
			this.labelPrinterModel.Name = "labelPrinterModel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton_sweep);
			this.groupBox1.Controls.Add(this.radioButton_broadcast);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// radioButton_sweep
			// 
			resources.ApplyResources(this.radioButton_sweep, "radioButton_sweep");
			this.radioButton_sweep.Name = "radioButton_sweep";
			// 
			// radioButton_broadcast
			// 
			resources.ApplyResources(this.radioButton_broadcast, "radioButton_broadcast");
			this.radioButton_broadcast.Checked = true;
			this.radioButton_broadcast.Name = "radioButton_broadcast";
			this.radioButton_broadcast.TabStop = true;
			// 
			// groupBoxIPLabel
			// 
			resources.ApplyResources(this.groupBoxIPLabel, "groupBoxIPLabel");
			this.groupBoxIPLabel.Name = "groupBoxIPLabel";
			// 
			// DiscoverySettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.labelPrinterModel);
			this.Controls.Add(this.groupBoxIP);
			this.Controls.Add(this.listViewPrinterModels);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiscoverySettingsForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.DiscoverySettingsForm_Load);
			this.groupBoxIP.ResumeLayout(false);
			this.groupBoxIP.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Turns the typed address into a subnet entry. The trimmed text must pass
		/// AddPrintersByIP.BasicLevel, then the controller derives the broadcast address. A zero
		/// result adds it unless it is already listed, in which case the existing row is selected
		/// instead. For example, if the derived address already sits at index 2, the loop breaks
		/// with i = 2 and that row is selected.
		/// </summary>
		private void buttonToSubnets_Click(object sender, System.EventArgs e)
		{
			string subnet;
			int result = 0;

			if( textBoxIP.Text.Trim() != string.Empty )  // no empty lines are allowed.
			{
				if (AddPrintersByIP.BasicLevel(textBoxIP.Text.Trim()))
				{
					result = Controller.GetBroadcastAddress(textBoxIP.Text,out subnet);
					if (result == 0)
					{
						int find = 0;
						int i;

						for (i = 0; i < listBoxSubnets.Items.Count; i++)
						{
							if (listBoxSubnets.Items[i].ToString() == subnet)
							{
								find = 1;
								break;
							}
						}
	
						if (find == 0)
						{
							listBoxSubnets.Items.Add(subnet);
						}
						else
						{
							listBoxSubnets.SelectedIndex = i;
						}

					}
					else if ( result != -1 )
					{
						// Reached only for nonzero results other than -1; a -1 result passes
						// without any message.
						CUATClientController.DisplayError(result);
					}
				}
				else if (CUATMainForm.currentUserCulture.LCID == CUATMainForm.LOCALE_ID_HEBREW)
				{
					// Under the Hebrew culture the same INVALID_IP text is shown right-aligned
					// with RTL reading.
					System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_IP"),"Usage Analysis Tool"
						, MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1
						, MessageBoxOptions.RightAlign|MessageBoxOptions.RtlReading);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(CUATMainForm.stringTableRes.GetString("INVALID_IP"),"Usage Analysis Tool");
				}
			}
			// The input box is cleared and refocused in every case, including blank or invalid
			// input.
			textBoxIP.Text="";
			textBoxIP.Focus();
		}

		private void buttonDeleteSubnets_Click(object sender, System.EventArgs e)
		{
			// With nothing selected the click does nothing.
			if( listBoxSubnets.SelectedItem != null )
			{
				listBoxSubnets.Items.Remove(listBoxSubnets.SelectedItem);
			}
		}

		private void DiscoverySettingsForm_Load(object sender, System.EventArgs e)
		{
			Controller.SetFormsToXPStyle(Controls);	

			string[] PrinterModels;
			int result = Controller.GetDiscoveredNewPrinterModels(out PrinterModels);
			
			// A -1 result closes the dialog without a message, and any other nonzero code shows an
			// error first. Only a zero result reaches UpdateControls.
			if ( result == -1 )
			{
				Close();
				return;
			}
			
			if ( result != 0 ) //communication problem or something
			{
				CUATClientController.DisplayError(result);
				Close();
				return;
			}

			UpdateControls(PrinterModels);
		}

		/// <summary>
		/// Rebuilds the dialog from controller state. The model list is replaced by PrinterModels,
		/// the scope radio follows the broadcast flag, the subnet list is refilled, and then the
		/// saved wanted models are checked by exact text match. PrinterModels must not be null.
		/// </summary>
		public void UpdateControls(string[] PrinterModels)
		{
			listViewPrinterModels.Items.Clear();
			for (int i = 0; i < PrinterModels.Length ; i++)
			{
				listViewPrinterModels.Items.Add(PrinterModels[i]);
			}

			//Update the main form stuff
			string[] subnets;
			bool broadcast;
			Controller.GetDiscoveryScope(out subnets,out broadcast);		
			
			if ( broadcast == true )
			{
				radioButton_broadcast.Checked = true;
			}
			else
			{
				radioButton_sweep.Checked = true;
			}

			listBoxSubnets.Items.Clear();
			for(int i=0; i < subnets.Length ; i++ )
			{
				//"255.255.255.255" is the generalization of "limited broadcast" or just "broadcast"
				if( subnets[i] != "255.255.255.255" ) 
				{
					// The limited broadcast address is left out of the visible list.
					listBoxSubnets.Items.Add(subnets[i]);
				}
			}

			string[] Wanted_Printers;
			Controller.GetPrinterModelsToDiscover(out Wanted_Printers);
			// A null result leaves every model unchecked, since the items were just re-added.
			if ( Wanted_Printers != null )
			{
				for(int i = 0; i< Wanted_Printers.Length; i++)
				{
					for(int j=0; j<listViewPrinterModels.Items.Count; j++)
					{
						if(listViewPrinterModels.Items[j].Text == Wanted_Printers[i])
						{
							listViewPrinterModels.Items[j].Checked = true;
							// Only the first item with matching text is checked.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves the scope first and then the model selection. A failure in the first is reported
		/// but does not stop the second, and the dialog closes either way.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// update and save the progress
			string[] subnets = new string[listBoxSubnets.Items.Count];
			bool broadcast = true;

			for( int i = 0; i < listBoxSubnets.Items.Count; i++ )
				subnets[i] = listBoxSubnets.Items[i].ToString();
			
			if ( radioButton_broadcast.Checked == true )
			{
				broadcast = true;
			}
			else
			{
				broadcast = false;
			}
			
			int result = Controller.SetDiscoveryScope(subnets,broadcast);
			
			if ( result != 0 )
			{
				CUATClientController.DisplayError(result);
			}

			// The array is sized to all listed models, so an unchecked model leaves null at its
			// index. For example, three models with only the second checked give {null, "B",
			// null}.
			string[] Wanted_Printers = new string[listViewPrinterModels.Items.Count];
			for(int i = 0; i < listViewPrinterModels.Items.Count; i++)
			{
				if(listViewPrinterModels.Items[i].Checked)
				{
					Wanted_Printers[i] =listViewPrinterModels.Items[i].Text;
				}
			}

			result = Controller.SetPrinetrsToDiscover(Wanted_Printers);
			if ( result != 0 )
			{
				CUATClientController.DisplayError(result);
			}
	
			Close();
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}
	}
}
